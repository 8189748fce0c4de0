// Stands in for Silverlight's System.Windows.Browser (System.Windows.Browser.dll): the bridge from the plug-in to
// the hosting web page. Compile-only: no browser hosts the client here. HttpUtility encodes as Silverlight's does.
using System.Net;

namespace System.Windows.Browser
{
  public class ScriptObject
  {
    public object Invoke(string name, params object[] args)
    {
      // Each script and DOM method in this stub throws NotSupportedException; in Silverlight these
      // calls reach the hosting page's script and DOM.
      throw new NotSupportedException();
    }
  }

  public class HtmlObject : ScriptObject
  {
  }

  public class HtmlWindow : HtmlObject
  {
    public object Eval(string code)
    {
      throw new NotSupportedException();
    }

    public void Navigate(Uri navigateToUri, string target)
    {
      throw new NotSupportedException();
    }
  }

  public class HtmlElement : HtmlObject
  {
    public void SetStyleAttribute(string name, string value)
    {
      throw new NotSupportedException();
    }

    public void Focus()
    {
      throw new NotSupportedException();
    }
  }

  public class HtmlDocument : HtmlObject
  {
    public HtmlElement Body { get; } = new HtmlElement();
  }

  public static class HtmlPage
  {
    public static HtmlWindow Window { get; } = new HtmlWindow();

    public static HtmlDocument Document { get; } = new HtmlDocument();

    public static HtmlElement Plugin { get; } = new HtmlElement();
  }

  public static class HttpUtility
  {
    public static string UrlEncode(string url)
    {
      return WebUtility.UrlEncode(url);
    }

    public static string UrlDecode(string url)
    {
      return WebUtility.UrlDecode(url);
    }
  }
}
