using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using powernarty;
using Xunit;

namespace tests
{
    /// <summary>
    /// The "O stoku" card (form test) of the slope selected in Form1; its bands are tapped at
    /// the height given as a fraction of the client area.
    /// </summary>
    public class TestTests
    {
        static test Card(int slope)
        {
            Form1.zazn = slope;
            test card = new test();
            card.Show();
            // Pumping messages for 200 ms lets the shown form settle before it is tapped or
            // clicked.
            Ui.Pump(200);
            return card;
        }

        static List<string> TapBand(test card, double height, DialogResult answer, Action<Form> dialog = null)
        {
            // The tap lands at the horizontal centre; with height 0.08 and a 200 pixel client area
            // it hits y = 16. The list holds the text of each message box the tap opened.
            return Ui.Modal(() => Ui.Tap(card, card.ClientSize.Width / 2, (int)(card.ClientSize.Height * height)), answer, dialog);
        }

        static PictureBox Picture(test card)
        {
            // Single also fails the test unless the card holds exactly one picture box.
            return card.Controls.OfType<PictureBox>().Single();
        }

        [Fact]
        public void ShowAndHideThePhoto()
        {
            using (test card = Card(4))
            {
                // The first menu item toggles the photo and its caption; the second closes the
                // card, which disposes it.
                MenuItem pokaz = card.Menu.MenuItems[0];
                pokaz.PerformClick();
                Assert.True(Picture(card).Visible);
                Assert.Equal("Ukryj", pokaz.Text);
                pokaz.PerformClick();
                Assert.False(Picture(card).Visible);
                card.Menu.MenuItems[1].PerformClick();
                Assert.True(card.IsDisposed);
            }
        }

        [Fact]
        public void WebcamIsFetchedAndShown()
        {
            string file;
            TcpListener server = Ui.Server("", out file);
            using (test card = Card(2))
            {
                // An empty list means the download raised no message box.
                Assert.Empty(TapBand(card, 0.08, DialogResult.OK));
                Assert.True(Picture(card).Visible);
                Assert.Equal(320, Picture(card).Image.Width);
                Assert.True(File.Exists(Path.Combine(Ui.Folder, "stoki", "cam.jpg")));
            }
            server.Stop();
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void WebcamThatCannotBeFetchedSaysSoOnceAndShowsNoPicture(bool serverDown)
        {
            string file, cam = Path.Combine(Ui.Folder, "stoki", "cam.jpg");
            TcpListener server = Ui.Server("", out file);
            if (serverDown)
                server.Stop();
            else
            {
                // The picture arrives, but cam.jpg cannot be written.
                File.Delete(cam);
                // A directory named cam.jpg makes writing that file fail.
                Directory.CreateDirectory(cam);
            }
            try
            {
                using (test card = Card(2))
                {
                    // Single fails if the error box appears more than once, so the error is
                    // checked to be reported only once.
                    Assert.StartsWith("Błąd połączenia", TapBand(card, 0.08, DialogResult.OK).Single());
                    Assert.False(Picture(card).Visible);
                }
            }
            finally
            {
                server.Stop();
                // Only the case with a running server created the cam.jpg directory; removing it
                // lets later webcam tests write the file.
                if (!serverDown)
                    Directory.Delete(cam);
            }
        }

        [Theory]
        [InlineData(1, 0.08, "Brak widoku")]
        [InlineData(3, 0.7, "Brak adresu email")]
        [InlineData(0, 0.28, "W tym miejscu AutoMapa prowadzi to celu!")]
        public void BandsWithoutAnEntryOnlySaySo(int slope, double band, string message)
        {
            using (test card = Card(slope))
            {
                Assert.Equal(new[] { message }, TapBand(card, band, DialogResult.OK));
                Assert.False(Picture(card).Visible);
            }
        }

        [Fact]
        public void CallDialsTheSlopesNumber()
        {
            TextWriter output = Console.Out;
            StringWriter dialled = new StringWriter();
            // The dialled number is read from captured console output; the finally restores the
            // real writer even when the tap throws.
            Console.SetOut(dialled);
            try
            {
                using (test card = Card(5))
                    Assert.Equal(new[] { "Czy chcesz się połączyć z informacją" }, TapBand(card, 0.5, DialogResult.Yes));
            }
            finally { Console.SetOut(output); }
            Assert.Contains("+421415695643", dialled.ToString());
        }

        [Fact]
        public void EmailIsWrittenToTheSlopeAndSent()
        {
            string outbox = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "outbox");
            // The outbox is emptied first so that the single file afterwards is the mail this test
            // sends.
            if (Directory.Exists(outbox))
                Directory.Delete(outbox, true);
            using (test card = Card(6))
                TapBand(card, 0.7, DialogResult.OK, dialog =>
                {
                    Assert.Contains("Do: scr@velkaraca.sk", dialog.Controls.OfType<Label>().Select(l => l.Text));
                    // Ordered by vertical position, the upper field is the subject and the lower
                    // one the body.
                    TextBox[] fields = dialog.Controls.OfType<TextBox>().OrderBy(t => t.Top).ToArray();
                    fields[0].Text = "Noclegi";
                    fields[1].Text = "Czy są wolne pokoje?";
                    dialog.Menu.MenuItems[0].PerformClick();
                });
            Assert.Equal("scr@velkaraca.sk", test.email);
            string mail = File.ReadAllText(Directory.GetFiles(outbox).Single());
            Assert.Contains("To: scr@velkaraca.sk", mail);
            Assert.Contains("Subject: Noclegi", mail);
            Assert.EndsWith("Czy są wolne pokoje?", mail);
        }
    }
}
