/*
 * Searches a WPF visual tree depth-first for an element of type T with a given Name. It checks the
 * start object before its children and returns null when nothing matches or the start object is
 * null.
 */
using System.Windows;
using System.Windows.Media;

namespace Braletra.Six2Eight.Helper
{
    public static class UIHelper
    {
        public static T FindChild<T>(DependencyObject depObj, string childName) where T : DependencyObject
        {
            // Confirn obj is valid. 
            if (depObj == null) return null;

            // success in directly confirming object itself is target childName 
            if (depObj is T && ((FrameworkElement)depObj).Name == childName)
                return depObj as T;

            int childrenCount = VisualTreeHelper.GetChildrenCount(depObj);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(depObj, i);

                // DFS 
                T result = FindChild<T>(child, childName);

                // The first match in child order wins, so later siblings are never searched.
                if (result != null) return result;
            }

            return null;
        }
    }
}
