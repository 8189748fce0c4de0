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

    // The name in lower case.
    public string Key
    {
      get { return Name.ToLowerInvariant(); }
    }

    public Item Item
    {
      get { return item; }
    }

    // Whether the item itself holds a value (not only its template's standard value).
    public bool HasValue
    {
      get
      {
        Dictionary<string, string> fields;
        var versions = item.Data.VersionsOf(item.Language, false);
        return item.Data.Shared.ContainsKey(Name) || versions != null && versions.TryGetValue(item.Version, out fields) && fields.ContainsKey(Name);
      }
    }

    // The name of the template section that defines the field.
    public string Section
    {
      get { return definition != null && definition.Parent != null ? definition.Parent.Name : string.Empty; }
    }

    public string Source
    {
      get { return definition != null ? definition.GetValue("Source", item.Language, 0) ?? string.Empty : string.Empty; }
    }

    public int Sortorder
    {
      get { return definition != null ? Templates.TemplateField.SortorderOf(definition) : 0; }
    }

    public Templates.TemplateField GetTemplateField()
    {
      return definition != null ? new Templates.TemplateField(definition) : null;
    }

    public ID ID
    {
      // A field that no template defines gets an ID derived from its name, while in Sitecore every
      // field's ID is its template field item's ID.
      get { return definition != null ? definition.ID : ID.FromName(Name); }
    }

    public string Value
    {
      get { return item[Name]; }
      // Writes straight into the item's data without edit mode, while Sitecore throws unless the
      // item is being edited between BeginEdit and EndEdit.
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

    // The value; without standard values, only what the item itself holds (null when it holds none).
    public string GetValue(bool allowStandardValue, bool allowDefaultValue)
    {
      // allowDefaultValue is ignored in this stub, while Sitecore uses it to decide whether a
      // field's default value may be returned.
      return allowStandardValue || HasValue ? Value : null;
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

  // The fields its template defines, then the other fields the item holds a value for.
  public class FieldCollection : IEnumerable<Field>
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

    public IEnumerator<Field> GetEnumerator()
    {
      var definitions = Definitions().ToList();
      var names = definitions.Select(d => d.Name).ToList();
      var held = item.Data.Shared.Keys.Concat(item.Data.VersionsOf(item.Language, false) == null ? Enumerable.Empty<string>()
        : item.Data.VersionsOf(item.Language, false).Where(v => v.Key == item.Version).SelectMany(v => v.Value.Keys));
      return definitions.Select(d => new Field(item, d.Name, d))
        .Concat(held.Where(n => !names.Contains(n, StringComparer.OrdinalIgnoreCase)).Distinct(StringComparer.OrdinalIgnoreCase).Select(n => new Field(item, n, null)))
        .GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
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
    public static readonly ID CreatedBy = ID.FromName("__Created by");
    public static readonly ID Sortorder = ID.FromName("__Sortorder");
    public static readonly ID ReadOnly = ID.FromName("__Read Only");
    public static readonly ID Workflow = ID.FromName("__Workflow");
    public static readonly ID WorkflowState = ID.FromName("__Workflow state");

    internal static readonly string[] SharedStandard = { "__Hidden", "__Sortorder", "__Security", "__Icon", "__Base template", "__Read Only", "__Workflow", "__Default workflow", "__Lock" };
    internal static readonly string[] Standard = SharedStandard.Concat(new[] { "__Display name", "__Created", "__Created by", "__Updated", "__Workflow state" }).ToArray();
  }
}
