// Stands in for Silverlight's VisualTreeHelper.FindElementsInHostCoordinates (System.Windows.dll), which WPF's
// VisualTreeHelper lacks. Compile-only.
using System.Collections.Generic;
using System.Windows;

namespace System.Windows.Media
{
  public static class VisualTreeHelperExtensions
  {
    extension(VisualTreeHelper)
    {
      public static IEnumerable<UIElement> FindElementsInHostCoordinates(Point intersectingPoint, UIElement subtree)
      {
        throw new NotSupportedException();
      }
    }
  }
}
