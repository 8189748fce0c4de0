// Stand-in for a Sitecore database (Sitecore.Data.Database): its items live in memory, loaded from the
// content files of one folder. Changes stay in memory for the life of the process.
//
// Content file format: every *.xml file of App_Data/content/<database>/ (in name order), each
//   <items>
//     <item name="sitecore" template="System/Folder">          the root: a top-level item without parent
//       <item name="content" id="{...}" template="...">          children nest
//         <field name="__Security">...</field>                 a shared field (all languages and versions)
//         <version language="en" number="1">                   a language version (language defaults to the
//           <field name="Title">...</field>                      setting DefaultLanguage, number to 1)
//         </version>
//       </item>
//     </item>
//     <item parent="/sitecore/content" name="Home" .../>        a top-level item hangs under the item at "parent"
//   </items>
// "id" is optional: an item without one gets an ID derived from its database and path, stable across runs.
// "template" is a template item's ID, its full path, or its path below /sitecore/templates.
// Templates are items under /sitecore/templates whose template is named "Template"; their children of
// template "Template section" hold items of template "Template field" (shared fields "Type" and
// "Shared" = 1); a template's "__Base template" field lists base template IDs separated by "|", and its
// child "__Standard values" gives default field values. Languages are the items under
// /sitecore/system/Languages, named by culture. Access rights are in the shared "__Security" field
// (see Sitecore.SecurityModel.AccessCheck).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Sitecore.Configuration;
using Sitecore.Data.Archiving;
using Sitecore.Data.Items;
using Sitecore.Data.Managers;
using Sitecore.Globalization;
using Sitecore.SecurityModel;
using Sitecore.Workflows;

namespace Sitecore.Data
{
  public class Database
  {
    private readonly Dictionary<ID, ItemData> items = new Dictionary<ID, ItemData>();
    private readonly ItemData root;

    internal Database(string name, string folder)
    {
      Name = name;
      Archives = new ArchiveCollection(this);
      WorkflowProvider = new WorkflowProvider(this);
      root = ContentLoader.Load(this, folder);
    }

    public string Name { get; private set; }

    public ArchiveCollection Archives { get; private set; }

    public WorkflowProvider WorkflowProvider { get; private set; }

    public DatabaseItems Items
    {
      get { return new DatabaseItems(this); }
    }

    public Item GetRootItem()
    {
      return Readable(root, Context.Language);
    }

    public Item GetItem(string pathOrId)
    {
      return GetItem(pathOrId, Context.Language);
    }

    public Item GetItem(string pathOrId, Language language)
    {
      var id = ID.TryParse(pathOrId);
      return Readable(id != null ? Find(id) : FindPath(pathOrId), language);
    }

    public Item GetItem(ID id)
    {
      return GetItem(id, Context.Language);
    }

    public Item GetItem(ID id, Language language)
    {
      return Readable(Find(id), language);
    }

    public Item GetItem(DataUri uri)
    {
      var data = Find(uri.ItemID);
      return data != null && AccessCheck.CanRead(data) ? new Item(data, uri.Language, uri.Version.Number) : null;
    }

    // The site's requests and the jobs they start run on several threads: the items are read and changed under a lock.
    internal IEnumerable<ItemData> AllItems()
    {
      lock (items)
        return items.Values.ToList();
    }

    internal ItemData Find(ID id)
    {
      ItemData data;
      lock (items)
        return id != null && items.TryGetValue(id, out data) ? data : null;
    }

    internal ItemData FindPath(string path)
    {
      return ItemData.FindPath(root, path);
    }

    internal void Register(ItemData data)
    {
      lock (items)
        items[data.ID] = data;
    }

    internal void Unregister(ItemData data)
    {
      lock (items)
        items.Remove(data.ID);
      foreach (var child in data.Children)
        Unregister(child);
    }

    internal static Item Readable(ItemData data, Language language)
    {
      return data != null && AccessCheck.CanRead(data) ? new Item(data, language) : null;
    }
  }

  // database.Items[path]
  public class DatabaseItems
  {
    private readonly Database database;

    internal DatabaseItems(Database database)
    {
      this.database = database;
    }

    public Item this[string path]
    {
      get { return database.GetItem(path); }
    }

