// Stand-in for Sitecore items (Sitecore.Data.Items): one language version of an item of a database
// held in memory (see Sitecore.Data.Database for the content format).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sitecore.Data.Fields;
using Sitecore.Globalization;
using Sitecore.Security.AccessControl;
using Sitecore.Security.Accounts;
using Sitecore.SecurityModel;

namespace Sitecore.Data.Items
{
  // What an item and its wrappers share: field values by name.
  public abstract class BaseItem
  {
    public abstract string this[string fieldName] { get; }
  }

  public class Item : BaseItem
  {
    internal readonly ItemData Data;

    internal Item(ItemData data, Language language, int version)
    {
      Data = data;
      Language = language;
      Version = version;
    }

    // The latest version in the language.
    internal Item(ItemData data, Language language) : this(data, language, data.LatestVersion(language))
    {
    }

    public ID ID
    {
      get { return Data.ID; }
    }

    // Setting the name renames the item; a name that fails the setting ItemNameValidation is refused.
    public string Name
    {
      get { return Data.Name; }
      set { Data.Name = ValidName(value); }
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
      get { return Data.Template != null ? new TemplateItem(new Item(Data.Template, Language)) : null; }
    }

    public string TemplateName
    {
      get { return Data.TemplateName; }
    }

    // Setting it changes the item's template.
    public ID TemplateID
    {
      get { return Data.TemplateID; }
      set { Data.TemplateID = value; }
    }

    public ItemState State
    {
      get { return new ItemState(this); }
    }

    public ItemLocking Locking
    {
      get { return new ItemLocking(this); }
    }

