/*
 * Turns an image reference into a source URL through the web editor's image handler, adding a
 * timestamp taken from the converter parameter.
 */
namespace Sitecore.PriveVo.Silverlight.Controls.Converters
{
  using System;
  using System.Globalization;
  using System.Windows.Data;
  using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;

  public class WebEditorImageSourceConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      string timeStamp = string.Empty;

      try
      {
        if (parameter != null)
        {
          // The parameter must be a DateTime; anything else is ignored and no ts part is added.
          var time = ((DateTime)parameter).ToLocalTime();
          timeStamp = time.Ticks.ToString();
        }
      }
      catch
      {
      }

      if (value is string)
      {
        if (!string.IsNullOrEmpty((string)value))
        {
          // A value ending in psd or eps is returned unchanged, as is any value that already
          // contains the handler URL and any value when no handler is set.
          switch (((string)value).Substring(((string)value).Length - 3, 3))
          {
            case "psd":
            case "eps":
            case " ":
              return value;
          }

          if (!string.IsNullOrEmpty(WebEditorGlobalValues.ImageHandler) && !((string)value).Contains(WebEditorGlobalValues.ImageHandler))
          {
            string bitmapUrl = (string)value;

            var returnValue = WebEditorGlobalValues.ImageHandler + bitmapUrl + (!string.IsNullOrEmpty(timeStamp) ? "&ts=" + timeStamp : timeStamp);

            return returnValue;
          }

          return value;
        }

        return value;
      }

      if (value is Guid)
      {
        var guid = ((Guid)value).ToString();
        // A Guid always goes through the handler with media=1, giving handler + guid +
        // "&media=1&ts=..." when a timestamp exists.
        var returnValue = WebEditorGlobalValues.ImageHandler + guid + "&media=1" + (!string.IsNullOrEmpty(timeStamp) ? "&ts=" + timeStamp : timeStamp);

        return returnValue;
      }

      return null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return null;
    }
  }
}
