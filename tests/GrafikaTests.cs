/*
 * Draws with the grafika helpers onto 100 by 100 bitmaps and reads back single pixels to check
 * gradient direction, rounded corners, alpha blending over the background and colour-key
 * transparency. Each Graphics is disposed before the pixels are read.
 */
using System.Drawing;
using System.Drawing.Imaging;
using powernartyvga;
using Xunit;

namespace tests
{
    public class GrafikaTests
    {
        /// <summary>
        /// Returns a fresh 100 by 100 bitmap filled with background, so anything a helper leaves
        /// untouched keeps that colour.
        /// </summary>
        static Bitmap Canvas(Color background)
        {
            Bitmap canvas = new Bitmap(100, 100);
            using (Graphics g = Graphics.FromImage(canvas))
                g.Clear(background);
            return canvas;
        }

        [Fact]
        public void GradientRunsFromTopToBottom()
        {
            using (Bitmap canvas = Canvas(Color.White))
            {
                using (Graphics g = Graphics.FromImage(canvas))
                    grafika.DrawGradientRoundedRectangle(g, new Rectangle(10, 10, 80, 80), Color.Black, Color.Blue, Color.White, new Size(10, 10));
                Assert.True(canvas.GetPixel(50, 12).B < 40);
                Assert.True(canvas.GetPixel(50, 87).B > 215);
                // Pixel (11,11) lies inside the 10 by 10 corner of a rectangle starting at
                // (10,10), so it stays white.
                Assert.Equal(Color.White.ToArgb(), canvas.GetPixel(11, 11).ToArgb());
            }
        }

        [Fact]
        public void AlphaBlendsWithWhatIsUnder()
        {
            using (Bitmap canvas = Canvas(Color.White))
            {
                using (Graphics g = Graphics.FromImage(canvas))
                {
                    grafika.DrawRoundedRectangleAlpha(g, Color.Black, Color.Black, new Rectangle(0, 0, 50, 100), new Size(0, 0), 100);
                    grafika.DrawGradientRoundedRectangleAlpha(g, new Rectangle(50, 0, 50, 100), Color.Black, Color.Black, Color.Black, new Size(0, 0), 150);
                }
                // Alpha 100 over white leaves red near 255 × (255 − 100) / 255 = 155; the right
                // half, at alpha 150, gives about 105.
                Assert.InRange(canvas.GetPixel(25, 50).R, 150, 160);
                Assert.InRange(canvas.GetPixel(75, 50).R, 100, 110);
            }
        }

        [Fact]
        public void KeyColourOfTheTopLeftPixelIsTransparent()
        {
            using (Bitmap canvas = Canvas(Color.Red))
            using (Bitmap picture = new Bitmap(10, 10, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(picture))
                {
                    g.Clear(Color.White);
                    g.FillRectangle(Brushes.Blue, 5, 5, 5, 5);
                }
                using (Graphics g = Graphics.FromImage(canvas))
                    grafika.DrawImageTransparent(g, picture, new Rectangle(0, 0, 100, 100));
                // The 10 by 10 picture is stretched tenfold, so (20,20) samples source pixel
                // (2,2), which is white like the top-left key pixel, and the red canvas shows
                // through; (80,80) samples the blue square.
                Assert.Equal(Color.Red.ToArgb(), canvas.GetPixel(20, 20).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), canvas.GetPixel(80, 80).ToArgb());
            }
        }
    }
}
