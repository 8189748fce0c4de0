/*
 * Formats date values for display as local short dates, shows any other value as its text, and
 * does not convert display text back.
 */
namespace Sitecore.PriveVo.Silverlight.Controls.Converters
{
  using System;
  using System.Globalization;
  using System.Windows.Data;

  /// <summary>
  /// Shows a date column value (created, updated) as a short date.
  /// </summary>
  public class DateConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value is DateTime)
      {
        var date = (DateTime)value;
        // DateTime.MinValue shows as empty; other dates shift to local time and format with the
        // thread's current culture, not the culture argument.
        return date == DateTime.MinValue ? string.Empty : date.ToLocalTime().ToShortDateString();
      }

      return value == null ? string.Empty : value.ToString();
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Always returns null, so the display text is never turned back into a date.
      return null;
    }
  }
}
