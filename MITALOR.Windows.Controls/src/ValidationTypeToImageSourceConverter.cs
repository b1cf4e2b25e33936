/*
 * Converts a validation message type to one of three icons for a WPF binding, and back. The static
 * constructor loads the icons once from the assembly's pack resources into shared fields before
 * either method runs. If loading throws, the exception is written to the console and the icons not
 * yet loaded stay null, so bindings get null images.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

using MITALOR.Contracts;

namespace MITALOR.Windows.Controls
{
    class ValidationTypeToImageSourceConverter : IValueConverter
    {
        static readonly ImageSource ERROR = null;
        static readonly ImageSource WARNING = null;
        static readonly ImageSource NOTE = null;

        static ValidationTypeToImageSourceConverter() 
        {
            if ((ERROR == null) || (WARNING == null) || (NOTE == null)) {
                // Icons load in order ERROR, WARNING, NOTE; a failure on WARNING leaves ERROR set
                // and the other two null.
                try {
                    ERROR = (ImageSource)(new ImageSourceConverter()).ConvertFromString("pack://application:,,,/MITALOR.Windows.Controls;component/Images/ErrorList/delete.png");
                    WARNING = (ImageSource)(new ImageSourceConverter()).ConvertFromString("pack://application:,,,/MITALOR.Windows.Controls;component/Images/ErrorList/warning.png");
                    NOTE = (ImageSource)(new ImageSourceConverter()).ConvertFromString("pack://application:,,,/MITALOR.Windows.Controls;component/Images/ErrorList/information.png");
                } catch (Exception ex) {
                    Console.WriteLine(ex);
                }
            }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            switch ((EValidationMessageType)value) {
                case EValidationMessageType.NOTE:
                    return NOTE;
                case EValidationMessageType.WARNING:
                    return WARNING;
                // Covers ERROR and any unlisted value, so unknown types show the error icon.
                default:
                    return ERROR;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Compares references; if loading failed and NOTE is null, a null value maps back to
            // NOTE.
            if (value == NOTE)
                return EValidationMessageType.NOTE;
            else if (value == WARNING)
                return EValidationMessageType.WARNING;
            else return EValidationMessageType.ERROR;
        }
    }
}
