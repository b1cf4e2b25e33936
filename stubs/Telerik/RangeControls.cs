// Stand-in for Telerik UI for WPF: RadProgressBar and RadNumericUpDown (range controls).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A progress bar (drawn as the WPF progress bar).
    /// </summary>
    public class RadProgressBar : ProgressBar
    {
    }

    /// <summary>
    /// A number input over Minimum..Maximum; the stand-in keeps the values and draws nothing.
    /// </summary>
    public class RadNumericUpDown : RangeBase
    {
        public static readonly DependencyProperty NumberDecimalDigitsProperty = DependencyProperty.Register(
            nameof(NumberDecimalDigits), typeof(int), typeof(RadNumericUpDown), new PropertyMetadata(2));

        /// <summary>
        /// How many decimal digits the value shows.
        /// </summary>
        public int NumberDecimalDigits
        {
            get { return (int)GetValue(NumberDecimalDigitsProperty); }
            set { SetValue(NumberDecimalDigitsProperty, value); }
        }
    }
}
