namespace Sitecore.PriveVo.Silverlight.Controls.Converters
{
  using System;
  using System.Globalization;
  using System.Windows.Data;

  /// <summary>
  /// Converts the millimetres the documents are measured in to screen pixels (96 per inch), and back.
  /// </summary>
  public class MillimetersToPixelsConverter : IValueConverter
  {
    /// <summary>
    /// 96 pixels per inch divided by 25.4 mm per inch, about 3.78 px per mm. For example, 210 mm
    /// becomes about 793.7 px.
    /// </summary>
    private const double PixelsPerMillimeter = 96 / 25.4;

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // The value is read with the invariant culture, whatever culture the binding passes.
      return System.Convert.ToDouble(value, CultureInfo.InvariantCulture) * PixelsPerMillimeter;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return System.Convert.ToDouble(value, CultureInfo.InvariantCulture) / PixelsPerMillimeter;
    }
  }
}
