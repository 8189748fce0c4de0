// Stands in for Silverlight's System.Runtime.InteropServices.Automation namespace (System.Windows.dll: COM automation
// of out-of-browser applications), which WPF lacks. Compile-only: the Explorer's dialogs import the namespace.
namespace System.Runtime.InteropServices.Automation
{
  public static class AutomationFactory
  {
    public static bool IsAvailable
    {
      get { return false; }
    }
  }
}
