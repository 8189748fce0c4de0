/*
 * Binding converter that returns the value of an XML element's attribute, named by the converter
 * parameter, as a string. A non-XElement value or a missing attribute gives an empty string, and
 * ConvertBack returns null, so it serves one-way bindings only.
 */
using System;
using System.Xml.Linq;
using System.Windows.Data;

namespace Sitecore.PriveVo.Silverlight.Controls.Converters
{
    public class XAttributeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var element = value as XElement;
            if (element != null)
            {
                var attribute = element.Attribute(parameter.ToString());
                if (attribute != null)
                    return attribute.Value;
            }
            return String.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
