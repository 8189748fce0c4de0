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
  using System.Linq;
  using Sitecore.Data;
  using Sitecore.IO;

  public static class MediaManager
  {
    private static readonly MediaCreator creator = new MediaCreator();

    public static MediaCreator Creator
    {
      get { return creator; }
    }

    public static Media GetMedia(MediaItem item)
    {
      return new Media(new MediaData(item));
    }
  }

  public class MediaData
  {
    public MediaData(MediaItem mediaItem)
    {
      MediaItem = mediaItem;
    }

    public MediaItem MediaItem { get; private set; }
  }

  // A media item's data: a file-based item keeps it in the file at "File Path", any other in its "Blob" field.
  public class Media
  {
    public Media(MediaData mediaData)
    {
      MediaData = mediaData;
    }

    public MediaData MediaData { get; private set; }

    public string Extension
    {
      get { return MediaData.MediaItem.Extension; }
    }

    public MediaStream GetStream()
    {
      var item = MediaData.MediaItem;
      var blob = item.InnerItem["Blob"];
      if (item.FileBased)
        return File.Exists(FileUtil.MapPath(item.FilePath)) ? new MediaStream(File.OpenRead(FileUtil.MapPath(item.FilePath)), Extension, item) : null;
      return blob.Length > 0 ? new MediaStream(new MemoryStream(Convert.FromBase64String(blob)), Extension, item) : null;
    }

    public void SetStream(MediaStream mediaStream)
    {
      SetStream(mediaStream.Stream, mediaStream.Extension);
    }

    // Stores the data and notes its extension and size.
    public void SetStream(Stream stream, string extension)
    {
      var item = MediaData.MediaItem;
      var data = new MemoryStream();
      stream.CopyTo(data);
      if (item.FileBased)
      {
        var path = FileUtil.MapPath(item.FilePath);
        Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
        File.WriteAllBytes(path, data.ToArray());
      }
      else
        item.InnerItem.Fields["Blob"].Value = Convert.ToBase64String(data.ToArray());
      item.InnerItem.Fields["Extension"].Value = (extension ?? string.Empty).TrimStart('.');
      item.InnerItem.Fields["Size"].Value = data.Length.ToString();
    }
  }

  public class MediaStream
  {
    internal MediaStream(Stream stream)
    {
      Stream = stream;
    }

    public MediaStream(Stream stream, string extension, MediaItem mediaItem)
    {
      Stream = stream;
      Extension = extension;
      MediaItem = mediaItem;
    }

    public Stream Stream { get; private set; }

    public string Extension { get; private set; }

    public MediaItem MediaItem { get; private set; }
  }

  public class MediaCreatorOptions
  {
    // The new item's path (steps may be IDs); missing folders on the way are created as media folders.
    public string Destination { get; set; }

    public Database Database { get; set; }

    // Whether the data goes to a file below Settings.Media.FileFolder rather than into the item.
    public bool FileBased { get; set; }

    public string AlternateText { get; set; }

    // Whether an item already at the destination stays (a new one is made beside it) or gets the new data.
    public bool KeepExisting { get; set; }
  }

  // Makes media items of the templates under /sitecore/templates/System/Media: "Jpeg", "Image", "Pdf", else "File".
  public class MediaCreator
  {
    private static readonly string[] ImageExtensions = { "bmp", "gif", "png", "tif", "tiff" };

    public Item CreateFromStream(Stream stream, string filePath, MediaCreatorOptions options)
    {
      var database = options.Database ?? Context.Database;
      var destination = options.Destination.TrimEnd('/');
      var name = destination.Substring(destination.LastIndexOf('/') + 1);
      var extension = System.IO.Path.GetExtension(filePath).TrimStart('.').ToLowerInvariant();
      Item item;
      using (new SecurityModel.SecurityDisabler())
      {
        var parent = EnsureFolder(database, destination.Substring(0, destination.LastIndexOf('/')));
        item = options.KeepExisting ? null : parent.Children.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        if (item == null)
          item = parent.Add(name, Template(database, extension == "jpg" || extension == "jpeg" ? "Jpeg" : ImageExtensions.Contains(extension) ? "Image" : extension == "pdf" ? "Pdf" : "File"));
      }
      var mediaItem = new MediaItem(item);
      mediaItem.BeginEdit();
      if (options.FileBased)
        mediaItem.FilePath = FileUtil.MakePath(Configuration.Settings.Media.FileFolder, GetMediaStorageFolder(item.ID, System.IO.Path.GetFileName(filePath)));
      if (!string.IsNullOrEmpty(options.AlternateText))
        item.Fields["Alt"].Value = options.AlternateText;
      MediaManager.GetMedia(mediaItem).SetStream(stream, extension);
      mediaItem.EndEdit();
      return item;
    }

    // The file's path below the media file folder: "/{item ID}/{file name}".
    public string GetMediaStorageFolder(ID itemID, string fileName)
    {
      return "/" + itemID.Guid.ToString("N") + "/" + fileName;
    }

    private static Item EnsureFolder(Database database, string path)
    {
      var folder = database.GetItem(path);
      if (folder != null)
        return folder;
      var parent = EnsureFolder(database, path.Substring(0, path.LastIndexOf('/')));
      return parent.Add(path.Substring(path.LastIndexOf('/') + 1), Template(database, "Media folder"));
    }

    private static TemplateItem Template(Database database, string name)
    {
      var template = database.GetItem("/sitecore/templates/System/Media/" + name) ?? database.GetItem("/sitecore/templates/System/Media/Unversioned/" + name);
      if (template == null)
        throw new InvalidOperationException("No media template " + name + " in database " + database.Name);
      return new TemplateItem(template);
    }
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

    // Joins two parts of a path with one "/".
    public static string MakePath(string part1, string part2)
    {
      return (part1 ?? string.Empty).TrimEnd('/', '\\') + "/" + (part2 ?? string.Empty).TrimStart('/', '\\');
    }

    // The path, or, when a file is there already, the path with a number added to its name.
    public static string GetUniqueFilename(string path)
    {
      var unique = path;
      for (var i = 1; File.Exists(MapPath(unique)); i++)
        unique = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + "_" + i + Path.GetExtension(path)).Replace('\\', '/');
      return unique;
    }
  }
}
