// Stand-in for Telerik UI for WPF: RadRibbonWindow, StyleManager with its themes, and the
// ChildrenOfType extension method.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The main window of a ribbon application: a plain WPF window.
    /// </summary>
    public class RadRibbonWindow : Window
    {
        /// <summary>
        /// Whether the window takes the Windows look; kept, the stand-in draws a plain window either way.
        /// </summary>
        public static bool IsWindowsThemeEnabled { get; set; }
    }

    /// <summary>
    /// A look for the controls; the stand-in draws every control in the plain WPF look.
    /// </summary>
    public abstract class Theme
    {
    }

    public class VisualStudio2013Theme : Theme
    {
    }

    public static class StyleManager
    {
        /// <summary>
        /// The look chosen for the whole application; kept, nothing is restyled.
        /// </summary>
        public static Theme ApplicationTheme { get; set; }
    }

    public static class ChildrenOfTypeExtensions
    {
        /// <summary>
        /// All elements of type <typeparamref name="T"/> below <paramref name="element"/> in the visual
        /// tree (templates included, the element itself excluded), depth first in child order.
        /// </summary>
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));
            return Descendants(element).OfType<T>();
        }

        private static IEnumerable<DependencyObject> Descendants(DependencyObject root)
        {
            var pending = new Stack<DependencyObject>();
            PushChildren(pending, root);
            while (pending.Count > 0)
            {
                DependencyObject node = pending.Pop();
                yield return node;
                PushChildren(pending, node);
            }
        }

        private static void PushChildren(Stack<DependencyObject> pending, DependencyObject parent)
        {
            // Only visuals have visual children; VisualTreeHelper refuses anything else.
            if (!(parent is Visual || parent is Visual3D))
                return;
            for (int i = VisualTreeHelper.GetChildrenCount(parent) - 1; i >= 0; i--)
                pending.Push(VisualTreeHelper.GetChild(parent, i));
        }
    }
}
