/*
 * Turns the languages of the configured items database into display items and list positions, and
 * resolves names into Language objects. GetLanguage(string, bool) picks the core database or the
 * items database, then hands off to the overload that takes a Database. That overload returns the
 * default language when the name is empty or unknown.
 */
using Sitecore.Collections;
using Sitecore.Configuration;
using Sitecore.Data;
using Sitecore.Data.Managers;
using Sitecore.Globalization;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.WebServices.Configuration;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Sitecore.PriveVo.WebServices.Helpers
{
  public class LanguageHelper
  {
    public static CultureInfo ConversionCulture
    {
      get { return CultureInfo.InvariantCulture; }
    }

    public static List<LanguageItem> GetAllLanguages()
    {
      LanguageCollection languages;

      // Any failure, such as a database that cannot be resolved, gives an empty list instead of an
      // exception.
      try
      {
        var itemsDatabase = Factory.GetDatabase(PriveVo.Configuration.WebConfigHandler.CommonSettings.Database);

        languages = LanguageManager.GetLanguages(itemsDatabase);

        return languages.Select(l => new LanguageItem { Name = l.Name, CultureInfoDisplayName = l.CultureInfo.DisplayName, Icon = ItemHelper.GetIconPath(l.GetIcon(itemsDatabase)) }).ToList();
      }
      catch
      {
        return new List<LanguageItem>();
      }
    }

    public static int GetLanguageIndex(string lang)
    {
      var itemsDatabase = Factory.GetDatabase(PriveVo.Configuration.WebConfigHandler.CommonSettings.Database);
      LanguageCollection languages = LanguageManager.GetLanguages(itemsDatabase);

      // Gives -1 when the parsed language is not in the collection, as IndexOf does; unlike
      // GetAllLanguages, failures here are not caught.
      return languages.IndexOf(Language.Parse(lang));
    }

    public static Language GetLanguage(string name, bool isInCore)
    {
      var itemsDatabase =  isInCore ? Factory.GetDatabase(SilverlightConfigHandler.CommonSettings.CoreDatabase) : Factory.GetDatabase(PriveVo.Configuration.WebConfigHandler.CommonSettings.Database);

      return GetLanguage(name, itemsDatabase);
    }

    public static Language GetLanguage(string name, Database database)
    {
      if (string.IsNullOrEmpty(name))
      {
        return LanguageManager.DefaultLanguage;
      }

      // A name the database does not know also falls back to the default, so callers never get
      // null from this method.
      return LanguageManager.GetLanguage(name, database) ?? LanguageManager.DefaultLanguage;
    }
  }
}
