/*
 * Shows, for a fixed list of ten named places, values kept in a local SQL Server Compact database,
 * and keeps that database current through merge replication. Form1_Load shows a splash picture and
 * starts a one-second timer. The timer's first tick fills the list, reads the static arrays data,
 * snieg and wyciagi and the last sync time through SQL, and offers a sync when that time is not
 * from today. Selecting a row stores its index in zazn. rysuj runs on every Paint and draws the
 * lower panel with that row's values, plus the MENU and ZAMKNIJ areas that Form1_MouseDown
 * hit-tests once pozwolenie is set. synchronizacja merges the database and, when no error is
 * flagged, reloads the arrays; the nested CheckConnection class probes the server address
 * beforehand.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Text;
using System.IO;
using System.Data.SqlServerCe;
using System.Net;
namespace powernarty
{
	public class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Index of the list row last selected; rysuj copies it into t to pick which array entries
        /// to draw. It starts at 0, so the first row's values are drawn before any selection is
        /// made.
        /// </summary>
        public static int zazn;
        public static Bitmap tlo1;
        /// <summary>
        /// Folder of the running assembly, set in Form1_Load. The splash and background images and
        /// the slowacja.sdf database are all opened relative to it.
        /// </summary>
        public static string sciezkaprogramu;
        /// <summary>
        /// Set to the database path by synchronizacja just before it checks whether that file
        /// exists.
        /// </summary>
        public static string sciezka;
        /// <summary>
        /// Start-up timer created in Form1_Load; timer1_Tick switches it off on its first tick.
        /// </summary>
        public static System.Windows.Forms.Timer atimers;
        /// <summary>
        /// data, wyciagi and snieg hold one string per list row, indexed like nazwastoku. Entry i
        /// comes from column [i+1] of the table of the same name, so the third row (index 2) shows
        /// column [3]. Only indexes 0 to 9 are written and read. Until SQL fills them the entries
        /// are null, which the drawing code turns into empty text.
        /// </summary>
        public static string[] data;
        public static string[] wyciagi;
        public static string[] snieg;
        /// <summary>
        /// Shared index read by the drawing code. rysuj sets it from zazn, and
        /// listView1_SelectedIndexChanged uses it as its loop counter, leaving it at 10 after the
        /// loop. The t parameter of SQL is a separate local variable.
        /// </summary>
        public static int t;
        public static int liczba=1;
        /// <summary>
        /// A non-zero value asks the next rysuj to select the row named by nosal.zaznaczone; rysuj
        /// clears it again afterwards.
        /// </summary>
        public static int wyszukano = 0;
        /// <summary>
        /// Set to 1 by synchronizacja when Synchronize or AddSubscription throws a SqlCeException;
        /// a 1 skips the reload that follows.
        /// </summary>
        public static int bladsynchronizacji = 0;
        /// <summary>
        /// Last successful merge time, read by SQL mode 4. It stays at DateTime.MinValue if that
        /// query returns no row, and timer1_Tick's date check then offers a sync.
        /// </summary>
        public static DateTime datas;
        /// <summary>
        /// Parallel arrays: list row i shows nazwastoku[i] in the first column and miejsce[i] in
        /// the second. Eleven entries are declared; the list fill and the search use indexes 0 to
        /// 9.
        /// </summary>
        public static string[] nazwastoku = {"Jasna", "Martinske Hole", "Donovaly", "Drenica", "Ruzomberok",
                                         "Vratna", "Wielka Racza", "Strbske Pleso","Jasenska","Kubínska Hoľa","Orava"};
        public static string[] miejsce = {"Niskie Tatry", "Martinske Hole", "Wielka Fatra", "Drenica", "Ruzomberok",
                                         "Mala Fatra", "Oscadnica", "Strbske Pleso","Belá - Dulice","Kysucké Beskydy","Orava Leśna"};
        public static int k = 0;
        /// <summary>
        /// Gate for Form1_MouseDown. It is 0 until rysuj has finished once and drawn the MENU and
        /// ZAMKNIJ areas, and 1 from then on.
        /// </summary>
        public static int pozwolenie = 0;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		/// <summary>
		/// A 1x1 pixel button whose only role in this form is to anchor contextMenu1.Show in
		/// Form1_MouseDown.
		/// </summary>
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
        private Label label1;
        private MenuItem menuItem10;
        private MenuItem menuItem11;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Form1()
        {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Allocated in the constructor, so a Paint that comes before the first database read
            // finds non-null arrays and draws empty text.
            data = new string[20];
            wyciagi = new string[20];
            snieg = new string[20];
        }

        /// <summary>
        /// Maximizes the form, shows a splash picture chosen by client height, and starts the
        /// one-second timer whose first tick does the database work, so the form can appear before
        /// the data is read.
        /// </summary>
        private void Form1_Load(object sender, System.EventArgs e)
        {
            
sciezkaprogramu = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // The form is maximized before the height test below, so ClientSize reflects the full
            // screen when the splash is chosen.
            this.WindowState = FormWindowState.Maximized;
            // A client height of exactly 800 selects the large splash image; every other height
            // gets the small one.
            if (this.ClientSize.Height == 800)
            {
                Bitmap img = new Bitmap(sciezkaprogramu + "/grafika/duzes.jpg");
                pictureBox1.Image = img;
            }  else {
                Bitmap img = new Bitmap(sciezkaprogramu + "/grafika/males.jpg");
           
                pictureBox1.Image = img;
            }
            atimers = new System.Windows.Forms.Timer();
            atimers.Interval = 1000;
            atimers.Enabled = true;
            atimers.Tick += new System.EventHandler(this.timer1_Tick);
            powernartyvga.grafika.SetThemeStyle(this.listView1);
            // The list takes the top half minus a small gap. For a 588-pixel client area that is
            // 294 - 4 = 290 pixels, which leaves room for the panel that rysuj draws from about
            // the middle down.
            this.listView1.Size = new System.Drawing.Size(this.ClientSize.Width, this.ClientSize.Height / 2-this.ClientSize.Height/120);
        }
		private void timer1_Tick(object sender, System.EventArgs e)
        {
            // The timer is switched off first, so this one-time start-up work (filling the list,
            // loading data, asking about sync) runs on the first tick only, even while a message
            // box below is open. Every tick adds ten more list items.
            atimers.Enabled = false;
            Cursor.Current = Cursors.WaitCursor;


            // Adds one row for each of entries 0 to 9, with the name in the first column and
            // miejsce in the second. These row indexes are the ones that zazn and the data arrays
            // use.
            for (int i=0;i<10;i++)
            {

                ListViewItem itm = new ListViewItem();
                itm.Text = nazwastoku[i];
                itm.SubItems.Add(miejsce[i]);
               listView1.Items.Add(itm);
            }
            try 
            {
                // Loads data, snieg and wyciagi first, then the time of the last successful merge
                // into datas. An exception from opening or querying the database lands in the
                // catch below, and start-up continues with whatever was already read.
                pobierz();
                SQL("Select LastSuccessfulSync from __sysMergeSubscriptions", 4);
            }
            catch (SqlCeException sqlexc) 
            {
                MessageBox.Show(sqlexc.ToString());
                MessageBox.Show("Bład sqlce");
            }
            Cursor.Current = Cursors.Default;
                // The splash picture is disposed and the list revealed only after the data load,
                // so the first visible list already has values behind it.
                this.pictureBox1.Dispose();
                this.WindowState = FormWindowState.Normal;
              
                this.listView1.Visible = true;
                // Offers a sync when the last merge is not from today, comparing short date
                // strings. A datas from yesterday, or MinValue when no merge is recorded, gives a
                // different string and opens the question.
                if (DateTime.Now.ToShortDateString() != datas.ToShortDateString())
                {

                       
                        DialogResult pytanie = MessageBox.Show("Dane mogą być nieaktualne. Ostatnia aktualizacja odbyła sie \n" + datas.ToString() + " \nCzy chcesz wykonać synchronizacje?", "Pobieranie danych koszt ok 20gr",
		      System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                        if (pytanie == DialogResult.Yes)
                        {

                            // Probes the replication address up to ten times and syncs on the
                            // first HTTP 200. If none comes, the user can still confirm a WIFI
                            // link to force the attempt; otherwise a no-connection message is
                            // shown.
                            if (CheckConnection.Multiple("http://203.0.113.10/slowacja/sqlcesa35.dll", 10))
                            {
                                synchronizacja();
                            }
                            else
                            {
                                DialogResult pytanie2 = MessageBox.Show("Czy jesteś połączony poprzez WIFI?", "Pytanie",
                                  System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                                if (pytanie2 == DialogResult.Yes)
                                {
                                    synchronizacja();
                                }
                                else
                                    MessageBox.Show("Brak połączenia z internetem lub serwer wyłączony.Spróbuj ponownie później",
                                        "Brak połączenia", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                            }
                        }

                }
		}
		/// <summary>
		/// Paints the lower half of the form through CreateGraphics: the background image, two
		/// heading boxes, the MENU and ZAMKNIJ areas and the value boxes for row zazn. All geometry
		/// is in units of ilex (a 240th of the client width) and in fractions of the height, so the
		/// layout scales with the screen. It also applies a pending search selection and opens
		/// mouse input.
		/// </summary>
		public void rysuj()
        {
            t = zazn;
            // Integer division: a 480-pixel-wide client gives ilex = 2, so ilex*230 is 460 pixels.
            // A width under 240 gives 0 and collapses every horizontal size.
            int ilex=this.ClientSize.Width/240;
            Graphics grp = this.CreateGraphics();
         
            Bitmap img = new Bitmap(sciezkaprogramu + "/grafika/tlo111.jpg");
            // The background starts just below the middle: with height 588 its top is at 294 + 14
            // = 308, and it runs to the bottom edge.
            powernartyvga.grafika.DrawImageTransparent(grp, img, new System.Drawing.Rectangle(0,this.ClientSize.Height/2+this.ClientSize.Height/40,
                this.ClientSize.Width,this.ClientSize.Height-(this.ClientSize.Height/2+this.ClientSize.Height/40)));
            // The image is reopened from disk on every paint and disposed right after drawing.
            img.Dispose();
            powernartyvga.grafika.DrawRoundedRectangleAlpha(grp, Color.Silver, Color.Black,
                      new System.Drawing.Rectangle(ilex*5, this.ClientSize.Height/2+this.ClientSize.Height/24, ilex*230, this.ClientSize.Height/5+this.ClientSize.Height/6), new System.Drawing.Size(ilex*20,ilex*20), 100);
            powernartyvga.grafika.DrawGradientRoundedRectangle(grp, new System.Drawing.Rectangle(ilex*15,this.ClientSize.Height/2+this.ClientSize.Height/24-this.ClientSize.Height/58,ilex*90,this.ClientSize.Height/15),Color.Black,Color.Silver
                          ,Color.White,new System.Drawing.Size(ilex*5,ilex*5));
            powernartyvga.grafika.DrawGradientRoundedRectangle(grp, new System.Drawing.Rectangle(ilex * 135, this.ClientSize.Height / 2 + this.ClientSize.Height / 24 - this.ClientSize.Height / 58, ilex * 90, this.ClientSize.Height / 15), Color.Black, Color.Silver
                          , Color.White, new System.Drawing.Size(ilex * 5, ilex * 5));
 
            // format centres text both ways and is used for the heading and button labels; sf
            // centres only horizontally and is used for the three values.
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            // Draw the text and the surrounding rectangle.
            StringFormat sf=new StringFormat();
             sf.Alignment= System.Drawing.StringAlignment.Center;
            grp.DrawString("Ilość śniegu-cm", new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9, System.Drawing.FontStyle.Regular),
                   new System.Drawing.SolidBrush(System.Drawing.Color.White), new System.Drawing.RectangleF(ilex*15, this.ClientSize.Height/2+this.ClientSize.Height/24-this.ClientSize.Height/58, ilex*90, this.ClientSize.Height/15),format);
            grp.DrawString("Czynne wyciągi", new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9, System.Drawing.FontStyle.Regular),
                  new System.Drawing.SolidBrush(System.Drawing.Color.White), new System.Drawing.RectangleF(ilex*135, this.ClientSize.Height/2+this.ClientSize.Height/24-this.ClientSize.Height/58, ilex*90, this.ClientSize.Height/15),format);
            // MENU area on the left: from x = 0 to ilex*117, with its top at H/2 + H/3 + H/10.
            // Form1_MouseDown tests its own band for taps here, which starts a little higher.
            powernartyvga.grafika.DrawRoundedRectangleAlpha(grp, Color.Gray, Color.Black,
                 new System.Drawing.Rectangle(0, this.ClientSize.Height/2+this.ClientSize.Height/3+this.ClientSize.Height/10, ilex*117,this.ClientSize.Height/13), new System.Drawing.Size(ilex*15,ilex*15), 180);            grp.DrawString("MENU", new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11, System.Drawing.FontStyle.Regular),
                   new System.Drawing.SolidBrush(System.Drawing.Color.White), new System.Drawing.RectangleF(0, this.ClientSize.Height/2+this.ClientSize.Height/3+this.ClientSize.Height/11, ilex*117, this.ClientSize.Height/12),format);
            // ZAMKNIJ area on the right, starting at ilex*123; a tap here makes Form1_MouseDown
            // close the form.
            powernartyvga.grafika.DrawRoundedRectangleAlpha(grp, Color.Gray, Color.Black,
                 new System.Drawing.Rectangle(ilex*123, this.ClientSize.Height/2+this.ClientSize.Height/3+this.ClientSize.Height/10, ilex*117, this.ClientSize.Height/13), new System.Drawing.Size(ilex*15,ilex*15), 180);            grp.DrawString("ZAMKNIJ", new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11, System.Drawing.FontStyle.Regular),
                   new System.Drawing.SolidBrush(System.Drawing.Color.White),
                   new System.Drawing.RectangleF(ilex*125,this.ClientSize.Height/2+this.ClientSize.Height/3+this.ClientSize.Height/11, ilex*117, this.ClientSize.Height/12),format);
            // Four boxes sit behind the two large numbers: the left pair at ilex*25 for snieg and
            // the right pair at ilex*145 for wyciagi. A wide box below holds the data string.
            // listView1_SelectedIndexChanged redraws the same five boxes at the same coordinates.
            powernartyvga.grafika.DrawGradientRoundedRectangle(grp, new System.Drawing.Rectangle(ilex*25, this.ClientSize.Height/2+this.ClientSize.Height/10,ilex*70, this.ClientSize.Height/9), Color.Silver, Color.Ivory
                                      , Color.Ivory, new System.Drawing.Size(ilex*5,ilex*5));
            powernartyvga.grafika.DrawGradientRoundedRectangle(grp, new System.Drawing.Rectangle(ilex*25,this.ClientSize.Height/2+this.ClientSize.Height/5,ilex*70,this.ClientSize.Height/10), Color.Ivory, Color.Silver
                                      , Color.Ivory, new System.Drawing.Size(ilex*5,ilex*5));
            powernartyvga.grafika.DrawGradientRoundedRectangle(grp, new System.Drawing.Rectangle(ilex*145, this.ClientSize.Height/2+this.ClientSize.Height/10, ilex*70, this.ClientSize.Height/9), Color.Silver, Color.Ivory
                                      , Color.Ivory, new System.Drawing.Size(ilex*5,ilex*5));
            powernartyvga.grafika.DrawGradientRoundedRectangle(grp, new System.Drawing.Rectangle(ilex*145,this.ClientSize.Height/2+this.ClientSize.Height/5,ilex*70, this.ClientSize.Height/10), Color.Ivory, Color.Silver
                                      , Color.Ivory, new System.Drawing.Size(ilex*5,ilex*5));
             powernartyvga.grafika.DrawGradientRoundedRectangle(grp, new System.Drawing.Rectangle(ilex*25, this.ClientSize.Height/2+this.ClientSize.Height/3, ilex*190, this.ClientSize.Height/15), Color.Silver, Color.Ivory
                                      , Color.Ivory, new System.Drawing.Size(ilex*7,ilex*7));
            // Concatenating with empty strings turns a null entry into empty text, so an array
            // that has not been loaded draws nothing instead of throwing.
            grp.DrawString("" +
                          data[t] +
                          "", new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 13, System.Drawing.FontStyle.Bold),
            new System.Drawing.SolidBrush(System.Drawing.Color.Black),
            new System.Drawing.RectangleF(70*ilex, this.ClientSize.Height/2+this.ClientSize.Height/3,125*ilex,this.ClientSize.Height/17),sf);
            grp.DrawString("" +
                          snieg[t] +
                          "", new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 40, System.Drawing.FontStyle.Bold),
            new System.Drawing.SolidBrush(System.Drawing.Color.Black),
            new System.Drawing.RectangleF(25*ilex, this.ClientSize.Height/2+this.ClientSize.Height/10-this.ClientSize.Height/58,70*ilex,this.ClientSize.Height/5),sf);
            grp.DrawString("" +
                          wyciagi[t] +
                          "", new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 40, System.Drawing.FontStyle.Bold),
            new System.Drawing.SolidBrush(System.Drawing.Color.Black),
            new System.Drawing.RectangleF(145*ilex, this.ClientSize.Height/2+this.ClientSize.Height/10-this.ClientSize.Height/58,70*ilex,this.ClientSize.Height/5),sf);
            grp.Dispose();
            format.Dispose();
            sf.Dispose();
            // wyszukano is set by the nosal search form. The row whose name exactly equals
            // nosal.zaznaczone is selected once, and then the flag is cleared so later repaints
            // keep the user's own selection.
            if (wyszukano != 0)
            {
                if (nosal.zaznaczone.Length != 0)
                {
                    // Only rows 0 to 9 are compared, by exact string equality with the name.
                    for (int wyszuk = 0; wyszuk < 10; wyszuk++)
                    {
                        if (nosal.zaznaczone == nazwastoku[wyszuk])
                        {
                            // Selecting the row raises SelectedIndexChanged, which stores the
                            // index in zazn and redraws the values.
                            listView1.Items[wyszuk].Selected = true;
                        }
                    }
                }
                wyszukano = 0;
            }
           
            pozwolenie = 1;
        }

        /// <summary>
        /// Finds the selected row among the first ten, stores its index in zazn, and redraws only
        /// the value boxes and texts over the existing panel, without the background or headings.
        /// With MultiSelect off, at most one row matches. When the selection is cleared, no row
        /// matches and nothing is drawn.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            // The loop uses the static field t, not a local, so t ends at 10; rysuj resets t from
            // zazn before using it.
            for (t = 0; t < 10; t++)
            {
                if (listView1.Items[t].Selected == true)
                {
                    zazn = t;
                   int ilex=this.ClientSize.Width/240;
                    Graphics grp = this.CreateGraphics();
                                

                    StringFormat format = new StringFormat();
                    format.Alignment = StringAlignment.Center;
                    
                    powernartyvga.grafika.DrawGradientRoundedRectangle(grp, new System.Drawing.Rectangle(ilex*25, this.ClientSize.Height/2+this.ClientSize.Height/10,ilex*70, this.ClientSize.Height/9), Color.Silver, Color.Ivory
                                          , Color.Ivory, new System.Drawing.Size(ilex*5,ilex*5));
                    powernartyvga.grafika.DrawGradientRoundedRectangle(grp, new System.Drawing.Rectangle(ilex*25,this.ClientSize.Height/2+this.ClientSize.Height/5,ilex*70,this.ClientSize.Height/10), Color.Ivory, Color.Silver
                                          , Color.Ivory, new System.Drawing.Size(ilex*5,ilex*5));
                    powernartyvga.grafika.DrawGradientRoundedRectangle(grp, new System.Drawing.Rectangle(ilex*145, this.ClientSize.Height/2+this.ClientSize.Height/10, ilex*70, this.ClientSize.Height/9), Color.Silver, Color.Ivory
                                          , Color.Ivory, new System.Drawing.Size(ilex*5,ilex*5));
                    powernartyvga.grafika.DrawGradientRoundedRectangle(grp, new System.Drawing.Rectangle(ilex*145,this.ClientSize.Height/2+this.ClientSize.Height/5,ilex*70, this.ClientSize.Height/10), Color.Ivory, Color.Silver
                                          , Color.Ivory, new System.Drawing.Size(ilex*5,ilex*5));
                    powernartyvga.grafika.DrawGradientRoundedRectangle(grp, new System.Drawing.Rectangle(ilex*25, this.ClientSize.Height/2+this.ClientSize.Height/3, ilex*190, this.ClientSize.Height/15), Color.Silver, Color.Ivory
                                            , Color.Ivory, new System.Drawing.Size(ilex*7,ilex*7));
                    // Here the data string is drawn without a StringFormat, so it is left-aligned
                    // in its box, while rysuj centres it with sf.
                    grp.DrawString("" +
                                  data[t] +
                                  "", new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 13, System.Drawing.FontStyle.Bold),
                    new System.Drawing.SolidBrush(System.Drawing.Color.Black),
                    new System.Drawing.RectangleF(70*ilex, this.ClientSize.Height/2+this.ClientSize.Height/3,125*ilex,this.ClientSize.Height/17));
                    grp.DrawString("" +
                         snieg[t] +
                          "", new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 40, System.Drawing.FontStyle.Bold),
                    new System.Drawing.SolidBrush(System.Drawing.Color.Black),
                    new System.Drawing.RectangleF(25*ilex, this.ClientSize.Height/2+this.ClientSize.Height/10-this.ClientSize.Height/58,70*ilex,this.ClientSize.Height/5),format);
                    grp.DrawString("" +
                                  wyciagi[t] +
                                  "", new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 40, System.Drawing.FontStyle.Bold),
                    new System.Drawing.SolidBrush(System.Drawing.Color.Black),
                    new System.Drawing.RectangleF(145*ilex, this.ClientSize.Height/2+this.ClientSize.Height/10-this.ClientSize.Height/58,70*ilex,this.ClientSize.Height/5),format);
                    
                    grp.Dispose();
                    format.Dispose();

                


                }

            }
          
           
        }
        /// <summary>
        /// Runs query p against slowacja.sdf and stores the result according to mode t. Modes 1, 2
        /// and 3 copy ordinals 0 to 9 of each row as strings into data, snieg and wyciagi; mode 4
        /// reads ordinal 0 as a DateTime into datas. Every row overwrites the same slots, so with
        /// several rows the last one wins; with none, the targets keep their previous values. Any
        /// other mode reads the rows and stores nothing.
        /// </summary>
        public void SQL(string p,int t)
        {

            SqlCeConnection Con;
            
            string pat = sciezkaprogramu+ "/slowacja.sdf"; 
            string po = "";

            // The database file sits next to the executable, and synchronizacja replicates into
            // the same path.
            Con = new SqlCeConnection(@"Data Source=" + pat + ";" + @"password = " + po + "");
            // Open and ExecuteReader are outside the inner try, so a SqlCeException from them
            // reaches the caller. timer1_Tick catches it there.
            Con.Open();

            SqlCeDataReader Rd = null;
            try
            {
            SqlCeCommand Cmd = new SqlCeCommand(p, Con);
            Rd = Cmd.ExecuteReader();

            try
            {
              
            while (Rd.Read())
            {
               // Each query selects eleven columns, but each case reads ordinals 0 to 9, matching
               // the ten list rows.
               switch (t)
               {
                   case 1:
                   
                       int ii = 0;
                       while (ii < 10)
                       {
                           
                           data[ii] = Rd.GetString(ii);
                           ii++;
                       }
                       
                   break;

                   case 2:
                       int i = 0;
                       while (i < 10)
                       {
                           snieg[i] = Rd.GetString(i);
                           i++;
                       }
                  
                   break;
                   case 3:
                       int ik = 0;
                       while (ik < 10)
                       {
                           wyciagi[ik] = Rd.GetString(ik);
                           ik++;
                       }
                  
                   break;

                   // Mode 4 keeps the first column of the last row; at start-up this reads
                   // LastSuccessfulSync from __sysMergeSubscriptions.
                   case 4: datas = Rd.GetDateTime(0);
                  
                   break;
               }
            
              

            }
            }
            catch (SqlCeException sqlexc)
            {
              
                 // A read error is shown but not rethrown, so the caller continues and the finally
                 // block still closes the reader and connection.
                 MessageBox.Show(sqlexc.ToString());
               
            }
            }
            finally
            {
                // The reader and connection are released here, also after an error in
                // ExecuteReader or while reading, so the database file is not left locked.
                if (Rd != null) Rd.Dispose();
                Con.Dispose();
            }
        }

    

        private void Form1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            
            this.rysuj();
          
        }

        /// <summary>
        /// Treats taps in the bottom band as buttons once pozwolenie is 1: the left part opens
        /// contextMenu1 and the right part closes the form. For a 480x588 client the band accepts y
        /// from 540 to 587 (above 294 + 196 + 49 = 539), with MENU at x 1 to 233 and ZAMKNIJ at x
        /// 251 to 483.
        /// </summary>
        private void Form1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int ilex = this.ClientSize.Width / 240;
           if (pozwolenie == 1)
            {
                // The menu appears at the top-left of the tiny button3, not at the tap point.
                if (e.X > 0 && e.X < ilex*117 && e.Y > this.ClientSize.Height/2+this.ClientSize.Height/3+this.ClientSize.Height/12 && e.Y < this.ClientSize.Height/2+this.ClientSize.Height/2)
                contextMenu1.Show(this.button3, new System.Drawing.Point(0, 0));
                if (e.X > ilex*125 && e.X < ilex*242 && e.Y > this.ClientSize.Height/2+this.ClientSize.Height/3+this.ClientSize.Height/12 && e.Y < this.ClientSize.Height/2+this.ClientSize.Height/2)
                this.Close();
            }
        }

        /// <summary>
        /// test is opened with Show, not ShowDialog, so this handler returns at once.
        /// </summary>
        private void menuItem2_Click(object sender, EventArgs e)
        {

            test t = new test();
         t.Show();
        }

        /// <summary>
        /// Same sync prompt and connection check as timer1_Tick, but without the date test, so a
        /// sync can be started from the menu at any time.
        /// </summary>
        private void menuItem1_Click_1(object sender, EventArgs e)
        { 
            
            
                                    DialogResult pytanie = MessageBox.Show("Czy chcesz wykonać synchronizacje", "Pobieranie danych koszt ok 20gr",
		      System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                        if (pytanie == DialogResult.Yes)
                        {

                            if (CheckConnection.Multiple("http://203.0.113.10/slowacja/sqlcesa35.dll", 10))
                            {
                                synchronizacja();
                            }
                            else
                            {
                                DialogResult pytanie2 = MessageBox.Show("Czy jesteś połączony poprzez WIFI?", "Pytanie",
                                  System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                                if (pytanie2 == DialogResult.Yes)
                                {
                                    synchronizacja();
                                }
                                else
                                    MessageBox.Show("Brak połączenia z internetem lub serwer wyłączony.Spróbuj ponownie później",
                                        "Brak połączenia", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                            }
                        }
            
        }
        /// <summary>
        /// Reloads the three arrays in a fixed order, each through its own connection in SQL. An
        /// exception from opening or querying in one call stops the remaining calls and reaches the
        /// caller.
        /// </summary>
        public void pobierz()
        {
            SQL("select [1],[2],[3],[4],[5],[6],[7],[8],[9],[10],[11] from data", 1);
            SQL("select [1],[2],[3],[4],[5],[6],[7],[8],[9],[10],[11] from snieg", 2);
            SQL("select [1],[2],[3],[4],[5],[6],[7],[8],[9],[10],[11] from wyciagi", 3);
        }
        /// <summary>
        /// Merges slowacja.sdf with the publication through the replication URL, creating the local
        /// database when the file is absent. When no SqlCeException occurred, it then reloads the
        /// arrays and confirms. The screen picks up the new values on the next paint or row
        /// selection.
        /// </summary>
        public void synchronizacja()
        {
        Cursor.Current = Cursors.WaitCursor;
        // bladsynchronizacji is a static failure flag. It has to be reset on every call, or one
        // earlier failure would block the reload below for good.
        bladsynchronizacji = 0;
        string internetUrl = "http://203.0.113.10/slowacja/sqlcesa35.dll";
        string publisher = "SYNCSERVER";
        string publisherDatabase = "slowacja";
        string pathsdf=sciezkaprogramu+"/slowacja.sdf";
        SqlCeReplication rep = new SqlCeReplication();
        rep.InternetUrl = internetUrl;
        rep.Publisher = publisher;
        rep.PublisherDatabase = publisherDatabase;
        // The publisher is reached with NT authentication; no login is set on the replication
        // object.
        rep.PublisherSecurityMode = SecurityType.NTAuthentication;
        // The publication, the subscriber name and the publisher database all use the same name
        // string.
        rep.Publication = publisherDatabase;
        rep.Subscriber = publisherDatabase;
        // The subscriber is the same file that SQL reads, so a successful merge changes what
        // pobierz loads next.
        rep.SubscriberConnectionString = @"Data Source="+pathsdf;
        sciezka=pathsdf;
                
        // When the file exists it is merged directly. Without it, AddSubscription with
        // CreateDatabase creates the file and the following Synchronize fills it.
        if (File.Exists(sciezka))
        {
           try
            {
                    rep.Synchronize();

            }


            catch (SqlCeException sqlExc)
            {
                // Every SqlCeException is reported as the server being off and flagged, whatever
                // its cause.
                MessageBox.Show("Serwer jest wyłączony! ", "Powiadomienie",
          MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                bladsynchronizacji =1;
            }
        
        } 
        else
        {
            {
            try
            {
                    rep.AddSubscription(AddOption.CreateDatabase);
                    rep.Synchronize();

            }


            catch (SqlCeException sqlExc)
            {
                MessageBox.Show("Serwer jest wyłączony! ", "Powiadomienie",
          MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                bladsynchronizacji= 1;
            }
       }

        }

        // The reload and the confirmation happen only when neither branch set the failure flag.
        if (bladsynchronizacji == 0)
        {
            pobierz();
                   MessageBox.Show("Wykonałem Synchronizacje!", "Powiadomienie",
          MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }
        rep.Dispose();
        Cursor.Current = Cursors.Default;
        }
       

        private void menuItem7_Click(object sender, System.EventArgs e)
        {
            oprogramie o = new oprogramie();
            o.ShowDialog();
        }



        /// <summary>
        /// Covers the whole form with label1 and a notice while the primary screen is wider than it
        /// is tall, and hides the label otherwise. The test uses the screen bounds, not the form
        /// size.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            if (Screen.PrimaryScreen.Bounds.Width > Screen.PrimaryScreen.Bounds.Height)
            {
                label1.Visible = true;
                label1.BringToFront();
                label1.Text = " \n POWER STOKI \n CZECHY \n \n Opcja pozioma nie aktywna!" ;
            }
            else
            {
                label1.Visible = false;
            }
        }

        private void menuItem3_Click(object sender, EventArgs e)
        {
            test2 t2 = new test2();
            t2.ShowDialog();
        }

        /// <summary>
        /// Opens the nosal search dialog modally; the row it picks is selected by rysuj on its next
        /// run, not here.
        /// </summary>
        private void menuItem10_Click(object sender, EventArgs e)
        {
            nosal n = new nosal();
            n.ShowDialog();
            
        }

        private void menuItem5_Click(object sender, EventArgs e)
        {
            powernartyvga.narty n = new powernartyvga.narty();
            n.ShowDialog();
        }

        private void menuItem11_Click(object sender, EventArgs e)
        {
            powernartyvga.pdaclub p=new powernartyvga.pdaclub();
            p.ShowDialog();

        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer-built layout. listView1 starts hidden until timer1_Tick shows it, pictureBox1
		/// and label1 both fill the form, and contextMenu1 is both the form's own context menu and
		/// the one Form1_MouseDown shows.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.button3 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(480, 588);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// listView1
			// 
			this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.listView1.Columns.Add(this.columnHeader1);
			this.listView1.Columns.Add(this.columnHeader2);
			this.listView1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.listView1.FullRowSelect = true;
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listView1.Location = new System.Drawing.Point(0, 0);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(480, 310);
			this.listView1.TabIndex = 2;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.Visible = false;
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Stok";
			this.columnHeader1.Width = 200;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Miejscowość";
			this.columnHeader2.Width = 238;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.Add(this.menuItem2);
			this.contextMenu1.MenuItems.Add(this.menuItem8);
			this.contextMenu1.MenuItems.Add(this.menuItem1);
			this.contextMenu1.MenuItems.Add(this.menuItem9);
			this.contextMenu1.MenuItems.Add(this.menuItem4);
			this.contextMenu1.MenuItems.Add(this.menuItem7);
			this.contextMenu1.MenuItems.Add(this.menuItem10);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "O stoku";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Text = "-";
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Synchronizacja";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click_1);
			// 
			// menuItem9
			// 
			this.menuItem9.Text = "-";
			// 
			// menuItem4
			// 
			this.menuItem4.MenuItems.Add(this.menuItem5);
			this.menuItem4.MenuItems.Add(this.menuItem6);
			this.menuItem4.MenuItems.Add(this.menuItem11);
			this.menuItem4.Text = "Partnerzy";
			// 
			// menuItem5
			// 
			this.menuItem5.Text = "Narty.pl";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Text = "Automapa";
			// 
			// menuItem11
			// 
			this.menuItem11.Text = "PdaClub.pl";
			this.menuItem11.Click += new System.EventHandler(this.menuItem11_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Text = "O programie";
			this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Text = "Wyszukaj";
			this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);
			// 
			// button3
			// 
			this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.button3.BackColor = System.Drawing.SystemColors.GrayText;
			this.button3.Location = new System.Drawing.Point(2, 578);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(1, 1);
			this.button3.TabIndex = 22;
			this.button3.Text = "button3";
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(480, 588);
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.label1.Visible = false;
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(480, 588);
			this.ContextMenu = this.contextMenu1;
			this.ControlBox = false;
			this.Controls.Add(this.button3);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.label1);
			this.KeyPreview = true;
			this.Location = new System.Drawing.Point(0, 52);
			this.MinimizeBox = false;
			this.Name = "Form1";
			this.Text = "PowerStokiSłowacja";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form1_Paint);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
			this.Resize += new System.EventHandler(this.Form1_Resize);
			this.ResumeLayout(false);

		}

/// <summary>
/// Probes an HTTP address before a sync is attempted: Once makes a single request, and Multiple
/// repeats it.
/// </summary>
public class CheckConnection
{
    /// <summary>
    /// Returns true only when GetResponse succeeds with status 200 OK. A WebException (error
    /// status, timeout or no network) or any other exception gives false. The request is aborted as
    /// soon as the response arrives, so only the status is checked and the body is not read.
    /// </summary>
    public static bool Once(string targetAddress)
    {
        
        HttpWebRequest myRequest;
        HttpWebResponse myResponse;
        // Starts as false, so every path that does not reach the status check returns false.
        bool connectionExists = false;

        try
        {
            // Attempt to create the HttpWebRequest.
            myRequest = (HttpWebRequest)WebRequest.Create(targetAddress);

            // Attempt to get a response.
            myResponse = (HttpWebResponse)myRequest.GetResponse();

            // If we get this far, abort the request

            myRequest.Abort();
         

            // Check the response status code, and set the bool accordingly.
            if (myResponse.StatusCode == HttpStatusCode.OK)
            {
                connectionExists = true;
            }

            // Close the reponse stream too.
            myResponse.GetResponseStream().Close();

        }
        catch (WebException webEx)
        {
            // A WebException will be raised if the Status of the 
            // response is not "OK". Its response is closed, so it does not keep the connection.
            if (webEx.Response != null) webEx.Response.Close();

            // Make sure the reference to connection is false 
            // at this point.
            connectionExists = false;
        }
        catch (Exception)
        {
            // Covers other failures, such as an address that WebRequest.Create cannot parse.
            connectionExists = false;
        }
        finally
        {
            // Make sure the objects are set back to null before exiting.
            myRequest = null;
            myResponse = null;
        }

        // Return the result.
        return connectionExists;
    }
    

    /// <summary>
    /// Calls Once up to timesToCheck times and stops at the first success. With 10, as both callers
    /// pass, an unreachable server costs ten failed requests before false is returned. Zero or a
    /// negative count returns false without making any request.
    /// </summary>
    public static bool Multiple(string targetAddress, int timesToCheck)
    {
        // Try the address, n times.
        for (int i = 0; i < timesToCheck; ++i)
        {
            if (Once(targetAddress) == true)
            {
                return true;
            }
        }
        return false;
    }
}

    }
}
