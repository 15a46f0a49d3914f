using System;
using System.Drawing;
using System.Windows.Forms;

namespace powernartyvga
{
    public class narty : System.Windows.Forms.Form
    {
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private Label label1;

        public narty() : this("Narty.pl", "www.narty.pl")
        {
        }

        /// <summary>
        /// A partner's screen: its name and web address.
        /// </summary>
        protected narty(string nazwa, string www)
        {
            InitializeComponent();
            this.Text = nazwa;
            label1.Text = " \n Partner programu \n \n " + nazwa + " \n " + www;
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.menuItem1.Text = "Wróć";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.label1.Name = "label1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "narty";
            this.ResumeLayout(false);
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
