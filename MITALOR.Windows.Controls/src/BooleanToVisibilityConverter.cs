/*
 * Converts between bool and Visibility for WPF bindings in either direction, with optional
 * negation. Convert and ConvertBack pick one of two private helpers based on Inverted, so setting
 * Inverted swaps which side of the binding holds the bool, while Not flips the bool by XOR.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;


namespace MITALOR.Windows.Controls
{
    public class BooleanToVisibilityConverter : IValueConverter
    {
        private bool m_inverted = false;
        private bool m_not = false;
        
        public BooleanToVisibilityConverter()
        {
        }

        #region Properties

        public bool Inverted
        {
            get { return m_inverted; }
            set { m_inverted = value; }
        }

        public bool Not
        {
            get { return m_not; }
            set { m_not = value; }
        }

        #endregion //Properties

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Inverted ? VisibilityToBool(value) : BoolToVisibility(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Inverted ? BoolToVisibility(value) : VisibilityToBool(value);
        }

        private object VisibilityToBool(object value)
        {
            // Any input that is not a Visibility, null included, yields UnsetValue, so WPF treats
            // the conversion as having no value.
            if (!(value is Visibility)) return DependencyProperty.UnsetValue;

            // Only Visible maps to true; Hidden and Collapsed both give false, and Not reverses
            // that.
            return ((((Visibility)value) == Visibility.Visible) ^ Not);
        }

        private object BoolToVisibility(object value)
        {
            if (!(value is bool)) return DependencyProperty.UnsetValue;

            // Example: true with Not off gives Visible, true with Not on gives Collapsed; Hidden
            // is never produced.
            return ((bool)value ^ (Not)) ? Visibility.Visible : Visibility.Collapsed;
        }

        #endregion //IValueConverter Members
    }
}
