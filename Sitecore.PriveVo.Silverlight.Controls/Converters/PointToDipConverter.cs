/*
 * Rewrites the numbers inside a text between millimetres and pixels for two-way binding, using the
 * conversion helpers of WebEditorGlobalMethods.
 */
namespace Sitecore.PriveVo.Silverlight.Controls.Converters
{
  using System;
  using System.Globalization;
  using System.Text.RegularExpressions;
  using System.Windows.Data;
  using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;

  public class PointToDipConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      string result = string.Empty;

      try
      {
        var regex = new Regex(@"[.*?[\d]*[.?[\d]+]?]*?");
        // Each regex match is passed to the replacement method; any exception, including a
        // non-string value or a match that is not a number, makes the whole result an empty
        // string.
        result = regex.Replace((string)value, PointToDIPReplacement);
      }
      catch
      {
      }

      return result;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      string result = string.Empty;

      try
      {
        var regex = new Regex(@"[.*?[\d]*[.?[\d]+]?]*?");
        result = regex.Replace((string)value, DIPToPointReplacement);
      }
      catch
      {
      }

      return result;
    }

    private string PointToDIPReplacement(Match m)
    {
      // Parsing uses the invariant culture, but the result is formatted with the current culture,
      // so any decimal commas are turned into dots to let the text parse the same way on the way
      // back.
      return WebEditorGlobalMethods.ConvertMillimetersToPixels(double.Parse(m.Value, CultureInfo.InvariantCulture.NumberFormat)).ToString().Replace(',', '.');
    }

    private string DIPToPointReplacement(Match m)
    {
      return WebEditorGlobalMethods.ConvertPixelsToMillimeters(double.Parse(m.Value, CultureInfo.InvariantCulture.NumberFormat)).ToString().Replace(',', '.');
    }
  }
}
