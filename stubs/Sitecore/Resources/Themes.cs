// Stand-in for Sitecore's resources (Sitecore.Resources, Sitecore.Resources.Media, Sitecore.IO): theme
// icons, image tags, media data and site paths.
using System.IO;
using System.Web;
using Sitecore.Configuration;
using Sitecore.Data.Items;

namespace Sitecore.Resources
{
  public static class Themes
  {
    // A theme-relative icon ("Applications/16x16/document.png") as a URL under the themes folder.
    public static string MapTheme(string path)
    {
      if (string.IsNullOrEmpty(path) || path.StartsWith("/") || path.StartsWith("~") || path.Contains("://"))
        return path;
      return "/sitecore/shell/themes/standard/" + path;
    }
  }

  public class ImageBuilder
  {
    public string Src { get; set; }

    public string Alt { get; set; }

    public override string ToString()
    {
      return string.Format("<img src=\"{0}\" alt=\"{1}\" border=\"0\" />", HttpUtility.HtmlAttributeEncode(Src), HttpUtility.HtmlAttributeEncode(Alt));
    }
  }
}

namespace Sitecore.Resources.Media
{
  using System;

  public static class MediaManager
  {
    public static Media GetMedia(MediaItem item)
    {
      return new Media(item);
    }
  }

  public class Media
  {
    private readonly MediaItem item;

    internal Media(MediaItem item)
    {
      this.item = item;
    }

    public MediaStream GetStream()
    {
      var blob = item.InnerItem["Blob"];
      var filePath = item.InnerItem["File Path"];
      if (blob.Length > 0)
        return new MediaStream(new MemoryStream(Convert.FromBase64String(blob)));
      return filePath.Length > 0 ? new MediaStream(File.OpenRead(IO.FileUtil.MapPath(filePath))) : null;
    }
  }

  public class MediaStream
  {
    internal MediaStream(Stream stream)
    {
      Stream = stream;
    }

    public Stream Stream { get; private set; }
  }
}

namespace Sitecore.IO
{
  public static class FileUtil
  {
    // A site path ("/PriveVo/ClientBin/x", "~/App_Data/y") as a file path under the site folder.
    public static string MapPath(string path)
    {
      return ConfigReader.MapPath(path);
    }
  }
}
