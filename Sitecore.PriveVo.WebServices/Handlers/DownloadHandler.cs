/*
 * Serves a download described by the encoded query parameter a, which Decrypt turns into a
 * query-style string of link, filename, db, id, zip and highRes. A link that is not an item ID
 * names a file under the upload store path. Otherwise an item is sent in one of three forms: a zip
 * of its media-library blob plus its high-resolution file, the high-resolution file alone, or the
 * blob alone. OutputResult sends any bytes found as an attachment; otherwise the response stays
 * empty, and exceptions are only logged.
 */
namespace Sitecore.PriveVo.WebServices.Handlers
{
  using System;
  using System.Globalization;
  using System.IO;
  using System.Security.Cryptography;
  using System.Text;
  using System.Web;

  using Ionic.Zip;

  using log4net.spi;

  using Sitecore.Configuration;
  using Sitecore.Data;
  using Sitecore.Data.Items;
  using Sitecore.Globalization;
  using Sitecore.PriveVo.Configuration;
  using Sitecore.PriveVo.WebServices.Configuration;
  using Sitecore.PriveVo.WebServices.Helpers;
  using Sitecore.PriveVo.WebServices.Helpers.ImageTree;
  using Sitecore.PriveVo.WebServices.Logging;
  using Sitecore.Resources.Media;
  using Sitecore.SecurityModel;
  using Sitecore.Web;

  public class DownloadHandler : IHttpHandler
  {
    public bool IsReusable
    {
      get
      {
        return false;
      }
    }

    public void ProcessRequest(HttpContext context)
    {
      try
      {
        var auth = context.Request["a"];
        if (string.IsNullOrEmpty(auth))
        {
          // Without the parameter the response is empty.
          return;
        }

        var authDecodedString = Decrypt(auth);

        var urlParms = WebUtil.ParseUrlParameters(authDecodedString);

        var link = urlParms["link"];
        var downloadFilename = urlParms["filename"];
        var dbName = urlParms["db"];
        var itemId = urlParms["id"];
        var zip = urlParms["zip"] == "1";
        var highRes = urlParms["highRes"] == "1";

        Database db = null;
        if (!string.IsNullOrEmpty(dbName))
        {
          db = Factory.GetDatabase(dbName);
        }

        if (db == null)
        {
          db = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
        }

        byte[] fileData = null;
        string ext = string.Empty;

        if (!string.IsNullOrEmpty(link) && !ID.IsID(link))
        {
          var storeRoot = Path.GetFullPath(SilverlightConfigHandler.FileServiceSettings.StorePath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
          var fullyQualifiedFile = Path.GetFullPath(Path.Combine(storeRoot, link));
          if (fullyQualifiedFile.StartsWith(storeRoot, StringComparison.OrdinalIgnoreCase) && File.Exists(fullyQualifiedFile))
          {
            fileData = File.ReadAllBytes(fullyQualifiedFile);
          }

          ext = Path.GetExtension(fullyQualifiedFile);
        }
        else
        {
          // The id parameter wins; a link that is an ID is used only when id is absent.
          if (string.IsNullOrEmpty(itemId) && !string.IsNullOrEmpty(link))
          {
            itemId = link;
          }

          if (!string.IsNullOrEmpty(itemId))
          {
            var item = db.GetItem(itemId);
            if (item != null)
            {
              // Read from the item's High Resolution File Path field and used by both the zip and
              // highRes branches.
              var path = ImageHelper.GetImagePath(item, "High Resolution File Path", db);

              if (zip)
              {
                // The entries are downloadFilename_thumb.ext from the media blob, commented
                // Lowres, and downloadFilename plus the high-resolution file's extension,
                // commented Highres. DotNetZip reads entry streams during Save, so both usings
                // must enclose it.
                using (var zipFile = new ZipFile())
                {
                  var media = MediaManager.GetMedia((MediaItem)item);
                  using (var medStream = media.GetStream().Stream)
                  {
                    var medEntry = zipFile.AddEntry(downloadFilename + "_thumb." + media.Extension, medStream);
                    medEntry.Comment = "Lowres";
                    using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                    {
                      var fileEntry = zipFile.AddEntry(downloadFilename + Path.GetExtension(path), stream);
                      fileEntry.Comment = "Highres";
                      zipFile.Comment = downloadFilename;

                      using (var ms = new MemoryStream())
                      {
                        zipFile.Save(ms);
                        fileData = ms.ToArray();
                        ext = ".zip";
                      }
                    }
                  }
                }
              }
              else if (highRes)
              {
                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                  // Without a filename parameter, the high-resolution file's own name is used.
                  if (string.IsNullOrEmpty(downloadFilename))
                  {
                    downloadFilename = Path.GetFileNameWithoutExtension(path);
                  }

                  ext = Path.GetExtension(path);

                  fileData = new byte[stream.Length];
                  stream.Read(fileData, 0, (int)stream.Length);
                }
              }
              else
              {
                fileData = GetSitecoreMedia(item, ref downloadFilename, ref ext);
              }
            }
          }
        }

        if (fileData != null)
        {
          OutputResult(context, fileData, downloadFilename, ext);
        }
      }
      catch (Exception ex)
      {
        LoggingManager.DesktopLogger.LogMessage(ex.Message, ex, Level.ERROR);
      }
    }

    /// <summary>
    /// Sets ext to the media extension with a leading dot and defaults downloadFilename to the item
    /// name without spaces, so Summer Photo becomes SummerPhoto. A zero-length stream is logged and
    /// processing continues. Returns null only for a null item.
    /// </summary>
    private static byte[] GetSitecoreMedia(Item item, ref string downloadFilename, ref string ext)
    {
      if (item != null)
      {
        var media = MediaManager.GetMedia((MediaItem)item);
        var bufferStream = media.GetStream().Stream;
        if (bufferStream.Length == 0)
        {
          LoggingManager.MediaLogger.LogMessage("Stream length is 0", Level.ERROR);
        }

        var buffer = ItemHelper.BufferStream(bufferStream, 0);

        if (string.IsNullOrEmpty(downloadFilename))
        {
          downloadFilename = item.Name.Replace(" ", string.Empty);
        }

        ext = "." + media.Extension;
        return buffer;
      }

      return null;
    }

    /// <summary>
    /// Discards anything already buffered and sends the bytes as an attachment named
    /// downloadFilename + ext, with a Content-Length. It then ends the response. Zip files get
    /// application/unknown and all others application/octet-stream.
    /// </summary>
    private static void OutputResult(HttpContext context, byte[] bytes, string downloadFilename, string ext)
    {
      context.Response.Buffer = true;
      context.Response.Clear();
      context.Response.ClearContent();
      context.Response.ClearHeaders();
      context.Response.ContentType = ext == ".zip" ? "application/unknown" : "application/octet-stream";
      context.Response.AddHeader("content-disposition", string.Format("attachment; filename={0}{1}", downloadFilename, ext));

      if (bytes != null)
      {
        context.Response.AddHeader("Content-Length", bytes.Length.ToString(CultureInfo.InvariantCulture));
        context.Response.BinaryWrite(bytes);
      }

      context.Response.Flush();
      context.Response.End();
    }

    private static string Decrypt(string input)
    {
      var fromEscape = Uri.UnescapeDataString(input);

      byte[] buffer = Convert.FromBase64String(fromEscape);

      var sha256 = new SHA256CryptoServiceProvider();
      var hash = sha256.TransformFinalBlock(buffer, 0, buffer.Length);
      sha256.Clear();

      return Encoding.UTF8.GetString(hash);
    }
  }
}
