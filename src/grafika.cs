using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace powernartyvga
{
    /// <summary>
    /// Drawing helpers shared by the screens: the lower half of Form1 and the card in test are
    /// drawn with them.
    /// </summary>
    public static class grafika
    {
        public static void SetThemeStyle(ListView lista)
        {
            lista.BackColor = Color.Ivory;
            lista.ForeColor = Color.Black;
        }

        /// <summary>
        /// Draws the picture scaled into the rectangle; the colour of its top left pixel is the
        /// key colour and is left transparent.
        /// </summary>
        public static void DrawImageTransparent(Graphics g, Bitmap obraz, Rectangle prostokat)
        {
            // The copy has an alpha channel, so the key colour can be made transparent in any
            // picture, a JPEG too.
            using (Bitmap kopia = new Bitmap(obraz))
            {
                kopia.MakeTransparent(obraz.GetPixel(0, 0));
                g.DrawImage(kopia, prostokat);
            }
        }

        public static void DrawRoundedRectangleAlpha(Graphics g, Color wypelnienie, Color ramka, Rectangle prostokat, Size rog, int alpha)
        {
            using (GraphicsPath sciezka = Zaokraglony(prostokat, rog))
            using (SolidBrush pedzel = new SolidBrush(Color.FromArgb(alpha, wypelnienie)))
            using (Pen pioro = new Pen(ramka))
            {
                g.FillPath(pedzel, sciezka);
                g.DrawPath(pioro, sciezka);
            }
        }

        public static void DrawGradientRoundedRectangle(Graphics g, Rectangle prostokat, Color poczatek, Color koniec, Color ramka, Size rog)
        {
            DrawGradientRoundedRectangleAlpha(g, prostokat, poczatek, koniec, ramka, rog, 255);
        }

        /// <summary>
        /// Fills from poczatek at the top to koniec at the bottom, at opacity alpha (0..255).
        /// </summary>
        public static void DrawGradientRoundedRectangleAlpha(Graphics g, Rectangle prostokat, Color poczatek, Color koniec, Color ramka, Size rog, int alpha)
        {
            // A gradient needs an area: with a width under 240 the callers' rectangles are empty.
            if (prostokat.Width <= 0 || prostokat.Height <= 0)
                return;
            using (GraphicsPath sciezka = Zaokraglony(prostokat, rog))
            using (LinearGradientBrush pedzel = new LinearGradientBrush(prostokat, Color.FromArgb(alpha, poczatek), Color.FromArgb(alpha, koniec), LinearGradientMode.Vertical))
            using (Pen pioro = new Pen(ramka))
            {
                g.FillPath(pedzel, sciezka);
                g.DrawPath(pioro, sciezka);
            }
        }

        private static GraphicsPath Zaokraglony(Rectangle r, Size rog)
        {
            GraphicsPath sciezka = new GraphicsPath();
            if (rog.Width <= 0 || rog.Height <= 0)
            {
                sciezka.AddRectangle(r);
                return sciezka;
            }
            sciezka.AddArc(r.X, r.Y, rog.Width, rog.Height, 180, 90);
            sciezka.AddArc(r.Right - rog.Width, r.Y, rog.Width, rog.Height, 270, 90);
            sciezka.AddArc(r.Right - rog.Width, r.Bottom - rog.Height, rog.Width, rog.Height, 0, 90);
            sciezka.AddArc(r.X, r.Bottom - rog.Height, rog.Width, rog.Height, 90, 90);
            sciezka.CloseFigure();
            return sciezka;
        }
    }
}
