/*
 * Serves icon bytes either from a media-library item (media=1) or from an external http/https URL,
 * optionally resized and converted. Items are found by ID, retrying the core database with
 * security disabled, or by path in the requested language with a default-language fallback through
 * GetExistingLanguageVersion. Resized images become JPEG, GIF and TIFF sources become PNG, and the
 * rest are sent as fetched. When nothing is found or a step fails, the embedded blank.png is sent,
 * unless sbi=1 leaves the body empty.
 */
namespace Sitecore.PriveVo.WebServices.Handlers
{
  using System;
  using System.Reflection;
  using System.IO;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Drawing.Imaging;
  using System.Net;
  using System.Web;

  using Sitecore.Configuration;
  using Sitecore.Data;
  using Sitecore.Data.Items;
  using Sitecore.Data.Managers;
  using Sitecore.Globalization;
  using Sitecore.Resources.Media;
  using Sitecore.PriveVo.Configuration;
  using Sitecore.PriveVo.WebServices.Configuration;
  using Sitecore.PriveVo.WebServices.Helpers;

  public class IconHandler : IHttpHandler
  {
    public bool IsReusable
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Returns the item itself when any of its versions, across all languages, is in lang.
    /// Otherwise it returns the last default-language version seen, or null when there is none or
    /// item is null.
    /// </summary>
    public Item GetExistingLanguageVersion(Item item, Language lang)
    {
      var existsInLang = false;
      Item langVersion = null;

      if (item != null)
      {
        var verions = item.Versions.GetVersions(true);
        foreach (var version in verions)
        {
          if (version.Language == lang)
          {
            existsInLang = true;
            break;
          }

          if (version.Language == LanguageManager.DefaultLanguage)
          {
            langVersion = version;
          }
        }

        if (existsInLang)
        {
          langVersion = item;
        }
      }

      return langVersion;
    }

    public void ProcessRequest(HttpContext context)
    {
      byte[] bytes = null;

      try
      {
        var homeMedia = false;
        if (context.Request["media"] != null && context.Request["media"] == "1")
        {
          homeMedia = true;
        }

        var width = string.Empty;
        var heigth = string.Empty;
        var url = context.Request["url"];

        if (context.Request["width"] != null)
        {
          width = context.Request["width"];
        }

        if (context.Request["height"] != null)
        {
          heigth = context.Request["height"];
        }

        // Missing or non-numeric sizes become 0, meaning no limit on that side; resizing happens
        // only when at least one size is positive.
        int.TryParse(width, out var w);
        int.TryParse(heigth, out var h);

        var resize = h > 0 || w > 0;
        Bitmap bitmap = null;
        var ext = string.Empty;

        var showBlankImage = context.Request["sbi"] != null && context.Request["sbi"] == "1";
        if (homeMedia)
        {
          var dbName = context.Request["db"];
          Database db = null;

          if (!string.IsNullOrEmpty(dbName))
          {
            db = Factory.GetDatabase(dbName);
          }

          if (db == null)
          {
            db = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
          }

          Item mediaItem = null;

          // Only ID lookups fall back to the core database; path lookups try the requested
          // database alone.
          if (ID.IsID(url))
          {
            mediaItem = db.GetItem(url);

            if (mediaItem == null)
            {
              using (new SecurityModel.SecurityDisabler())
              {
                db = Factory.GetDatabase(SilverlightConfigHandler.CommonSettings.CoreDatabase);
                mediaItem = db.GetItem(url);
              }
            }
          }
          else
          {
            // find the item in the requested language or in the default language

            var lang = string.Empty;
            if (context.Request["lang"] != null)
            {
              lang = context.Request["lang"];
            }

            Language l;
            if (string.IsNullOrEmpty(lang) || !Language.TryParse(lang, out l))
            {
              l = LanguageManager.DefaultLanguage;
            }

            var item = db.GetItem(url, l);
            if (item != null)
            {
              mediaItem = GetExistingLanguageVersion(item, l);
            }
          }

          if (mediaItem != null)
          {
            // get image from Sitecore Media library
            var media = MediaManager.GetMedia((MediaItem)mediaItem);
            ext = media.Extension.ToLower();
            var bufferStream = media.GetStream().Stream;
            bytes = ItemHelper.BufferStream(bufferStream, 0);
          }
          else
          {
            // sbi=1 asks for an empty body instead of the blank icon.
            bytes = showBlankImage ? null : GetEmptyIcon();
          }
        }
        else
        {
          try
          {
            // get image from external folder
            var wc = new WebClient();
            var uri = new Uri(url);
            // Only http and https URLs are downloaded. Any other scheme, an invalid URL or a
            // failed download gives the blank icon or nothing.
            bytes = uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps ? wc.DownloadData(uri) : (showBlankImage ? null : GetEmptyIcon());
          }
          catch
          {
            bytes = showBlankImage ? null : GetEmptyIcon();
          }
        }

        if (bytes != null)
        {
          // Gif, Tiff, resized icon area
          if (resize)
          {
            // Resizing takes precedence; without it, only GIF and TIFF sources are decoded,
            // because other formats are passed through unchanged.
            bitmap = GifConverter.Resize(new MemoryStream(bytes), w, h);
          }
          else if (url.Contains(".gif") || url.Contains(".tif") || ext.Contains("gif") || ext.Contains("tif"))
          {
            bitmap = (Bitmap)Image.FromStream(new MemoryStream(bytes), true);
          }

          // Format detection is by substring of the url or the media extension, so a.gif.jpg
          // counts as GIF. GIF and TIFF always leave as PNG, resized or not, while other resized
          // images are saved as JPEG.
          if (url.Contains(".gif") || url.Contains(".tif") || ext.Contains("gif") || ext.Contains("tif"))
          {
            bytes = GifConverter.ConvertGif(bitmap);
          }
          else if (resize)
          {
            var ms = new MemoryStream();
            bitmap.Save(ms, ImageFormat.Jpeg);
            bytes = ms.ToArray();
          }
        }
      }
      catch
      {
        // Any exception in the steps above ends with the blank icon unless sbi=1.
        bytes = context.Request["sbi"] != null && context.Request["sbi"] == "1" ? null : GetEmptyIcon();
      }
      finally
      {
        // Writing happens in finally, so whichever byte result was chosen gets sent; no content
        // type is set here.
        if (bytes != null)
        {
          context.Response.BinaryWrite(bytes);
        }
      }
    }

    private static byte[] GetEmptyIcon()
    {
      var assembly = Assembly.GetExecutingAssembly();
      var imageStream = assembly.GetManifestResourceStream("Sitecore.PriveVo.WebServices.Images.blank.png");
      return ItemHelper.BufferStream(imageStream, 8192);
    }
  }
}
