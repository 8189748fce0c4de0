// Stand-in for Sitecore's web helpers (Sitecore.Web.WebUtil, Sitecore.Text.UrlString, Sitecore.Collections.SafeDictionary): cookies and URLs
// of the current request; without a request there are no cookies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Sitecore.Web
{
  public static class WebUtil
  {
    public static string GetLoginCookieName()
    {
      return "sitecore_username";
    }

    public static string GetCookieValue(string name)
    {
      return GetCookieValue(name, string.Empty);
    }

    public static string GetCookieValue(string name, string defaultValue)
    {
      var cookie = HttpContext.Current != null ? HttpContext.Current.Request.Cookies[name] : null;
      return cookie != null ? cookie.Value : defaultValue;
    }

    public static void SetCookieValue(string name, string value)
    {
      HttpContext.Current.Response.Cookies.Set(new HttpCookie(name, value) { Path = "/" });
    }

    public static string GetRawUrl()
    {
      return HttpContext.Current.Request.RawUrl;
    }

    // The parameters of a query string ("a=1&b=2", with or without "?"), by name in any case; null for one it lacks.
    public static Sitecore.Collections.SafeDictionary<string> ParseUrlParameters(string url)
    {
      var parameters = new Sitecore.Collections.SafeDictionary<string>(StringComparer.OrdinalIgnoreCase);
      var query = url.Contains("?") ? url.Substring(url.IndexOf('?') + 1) : url;
      foreach (var pair in QueryPairs(query))
        parameters[pair.Key] = pair.Value;
      return parameters;
    }

    // The decoded name-value pairs of a query string without "?", in order.
    internal static IEnumerable<KeyValuePair<string, string>> QueryPairs(string query)
    {
      return query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(new[] { '=' }, 2))
        .Select(p => new KeyValuePair<string, string>(HttpUtility.UrlDecode(p[0]), p.Length > 1 ? HttpUtility.UrlDecode(p[1]) : string.Empty));
    }

    // An absolute URL on another host than the current request's.
    public static bool IsExternalUrl(string url)
    {
      Uri uri;
      if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
        return false;
      return HttpContext.Current == null || !string.Equals(uri.Host, HttpContext.Current.Request.Url.Host, StringComparison.OrdinalIgnoreCase);
    }
  }
}

namespace Sitecore.Text
{
  public class UrlString
  {
    private readonly string path;
    private readonly List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

    public UrlString(string url)
    {
      var query = url.IndexOf('?');
      path = query < 0 ? url : url.Substring(0, query);
      if (query >= 0)
        parameters.AddRange(Web.WebUtil.QueryPairs(url.Substring(query + 1)));
    }

    public void Add(string key, string value)
    {
      parameters.RemoveAll(p => p.Key == key);
      parameters.Add(new KeyValuePair<string, string>(key, value));
    }

    public override string ToString()
    {
      return parameters.Count == 0 ? path
        : path + "?" + string.Join("&", parameters.Select(p => HttpUtility.UrlEncode(p.Key) + "=" + HttpUtility.UrlEncode(p.Value)));
    }
  }
}

namespace Sitecore.Collections
{
  // A dictionary whose indexer gives null (the default value) for a key it lacks.
  public class SafeDictionary<TKey> : Dictionary<TKey, string>
  {
    public SafeDictionary(IEqualityComparer<TKey> comparer) : base(comparer)
    {
    }

    public new string this[TKey key]
    {
      get { string value; return TryGetValue(key, out value) ? value : null; }
      set { base[key] = value; }
    }
  }
}
