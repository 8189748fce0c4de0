using System;
using System.IO;
using System.Web;
using System.Xml;
using System.Xml.Xsl;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Security.Accounts;

namespace Sitecore.PriveVo.PublishingEngine.Scripting
{
  /// <summary>
  /// Runs script items: a script item's "Script" field is an XSLT stylesheet that turns its data - the
  /// item its "Data Source" names, else the script item itself, with its fields and descendants - into
  /// the engine's text (ParagraphStyle elements).
  /// </summary>
  public static class ScriptHelper
  {
    /// <param name="scriptItem">The script item.</param>
    /// <param name="language">The index of the language among the database's languages.</param>
    /// <param name="cachePath">The folder of the publishing cache.</param>
    /// <param name="fileName">The name of the script's output file in the cache.</param>
    /// <param name="saveOutput">Writes the output to the cache.</param>
    /// <param name="useCache">Returns the cached output, when there is one, without running the script.</param>
    /// <param name="parameters">Stylesheet parameters, "name=value&amp;name=value".</param>
    /// <param name="indent">Indents the output.</param>
    /// <param name="database">The database the data is read from.</param>
    /// <param name="userName">The user whose rights the script reads with.</param>
    /// <returns>The output; empty when the item has no script.</returns>
    public static string RunScript(Item scriptItem, int language, string cachePath, string fileName, bool saveOutput, bool useCache, string parameters, bool indent, Database database, string userName)
    {
      var cacheFile = string.IsNullOrEmpty(cachePath) ? null : Path.Combine(cachePath, fileName + ".xml");
      if (useCache && cacheFile != null && File.Exists(cacheFile))
      {
        return File.ReadAllText(cacheFile);
      }

      if (string.IsNullOrEmpty(scriptItem["Script"]))
      {
        return string.Empty;
      }

      var scriptLanguage = SitecoreHelper.GetLanguage(database, language);
      var transform = new XslCompiledTransform();
      using (var reader = XmlReader.Create(new StringReader(scriptItem["Script"])))
      {
        transform.Load(reader);
      }

      var arguments = new XsltArgumentList();
      var values = HttpUtility.ParseQueryString(parameters ?? string.Empty);
      foreach (string name in values.AllKeys)
      {
        if (name != null)
        {
          arguments.AddParam(name, string.Empty, values[name]);
        }
      }

      var data = new XmlDocument();
      using (new UserSwitcher(userName, true))
      {
        var source = string.IsNullOrEmpty(scriptItem["Data Source"]) ? null : database.GetItem(scriptItem["Data Source"], scriptLanguage);
        data.AppendChild(ItemXml(data, source ?? database.GetItem(scriptItem.ID, scriptLanguage) ?? scriptItem));
      }

      var settings = transform.OutputSettings.Clone();
      settings.ConformanceLevel = ConformanceLevel.Fragment;
      settings.OmitXmlDeclaration = true;
      settings.Indent = indent;
      var output = new StringWriter();
      using (var writer = XmlWriter.Create(output, settings))
      {
        transform.Transform(data, arguments, writer);
      }

      if (saveOutput && cacheFile != null)
      {
        Directory.CreateDirectory(cachePath);
        File.WriteAllText(cacheFile, output.ToString());
      }

      return output.ToString();
    }

    // <item name id template><field name type>value</field>...<item>...</item></item>
    private static XmlElement ItemXml(XmlDocument document, Item item)
    {
      var element = document.CreateElement("item");
      element.SetAttribute("name", item.Name);
      element.SetAttribute("id", item.ID.ToString());
      element.SetAttribute("template", item.TemplateName);
      foreach (var templateField in item.Template != null ? item.Template.Fields : new TemplateFieldItem[0])
      {
        var field = item.Fields[templateField.Name];
        var fieldElement = document.CreateElement("field");
        fieldElement.SetAttribute("name", field.Name);
        fieldElement.SetAttribute("type", field.Type);
        fieldElement.InnerText = field.Value;
        element.AppendChild(fieldElement);
      }

      foreach (Item child in item.Children)
      {
        element.AppendChild(ItemXml(document, child));
      }

      return element;
    }
  }
}
