// Stand-in for Sitecore fields (Sitecore.Data.Fields, Sitecore.FieldIDs): an item's fields are those its
// template defines, the standard fields every item has, and any field the content gives a value.
using System;
using System.Collections.Generic;
using System.Linq;
using Sitecore.Data;
using Sitecore.Data.Items;

namespace Sitecore.Data.Fields
{
  public class Field
  {
    private readonly Item item;
    private readonly ItemData definition;

    internal Field(Item item, string name, ItemData definition)
    {
      this.item = item;
      this.definition = definition;
      Name = name;
    }

    public string Name { get; private set; }

    public ID ID
    {
      get { return definition != null ? definition.ID : ID.FromName(Name); }
    }

    public string Value
    {
      get { return item[Name]; }
      set
      {
        Dictionary<string, string> fields;
        var versions = item.Data.VersionsOf(item.Language, false);
        if (!Shared && versions != null && versions.TryGetValue(item.Version, out fields))
          fields[Name] = value;
        else
          item.Data.Shared[Name] = value;
      }
    }

    public bool Shared
    {
      get { return definition != null ? definition.Shared.ContainsKey("Shared") && definition.Shared["Shared"] == "1" : FieldIDs.SharedStandard.Contains(Name, StringComparer.OrdinalIgnoreCase); }
    }

    public string Type
    {
      get { return definition != null ? definition.GetValue("Type", item.Language, 0) ?? string.Empty : string.Empty; }
    }
  }

  public class FieldCollection
  {
    private readonly Item item;

    internal FieldCollection(Item item)
    {
      this.item = item;
    }

    // By name or by ID ("{...}").
    public Field this[string name]
    {
      get
      {
        var id = ID.TryParse(name);
        if (id != null)
          return this[id];
        var definition = Definitions().FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
        var known = definition != null || FieldIDs.Standard.Contains(name, StringComparer.OrdinalIgnoreCase) || item.Data.GetValue(name, item.Language, item.Version) != null;
        return known ? new Field(item, definition != null ? definition.Name : name, definition) : null;
      }
    }

    public Field this[ID id]
    {
      get
      {
        var definition = Definitions().FirstOrDefault(f => f.ID == id);
        if (definition != null)
          return new Field(item, definition.Name, definition);
        var name = FieldIDs.Standard.Concat(item.Data.Shared.Keys).Concat(item.Data.Versions.Values.SelectMany(v => v.Values).SelectMany(f => f.Keys))
          .FirstOrDefault(n => ID.FromName(n) == id);
        return name != null ? this[name] : null;
      }
    }

    // All values are in memory already.
    public void ReadAll()
    {
    }

    private IEnumerable<ItemData> Definitions()
    {
      return item.Data.Template != null ? item.Data.Template.DefinedFields() : Enumerable.Empty<ItemData>();
    }
  }
}

namespace Sitecore
{
  // The standard fields every item has; their IDs derive from their names.
  public static class FieldIDs
  {
    public static readonly ID DisplayName = ID.FromName("__Display name");
    public static readonly ID Hidden = ID.FromName("__Hidden");
    public static readonly ID Created = ID.FromName("__Created");
    public static readonly ID Updated = ID.FromName("__Updated");

    internal static readonly string[] SharedStandard = { "__Hidden", "__Sortorder", "__Security", "__Icon", "__Base template" };
    internal static readonly string[] Standard = SharedStandard.Concat(new[] { "__Display name", "__Created", "__Updated" }).ToArray();
  }
}
