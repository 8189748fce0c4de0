/*
 * Looks up a font file in the configured fonts list XML and returns its bytes along with the
 * font's internal name.
 */
using System.IO;
using System.Xml;

using Sitecore.PriveVo.WebServices.Configuration;

namespace Sitecore.PriveVo.WebServices.Helpers
{
  public static class FontsHelper
  {
    /// <summary>
    /// Matches a font element by Name and FontStyle, falls back to Regular, and reads the file
    /// named by FileName from the fonts folder; an empty style means Regular. Returns null when the
    /// list cannot load, there is no match with a FileName, the file is missing, or the read fails.
    /// internalFontName takes the InternalFontName attribute once an existing file is found, even
    /// if the read then fails.
    /// </summary>
    public static byte[] GetFont(string fontName, string fontStyle, out string internalFontName)
    {
      internalFontName = fontName;
      if (string.IsNullOrEmpty(fontStyle))
      {
        fontStyle = "Regular";
      }

      byte[] fontData = null;
      var fontsXml = new XmlDocument();

      try
      {
        fontsXml.Load(SilverlightConfigHandler.PrintSettings.FontsListXmlPath);
      }
      catch
      {
        return null;
      }

      if (fontsXml.ChildNodes.Count > 0)
      {
        var fontNode = fontsXml.SelectSingleNode($"//fonts/font[@Name='{fontName}' and @FontStyle='{fontStyle}' ]");
        if (fontNode == null)
        {
          fontNode = fontsXml.SelectSingleNode($"//fonts/font[@Name='{fontName}' and @FontStyle='Regular' ]");
        }

        if (fontNode != null && fontNode.Attributes != null)
        {
          if (fontNode.Attributes["FileName"] != null && !string.IsNullOrEmpty(fontNode.Attributes["FileName"].Value))
          {
            var file = new FileInfo(Path.Combine(SilverlightConfigHandler.PrintSettings.FontsFolderPath, fontNode.Attributes["FileName"].Value));
            if (!file.Exists)
            {
              return null;
            }

            internalFontName = fontNode.Attributes["InternalFontName"].Value;
            try
            {
              using (var f = new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.Read))
              {
                fontData = new byte[f.Length];
                f.Read(fontData, 0, System.Convert.ToInt32(f.Length));
              }
            }
            catch
            {
              return null;
            }
          }
        }
      }

      return fontData;
    }
  }
}
