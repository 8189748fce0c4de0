// Stand-in for Sitecore's context and utilities (Sitecore.Context, Client, StringUtil, DateUtil): the
// context user and language of the running request or thread.
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Sitecore.Configuration;
using Sitecore.Data;
using Sitecore.Data.Managers;
using Sitecore.Globalization;
using Sitecore.Security.Accounts;
using Sitecore.Security.Authentication;

namespace Sitecore
{
  public static class Context
  {
    // The user of a UserSwitcher in force, else the request's (or, outside ASP.NET, the process's) user.
    public static User User
    {
      get { return UserSwitcher.Current ?? AuthenticationManager.Provider.GetActiveUser(); }
    }

    public static Language Language
    {
      get { return LanguageSwitcher.Current ?? LanguageManager.DefaultLanguage; }
    }
  }

  public static class Client
  {
    public static Database CoreDatabase
    {
      get { return Factory.GetDatabase("core"); }
    }
  }

  public static class StringUtil
  {
    // The first value that is not empty.
    public static string GetString(params string[] values)
    {
      foreach (var value in values)
      {
        if (!string.IsNullOrEmpty(value))
          return value;
      }
      return string.Empty;
    }

    public static string RemoveTags(string text)
    {
      return Regex.Replace(text ?? string.Empty, "<[^>]*>", string.Empty);
    }
  }

  // Dates in fields are ISO strings: yyyyMMddTHHmmss.
  public static class DateUtil
  {
    private const string IsoFormat = "yyyyMMdd'T'HHmmss";

    internal static string IsoNow
    {
      get { return DateTime.UtcNow.ToString(IsoFormat, CultureInfo.InvariantCulture); }
    }

    public static DateTime ParseDateTime(string value, DateTime defaultValue, CultureInfo culture)
    {
      DateTime date;
      if (DateTime.TryParseExact(value, IsoFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out date))
        return date;
      return DateTime.TryParse(value, culture, DateTimeStyles.None, out date) ? date : defaultValue;
    }
  }
}
