// Stand-in for Sitecore's item sorting commands (Sitecore.Shell.Framework.Sorting): moves items among
// their siblings by renumbering the siblings' shared "__Sortorder" field.
using System;
using System.Collections.Generic;
using System.Linq;
using Sitecore.Data.Items;

namespace Sitecore.Shell.Framework
{
  public static class Sorting
  {
    public static void MoveUp(Item[] items)
    {
      Move(items, (index, count) => Math.Max(index - 1, 0));
    }

    public static void MoveDown(Item[] items)
    {
      Move(items, (index, count) => Math.Min(index + 1, count - 1));
    }

    public static void MoveFirst(Item[] items)
    {
      Move(items, (index, count) => 0);
    }

    public static void MoveLast(Item[] items)
    {
      Move(items, (index, count) => count - 1);
    }

    private static void Move(Item[] items, Func<int, int, int> newIndex)
    {
      foreach (var item in items.Where(i => i.Parent != null))
      {
        var siblings = item.Parent.Children.ToList();
        var index = siblings.FindIndex(s => s.ID == item.ID);
        siblings.RemoveAt(index);
        siblings.Insert(newIndex(index, siblings.Count + 1), item);
        for (var i = 0; i < siblings.Count; i++)
          siblings[i].Data.Shared["__Sortorder"] = (i * 100).ToString();
      }
    }
  }
}
