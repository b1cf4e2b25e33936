/*
 * Converts a validation message type to the brush a WPF binding draws it with, and back: WARNING
 * becomes blue, ERROR red, and any other type black.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

using MITALOR.Contracts;

namespace MITALOR.Windows.Controls
{
    class ValidationTypeToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The cast unboxes the bound value, so a null value throws here.
            switch ((EValidationMessageType)value) {
                case EValidationMessageType.WARNING:
                    return System.Windows.Media.Brushes.Blue;
                case EValidationMessageType.ERROR:
                    return System.Windows.Media.Brushes.Red;
                default:
                    return System.Windows.Media.Brushes.Black;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Object == compares references, so only the shared Brushes.Red and Brushes.Blue
            // instances match; a separately created red brush, or black, comes back as NOTE.
            if (value == Brushes.Red)
                return EValidationMessageType.ERROR;
            else if (value == Brushes.Blue)
                return EValidationMessageType.WARNING;
            else
                return EValidationMessageType.NOTE;
        }
    }
}
