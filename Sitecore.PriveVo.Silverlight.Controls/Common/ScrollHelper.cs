using System.Windows.Automation.Provider;
using System.Windows.Input;

namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
  /// <summary>
  /// Provides helper methods for scrolling.
  /// </summary>
  public class ScrollHelper
  {
    /// <summary>
    /// Scrolls the element.
    /// </summary>
    /// <param name="scrollProvider">The scroll provider.</param>
    /// <param name="e">The <see cref="System.Windows.Input.MouseWheelEventArgs"/> instance containing the event data.</param>
    public static void ScrollElement(IScrollProvider scrollProvider, MouseWheelEventArgs e)
    {
      if (scrollProvider != null && scrollProvider.VerticallyScrollable)
      {
        // A negative wheel delta maps to SmallIncrement and a positive one to SmallDecrement; a
        // zero delta is treated as positive.
        var scrollAmount = e.Delta < 0 ? System.Windows.Automation.ScrollAmount.SmallIncrement : System.Windows.Automation.ScrollAmount.SmallDecrement;
        // Only the vertical position moves; the horizontal position is left as it is.
        scrollProvider.Scroll(System.Windows.Automation.ScrollAmount.NoAmount, scrollAmount);
      }

      // Set even when nothing scrolled, so the wheel event always counts as handled for later
      // handlers.
      e.Handled = true;
    }
  }
}
