// Stand-in for Sitecore items (Sitecore.Data.Items): one language version of an item of a database
// held in memory (see Sitecore.Data.Database for the content format).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sitecore.Data.Fields;
using Sitecore.Globalization;
using Sitecore.Security.Accounts;
using Sitecore.SecurityModel;

namespace Sitecore.Data.Items
{
  public class Item
  {
    internal readonly ItemData Data;

    internal Item(ItemData data, Language language, int version)
    {
      Data = data;
      Language = language;
      Version = version;
    }

    public ID ID
    {
      get { return Data.ID; }
    }

    public string Name
    {
      get { return Data.Name; }
    }

    public string DisplayName
    {
      get { return StringUtil.GetString(this["__Display name"], Name); }
    }

    public Language Language { get; private set; }

    internal int Version { get; private set; }

    public Database Database
    {
      get { return Data.Database; }
    }

    public TemplateItem Template
    {
      get { return Data.Template != null ? new TemplateItem(new Item(Data.Template, Language, Data.Template.LatestVersion(Language))) : null; }
    }

    public string TemplateName
    {
      get { return Data.TemplateName; }
    }

    public Item Parent
    {
      get { return Data.Parent != null ? new Item(Data.Parent, Language, Data.Parent.LatestVersion(Language)) : null; }
    }

    public ID ParentID
    {
      get { return Data.Parent != null ? Data.Parent.ID : ID.Null; }
    }

    // The children the context user may read, in sort order.
    public ChildList Children
    {
      get { return new ChildList(Data.Children.Select(c => Database.Readable(c, Language)).Where(c => c != null)); }
    }

    public bool HasChildren
    {
      get { return Data.Children.Count > 0; }
    }

    public FieldCollection Fields
    {
      get { return new FieldCollection(this); }
    }

    public string this[string fieldName]
    {
      get { return Data.GetValue(fieldName, Language, Version) ?? string.Empty; }
    }

    public ItemPaths Paths
    {
      get { return new ItemPaths(this); }
    }

    public ItemEditing Editing
    {
      get { return new ItemEditing(this); }
    }

    public ItemVersions Versions
    {
      get { return new ItemVersions(this); }
    }

    public ItemAccess Access
    {
      get { return new ItemAccess(this); }
    }

    public ItemSecurity Security
    {
      get { return new ItemSecurity(this); }
    }

    public ItemAppearance Appearance
    {
      get { return new ItemAppearance(this); }
    }

