using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using Sitecore.Data.Items;
using Sitecore.Diagnostics;
using Sitecore.Globalization;
using Sitecore.IO;
using Sitecore.SecurityModel;

namespace Sitecore.PriveVo.Configuration.Installer
{
  /// <summary>
  /// What the package's post-install step installs besides the package's items and files.
  /// </summary>
  public static class InstallUtils
  {
    /// <summary>
    /// Imports the translation files (*.xml) of the folder into the core database, where the clients'
    /// texts live. A file holds phrases, each naming an item (itemid, else path) and a field (fieldid: a
    /// name or an ID) and giving the field's text in each language it has an element for:
    /// &lt;sitecore&gt;&lt;phrase itemid="{...}" path="/sitecore/..." fieldid="Message"&gt;&lt;de&gt;text&lt;/de&gt;&lt;/phrase&gt;&lt;/sitecore&gt;.
    /// An item without a version in the language gets one. A missing folder installs nothing.
    /// </summary>
    public static void InstallTranslations(string translationsPath)
    {
      if (!Directory.Exists(translationsPath))
      {
        Log.Info("No translations at " + translationsPath, typeof(InstallUtils));
        return;
      }

      var database = Client.CoreDatabase;
      using (new SecurityDisabler())
      {
        // Files are imported in ordinal name order, so when two files set the same field and
        // language, the later name wins.
        foreach (var file in Directory.GetFiles(translationsPath, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
        {
          // With no resolver, no external DTD or entity is fetched while loading.
          var document = new XmlDocument { XmlResolver = null };
          document.Load(file);
          foreach (XmlElement phrase in document.SelectNodes("//phrase"))
          {
            var itemId = phrase.GetAttribute("itemid");
            foreach (var text in phrase.ChildNodes.OfType<XmlElement>())
            {
              // Each child element's name is the language of its text, such as de.
              var language = Language.Parse(text.Name);
              // itemid is tried first; the path is used only when itemid is empty or finds
              // nothing.
              var item = (string.IsNullOrEmpty(itemId) ? null : database.GetItem(itemId, language)) ?? database.GetItem(phrase.GetAttribute("path"), language);
              if (item == null || item.Fields[phrase.GetAttribute("fieldid")] == null)
              {
                Log.Info("Translation of a missing item or field skipped: " + phrase.GetAttribute("path") + " " + phrase.GetAttribute("fieldid"), typeof(InstallUtils));
                continue;
              }

              // The new version is the one edited, so the text goes into it.
              if (item.Versions.Count == 0)
              {
                item = item.Versions.AddVersion();
              }

              item.Editing.BeginEdit();
              item.Fields[phrase.GetAttribute("fieldid")].Value = text.InnerText;
              item.Editing.EndEdit();
            }
          }
        }
      }
    }

    /// <summary>
    /// Installs an additional package: unpacks the zip into the site's folder, replacing the files it
    /// holds. A package that is not there installs nothing.
    /// </summary>
    public static void InstallAdditionalPackage(string packagePath)
    {
      if (!File.Exists(packagePath))
      {
        Log.Info("No additional package at " + packagePath, typeof(InstallUtils));
        return;
      }

      // siteFolder ends in a separator so the prefix check cannot accept a sibling folder:
      // "C:\site2\x" does not start with "C:\site\".
      var siteFolder = Path.GetFullPath(FileUtil.MapPath("/")).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
      using (var zip = ZipFile.OpenRead(packagePath))
      {
        foreach (var entry in zip.Entries)
        {
          // GetFullPath resolves "..", so an entry such as "../x" resolves outside the site and is
          // skipped.
          var target = Path.GetFullPath(Path.Combine(siteFolder, entry.FullName));
          if (!target.StartsWith(siteFolder, StringComparison.OrdinalIgnoreCase))
          {
            Log.Warn("Package entry outside the site folder skipped: " + entry.FullName, typeof(InstallUtils));
            continue;
          }

          // Entries ending in "/" are folders and only get created.
          if (entry.FullName.EndsWith("/"))
          {
            Directory.CreateDirectory(target);
            continue;
          }

          Directory.CreateDirectory(Path.GetDirectoryName(target));
          // Existing files are overwritten.
          entry.ExtractToFile(target, true);
        }
      }

      Log.Info("Installed " + packagePath, typeof(InstallUtils));
    }
  }
}
