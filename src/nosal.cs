using System;
using System.Drawing;
using System.Windows.Forms;

namespace powernarty
{
    public class nosal : System.Windows.Forms.Form
    {
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private Label label1;
        private TextBox textBox1;

        /// <summary>
        /// Full name of the slope found by the last search, "" when nothing was found. Form1.rysuj
        /// selects the row with this name while Form1.wyszukano is not 0.
        /// </summary>
        public static string zaznaczone = "";

        public nosal()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            this.menuItem1.Text = "Szukaj";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            this.menuItem2.Text = "Wróć";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(20, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(440, 60);
            this.label1.Text = "Nazwa stoku:";
            this.textBox1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.textBox1.Location = new System.Drawing.Point(20, 110);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(440, 50);
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "nosal";
            this.Text = "Wyszukaj";
            this.ResumeLayout(false);
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            // The first of the ten listed slopes whose name holds the typed text is taken.
            string szukany = textBox1.Text.Trim().ToLower();
            zaznaczone = "";
            for (int i = 0; i < 10 && szukany.Length != 0 && zaznaczone.Length == 0; i++)
            {
                if (Form1.nazwastoku[i].ToLower().IndexOf(szukany) >= 0)
                    zaznaczone = Form1.nazwastoku[i];
            }
            Form1.wyszukano = 1;
            this.Close();
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
