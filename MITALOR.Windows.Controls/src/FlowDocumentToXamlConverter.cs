/*
 * Converts bindings between XAML text and FlowDocument. Convert returns an empty document when the
 * value is null or when parsing or the cast fails. ConvertBack serializes the document with
 * XamlWriter, or returns an empty string for null.
 */
using System;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Globalization;

namespace MITALOR.Windows.Controls
{
	[ValueConversion(typeof(string), typeof(FlowDocument))]
	public class FlowDocumentToXamlConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			FlowDocument fd = new FlowDocument();
			try
			{
				if (value != null)
				{
					string str = (string)value;
					fd = (FlowDocument)XamlReader.Parse(str);
				}
			}
			catch (Exception) { }
			return fd;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null) return string.Empty;
			FlowDocument fd = (FlowDocument)value;
			return XamlWriter.Save(fd);
		}
	}
}
