// Stands in for the members of Silverlight's System.Windows.Application that WPF's Application lacks
// (RootVisual, Host) and for System.Windows.Interop.SilverlightHost/Content (System.Windows.dll). Compile-only:
// the client is not run here, and no plug-in hosts it.
using System.Windows.Interop;

namespace System.Windows
{
  public static class ApplicationExtensions
  {
    private static UIElement rootVisual;

    private static readonly SilverlightHost host = new SilverlightHost();

    extension(Application application)
    {
      public UIElement RootVisual
      {
        get { return rootVisual; }
        set { rootVisual = value; }
      }

      public SilverlightHost Host
      {
        get { return host; }
      }
    }
  }
}

namespace System.Windows.Interop
{
  public class SilverlightHost
  {
    public Uri Source { get; internal set; }

    public Content Content { get; } = new Content();

    public System.Collections.Generic.IDictionary<string, string> InitParams { get; } = new System.Collections.Generic.Dictionary<string, string>();
  }

  public class Content
  {
    public double ActualHeight { get; internal set; }

    public double ActualWidth { get; internal set; }

    public bool IsFullScreen { get; set; }
  }
}
