using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
  /// <summary>
  /// Provides helper methods to work with elements.
  /// </summary>
  public static class VisualHelper
  {
    /// <summary>
    /// Find element with specific name.
    /// </summary>
    /// <param name="name">The element name.</param>
    /// <param name="reference">The reference.</param>
    /// <returns>Element instance.</returns>
    public static FrameworkElement FindName(string name, DependencyObject reference)
    {
      return FindName<FrameworkElement>(name, reference);
    }

    /// <summary>
    /// Find element with specific name.
    /// </summary>
    /// <param name="name">The element name.</param>
    /// <param name="reference">The reference.</param>
    /// <typeparam name="T">The type of the searched element.</typeparam>
    /// <returns>Element instance.</returns>
    public static T FindName<T>(string name, DependencyObject reference) where T : FrameworkElement
    {
      // An empty name is rejected with the same ArgumentNullException as a null one, so callers
      // cannot tell the two cases apart by exception type.
      if (string.IsNullOrEmpty(name))
      {
        throw new ArgumentNullException("name");
      }

      if (reference == null)
      {
        throw new ArgumentNullException("reference");
      }

      return FindNameInternal<T>(name, reference);
    }

    /// <summary>
    /// Find element at the specific coordinates.
    /// </summary>
    /// <param name="coordinates">The position.</param>
    /// <param name="container">The container.</param>
    /// <typeparam name="T">The type of the searched element.</typeparam>
    /// <returns>Element instance.</returns>
    public static T FindElementAt<T>(Point coordinates, UIElement container) where T : UIElement
    {
      // Takes the first element of type T in the order the hit test returns them. Coordinates are
      // in host coordinates, not relative to container. Returns null when nothing of type T is
      // under the point.
      return VisualTreeHelper
        .FindElementsInHostCoordinates(coordinates, container).FirstOrDefault(element => element is T) as T;
    }

    /// <summary>
    /// Scans recursively through the visual tree structure looking for the item with specific name.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="reference">The reference object (container).</param>
    /// <typeparam name="T">Type of the control.</typeparam>
    /// <returns>The requested control if such can be found, otherwise null.</returns>
    private static T FindNameInternal<T>(string name, DependencyObject reference) where T : FrameworkElement
    {
      // Depth-first search: each child is tested before its own descendants, and an earlier
      // sibling's whole subtree is searched before the next sibling. The reference itself is never
      // a candidate, and the first match wins if names repeat.
      foreach (var childElement in GetChildren(reference))
      {
        var element = childElement as T;
        if (element != null && element.Name == name)
        {
          return element;
        }

        element = FindNameInternal<T>(name, childElement);
        if (element != null)
        {
          return element;
        }
      }

      return null;
    }

    /// <summary>
    /// Get all children elements of a container.
    /// </summary>
    /// <param name="reference">The container.</param>
    /// <returns>List of elements.</returns>
    private static IEnumerable<DependencyObject> GetChildren(DependencyObject reference)
    {
      // Lazy iterator; the child count is read once, when enumeration starts.
      for (int childCount = VisualTreeHelper.GetChildrenCount(reference), i = 0; i < childCount; i++)
      {
        yield return VisualTreeHelper.GetChild(reference, i);
      }
    }
  }
}
