// Stand-in for Sitecore's languages (Sitecore.Globalization, Sitecore.Data.Managers.LanguageManager,
// Sitecore.Collections.LanguageCollection). A database's languages are the items under
// /sitecore/system/Languages, each named by its culture; the default is the setting DefaultLanguage.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Sitecore.Collections;
using Sitecore.Configuration;
using Sitecore.Data;
using Sitecore.SecurityModel;

namespace Sitecore.Globalization
{
  public class Language
  {
    private Language(string name)
    {
      Name = name;
    }

    public string Name { get; private set; }

    public CultureInfo CultureInfo
    {
      get { return CultureInfo.GetCultureInfo(Name); }
    }

    public static Language Parse(string name)
    {
      return new Language(name);
    }

    // False when the name is no culture's.
    public static bool TryParse(string name, out Language language)
    {
      language = Sitecore.Data.Managers.LanguageManager.GetLanguage(name);
      return language != null;
    }

    // The icon of the language's item in the database.
    public string GetIcon(Database database)
    {
      using (new SecurityDisabler())
      {
        var item = database.GetItem("/sitecore/system/Languages/" + Name);
        return item != null ? item.Appearance.Icon : string.Empty;
      }
    }

    public override string ToString()
    {
      return Name;
    }

    public override bool Equals(object obj)
    {
      var other = obj as Language;
      return other != null && string.Equals(other.Name, Name, StringComparison.OrdinalIgnoreCase);
    }

    public override int GetHashCode()
    {
      return Name.ToLowerInvariant().GetHashCode();
    }

    public static bool operator ==(Language a, Language b)
    {
      return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
    }

    public static bool operator !=(Language a, Language b)
    {
      return !(a == b);
    }
  }

  // Makes a language the context language until disposed.
  public class LanguageSwitcher : Sitecore.Common.Switcher<Language>
  {
    public LanguageSwitcher(Language language) : base(language)
    {
    }

    public LanguageSwitcher(string language) : this(Language.Parse(language))
    {
    }
  }
}

namespace Sitecore.Collections
{
  public class LanguageCollection : List<Sitecore.Globalization.Language>
  {
    internal LanguageCollection(IEnumerable<Sitecore.Globalization.Language> languages) : base(languages)
    {
    }
  }
}

namespace Sitecore.Data.Managers
{
  using Sitecore.Globalization;

  public static class LanguageManager
  {
    public static Language DefaultLanguage
    {
      get { return Language.Parse(Settings.GetSetting("DefaultLanguage", "en")); }
    }

    // Null when the name is no culture's.
    public static Language GetLanguage(string name)
    {
      return IsValidLanguageName(name) ? Language.Parse(name) : null;
    }

    // Null when the database has no such language.
    public static Language GetLanguage(string name, Database database)
    {
      return GetLanguages(database).FirstOrDefault(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    public static LanguageCollection GetLanguages(Database database)
    {
      using (new SecurityDisabler())
      {
        var folder = database.GetItem("/sitecore/system/Languages");
        return new LanguageCollection(folder == null ? Enumerable.Empty<Language>()
          : folder.Children.Where(c => IsValidLanguageName(c.Name)).Select(c => Language.Parse(c.Name)));
      }
    }

    public static bool IsValidLanguageName(string name)
    {
      if (string.IsNullOrEmpty(name))
        return false;
      try
      {
        CultureInfo.GetCultureInfo(name);
        return true;
      }
      catch (CultureNotFoundException)
      {
        return false;
      }
    }
  }
}
