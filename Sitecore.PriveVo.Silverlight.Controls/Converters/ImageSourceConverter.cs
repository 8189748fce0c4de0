/*
 * Turns a tree node, a Guid, or a Guid string into an image source for binding. The result is a
 * skin icon, an IconConverter result, or a URL built on HandlerUrl with timestamp, width, height,
 * optional sbi and language query parameters. The converter parameter is a comma-separated string:
 * its first entry is a width if it parses as an integer and a language otherwise, and a second
 * entry "sbi" adds a flag. Value kinds are tested in a fixed order and the first matching branch
 * returns. Conversion back always yields null.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Data;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.UI.TreeView;
using Sitecore.PriveVo.SkinManagement;
using Sitecore.PriveVo.Silverlight.Controls.Common;

namespace Sitecore.PriveVo.Silverlight.Controls.Converters
{
  public class ImageSourceConverter : IValueConverter
  {
    #region Public stuff

    /// <summary>
    /// Static, so every converter instance shares it; the document branches return the bare preview
    /// path when it is empty, while the Guid branch concatenates it regardless.
    /// </summary>
    public static string HandlerUrl { get; set; }
    #region Implementation of IValueConverter

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value != null && !string.IsNullOrEmpty(value.ToString()))
      {

        if (string.Equals(value.ToString(), "NoPreview", StringComparison.OrdinalIgnoreCase))
        {
          return SkinManager.Icons["NoPreview"];
        }

        var language = string.Empty;
        var width = 0;
        var sbi = string.Empty;
        if (parameter != null)
        {
          // Example: "120,sbi" gives width 120 and sbi "&sbi=1"; "en,sbi" leaves width 0, because
          // a failed TryParse writes 0, and sets language to "en".
          var attributes = parameter.ToString().Split(Splitchar, StringSplitOptions.RemoveEmptyEntries);
          if (attributes.Length > 0 && !int.TryParse(attributes[0], out width))
          {
            language = attributes[0];
            if (string.IsNullOrEmpty(language) && value is PrintTreeNode)
            {
              language = ((PrintTreeNode)value).Language;
            }
            
          }

          if (attributes.Length > 1 && string.Equals(attributes[1], "sbi", StringComparison.OrdinalIgnoreCase))
          {
            sbi = "&sbi=1";
          }
        }

        Guid id;

        // A Guid value builds the URL from the current clock ticks, so every call yields a
        // different URL; for width 120 the result is HandlerUrl + id +
        // "&ts=<ticks>&media=1&width=120&height=0", plus sbi and language when set.
        if (value is Guid || Guid.TryParse(value.ToString(), out id))
        {
          return HandlerUrl + value + "&ts=" + DateTime.Now.Ticks +
                 "&media=1&width=" + width + "&height=0" + sbi + (!string.IsNullOrEmpty(language) ? "&lang=" + language : string.Empty);
        }



        // The timestamp stays "0" when the value is not a PrintTreeNode, since the failing cast is
        // swallowed.
        var ts = "0";
        try
        {
          ts = ((PrintTreeNode)value).UpdatedDate.ToLocalTime().Ticks.ToString();
        }
        catch
        {
        }



        // Folders get an icon, raster images and font files go through ResizeMediaHandler, and
        // other media types are resolved by extension below.
        if (value is MediaTreeNode)
        {
          switch (((MediaTreeNode)value).NodeType)
          {
            case TreeNodeType.Folder:
              return new IconConverter().Convert(value, targetType, parameter, culture);
            case TreeNodeType.Image:
            case TreeNodeType.TtfFontFile:
              return ResizeMediaHandler(value, width);
            default:
              // These extensions, and a type of a single space, have no renderable preview and get
              // an icon instead.
              switch (((MediaTreeNode)value).Type.ToLower())
              {
                case ".psd":
                case ".eps":
                case " ":
                  return new IconConverter().Convert(value, targetType, parameter, culture);
              }
              try
              {
                // For media nodes the timestamp comes from LastUpdateTime instead of UpdatedDate,
                // when it can be read.
                ts = ((MediaTreeNode)value).LastUpdateTime.ToLocalTime().Ticks.ToString();
              }
              catch
              {
              }

              var path = string.Empty;
              // Only vector images produce a handler path, and those whose low-res file ends in
              // "pdf" get an icon; every other node type reaches the icon fallback below.
              switch (((MediaTreeNode)value).NodeType)
              {
                case TreeNodeType.VectorImage:
                  if (((ImageTreeNode)value).LowResFilePath.ToLower().EndsWith("pdf"))
                  {
                    return new IconConverter().Convert(value, targetType, parameter, culture);
                  }
                  path = ((MediaTreeNode)value).ID + "&media=1";
                  break;

              }
              if (!string.IsNullOrEmpty(path))
              {
                // Without a HandlerUrl the caller receives the bare "id&media=1" fragment; no
                // language is appended in this branch.
                return !string.IsNullOrEmpty(HandlerUrl) ? HandlerUrl  + path + "&ts=" + ts + "&width=" + width + "&height=0" + sbi : path;
              }

              return new IconConverter().Convert(value, targetType, parameter, culture);
          }
        }

        // Saved documents and documents take their language from GlobalVariables.ContentLanguage,
        // not from the converter parameter, and use the node's UpdatedDate timestamp.
        if (value is SavedDocumentTreeNode)
        {
          if (((SavedDocumentTreeNode)value).NodeType == TreeNodeType.Folder)
          {
            return new IconConverter().Convert(value, targetType, parameter, culture);
          }

          var path = ((SavedDocumentTreeNode)value).PreviewImage;
          if (string.Equals(path, "NoPreview", StringComparison.OrdinalIgnoreCase))
          {
            return SkinManager.Icons["NoPreview"];
          }

          if (!string.IsNullOrEmpty(HandlerUrl))
          {
            path = HandlerUrl  + path + "&ts=" + ts + "&media=1&width=" + width + "&height=0" + sbi;
            
            if (!string.IsNullOrEmpty(Controls.Common.GlobalVariables.ContentLanguage))
            {
              path += "&lang=" + Controls.Common.GlobalVariables.ContentLanguage;
            }
          }

          return path;
        }

        if (value is DocumentTreeNode)
        {
          if (((DocumentTreeNode)value).NodeType == TreeNodeType.Folder)
          {
            return new IconConverter().Convert(value, targetType, parameter, culture);
          }

          var path = ((DocumentTreeNode)value).PreviewImage;
          if (string.Equals(path, "NoPreview", StringComparison.OrdinalIgnoreCase))
          {
            return SkinManager.Icons["NoPreview"];
          }

          if (!string.IsNullOrEmpty(HandlerUrl))
          {
            path = HandlerUrl + path + "&ts=" + ts + "&media=1&width=" + width + "&height=0" + sbi;
            
            if (!string.IsNullOrEmpty(Controls.Common.GlobalVariables.ContentLanguage))
            {
              path += "&lang=" + Controls.Common.GlobalVariables.ContentLanguage;
            }
          }

          return path;
        }

        // A "NoPreview" marker maps folders, documents, templates and shared CSS items to their
        // own icon path, and anything else to the skin's NoPreview icon.
        if (value is PrintTreeNode)
        {
          var path = ((PrintTreeNode)value).PreviewImage;
          if (!string.IsNullOrEmpty(path))
          {
            if (string.Equals(path, "NoPreview", StringComparison.OrdinalIgnoreCase))
            {
              switch (((PrintTreeNode)value).NodeType)
              {
                case TreeNodeType.Folder:
                case TreeNodeType.Document:
                case TreeNodeType.DocumentTemplate:
                case TreeNodeType.BannerTemplate:
                case TreeNodeType.SharedCSSItem:
                  return ((PrintTreeNode)value).IconPath;
                default:
                  return SkinManager.Icons["NoPreview"];

              }
            }

            if (!string.IsNullOrEmpty(HandlerUrl))
            {
              // This branch stamps the URL with the current ticks rather than the node's
              // UpdatedDate.
              path = HandlerUrl + path + "&ts=" + DateTime.Now.Ticks +
                     "&media=1&width=" + width + "&height=0" + sbi + (!string.IsNullOrEmpty(language) ? "&lang=" + language : string.Empty);
            }

            return path;
          }
        }

        // Fallback for print nodes whose preview image is empty.
        return ((PrintTreeNode)value).IconPath;
      }

      return null;

    }

    /// <summary>
    /// One-way converter: bindings that write back receive null.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return null;
    }

    #endregion

    #endregion

    #region private stuff

    /// <summary>
    /// Regex matches a size token such as "100x100", each side at least two digits. The width and
    /// height regexes match "w=" or "h=" after "?" or "&amp;", again with at least two digits, so
    /// single-digit values are left unchanged.
    /// </summary>
    private static readonly char[] Splitchar = new[] { ',' };
    private static readonly Regex HeightRegex1 = new Regex(@"\?h=\d\d[\d]*", RegexOptions.IgnoreCase);
    private static readonly Regex HeightRegex2 = new Regex(@"&h=\d\d[\d]*", RegexOptions.IgnoreCase);
    private static readonly Regex Regex = new Regex(@"\d\d[\d]*x\d\d[\d]*", RegexOptions.IgnoreCase);
    private static readonly Regex WidthRegex1 = new Regex(@"\?w=\d\d[\d]*", RegexOptions.IgnoreCase);
    private static readonly Regex WidthRegex2 = new Regex(@"&w=\d\d[\d]*", RegexOptions.IgnoreCase);

    /// <summary>
    /// Rewrites only icon URLs containing "thn=1", halving the requested size with a floor of 40
    /// (width 120 gives 60, width 0 gives 40). The size token is replaced only before the query
    /// string; w and h parameters are replaced after it. Example:
    /// "img_100x100.png?thn=1&amp;w=100&amp;h=100" with width 120 becomes
    /// "img_60x60.png?thn=1&amp;w=60&amp;h=60".
    /// </summary>
    private static string ResizeMediaHandler(object value, int size)
    {
      string path = new IconConverter().Convert(value, null, null, null).ToString();

      if (path.ToLower().Contains("thn=1"))
      {

        size = Math.Max(40, size / 2);
        if (!string.IsNullOrEmpty(path))
        {
          var afterQueryString = string.Empty;
          var questionMarkIndex = path.IndexOf("?");
          if (questionMarkIndex >= 0)
          {
            afterQueryString = path.Substring(questionMarkIndex);
            path = path.Substring(0, questionMarkIndex);
          }
          path = Regex.Replace(path, size + "x" + size);
          if (!string.IsNullOrEmpty(afterQueryString))
          {
            path += afterQueryString;
          }
         // replace width and height
          path = WidthRegex1.Replace(path, "?w=" + size);
          path = WidthRegex2.Replace(path, "&w=" + size);
          path = HeightRegex1.Replace(path, "?h=" + size);
          path = HeightRegex2.Replace(path, "&h=" + size);
        }
        
      }

      return path;
    }

    #endregion


    
  }
}
