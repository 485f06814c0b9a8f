/*
 * Each property builds a new 32 by 32 Bitmap on every read, so no image is shared between callers
 * and each caller owns, and may dispose, the one it gets.
 */
namespace TorqueXBuilder3D.Properties
{
    using System.Drawing;

    // Blank placeholders for the pictures on FormStartup's buttons.
    internal static class Resources
    {
        internal static Bitmap components { get { return new Bitmap(32, 32); } }
        internal static Bitmap materials { get { return new Bitmap(32, 32); } }
        internal static Bitmap transforming { get { return new Bitmap(32, 32); } }
        internal static Bitmap creatingobjects { get { return new Bitmap(32, 32); } }
        internal static Bitmap navigation { get { return new Bitmap(32, 32); } }
        internal static Bitmap userinterface { get { return new Bitmap(32, 32); } }
    }
}