    // A new child of the given template, with a first version in this item's language.
    public Item Add(string name, TemplateItem template)
    {
      var data = new ItemData { ID = new ID(Guid.NewGuid()), Name = name, TemplateID = template.ID, Parent = Data, Database = Database };
      data.VersionsOf(Language, true)[1] = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "__Created", DateUtil.IsoNow } };
      Data.Children.Add(data);
      Database.Register(data);
      return new Item(data, Language, 1);
    }

    public void Delete()
    {
      if (Data.Parent != null)
        Data.Parent.Children.Remove(Data);
      Database.Unregister(Data);
    }

    // Moves the item to the database's recycle bin; returns its archival ID there.
    public Guid Recycle()
    {
      return Database.Archives["recyclebin"].Add(Data);
    }
  }

  public class ChildList : IEnumerable<Item>
  {
    private readonly List<Item> items;

    internal ChildList(IEnumerable<Item> items)
    {
      this.items = items.OrderBy(i => i.Data.Shared.ContainsKey("__Sortorder") ? int.Parse(i.Data.Shared["__Sortorder"]) : 0)
        .ThenBy(i => i.Name, StringComparer.OrdinalIgnoreCase).ToList();
    }

    public int Count
    {
      get { return items.Count; }
    }

    public IEnumerator<Item> GetEnumerator()
    {
      return items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }

  public class ItemPaths
  {
    private readonly Item item;

    internal ItemPaths(Item item)
    {
      this.item = item;
    }

    public string FullPath
    {
      get { return item.Data.FullPath; }
    }

    // The IDs from the root down to the item: "/{...}/{...}".
    public string LongID
    {
      get
      {
        var ids = new List<string>();
        for (var data = item.Data; data != null; data = data.Parent)
          ids.Insert(0, data.ID.ToString());
        return "/" + string.Join("/", ids);
      }
    }
  }

  public class ItemEditing
  {
    private readonly Item item;

    internal ItemEditing(Item item)
    {
      this.item = item;
    }

    public void BeginEdit()
    {
    }

    // Stamps the version's "__Updated" field; field values are written as they are set.
    public bool EndEdit()
    {
      var versions = item.Data.VersionsOf(item.Language, false);
      if (versions != null && versions.ContainsKey(item.Version))
        versions[item.Version]["__Updated"] = DateUtil.IsoNow;
      return true;
    }
  }

  public class ItemVersions
  {
    private readonly Item item;

    internal ItemVersions(Item item)
    {
      this.item = item;
    }

    // The number of versions in the item's language.
    public int Count
    {
      get { var versions = item.Data.VersionsOf(item.Language, false); return versions == null ? 0 : versions.Count; }
    }

    public Item[] GetVersions(bool includeAllLanguages)
    {
      return item.Data.Versions.Where(l => includeAllLanguages || l.Key.Equals(item.Language.Name, StringComparison.OrdinalIgnoreCase))
        .SelectMany(l => l.Value.Keys.Select(n => new Item(item.Data, Language.Parse(l.Key), n))).ToArray();
    }

    public Item GetLatestVersion()
    {
      var latest = item.Data.LatestVersion(item.Language);
      return latest == 0 ? null : new Item(item.Data, item.Language, latest);
    }

    // A new latest version in the item's language, holding the values of the version before it.
    public Item AddVersion()
    {
      var versions = item.Data.VersionsOf(item.Language, true);
      var latest = item.Data.LatestVersion(item.Language);
      var fields = latest == 0 ? new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        : new Dictionary<string, string>(versions[latest], StringComparer.OrdinalIgnoreCase);
      fields["__Created"] = DateUtil.IsoNow;
      versions[latest + 1] = fields;
      return new Item(item.Data, item.Language, latest + 1);
    }

    public bool IsLatestVersion()
    {
      return item.Version == item.Data.LatestVersion(item.Language);
    }
  }

  // What the context user may do with the item.
  public class ItemAccess
  {
    private readonly Item item;

    internal ItemAccess(Item item)
    {
      this.item = item;
    }

    public bool CanRead()
    {
      return AccessCheck.CanRead(item.Data);
    }

    public bool CanDelete()
    {
      return SecurityDisabler.IsActive || AccessCheck.IsAllowed(item.Data, "item:delete", Context.User);
    }
  }

  // What a given user may do with the item.
  public class ItemSecurity
  {
    private readonly Item item;

    internal ItemSecurity(Item item)
    {
      this.item = item;
    }

    public bool CanRead(User user)
    {
      return AccessCheck.IsAllowed(item.Data, "item:read", user);
    }
  }

  public class ItemAppearance
  {
    private readonly Item item;

    internal ItemAppearance(Item item)
    {
      this.item = item;
    }

    // The item's "__Icon", else its template's.
    public string Icon
    {
      get
      {
        var icon = item["__Icon"];
        return icon.Length > 0 || item.Data.Template == null ? icon : item.Data.Template.GetValue("__Icon", item.Language, item.Data.Template.LatestVersion(item.Language)) ?? string.Empty;
      }
    }
  }

  public class TemplateItem
  {
    private readonly Item item;

    internal TemplateItem(Item item)
    {
      this.item = item;
    }

    public ID ID
    {
      get { return item.ID; }
    }

    public string Name
    {
      get { return item.Name; }
    }

    public string DisplayName
    {
      get { return item.DisplayName; }
    }

    // The fields of the template's sections and of its base templates.
    public TemplateFieldItem[] Fields
    {
      get { return item.Data.DefinedFields().Select(f => new TemplateFieldItem(new Item(f, item.Language, f.LatestVersion(item.Language)))).ToArray(); }
    }
  }

  public class TemplateFieldItem
  {
    private readonly Item item;

    internal TemplateFieldItem(Item item)
    {
      this.item = item;
    }

    public string Name
    {
      get { return item.Name; }
    }

    public bool IsShared
    {
      get { return item["Shared"] == "1"; }
    }

    internal string Type
    {
      get { return item["Type"]; }
    }

    internal ID ID
    {
      get { return item.ID; }
    }
  }

  // A media library item; its data is the "Blob" field (base64) or the file at "File Path".
  public class MediaItem
  {
    internal MediaItem(Item item)
    {
      InnerItem = item;
    }

    internal Item InnerItem { get; private set; }

    public static implicit operator MediaItem(Item item)
    {
      return item != null ? new MediaItem(item) : null;
    }
  }
}
