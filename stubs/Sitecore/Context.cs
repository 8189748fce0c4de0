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
using Sitecore.Sites;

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

    [ThreadStatic]
    private static SiteContext site;

    // The active site of the thread: one of <sitecore><sites>, by default the first.
    public static SiteContext Site
    {
      get { return site ?? SiteContext.GetSite(null); }
    }

    // The database of a DatabaseSwitcher in force, else the active site's.
    public static Database Database
    {
      get { return DatabaseSwitcher.Current ?? (Site != null ? Factory.GetDatabase(Site.Database) : null); }
    }

    public static string GetSiteName()
    {
      return Site != null ? Site.Name : string.Empty;
    }

    public static void SetActiveSite(string siteName)
    {
      site = SiteContext.GetSite(siteName);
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

    // The two parts joined by one divider.
    public static string Combine(object part1, object part2, string divider)
    {
      var first = (part1 ?? string.Empty).ToString();
      var second = (part2 ?? string.Empty).ToString();
      if (first.Length == 0 || second.Length == 0)
        return first + second;
      return (first.EndsWith(divider) ? first.Substring(0, first.Length - divider.Length) : first) + divider + (second.StartsWith(divider) ? second.Substring(divider.Length) : second);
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

    public static DateTime IsoDateToDateTime(string isoDate)
    {
      return ParseDateTime(isoDate, DateTime.MinValue, CultureInfo.InvariantCulture);
    }

    public static string GetShortIsoDateTime(DateTime date)
    {
      return date.ToString(IsoFormat, CultureInfo.InvariantCulture);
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

namespace Sitecore.Common
{
  using System.Collections.Generic;

  // Makes a value the thread's current one of its kind (user, language, database) until disposed; switchers nest.
  public class Switcher<T> : IDisposable where T : class
  {
    [ThreadStatic]
    private static Stack<T> values;

    protected Switcher(T value)
    {
      (values ?? (values = new Stack<T>())).Push(value);
    }

    internal static T Current
    {
      get { return values != null && values.Count > 0 ? values.Peek() : null; }
    }

    public void Dispose()
    {
      values.Pop();
    }
  }
}
