namespace Sitecore.PriveVo.Silverlight.Controls.Converters
{
  using System;
  using System.Globalization;
  using System.Windows.Data;

  /// <summary>
  /// Converts an InDesign font size in points (72 per inch) to screen pixels (96 per inch), and back.
  /// </summary>
  public class DipToPixelsConverter : IValueConverter
  {
    /// <summary>
    /// For example, 12 points becomes 16 pixels, and 16 pixels converts back to 12 points.
    /// </summary>
    private const double PixelsPerPoint = 96.0 / 72.0;

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // The invariant culture makes a string such as "12.5" parse the same way in every locale.
      return System.Convert.ToDouble(value, CultureInfo.InvariantCulture) * PixelsPerPoint;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return System.Convert.ToDouble(value, CultureInfo.InvariantCulture) / PixelsPerPoint;
    }
  }
}
