/*
 * Converts between a string flag and a bool for data binding: only a value whose text is exactly
 * "1" becomes true, and writing back gives "1" for true and "0" otherwise.
 */
using System;
using System.Windows.Data;

namespace Sitecore.PriveVo.Silverlight.Controls.Converters
{
    public class StringToBoolConverter : IValueConverter
    {
        public object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            if (value.ToString().Equals("1"))
            {
                return true;
            }
            return false;
        }

        public Object ConvertBack(Object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value must be a bool here, because the unboxing cast throws for any other
            // type.
            if ((bool)value)
            {
                return "1";
            }
            return "0";
        }
    }
}