    public Item Parent
    {
      get { return Data.Parent != null ? new Item(Data.Parent, Language) : null; }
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

    public override string this[string fieldName]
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
      var data = new ItemData { ID = new ID(Guid.NewGuid()), Name = ValidName(name), TemplateID = template.ID, Parent = Data, Database = Database };
      data.VersionsOf(Language, true)[1] = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "__Created", DateUtil.IsoNow } };
      Data.Children.Add(data);
      Database.Register(data);
      return new Item(data, Language, 1);
    }

    // A new child made from a branch template: copies of the branch's children, "$name" in their names
    // replaced by the name; the first copy is returned. A plain template gives a new item of that template.
    public Item Add(string name, BranchId branchId)
    {
      var branch = Database.Find(branchId.ID);
      if (branch == null)
        return null;
      if (branch.TemplateName != "Branch")
        return Add(name, new TemplateItem(new Item(branch, Language)));
      ValidName(name);
      Item first = null;
      foreach (var child in branch.Children)
      {
        var copy = Copy(child, Data, child.Name.Replace("$name", name), new ID(Guid.NewGuid()), true);
        first = first ?? new Item(copy, Language);
      }
      return first;
    }

    // A deep copy under the destination.
    public Item CopyTo(Item destination, string copyName)
    {
      return CopyTo(destination, copyName, new ID(Guid.NewGuid()), true);
    }

    public Item CopyTo(Item destination, string copyName, ID copyID, bool deep)
    {
      var copy = Copy(Data, destination.Data, ValidName(copyName), copyID, deep);
      return new Item(copy, Language);
    }

    // A deep copy beside the item.
    public Item Duplicate(string copyName)
    {
      return CopyTo(Parent, copyName);
    }

    public void MoveTo(Item destination)
    {
      Data.Parent.Children.Remove(Data);
      Data.Parent = destination.Data;
      destination.Data.Children.Add(Data);
    }

    private static ItemData Copy(ItemData source, ItemData parent, string name, ID id, bool deep)
    {
      var copy = new ItemData { ID = id, Name = name, TemplateID = source.TemplateID, Parent = parent, Database = parent.Database };
      foreach (var field in source.Shared)
        copy.Shared[field.Key] = field.Value;
      foreach (var language in source.Versions)
      {
        var versions = new SortedDictionary<int, Dictionary<string, string>>();
        foreach (var version in language.Value)
          versions[version.Key] = new Dictionary<string, string>(version.Value, StringComparer.OrdinalIgnoreCase);
        copy.Versions[language.Key] = versions;
      }
      parent.Children.Add(copy);
      parent.Database.Register(copy);
      if (deep)
      {
        foreach (var child in source.Children.ToList())
          Copy(child, copy, child.Name, new ID(Guid.NewGuid()), true);
      }
      return copy;
    }

    // The name, when it matches the setting ItemNameValidation (when there is one); else an exception.
    private static string ValidName(string name)
    {
      var pattern = Configuration.Settings.ItemNameValidation;
      if (string.IsNullOrEmpty(name) || !string.IsNullOrEmpty(pattern) && !System.Text.RegularExpressions.Regex.IsMatch(name, pattern))
        throw new ArgumentException("An item name must satisfy the pattern " + pattern + ": " + name);
      return name;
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

    public Item this[int index]
    {
      get { return items[index]; }
    }

    public Item this[string itemName]
    {
      get { return items.FirstOrDefault(i => string.Equals(i.Name, itemName, StringComparison.OrdinalIgnoreCase)); }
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

    public string Path
    {
      get { return FullPath; }
    }

    // The path below the media library ("/Images/x" for "/sitecore/media library/Images/x").
    public string MediaPath
    {
      get
      {
        const string MediaLibrary = "/sitecore/media library";
        return FullPath.StartsWith(MediaLibrary, StringComparison.OrdinalIgnoreCase) ? FullPath.Substring(MediaLibrary.Length) : FullPath;
      }
    }

    public bool IsDescendantOf(Item item)
    {
      return this.item.Data.IsDescendantOf(item.ID);
    }

    public bool IsAncestorOf(Item item)
    {
      return item.Paths.IsDescendantOf(this.item);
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

    /// <summary>
    /// An empty body in this stub: field values are written the moment they are set, so no editing
    /// session is needed. In Sitecore, writing a field of an item that is not between BeginEdit and
    /// EndEdit throws EditingNotAllowedException.
    /// </summary>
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
      return Can("item:delete");
    }

    public bool CanWrite()
    {
      return Can("item:write");
    }

    public bool CanRename()
    {
      return Can("item:rename");
    }

    public bool CanCreate()
    {
      return Can("item:create");
    }

    private bool Can(string right)
    {
      return SecurityDisabler.IsActive || AccessCheck.IsAllowed(item.Data, right, Context.User);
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

    public bool CanRead(Account account)
    {
      return AccessCheck.IsAllowed(item.Data, "item:read", account);
    }

    public bool CanWrite(Account account)
    {
      return AccessCheck.IsAllowed(item.Data, "item:write", account);
    }

    public bool CanRename(Account account)
    {
      return AccessCheck.IsAllowed(item.Data, "item:rename", account);
    }

    public bool CanCreate(Account account)
    {
      return AccessCheck.IsAllowed(item.Data, "item:create", account);
    }

    public bool CanDelete(Account account)
    {
      return AccessCheck.IsAllowed(item.Data, "item:delete", account);
    }

    // The item's own rules (its "__Security" field).
    public AccessRuleCollection GetAccessRules()
    {
      string rules;
      return AccessRuleCollection.Parse(item.Data.Shared.TryGetValue("__Security", out rules) ? rules : string.Empty);
    }

    public void SetAccessRules(AccessRuleCollection rules)
    {
      item.Data.Shared["__Security"] = rules.Format();
    }
  }

  public class ItemAppearance
  {
    private readonly Item item;

    internal ItemAppearance(Item item)
    {
      this.item = item;
    }

    public string DisplayName
    {
      get { return item.DisplayName; }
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

  // The base of typed wrappers around an item.
  public class CustomItemBase
  {
    protected CustomItemBase(Item innerItem)
    {
      InnerItem = innerItem;
    }

    public Item InnerItem { get; private set; }

    public Database Database
    {
      get { return InnerItem.Database; }
    }

    public ID ID
    {
      get { return InnerItem.ID; }
    }

    public static implicit operator Item(CustomItemBase customItem)
    {
      return customItem != null ? customItem.InnerItem : null;
    }
  }

  // The action item a workflow runs.
  public class ProcessorItem : CustomItemBase
  {
    public ProcessorItem(Item innerItem) : base(innerItem)
    {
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

    // The template's "__Standard values" child.
    public Item StandardValues
    {
      get { return item.Children.FirstOrDefault(c => c.Name == "__Standard values"); }
    }

    // A section of the template or of its base templates.
    public TemplateSectionItem GetSection(string sectionName)
    {
      var section = item.Data.Section(sectionName);
      return section != null ? new TemplateSectionItem(new Item(section, item.Language)) : null;
    }

    // The fields of the template's sections and of its base templates.
    public TemplateFieldItem[] Fields
    {
      get { return item.Data.DefinedFields().Select(f => new TemplateFieldItem(new Item(f, item.Language))).ToArray(); }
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

    public ID ID
    {
      get { return item.ID; }
    }
  }

  public class TemplateSectionItem
  {
    private readonly Item item;

    internal TemplateSectionItem(Item item)
    {
      this.item = item;
    }

    public string Name
    {
      get { return item.Name; }
    }

    public TemplateFieldItem GetField(string fieldName)
    {
      var field = item.Children.FirstOrDefault(c => c.TemplateName == "Template field" && string.Equals(c.Name, fieldName, StringComparison.OrdinalIgnoreCase));
      return field != null ? new TemplateFieldItem(field) : null;
    }
  }

  // Whether an item is locked: its "__Lock" field names the owner.
  public class ItemLocking
  {
    private readonly Item item;

    internal ItemLocking(Item item)
    {
      this.item = item;
    }

    public bool Lock()
    {
      item.Fields["__Lock"].Value = "<r owner=\"" + Context.User.Name + "\" date=\"" + DateUtil.IsoNow + "\" />";
      return true;
    }

    public bool Unlock()
    {
      item.Fields["__Lock"].Value = "<r />";
      return true;
    }
  }

  // The item's place in its workflow.
  public class ItemState
  {
    private readonly Item item;

    internal ItemState(Item item)
    {
      this.item = item;
    }

    public Sitecore.Workflows.IWorkflow GetWorkflow()
    {
      return item.Database.WorkflowProvider.GetWorkflow(item);
    }

    public Sitecore.Workflows.WorkflowState GetWorkflowState()
    {
      var workflow = GetWorkflow();
      return workflow != null ? workflow.GetState(item) : null;
    }
  }

  // A media library item; its data is the "Blob" field (base64), or the file at "File Path" (file based).
  public class MediaItem : CustomItemBase
  {
    public MediaItem(Item item) : base(item)
    {
    }

    public string FilePath
    {
      get { return InnerItem["File Path"]; }
      set { InnerItem.Fields["File Path"].Value = value; }
    }

    public bool FileBased
    {
      get { return FilePath.Length > 0; }
    }

    public string Extension
    {
      get { return InnerItem["Extension"]; }
    }

    public void BeginEdit()
    {
      InnerItem.Editing.BeginEdit();
    }

    public void EndEdit()
    {
      InnerItem.Editing.EndEdit();
    }

    public static implicit operator MediaItem(Item item)
    {
      return item != null ? new MediaItem(item) : null;
    }
  }
}
