using Sitecore.Configuration;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Data.Managers;
using Sitecore.Globalization;
using Sitecore.IO;
using Sitecore.PriveVo.Configuration;

namespace Sitecore.PriveVo.PublishingEngine
{
  /// <summary>
  /// Item look-ups in the content database that fall back to the default language.
  /// </summary>
  public static class SitecoreHelper
  {
    /// <summary>
    /// Gets an item of the content database in a language, else in the default language.
    /// </summary>
    public static Item GetItem(ID itemID, Language language)
    {
      return FromLanguage(Factory.GetDatabase(WebConfigHandler.CommonSettings.Database).GetItem(itemID, language), language);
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
      if (item == null)
      {
        return null;
      }

      if (LanguageVersionExist(item, language))
      {
        return item.Language == language ? item : item.Database.GetItem(item.ID, language);
      }

      langOk = false;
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
    /// Maps a site path to a file path.
    /// </summary>
    public static string MapFile(string path)
    {
      return FileUtil.MapPath(path);
    }

    private static Item FromLanguage(Item item, Language language)
    {
      bool langOk = true;
      return GetExistingLanguageVersion(item, language, ref langOk);
    }
  }
}
