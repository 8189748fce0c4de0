// Stand-in for Sitecore's templates (Sitecore.Data.Templates, Sitecore.Data.Managers.TemplateManager): a
// template item's sections and fields, with those of its base templates (format: Sitecore.Data.Database).
using System;
using System.Collections.Generic;
using System.Linq;
using Sitecore.Data.Items;

namespace Sitecore.Data.Templates
{
  public class Template
  {
    private readonly ItemData data;

    internal Template(ItemData data)
    {
      this.data = data;
    }

    public ID ID
    {
      get { return data.ID; }
    }

    public string Name
    {
      get { return data.Name; }
    }

    public TemplateField GetField(string fieldName)
    {
      var field = data.DefinedFields().FirstOrDefault(f => string.Equals(f.Name, fieldName, StringComparison.OrdinalIgnoreCase));
      return field != null ? new TemplateField(field) : null;
    }

    public TemplateSection GetSection(string sectionName)
    {
      var section = data.Section(sectionName);
      return section != null ? new TemplateSection(section) : null;
    }
  }

  public class TemplateSection
  {
    private readonly ItemData data;

    internal TemplateSection(ItemData data)
    {
      this.data = data;
    }

    public string Name
    {
      get { return data.Name; }
    }

    public TemplateField[] GetFields()
    {
      return data.Children.Where(f => f.TemplateName == "Template field").Select(f => new TemplateField(f)).ToArray();
    }
  }

  // A "Template field" item: its name, "Type", "Source" and "__Sortorder".
  public class TemplateField
  {
    private readonly ItemData data;

    internal TemplateField(ItemData data)
    {
      this.data = data;
    }

    public ID ID
    {
      get { return data.ID; }
    }

    public string Name
    {
      get { return data.Name; }
    }

    public string Type
    {
      get { return Value("Type"); }
    }

    public string Source
    {
      get { return Value("Source"); }
    }

    public int Sortorder
    {
      get { return SortorderOf(data); }
    }

    internal static int SortorderOf(ItemData data)
    {
      int sortorder;
      string value;
      return data.Shared.TryGetValue("__Sortorder", out value) && int.TryParse(value, out sortorder) ? sortorder : 0;
    }

    private string Value(string field)
    {
      return data.GetValue(field, Context.Language, data.LatestVersion(Context.Language)) ?? string.Empty;
    }
  }
}

namespace Sitecore.Data.Managers
{
  using Sitecore.Data.Templates;

  public static class TemplateManager
  {
    public static bool IsTemplate(Item item)
    {
      return item != null && item.TemplateName == "Template";
    }

    public static Template GetTemplate(ID templateId, Database database)
    {
      var data = database.Find(templateId);
      return data != null ? new Template(data) : null;
    }

    // The item's template.
    public static Template GetTemplate(Item item)
    {
      return item != null && item.Data.Template != null ? new Template(item.Data.Template) : null;
    }
  }
}
