/*
 * Reports on the attached displays and captures screen pixels into bitmaps through the Windows
 * Forms Screen and Graphics APIs.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Alrivel.Jade.Env
{
    public static class ScreenManager
    {
        public static bool HasSingleScreen
        {
            get
            {
                return Screen.AllScreens.Length == 1;
            }
        }

        /// <summary>
        /// Adds both the width and the height of every screen. Two 1920x1080 screens give 3840x2160
        /// whatever their arrangement, and no screens leaves Size.Empty.
        /// </summary>
        public static Size CalcCompleteScreenSize()
        {
            var size = Size.Empty;
            foreach (var screen in Screen.AllScreens)
            {
                size.Width += screen.Bounds.Width;
                size.Height += screen.Bounds.Height;
            }
            return size;
        }

        public static System.Windows.Size CalcCompleteScreenSizeD()
        {
            return CalcCompleteScreenSize().ConvertToDoubleSize();
        }

        public static Bitmap CreateScreenshot()
        {
            // Captures the bounds of the screen that contains point (0,0).
            return CreateScreenshot(Screen.GetBounds(Point.Empty));
        }

        public static Bitmap CreateScreenshot(Rectangle bounds)
        {
            // An empty rectangle returns null without creating a bitmap. Otherwise the caller
            // receives a new Bitmap with the copied pixels and owns it.
            if (bounds.IsEmpty)
            {
                return null;
            }

            var bitmap = new Bitmap(bounds.Width, bounds.Height);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
            }
            return bitmap;
        }
    }
}
