// Stands in for Silverlight's ItemCollection being a collection of objects (PresentationFrameworkCollection<object>,
// System.Windows.dll), so that LINQ's SingleOrDefault and FirstOrDefault apply to ItemsControl.Items as they do
// there; WPF's ItemCollection is a non-generic collection view.
using System.Linq;

namespace System.Windows.Controls
{
  public static class ItemCollectionExtensions
  {
    public static object SingleOrDefault(this ItemCollection items, Func<object, bool> predicate)
    {
      return items.Cast<object>().SingleOrDefault(predicate);
    }

    public static object FirstOrDefault(this ItemCollection items, Func<object, bool> predicate)
    {
      return items.Cast<object>().FirstOrDefault(predicate);
    }
  }
}
