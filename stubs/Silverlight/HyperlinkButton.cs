// Stands in for Silverlight's System.Windows.Controls.HyperlinkButton (System.Windows.dll), which WPF lacks.
// Compile-only.
using System.Windows.Controls.Primitives;

namespace System.Windows.Controls
{
  public class HyperlinkButton : ButtonBase
  {
    public Uri NavigateUri { get; set; }

    public string TargetName { get; set; }
  }
}
