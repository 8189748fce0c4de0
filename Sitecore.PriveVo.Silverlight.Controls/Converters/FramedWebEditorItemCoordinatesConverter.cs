namespace Sitecore.PriveVo.Silverlight.Controls.Converters
{
  using System;
  using System.Globalization;
  using System.Windows.Data;

  /// <summary>
  /// Converts a framed item's InDesign coordinate, which is the centre of the frame, to its screen coordinate,
  /// the frame's top or left edge, and back. The parameter is the frame's size along that axis.
  /// </summary>
  public class FramedWebEditorItemCoordinatesConverter : IValueConverter
  {
    /// <summary>
    /// For example, a centre of 150 with a size of 100 gives an edge of 100, and ConvertBack turns
    /// 100 back into 150. A null parameter converts to 0, so there is no shift.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return System.Convert.ToDouble(value, CultureInfo.InvariantCulture) - (System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture) / 2);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return System.Convert.ToDouble(value, CultureInfo.InvariantCulture) + (System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture) / 2);
    }
  }
}
