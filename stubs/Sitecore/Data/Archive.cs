// Stand-in for Sitecore's archives (Sitecore.Data.Archiving): the recycle bin of a database, in memory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sitecore.Data.Archiving
{
  public class ArchiveCollection
  {
    private readonly Archive recycleBin;

    internal ArchiveCollection(Database database)
    {
      recycleBin = new Archive(database);
    }

    public Archive this[string name]
    {
      // Any name but "recyclebin" gives null in this stub, while Sitecore also returns its other
      // configured archives, such as "archive".
      get { return name == "recyclebin" ? recycleBin : null; }
    }
  }

  public class Archive
  {
    private readonly Database database;
    private readonly Dictionary<Guid, ItemData> entries = new Dictionary<Guid, ItemData>();

    internal Archive(Database database)
    {
      this.database = database;
    }

    internal Guid Add(ItemData data)
    {
      var archivalId = Guid.NewGuid();
      data.Parent.Children.Remove(data);
      database.Unregister(data);
      entries[archivalId] = data;
      return archivalId;
    }

    public Guid GetArchivalId(ID itemId)
    {
      return entries.Where(e => e.Value.ID == itemId).Select(e => e.Key).FirstOrDefault();
    }

    // Puts the item back under its parent, if the parent still exists.
    public bool RestoreItem(Guid archivalId)
    {
      ItemData data;
      if (!entries.TryGetValue(archivalId, out data) || database.Find(data.Parent.ID) == null)
        return false;
      data.Parent.Children.Add(data);
      Register(data);
      entries.Remove(archivalId);
      return true;
    }

    private void Register(ItemData data)
    {
      database.Register(data);
      foreach (var child in data.Children)
        Register(child);
    }
  }
}
