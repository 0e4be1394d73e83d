/*
 * Supplies four images as static properties, each built on first read as a 16 by 16 fully
 * transparent bitmap and kept in its own field, so later reads return that same instance.
 */
using System.Drawing;

namespace BrimeDex.Properties
{
    /// <summary>
    /// Images of the program (in place of the generated resources class): blank placeholder
    /// bitmaps, created once on first use.
    /// </summary>
    internal class Resources
    {
        private static Bitmap notAvailableInThisMode;
        private static Bitmap na;
        private static Bitmap cellularImage;
        private static Bitmap wifi1Image;

        internal Resources()
        {
        }

        internal static Bitmap NotAvailableInThisMode
        {
            get { return notAvailableInThisMode ?? (notAvailableInThisMode = Blank()); }
        }

        internal static Bitmap NA
        {
            get { return na ?? (na = Blank()); }
        }

        internal static Bitmap cellular
        {
            get { return cellularImage ?? (cellularImage = Blank()); }
        }

        internal static Bitmap wifi1
        {
            get { return wifi1Image ?? (wifi1Image = Blank()); }
        }

        /// <summary>
        /// Only the Graphics is disposed after clearing; the bitmap is returned undisposed because
        /// the property that asked for it keeps it cached.
        /// </summary>
        private static Bitmap Blank()
        {
            Bitmap bitmap = new Bitmap(16, 16);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.Transparent);
            }
            return bitmap;
        }
    }
}
