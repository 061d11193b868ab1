using System.Windows;
using System.Windows.Media;

namespace CommonLib.Extensions
{
    public static class DependencyObjectExtensions
    {
        // because WPF is (naturally) a rather anarchic application framework, the channels between objects in the visual tree are entirely
        // hidden, which occasionally makes it inconvenient to ascertain the relationship of objects displayed on the window.
        // a recursive method to find a requisite parent type (eg ListView) along the visual tree given an irresolute child (eg. ListViewItem).
        public static T? FindVisualParent<T>(this DependencyObject child, bool includeSelf = false) where T : DependencyObject
        {
            // includeSelf applies only to the starting object. The recursion passes false, which
            // is fine because each parent is tested before recursing.
            if (includeSelf && child is T tChild)
            {
                return tChild;
            }

            var parentObject = VisualTreeHelper.GetParent(child);
            // Reaching the root returns null. Only the visual tree is walked, not the logical
            // tree.
            if (parentObject == null) return null;

            if (parentObject is T parent)
                return parent;

            return parentObject.FindVisualParent<T>();
        }
    }
}
