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
    /// A number input over Minimum..Maximum (no upper bound unless one is set), edited in a text box.
    /// </summary>
    public class RadNumericUpDown : RangeBase
    {
        private const string TemplateXaml =
            "<ControlTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' TargetType='RangeBase'>" +
            "<TextBox Text='{Binding Value, RelativeSource={RelativeSource TemplatedParent}, Mode=TwoWay, UpdateSourceTrigger=PropertyChanged}'/></ControlTemplate>";

        static RadNumericUpDown()
        {
            MaximumProperty.OverrideMetadata(typeof(RadNumericUpDown), new FrameworkPropertyMetadata(double.MaxValue));
        }

        public RadNumericUpDown()
        {
            Template = (ControlTemplate)System.Windows.Markup.XamlReader.Parse(TemplateXaml);
        }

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
