/*
 * Formats a numeric value rounded to two decimals for display and parses edited text back into a
 * double.
 */
namespace Sitecore.PriveVo.Silverlight.Controls.Converters
{
  using System;
  using System.Globalization;
  using System.Windows.Data;

  public class RounderConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      double doubleValue;
      // Commas become dots before an invariant parse, so "3,14159" and "3.14159" both give 3.14;
      // unparsable text gives an empty string.
      if (double.TryParse(value.ToString().Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue))
      {
        return Math.Round(doubleValue, 2).ToString();
      }

      return string.Empty;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      double doubleValue;
      if (double.TryParse(value.ToString().Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue))
      {
        return doubleValue;
      }

      return string.Empty;
    }
  }
}
