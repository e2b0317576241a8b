using System.Drawing;
using System.Windows.Forms;

namespace DotNetInterfaceUtilities
{
    public enum MeasureDirection
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// Places windows by the host's positions, which are given in twips
    /// </summary>
    public static class WindowSizeManager
    {
        private const int TWIPS_PER_INCH = 1440;

        /// <summary>
        /// Centers the form on the host's center point (in twips); without one, on the screen
        /// </summary>
        public static void SetStartingPosition(int centerX, int centerY, Form form)
        {
            if (centerX <= 0 || centerY <= 0)
            {
                form.StartPosition = FormStartPosition.CenterScreen;
                return;
            }
            form.StartPosition = FormStartPosition.Manual;
            int x = centerX * GetDpi(MeasureDirection.Horizontal) / TWIPS_PER_INCH;
            int y = centerY * GetDpi(MeasureDirection.Vertical) / TWIPS_PER_INCH;
            form.Location = new Point(x - form.Width / 2, y - form.Height / 2);
        }

        public static int ConvertPixelsToTwips(int pixels, MeasureDirection direction)
        {
            return pixels * TWIPS_PER_INCH / GetDpi(direction);
        }

        private static int GetDpi(MeasureDirection direction)
        {
            using (Graphics g = Graphics.FromHwnd(System.IntPtr.Zero))
            {
                return (int)(direction == MeasureDirection.Horizontal ? g.DpiX : g.DpiY);
            }
        }
    }
}
