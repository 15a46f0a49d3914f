/*
 * Shows the contact details of one entry out of eleven, chosen by the index tt that each paint
 * copies from Form1.zazn, and acts on taps over those details. Six static parallel arrays hold the
 * name, address, e-mail, phone, website and webcam address for each entry. test_Paint draws them
 * over the entry's photo from the stoki folder, and test_MouseDown maps the same screen bands back
 * to actions: downloading the webcam picture, calling, opening test2 for e-mail, or opening the
 * website. The menu toggles the full photo in pictureBox1, and a double-click on that picture
 * starts a timer that enlarges it step by step. The static fields tt, powieksz, etappowiekszania,
 * w, h and atimers are shared by the paint, menu, timer and click handlers.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.WindowsMobile.Telephony;
using System.Data.SqlServerCe;
using System.Reflection;

namespace powernarty
{
    public class test : System.Windows.Forms.Form
    {
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private Label label1;
        private PictureBox pictureBox1;

        public static string email;
        /// <summary>
        /// Created in test_Load and held statically; the double-click, click and tick handlers
        /// enable, disable and retime it.
        /// </summary>
        public static Timer atimers;
        /// <summary>
        /// Folder of the executing assembly, set in the constructor; the photos and the downloaded
        /// webcam picture are read and written under its stoki subfolder.
        /// </summary>
        public static string sciezkaprogramu;

        /// <summary>
        /// All six arrays share one index, tt, and each holds 11 entries; an entry added to one
        /// must be added at the same position in every array, along with a matching
        /// stoki/&lt;index&gt;.jpg photo. The string "brak" marks a missing value and is checked
        /// for by test_MouseDown.
        /// </summary>
        public static string[] nazwastoku = { "Jasna", "Martinske Hole", "Donovaly", "Drenica", "Ruzomberok", "Vratna", "Wielka Racza", "Strbske Pleso", "Jasenska", "Kubínska Hoľa", "Orava" };
        public static string[] adresstoku = { "Demänovská Dolina 72 031 01 Liptovský Mikuláš 1", "Martinske Hole Štefánika 6 036 01 Martin", "Pod Magurou 801 976 39 Donovaly", "Drienica 63 083 01 Sabinov 1", "Ruzomberok", "Sv.Martina 294 Terchová", "Dedovka 40 023 01 Ošcadnica", "059 85 Štrbské Pleso", "Dulice 385 038 11 Belá", "Široká 381 027 41 Oravský Podzámok", "029 57 Oravská Lesná" };
        public static string[] emailstoku = { "info@jasna.sk", "info@martinky.com", "info@parksnow.sk", "brak", "skipark@skipark.sk", "infocentrum@vratna.sk", "scr@velkaraca.sk", "infotatry@parksnow.sk", "jased@jasenskadolina.sk", "info@kubinska.sk", "brak" };
        public static string[] telefonstoku = { "+421445591505", "+421434306000", "+421484199881", "+421514584270", "+421444322606", "+421415695643", "+421414382120", "+421524492343", "+421434297717", "+421915770053", "brak" };
        public static string[] wwwstoku = { "www.jasna.sk", "www.martinky.com", "www.parksnow.sk", "www.skidrienica.sk", "www.skipark.sk", "www.vratna.sk", "www.velkaraca.sk", "www.parksnow.sk", "www.jasenskadolina.sk", "www.skikubinskahola.sk", "www.oravasnow.sk" };
        /// <summary>
        /// Entries other than "brak" are fetched by DownloadImageFile when the header band is
        /// tapped.
        /// </summary>
        public static string[] kamera = { "http://www.holidayinfo.sk/camera.cgi?c=198", "brak", "http://www.holidayinfo.sk/camera.cgi?c=451", "http://www.holidayinfo.sk/camera.cgi?c=46518", "http://www.holidayinfo.sk/camera.cgi?c=548&size=0", "http://www.vratna.sk/wcam/web_vratna.jpg", "http://www.holidayinfo.sk/camera.cgi?c=710", "http://www.holidayinfo.sk/camera.cgi?c=465", "brak", "http://www.holidayinfo.sk/camera.cgi?c=1136486", "http://www.oravasnow.sk/webcam/online1.jpg" };

        /// <summary>
        /// tt is the current index. powieksz is 1 while a zoom is running, and test_Paint draws
        /// nothing then. etappowiekszania is 0 before any zoom, 1 when a zoom is about to start,
        /// and 2 once it has run. w and h hold the current zoom size.
        /// </summary>
        public static int tt, etappowiekszania = 0, w, h, powieksz = 0;

        [DllImport("armv4iAmApi.dll")]
        public static extern bool AmShowMap(CGeoPoint ptCenter, double dfScale);

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Passed by value to AmShowMap. As a C# struct it has sequential layout by default, so
        /// longitude is marshalled before latitude, and the field order must stay as it is.
        /// </summary>
        public struct CGeoPoint
        {
            public double dfGLongitude;
            public double dfGLatitude;
            public CGeoPoint(double longnit, double latitu)
            {
                dfGLongitude = longnit;
                dfGLatitude = latitu;
            }
        }


        /// <summary>
        /// The label and the picture box both start hidden, so the first paint draws straight onto
        /// the form. pictureBox1 is added before label1 and so sits above it until test_Resize
        /// brings the label to the front.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            label1 = new Label();
            this.pictureBox1 = new PictureBox();
            this.SuspendLayout();
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            this.menuItem1.Text = "Pokaż";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            this.menuItem2.Text = "Wróć";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            this.label1.BackColor = System.Drawing.Color.DarkGray;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Courier New", 16F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(480, 536);
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.label1.Visible = false;
            this.pictureBox1.Location = new Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(480, 536);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.Visible = false;
            this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click_1);
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.Controls.Add(pictureBox1);
            this.Controls.Add(this.label1);
            KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.mainMenu1;
            this.Name = "test";
            this.Text = "test";
            this.Load += new System.EventHandler(this.test_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.test_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.test_MouseDown);
            this.Resize += new System.EventHandler(this.test_Resize);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;

        public test()
        {
            InitializeComponent();
            // Set here, before the form is shown, because the first paint already builds the photo
            // path from it.
            sciezkaprogramu = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        }


        private void test_Paint(object sender, PaintEventArgs e)
        {

            int widthratio;


            if (powieksz == 0)
            {
                // Layout is given in units of a 240-pixel-wide screen. Integer division gives 2 on
                // a 480-pixel client, so x 17 becomes 34 and width 206 becomes 412; a client under
                // 240 pixels wide gives 0.
                widthratio = (this.ClientSize.Width / 240);

                // Read again on every paint, so the click and menu handlers act on the index last
                // drawn.
                tt = Form1.zazn;
                Graphics g = e.Graphics;
                // With tt equal to 3, the file read is stoki/3.jpg under sciezkaprogramu.
                Bitmap bitmap = new Bitmap(sciezkaprogramu + "/stoki/" + tt + ".jpg");


                powernartyvga.grafika.DrawImageTransparent(g, bitmap, new System.Drawing.Rectangle(0, 0, this.ClientSize.Width, this.ClientSize.Height));
                bitmap.Dispose();
                // With a 536-pixel client, the panel starts at 536/26 = 20 and is 268 + 178 + 53 =
                // 499 high.
                powernartyvga.grafika.DrawGradientRoundedRectangleAlpha(g, new Rectangle((widthratio * 17), this.ClientSize.Height / 26, (widthratio * 206), (this.ClientSize.Height / 2 + this.ClientSize.Height / 3 + this.ClientSize.Height / 10)), Color.Black, Color.Black, Color.SlateGray, new Size(widthratio * 20, widthratio * 20), 150);
                // This header box, at y 536/20 = 26 with height 536/9 = 59, is the same band that
                // test_MouseDown treats as the webcam button.
                powernartyvga.grafika.DrawGradientRoundedRectangle(g, new Rectangle((widthratio * 17), this.ClientSize.Height / 20, (widthratio * 206), this.ClientSize.Height / 9), Color.Silver, Color.Ivory, Color.Gray, new Size(widthratio * 15, widthratio * 15));



                StringFormat myFormat = new StringFormat();
                myFormat.Alignment = StringAlignment.Center;
                myFormat.LineAlignment = StringAlignment.Center;

                StringFormat myFormat1 = new StringFormat();
                myFormat1.Alignment = StringAlignment.Center;


                g.DrawString(nazwastoku[tt], new Font(FontFamily.GenericSerif, 10, FontStyle.Bold), new SolidBrush(Color.Black), new RectangleF(widthratio * 17, this.ClientSize.Height / 20, (widthratio * 215), (this.ClientSize.Height / 9)), myFormat);

                g.DrawString(adresstoku[tt], new Font(FontFamily.GenericSerif, 9, FontStyle.Bold), new SolidBrush(Color.White), new RectangleF(widthratio * 25, this.ClientSize.Height / 5, (widthratio * 190), (this.ClientSize.Height / 6)), myFormat1);


                // Rows start at (Height/5)*k in integer arithmetic: 107, 214, 321 and 428 for a
                // 536-pixel client. Each dashed line sits Height/40 (13) above its row, at 201,
                // 308 and 415.
                Pen grayPen = new Pen(Color.Silver, widthratio);
                grayPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                g.DrawLine(grayPen, widthratio * 20, (this.ClientSize.Height / 5 * 2) - (this.ClientSize.Height / 40), (widthratio * 220), (this.ClientSize.Height / 5 * 2) - (this.ClientSize.Height / 40));

                g.DrawString(telefonstoku[tt], new Font(FontFamily.GenericSerif, 9, FontStyle.Bold), new SolidBrush(Color.White), new RectangleF(widthratio * 25, (this.ClientSize.Height / 5 * 2), (widthratio * 190), (this.ClientSize.Height / 6)), myFormat);
                g.DrawLine(grayPen, widthratio * 20, (this.ClientSize.Height / 5 * 3) - (this.ClientSize.Height / 40), (widthratio * 220), (this.ClientSize.Height / 5 * 3) - (this.ClientSize.Height / 40));

                // Texts over 25 characters are drawn at 7 points instead of 9.
                if (emailstoku[tt].Length > 25)
                    g.DrawString(emailstoku[tt], new Font(FontFamily.GenericSerif, 7, FontStyle.Bold), new SolidBrush(Color.White), new RectangleF(widthratio * 25, (this.ClientSize.Height / 5 * 3), (widthratio * 190), (this.ClientSize.Height / 6)), myFormat);
                else
                    g.DrawString(emailstoku[tt], new Font(FontFamily.GenericSerif, 9, FontStyle.Bold), new SolidBrush(Color.White), new RectangleF(widthratio * 25, (this.ClientSize.Height / 5 * 3), (widthratio * 190), (this.ClientSize.Height / 6)), myFormat);
                g.DrawLine(grayPen, widthratio * 20, (this.ClientSize.Height / 5 * 4) - (this.ClientSize.Height / 40), (widthratio * 220), (this.ClientSize.Height / 5 * 4) - (this.ClientSize.Height / 40));

                if (wwwstoku[tt].Length > 25)
                    g.DrawString(wwwstoku[tt], new Font(FontFamily.GenericSerif, 7, FontStyle.Bold), new SolidBrush(Color.White), new RectangleF(widthratio * 25, (this.ClientSize.Height / 5 * 4), (widthratio * 190), (this.ClientSize.Height / 6)), myFormat);
                else
                    g.DrawString(wwwstoku[tt], new Font(FontFamily.GenericSerif, 9, FontStyle.Bold), new SolidBrush(Color.White), new RectangleF(widthratio * 25, (this.ClientSize.Height / 5 * 4), (widthratio * 190), (this.ClientSize.Height / 6)), myFormat);


                // g belongs to the paint event and is left for it to dispose.
                grayPen.Dispose();
                myFormat.Dispose();
                myFormat1.Dispose();
            }
        }


        private void test_MouseDown(object sender, MouseEventArgs e)
        {
            // Taps count only between x 50 and 150 in 240-wide units, which is 100 to 300 on a 480
            // client. The vertical bands are the drawn rows shifted up by Height/30; with 536 that
            // is 17, so the phone band runs from 197 to 304.
            int widthratio = (this.ClientSize.Width / 240);

            if (e.X > (widthratio * 50) && e.X < (widthratio * 150) && e.Y > (this.ClientSize.Height / 20) && e.Y < (this.ClientSize.Height / 9))
            {
                if (kamera[tt] == "brak")
                    MessageBox.Show("Brak widoku");
                else
                {
                    // After an error DownloadImageFile leaves Image null, so the picture box
                    // becomes visible only when a picture was loaded.
                    DownloadImageFile(kamera[tt]);
                    pictureBox1.Visible = pictureBox1.Image != null;
                    pictureBox1.Size = new System.Drawing.Size(this.ClientSize.Width, this.ClientSize.Height);

                }
            }

            // The address row only shows a message.
            if (e.X > (widthratio * 50) && e.X < (widthratio * 150) && e.Y > (this.ClientSize.Height / 5) - (this.ClientSize.Height / 30) && e.Y < (this.ClientSize.Height / 5 * 2) - (this.ClientSize.Height / 30))
            {
                MessageBox.Show("W tym miejscu AutoMapa prowadzi to celu!", "W przygotowaniu!");
            }

            if (e.X > (widthratio * 50) && e.X < (widthratio * 150) && e.Y > (this.ClientSize.Height / 5 * 2) - (this.ClientSize.Height / 30) && e.Y < (this.ClientSize.Height / 5 * 3) - (this.ClientSize.Height / 30))
            {
                if (telefonstoku[tt] == "brak")
                    MessageBox.Show("Brak numeru");
                else
                {
                    // Phone comes from the Windows Mobile telephony library; Talk dials only after
                    // the user answers Yes.
                    Phone phone1 = new Phone();
                    DialogResult dialogResult1 = MessageBox.Show("Czy chcesz się połączyć z informacją", "Wykonywanie połączeń", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    if (dialogResult1 == DialogResult.Yes)
                    {
                        phone1.Talk(telefonstoku[tt]);
                    }
                }
            }

            if (e.X > (widthratio * 50) && e.X < (widthratio * 150) && e.Y > (this.ClientSize.Height / 5 * 3) - (this.ClientSize.Height / 30) && e.Y < (this.ClientSize.Height / 5 * 4) - (this.ClientSize.Height / 30))
            {
                if (emailstoku[tt] == "brak")
                    MessageBox.Show("Brak adresu email");
                else
                {
                    // The address is handed over through the static email field, so it must be set
                    // before test2 is created and shown.
                    email = emailstoku[tt];
                    test2 t2 = new test2();
                    t2.ShowDialog();
                }
            }
            if (e.X > (widthratio * 50) && e.X < (widthratio * 150) && e.Y > (this.ClientSize.Height / 5 * 4) - (this.ClientSize.Height / 30) && e.Y < (this.ClientSize.Height / 5 * 5) - (this.ClientSize.Height / 30))
            {
                if (wwwstoku[tt] == "brak")
                    MessageBox.Show("Brak stony");
                else
                {
                    DialogResult dialogResult1 = MessageBox.Show("Czy chcesz otworzyć stronę www stoku?", "Uwaga pobieranie danych!", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    if (dialogResult1 == DialogResult.Yes)
                    {
                        // Launch Internet Explorer
                        ProcessStartInfo psi = new ProcessStartInfo();
                        psi.FileName = "/Windows/IExplore.exe";
                        // The address is passed as stored in wwwstoku, without a scheme.
                        psi.Arguments = wwwstoku[tt];
                        Process.Start(psi);
                    }
                }
            }

        }
        

        private void menuItem1_Click(object sender, EventArgs e)
        {
            // The bitmap is loaded on every click, even the one that hides it, so
            // pictureBox1.Image holds the current resort's photo before it is shown. The picture
            // it replaces is disposed, and hiding leaves no image set.
            Bitmap bitmap = new Bitmap(sciezkaprogramu + "/stoki/" + tt + ".jpg");
            if (pictureBox1.Image != null) pictureBox1.Image.Dispose();
            pictureBox1.Image = bitmap;
            // The menu text holds the toggle state: "Ukryj" means the picture is currently shown.
            if (menuItem1.Text == "Ukryj")
            {
            // Resetting powieksz lets test_Paint draw the details again.
            powieksz = 0;
            pictureBox1.Image = null;
            bitmap.Dispose();
            menuItem1.Text = "Pokaz";
            pictureBox1.Visible = false;
            }
            else
            {
            menuItem1.Text = "Ukryj";
            pictureBox1.Size = new System.Drawing.Size(this.ClientSize.Width, this.ClientSize.Height);
            pictureBox1.Visible = true;

            }
        }
        private void menuItem2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // Each tick grows both sides by a 24th of the client width, which is 20 pixels on a
            // 480 client.
            int skok = this.ClientSize.Width / 24;
            // An etappowiekszania value of 1 means a zoom has just been started by a double-click,
            // so the size restarts from the client area; 2 means it continues from the last w and h.
            if (etappowiekszania == 1)
            {
                w = this.ClientSize.Width;
                h = this.ClientSize.Height;
            }
            powieksz = 1;
            etappowiekszania = 2;
      
            // The first tick comes after 100 ms, and the interval then drops to 1 ms, so later
            // steps follow as fast as the timer fires.
            atimers.Interval = 1;
            w = w + (skok);
            h = h + (skok);
            pictureBox1.Size = new System.Drawing.Size(w, h);
            // With a 640 by 480 picture on a 480 by 536 client, h reaches 976 > 960 after 22
            // ticks, while w would need 41 ticks to pass 1280. The height therefore stops the zoom
            // here.
            if (w > pictureBox1.Image.Size.Width * 2 || h > pictureBox1.Image.Size.Height * 2)

            {
                atimers.Enabled = false;
                powieksz = 0;
            }

        }

        private void test_Load(object sender, EventArgs e)
        {
            // Only the timer object is created here; its Tick handler is attached in
            // pictureBox1_DoubleClick.
            atimers = new Timer();

            this.Text = "O stoku";
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            atimers.Enabled = false;
        }

        private void test_Resize(object sender, EventArgs e)
        {
            // Only the screen's shape is checked. When the screen is wider than tall, the label
            // fills the client area and is brought above the picture box.
            if ((Screen.PrimaryScreen.Bounds.Width > Screen.PrimaryScreen.Bounds.Height))
            {
                label1.Visible = true;
                label1.Size = new System.Drawing.Size(this.ClientSize.Width, this.ClientSize.Height); label1.BringToFront();
                label1.Text = " \n POWER STOKI \n CZECHY \n \n Opcja pozioma nie aktywna!";
            }
            else
            {
                label1.Visible = false;
            }
        }

        private void test_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Dispose();
        }


        private void pictureBox1_DoubleClick(object sender, EventArgs e)
        {
            // A double-click while a zoom has run (etappowiekszania is 2) stops the timer.
            // Otherwise the zoom starts again from the client size.
            if (etappowiekszania == 2)
            {
                etappowiekszania = 1;
                atimers.Enabled = false;

            }

            else
            {
                etappowiekszania = 1;
                // A new zoom first ticks after 100 ms; timer1_Tick then shortens the interval.
                atimers.Interval = 100;
                atimers.Enabled = true;
                // The handler is taken off before it is added, so it is attached once however
                // often the zoom starts.
                atimers.Tick -= new System.EventHandler(this.timer1_Tick);
                atimers.Tick += new System.EventHandler(this.timer1_Tick);


            }
        }

        private void pictureBox1_Click_1(object sender, EventArgs e)
        {
            // Stopping the timer leaves the picture at its current size, and etappowiekszania
            // keeps its value, so the next double-click takes the stop branch.
            atimers.Enabled = false;
        }

        /// <summary>
        /// Downloads the image at adres into stoki/cam.jpg next to the program, then shows it in
        /// pictureBox1. Errors are reported in a message box and not rethrown, and leave
        /// pictureBox1 without an image.
        /// </summary>
        public void DownloadImageFile(string adres)
            {
                // The catch blocks do not rethrow, so the cursor is restored at the end on every
                // path.
                Cursor.Current = Cursors.WaitCursor;
                // The previous picture is disposed first, so it no longer holds cam.jpg.
                if (pictureBox1.Image != null) pictureBox1.Image.Dispose();
                pictureBox1.Image = null;

                HttpWebRequest webRequest = null;
                HttpWebResponse webResponse = null;
                string downloadPath = sciezkaprogramu + "/stoki/cam.jpg";



                try
                {

                    // A 300 KB buffer is reused for each read, so larger pictures are copied in
                    // several passes.
                    byte[] data = new byte[1024 * 300];

                    webRequest = (HttpWebRequest)WebRequest.Create(adres);
                    webRequest.Method = "GET";
                    // The timeout is 120000 ms, two minutes.
                    webRequest.Timeout = 120000;
                    webResponse = (HttpWebResponse)webRequest.GetResponse();
                    // The status enum is compared by name; HttpStatusCode.OK's name is "OK", so
                    // only status 200 is saved. Any other status that does not throw leaves no
                    // image and shows no message.
                    if (webResponse.StatusCode.ToString().Equals("OK"))
                    {
                        Stream localStream = webResponse.GetResponseStream();



                        Stream targetStream = null;
                        bool pobrane = false;
                        try
                        {
                            // Deleting first makes OpenOrCreate start from an empty file, so no
                            // bytes of a longer previous picture remain after the new data.
                            if (System.IO.File.Exists(downloadPath))
                            {
                                System.IO.File.Delete(downloadPath);

                            }
                            targetStream = System.IO.File.Open(downloadPath, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);

                            // count starts at 1 so the loop runs at least once. Read returns 0 at
                            // the end of the stream, and that final Write of 0 bytes writes
                            // nothing.
                            int count = 1;
                            while (count != 0)
                            {
                                count = localStream.Read(data, 0, data.Length);
                                targetStream.Write(data, 0, count);
                                targetStream.Flush();
                            }
                            pobrane = true;
                        }
                        catch (Exception ex1)
                        {
                            // pobrane stays false here, so the partial file is not loaded.
                            MessageBox.Show("Błąd połączenia. Kod błędu :" + ex1.Message);
                        }
                        finally
                        {
                            if (targetStream != null) targetStream.Close();
                            targetStream = null;
                        }
                        // The file is opened only after targetStream is closed in the finally
                        // block, so the written data is complete on disk; after an error it is
                        // not opened at all.
                        if (pobrane) pictureBox1.Image = new Bitmap(downloadPath);


                    }
                }
                catch (Exception ex2)
                {
                    // A reply with an error status comes with the exception and is closed, so it
                    // does not keep the connection.
                    WebException webEx = ex2 as WebException;
                    if (webEx != null && webEx.Response != null) webEx.Response.Close();
                    MessageBox.Show("Błąd połączenia. Kod błędu :" + ex2.Message);
                }


                finally
                {
                    // The request needs no closing; only the reference is dropped.
                    if (webRequest != null)
                    {
                        webRequest = null;
                    }
                    if (webResponse != null)
                    {
                        // The response is closed on every path, including after the status check
                        // fails.
                        webResponse.Close();
                        webResponse = null;
                    }
                }

                Cursor.Current = Cursors.Default;
            }

    }
}
