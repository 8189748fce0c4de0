/*
 * Binding converter that wraps a Color in a new SolidColorBrush; ConvertBack always returns null.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Sitecore.PriveVo.Silverlight.Controls.Converters
{
  public class ColorToBrushConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // Unboxing throws if value is null or is not a boxed Color.
      return new SolidColorBrush((Color)value);
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return null;
    }
  }
}
