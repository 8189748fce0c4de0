// Stands in for the Silverlight Toolkit's extension methods (System.Windows.Controls.Toolkit.dll):
// TreeViewExtensions, ItemsControlExtensions, ScrollViewerExtensions and VisualTreeExtensions. Compile-only.
namespace System.Windows.Controls
{
  public static class TreeViewExtensions
  {
    /// <summary>
    /// Throws in this stub, as does every method in these classes, while the Toolkit's versions do
    /// the named work.
    /// </summary>
    public static void ClearSelection(this TreeView view)
    {
      throw new NotSupportedException();
    }

    public static void SelectItem(this TreeView view, object item)
    {
      throw new NotSupportedException();
    }
  }

  public static class ItemsControlExtensions
  {
    public static ScrollViewer GetScrollHost(this ItemsControl control)
    {
      throw new NotSupportedException();
    }
  }

  public static class ScrollViewerExtensions
  {
    public static void ScrollIntoView(this ScrollViewer viewer, FrameworkElement element)
    {
      throw new NotSupportedException();
    }
  }
}

namespace System.Windows.Controls.Primitives
{
  public static class VisualTreeExtensions
  {
    public static System.Collections.Generic.IEnumerable<DependencyObject> GetVisualDescendants(this DependencyObject element)
    {
      throw new NotSupportedException();
    }

    public static Rect? GetBoundsRelativeTo(this FrameworkElement element, UIElement otherElement)
    {
      throw new NotSupportedException();
    }
  }
}
