/*
 * Converts a GDI icon into a WPF image source through its native handle, freezing it when allowed
 * so other threads can read it.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CommonLib.Extensions
{
    public static class IconExtension
    {
        public static ImageSource ToImageSource(this Icon icon)
        {
            var imageSource = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            if (imageSource.CanFreeze)
                imageSource.Freeze();

            return imageSource;
        }
    }
}
