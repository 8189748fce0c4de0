/*
 * Produces the preview image source for a node in the image browser. Container-like nodes show
 * their icon path; other nodes show a preview fetched through a handler URL built from the node's
 * preview image, a width and a language. HandlerUrl is a static setting shared by all instances,
 * and it must be set for the URL form to be built.
 */
namespace Sitecore.PriveVo.Silverlight.Controls.Converters
{
  using System;
  using System.Globalization;
  using System.Windows.Data;
  using Sitecore.PriveVo.Models.Enums;
  using Sitecore.PriveVo.Models.UI;
  using Sitecore.PriveVo.SkinManagement;

  public class ImageBrowserSourceConverter : IValueConverter
  {
    public static string HandlerUrl { get; set; }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value != null)
      {
        string preferredLanguage = string.Empty;
        int width = 0;

        if (parameter != null)
        {
          // A numeric parameter becomes the width; any other text is taken as a language, which a
          // tree node's own Language then replaces, leaving the width at 0.
          if (!int.TryParse(parameter.ToString(), out width))
          {
            preferredLanguage = parameter.ToString();

            if (value is PrintTreeNode)
            {
              preferredLanguage = ((PrintTreeNode)value).Language;
            }
          }
        }

        if (value is PrintTreeNode)
        {
          switch (((PrintTreeNode)value).NodeType)
          {
            case TreeNodeType.ProjectRoot:
            case TreeNodeType.Notification:
            case TreeNodeType.Project:
            case TreeNodeType.VirtualPath:
            case TreeNodeType.VirtualDocument:
            case TreeNodeType.Folder:
              return ((PrintTreeNode)value).IconPath;
            default:
              string previewImage = ((PrintTreeNode)value).PreviewImage;
              if (!string.IsNullOrEmpty(previewImage))
              {
                // The "NoPreview" marker, in any case, maps to the skin's NoPreview icon instead
                // of a URL.
                if (string.Equals(previewImage, "NoPreview", StringComparison.InvariantCultureIgnoreCase))
                {
                  return SkinManager.Icons["NoPreview"];
                }

                if (!string.IsNullOrEmpty(HandlerUrl))
                {
                  // Using the ticks of the current time makes every conversion produce a different
                  // URL. For example, parameter "120" gives ...&media=1&width=120&height=0&sbi=1
                  // with no lang part.
                  return HandlerUrl + previewImage + "&ts=" + DateTime.Now.Ticks + "&media=1&width=" + width.ToString() + "&height=0&sbi=1" + (!string.IsNullOrEmpty(preferredLanguage) ? "&lang=" + preferredLanguage : string.Empty);
                }

                return previewImage;
              }

              break;
          }
        }
      }

      return null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return null;
    }
  }
}