    public Item this[ID id]
    {
      get { return database.GetItem(id); }
    }
  }

  // An item with all its languages and versions. Field values are kept by field name.
  internal class ItemData
  {
    public ID ID;
    public string Name;
    public ID TemplateID = ID.Null;
    public ItemData Parent;
    public Database Database;
    public readonly List<ItemData> Children = new List<ItemData>();
    public readonly Dictionary<string, string> Shared = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    public readonly Dictionary<string, SortedDictionary<int, Dictionary<string, string>>> Versions =
      new Dictionary<string, SortedDictionary<int, Dictionary<string, string>>>(StringComparer.OrdinalIgnoreCase);

    // "/sitecore/content/Home" from the root; a step may also be an item's ID, as in Paths.LongID.
    public static ItemData FindPath(ItemData root, string path)
    {
      if (string.IsNullOrEmpty(path) || !path.StartsWith("/"))
        return null;
      var steps = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
      var current = new[] { root }.FirstOrDefault(c => Matches(c, steps.FirstOrDefault()));
      foreach (var step in steps.Skip(1))
      {
        if (current != null)
          current = current.Children.FirstOrDefault(c => Matches(c, step));
      }
      return current;
    }

    private static bool Matches(ItemData data, string step)
    {
      return step != null && (string.Equals(data.Name, step, StringComparison.OrdinalIgnoreCase) || (data.ID != null && data.ID.Equals(ID.TryParse(step))));
    }

    public string FullPath
    {
      get { return (Parent == null ? string.Empty : Parent.FullPath) + "/" + Name; }
    }

    // Whether the item of that ID is among the item's ancestors.
    public bool IsDescendantOf(ID ancestor)
    {
      for (var parent = Parent; parent != null; parent = parent.Parent)
      {
        if (parent.ID == ancestor)
          return true;
      }
      return false;
    }

    public ItemData Template
    {
      get { return Database.Find(TemplateID); }
    }

    public string TemplateName
    {
      get { return Template != null ? Template.Name : string.Empty; }
    }

    public SortedDictionary<int, Dictionary<string, string>> VersionsOf(Language language, bool create)
    {
      SortedDictionary<int, Dictionary<string, string>> versions;
      if (!Versions.TryGetValue(language.Name, out versions) && create)
        Versions[language.Name] = versions = new SortedDictionary<int, Dictionary<string, string>>();
      return versions;
    }

    public int LatestVersion(Language language)
    {
      var versions = VersionsOf(language, false);
      return versions == null || versions.Count == 0 ? 0 : versions.Keys.Max();
    }

    // The value in the version, else the shared value, else the template's standard value.
    public string GetValue(string field, Language language, int version)
    {
      string value;
      Dictionary<string, string> fields;
      var versions = VersionsOf(language, false);
      if (versions != null && versions.TryGetValue(version, out fields) && fields.TryGetValue(field, out value))
        return value;
      if (Shared.TryGetValue(field, out value))
        return value;
      foreach (var template in TemplateChain())
      {
        var standardValues = template.Children.FirstOrDefault(c => c.Name == "__Standard values");
        if (standardValues != null && standardValues != this)
        {
          value = standardValues.GetValue(field, language, standardValues.LatestVersion(language));
          if (value != null)
            return value;
        }
      }
      return null;
    }

    // The item's template and all its base templates.
    public IEnumerable<ItemData> TemplateChain()
    {
      return Template != null ? Template.SelfAndBases() : Enumerable.Empty<ItemData>();
    }

    // For a template: itself and its base templates ("__Base template": IDs separated by "|").
    public IEnumerable<ItemData> SelfAndBases()
    {
      var seen = new List<ItemData>();
      var queue = new Queue<ItemData>();
      queue.Enqueue(this);
      while (queue.Count > 0)
      {
        var template = queue.Dequeue();
        if (seen.Contains(template))
          continue;
        seen.Add(template);
        string bases;
        if (template.Shared.TryGetValue("__Base template", out bases))
        {
          foreach (var baseTemplate in bases.Split('|').Select(ID.TryParse).Select(Database.Find).Where(t => t != null))
            queue.Enqueue(baseTemplate);
        }
      }
      return seen;
    }

