using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Sitecore.Configuration;
using Sitecore.Data;
using Sitecore.Data.Fields;
using Sitecore.Data.Items;
using Sitecore.Data.Managers;
using Sitecore.Globalization;
using Sitecore.IO;
using Sitecore.PriveVo.Configuration;
using Sitecore.Security.Accounts;

namespace Sitecore.PriveVo.PublishingEngine
{
  /// <summary>
  /// Item look-ups in the content database that fall back to the default language, and what the
  /// services read from the items of projects, documents, images and jobs.
  /// </summary>
  public static class SitecoreHelper
  {
    /// <summary>
    /// Gets an item of the content database in a language, else in the default language.
    /// </summary>
    public static Item GetItem(ID itemID, Language language)
    {
      // An item missing from the configured database gives null.
      return FromLanguage(Factory.GetDatabase(WebConfigHandler.CommonSettings.Database).GetItem(itemID, language), language);
    }

    /// <summary>
    /// Gets an item of the content database in the language of that name, else in the default language.
    /// </summary>
    public static Item GetItem(ID itemID, string language)
    {
      // An unknown language name falls back to the default language.
      return GetItem(itemID, LanguageManager.GetLanguage(language) ?? LanguageManager.DefaultLanguage);
    }

    /// <summary>
    /// Gets an item of the content database, by path or ID, in a language, else in the default language.
    /// </summary>
    public static Item GetItem(string itemPath, Language language)
    {
      return FromLanguage(Factory.GetDatabase(WebConfigHandler.CommonSettings.Database).GetItem(itemPath, language), language);
    }

    /// <summary>
    /// Gets the item if it has a version in the language; else its version in the default language,
    /// and langOk turns false.
    /// </summary>
    public static Item GetExistingLanguageVersion(Item item, Language language, ref bool langOk)
    {
      // Null in, null out; langOk is left as it was.
      if (item == null)
      {
        return null;
      }

      if (LanguageVersionExist(item, language))
      {
        // Reuses the item when it is already in that language, else loads that language's version.
        return item.Language == language ? item : item.Database.GetItem(item.ID, language);
      }

      // langOk is only ever set to false here, so callers must start it at true.
      langOk = false;
      // GetVersions(true) covers all languages. Returns the latest default-language version, or
      // null when there is none.
      foreach (Item version in item.Versions.GetVersions(true))
      {
        if (version.Language == LanguageManager.DefaultLanguage)
        {
          return version.Versions.GetLatestVersion();
        }
      }

      return null;
    }