    // For a template: its "Template section" item of that name, else that of a base template.
    public ItemData Section(string name)
    {
      return SelfAndBases().SelectMany(t => t.Children)
        .FirstOrDefault(s => s.TemplateName == "Template section" && string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    // For a template: the "Template field" items in its sections and in those of its base templates.
    public IEnumerable<ItemData> DefinedFields()
    {
      return SelfAndBases().SelectMany(t => t.Children).Where(s => s.TemplateName == "Template section")
        .SelectMany(s => s.Children).Where(f => f.TemplateName == "Template field");
    }
  }

  internal static class ContentLoader
  {
    public static ItemData Load(Database database, string folder)
    {
      var pending = new List<XmlElement>();
      foreach (var file in Directory.GetFiles(folder, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
      {
        var doc = new XmlDocument();
        doc.Load(file);
        pending.AddRange(doc.DocumentElement.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "item"));
      }

      var roots = pending.Where(e => !e.HasAttribute("parent")).ToList();
      if (roots.Count != 1)
        throw new InvalidDataException("The content of database " + database.Name + " needs one root item, has " + roots.Count);
      var root = Read(roots[0], null, database);
      pending.Remove(roots[0]);

      var templates = new List<KeyValuePair<ItemData, string>>();
      var attached = new List<KeyValuePair<ItemData, XmlElement>> { new KeyValuePair<ItemData, XmlElement>(root, roots[0]) };
      while (pending.Count > 0)
      {
        var next = pending.FirstOrDefault(e => ItemData.FindPath(root, e.GetAttribute("parent")) != null);
        if (next == null)
          throw new InvalidDataException("Content of database " + database.Name + ": no parent item " + pending[0].GetAttribute("parent"));
        var parent = ItemData.FindPath(root, next.GetAttribute("parent"));
        var data = Read(next, parent, database);
        parent.Children.Add(data);
        attached.Add(new KeyValuePair<ItemData, XmlElement>(data, next));
        pending.Remove(next);
      }

      foreach (var pair in attached)
        Number(pair.Key, pair.Value, database, templates);
      foreach (var pair in templates)
      {
        var template = ID.TryParse(pair.Value) != null ? database.Find(ID.TryParse(pair.Value))
          : ItemData.FindPath(root, pair.Value.StartsWith("/") ? pair.Value : "/sitecore/templates/" + pair.Value);
        if (template == null)
          throw new InvalidDataException("Content of database " + database.Name + ": no template " + pair.Value + " for " + pair.Key.FullPath);
        pair.Key.TemplateID = template.ID;
      }
      return root;
    }

    private static ItemData Read(XmlElement element, ItemData parent, Database database)
    {
      var data = new ItemData { Name = element.GetAttribute("name"), Parent = parent, Database = database };
      foreach (var child in element.ChildNodes.OfType<XmlElement>())
      {
        if (child.Name == "field")
          data.Shared[child.GetAttribute("name")] = child.InnerText;
        else if (child.Name == "version")
        {
          var language = child.HasAttribute("language") ? Language.Parse(child.GetAttribute("language")) : LanguageManager.DefaultLanguage;
          var number = child.HasAttribute("number") ? int.Parse(child.GetAttribute("number")) : 1;
          var fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
          foreach (var field in child.ChildNodes.OfType<XmlElement>().Where(f => f.Name == "field"))
            fields[field.GetAttribute("name")] = field.InnerText;
          data.VersionsOf(language, true)[number] = fields;
        }
        else if (child.Name == "item")
          data.Children.Add(Read(child, data, database));
      }
      return data;
    }

    // Gives each item of the tree its ID and registers it; notes its template reference.
    private static void Number(ItemData data, XmlElement element, Database database, List<KeyValuePair<ItemData, string>> templates)
    {
      data.ID = element.HasAttribute("id") ? new ID(element.GetAttribute("id")) : ID.FromName(database.Name + ":" + data.FullPath);
      database.Register(data);
      if (element.HasAttribute("template"))
        templates.Add(new KeyValuePair<ItemData, string>(data, element.GetAttribute("template")));
      var childElements = element.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "item").ToList();
      for (var i = 0; i < childElements.Count; i++)
        Number(data.Children[i], childElements[i], database, templates);
    }
  }
}