    /// <summary>
    /// Determines whether the item has a version in the language.
    /// </summary>
    public static bool LanguageVersionExist(Item item, Language language)
    {
      if (item == null)
      {
        return false;
      }

      foreach (Item version in item.Versions.GetVersions(true))
      {
        if (version.Language == language)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Determines whether the item of the content database with that ID has a version in the language.
    /// </summary>
    public static bool LanguageVersionExist(Guid itemID, Language language)
    {
      return LanguageVersionExist(Factory.GetDatabase(WebConfigHandler.CommonSettings.Database).GetItem(new ID(itemID), language), language);
    }

    /// <summary>
    /// Maps a site path to a file path.
    /// </summary>
    public static string MapFile(string path)
    {
      return FileUtil.MapPath(path);
    }

    /// <summary>
    /// Gets a message of an item in a language: the field's text, or, when the field links to a message
    /// item (droplink, droplist), that item's "Message".
    /// </summary>
    public static string GetMessage(Item item, Language language, string fieldName)
    {
      bool langOk = true;
      // With no usable version it reads the item itself; version is null only when item is.
      var version = GetExistingLanguageVersion(item, language, ref langOk) ?? item;
      var field = version != null ? version.Fields[fieldName] : null;
      if (field == null)
      {
        return string.Empty;
      }

      var type = field.Type.ToLowerInvariant();
      if (type == "droplink" || type == "droplist")
      {
        // An empty link value gives an empty message.
        var messageItem = string.IsNullOrEmpty(field.Value) ? null : GetLinkedItem(field, language);
        return messageItem != null ? messageItem["Message"] : string.Empty;
      }

      return field.Value;
    }

    /// <summary>
    /// Gets the item a droplink or droplist field links to, in a language, else in the default language: a
    /// droplink holds the item's ID or path, a droplist its name among the children of the field's source.
    /// </summary>
    public static Item GetLinkedItem(Field field, Language language)
    {
      var database = field.Item.Database;
      // Any type other than droplist is treated as a droplink holding an ID or path.
      if (!string.Equals(field.Type, "droplist", StringComparison.OrdinalIgnoreCase))
      {
        return FromLanguage(database.GetItem(field.Value, language), language);
      }

      var source = string.IsNullOrEmpty(field.Source) ? null : database.GetItem(field.Source, language);
      // Droplist values are looked up by child name under the source item; no source gives null.
      return source != null ? FromLanguage(source.Children[field.Value], language) : null;
    }

    /// <summary>
    /// Gets the language at that index among the database's languages, else the default language.
    /// </summary>
    public static Language GetLanguage(Database database, int index)
    {
      var languages = LanguageManager.GetLanguages(database);
      // An index outside the list, such as -1 or Count, gives the default language.
      return index >= 0 && index < languages.Count ? languages[index] : LanguageManager.DefaultLanguage;
    }

    /// <summary>
    /// Gets the user's client language when the database has it, else the default language.
    /// </summary>
    public static Language GetUserLanguage(User user, Database database)
    {
      var name = user != null ? user.Profile.ClientLanguage : string.Empty;
      // A name the database does not know falls back to the default language.
      return (string.IsNullOrEmpty(name) ? null : LanguageManager.GetLanguage(name, database)) ?? LanguageManager.DefaultLanguage;
    }

    /// <summary>
    /// Finds the project (P_Project) the item belongs to: the item itself or its nearest such ancestor.
    /// </summary>
    public static void LookupProject(Item item, ref Item projectItem)
    {
      // The collected path is discarded.
      var path = new List<ID>();
      LookupPathToParent(item, ref projectItem, ref path, "P_Project");
    }

    /// <summary>
    /// Finds the nearest ancestor (or the item itself) of the template, and the IDs of the items on
    /// the way to it, from the item up, the ancestor left out.
    /// </summary>
    public static void LookupPathToParent(Item item, ref Item parentItem, ref List<ID> path, string templateName)
    {
      // Walks up to the root, comparing template names case-insensitively. parentItem stays
      // unchanged when nothing matches, and path then holds every item up to the root.
      for (var current = item; current != null; current = current.Parent)
      {
        if (current.TemplateName.Equals(templateName, StringComparison.OrdinalIgnoreCase))
        {
          parentItem = current;
          return;
        }

        // Added after the check, so the match itself is left out. For C under B under project A,
        // path is [C, B].
        path.Add(current.ID);
      }
    }

    /// <summary>
    /// Gets the folder that a path field of an image item is relative to: the field of that name on the
    /// store paths item its "Reference Store Paths" names; empty when it names none. A file folder (a
    /// "... File Path" field) given relative to the site folder comes back as a file path.
    /// </summary>
    public static string GetReferencePath(Database database, Item item, string fieldName)
    {
      var reference = item != null ? item["Reference Store Paths"] : string.Empty;
      var storePaths = string.IsNullOrEmpty(reference) ? null : database.GetItem(reference);
      var folder = storePaths != null ? storePaths[fieldName] : string.Empty;
      // Only fields ending in "File Path" (case-sensitive) are mapped. Rooted folders and other
      // fields come back as stored.
      return fieldName.EndsWith("File Path", StringComparison.Ordinal) && folder.Length > 0 && !System.IO.Path.IsPathRooted(folder) ? MapFile(folder) : folder;
    }

    /// <summary>
    /// Gets the full path of a file a path field of an image item names: the part joined to the
    /// field's reference folder, or the part itself when there is none.
    /// </summary>
    public static string GetFullPath(Database database, Item item, string fieldName, string partPath)
    {
      var folder = GetReferencePath(database, item, fieldName);
      // An empty part is returned unchanged, even with a folder.
      if (string.IsNullOrEmpty(folder) || string.IsNullOrEmpty(partPath))
      {
        return partPath;
      }

      // Backslash is used only when the folder has backslashes and no '/'. For example "C:\Store\"
      // + "/img/a.png" gives "C:\Store\img/a.png", and "/media/" + "a.png" gives "/media/a.png".
      var separator = folder.Contains("/") || !folder.Contains("\\") ? "/" : "\\";
      return folder.TrimEnd('/', '\\') + separator + partPath.TrimStart('/', '\\');
    }

    /// <summary>
    /// Gets a path of a print job definition: the value of its field, empty when it has none.
    /// </summary>
    public static string GetPrintFilePath(Item item, string fieldName)
    {
      // The value is trimmed.
      return item != null && item.Fields[fieldName] != null ? item.Fields[fieldName].Value.Trim() : string.Empty;
    }

    /// <summary>
    /// Gets a field's value as text to print, one line a paragraph: the display names of the items a
    /// link or list field names, a date in the item's language, else the value itself. Paragraph styles
    /// are the caller's (the text has none).
    /// </summary>
    public static string FetchFieldValue(Item item, string fieldName, Database database, string paragraphStyle)
    {
      var field = item != null && !string.IsNullOrEmpty(fieldName) ? item.Fields[fieldName] : null;
      if (field == null || string.IsNullOrEmpty(field.Value))
      {
        return string.Empty;
      }

      switch (field.Type.ToLowerInvariant())
      {
        case "droplink":
        case "droptree":
        case "reference":
        case "grouped droplink":
        case "multilist":
        case "treelist":
        case "treelistex":
        case "checklist":
          // Splits on '|' and drops empty entries and IDs that no longer resolve. For "{A}|{B}"
          // with B deleted, only A's display name is returned.
          var names = field.Value.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(id => database.GetItem(id, item.Language)).Where(target => target != null).Select(target => target.DisplayName);
          return string.Join("\n", names);
        case "date":
        case "datetime":
          var date = DateUtil.ParseDateTime(field.Value, DateTime.MinValue, CultureInfo.InvariantCulture);
          // An unparsable date comes back as the raw stored value.
          if (date == DateTime.MinValue)
          {
            return field.Value;
          }

          // "d" is the short date and "g" is short date plus time, in the item language's culture.
          return date.ToString(field.Type.Equals("date", StringComparison.OrdinalIgnoreCase) ? "d" : "g", item.Language.CultureInfo);
        default:
          return field.Value;
      }
    }

    /// <summary>
    /// Determines whether a text frame names a script item in its "Script Reference".
    /// </summary>
    public static bool HasScriptReference(Item item)
    {
      var reference = item != null ? item["Script Reference"] : string.Empty;
      // The reference must resolve to an existing item.
      return !string.IsNullOrEmpty(reference) && item.Database.GetItem(reference) != null;
    }

    /// <summary>
    /// Determines whether a text frame holds a script item (P_Script).
    /// </summary>
    public static bool HasScriptItemAssigned(Item item)
    {
      return HasChild(item, "P_Script");
    }

    /// <summary>
    /// Determines whether a text frame holds a content merge (P_ContentMerge).
    /// </summary>
    public static bool HasMergeItemAssigned(Item item)
    {
      return HasChild(item, "P_ContentMerge");
    }

    private static bool HasChild(Item item, string templateName)
    {
      // Only direct children are checked, with case-insensitive template names.
      return item != null && item.Children.Any(child => child.TemplateName.Equals(templateName, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Language lookup where the caller does not need to know about the fallback.
    /// </summary>
    private static Item FromLanguage(Item item, Language language)
    {
      bool langOk = true;
      return GetExistingLanguageVersion(item, language, ref langOk);
    }
  }
}
