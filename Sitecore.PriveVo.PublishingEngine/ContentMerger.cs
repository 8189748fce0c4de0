using System;
using System.Text.RegularExpressions;
using System.Web;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Globalization;
using Sitecore.PriveVo.PublishingEngine.Text;
using Sitecore.Security.Accounts;

namespace Sitecore.PriveVo.PublishingEngine
{
  /// <summary>
  /// Merges a data item into the rich text of a merge item: each text variable "[Field name]" gets the
  /// value of that field of the data item (of the merge container when the data item has no such field);
  /// the result is converted to the engine's text.
  /// </summary>
  public class ContentMerger
  {
    private static readonly Regex Variable = new Regex(@"\[([^\[\]<>]+)\]");

    private readonly string userName;
    private readonly int language;
    private readonly ParseDefinitionCollection definitions;

    /// <param name="userName">The user whose rights the merge reads with.</param>
    /// <param name="language">The index of the language among the database's languages.</param>
    /// <param name="name">The merge's name (its container's).</param>
    /// <param name="options">The print options of the merge.</param>
    /// <param name="definitions">The parse definitions of the merged text.</param>
    public ContentMerger(string userName, int language, string name, PrintOptions options, ParseDefinitionCollection definitions)
    {
      this.userName = userName;
      this.language = language;
      this.definitions = definitions;
    }

    /// <summary>
    /// Merges the data item into the content; a variable that neither item has a field for stays as written.
    /// </summary>
    public string MergeTextVariables(string content, Item mergeContainerItem, Item mergeItem, string dataItemID)
    {
      var database = mergeItem.Database;
      var mergeLanguage = SitecoreHelper.GetLanguage(database, language);
      using (new UserSwitcher(userName, true))
      {
        var dataItem = database.GetItem(dataItemID, mergeLanguage);
        var merged = Variable.Replace(content ?? string.Empty, match =>
          Value(dataItem, match.Groups[1].Value, database) ?? Value(mergeContainerItem, match.Groups[1].Value, database) ?? match.Value);
        var context = new ParseContext(database) { ParseDefinitions = definitions, DefaultParagraphStyle = mergeContainerItem["ParagraphStyle"] };
        return RichTextParser.ConvertToXml(merged, context, mergeLanguage);
      }
    }

    // The field's value as HTML: rich text as it is, any other as its printed text; null without the field.
    private static string Value(Item item, string fieldName, Database database)
    {
      var field = item != null ? item.Fields[fieldName.Trim()] : null;
      if (field == null)
      {
        return null;
      }

      if (field.Type.Equals("rich text", StringComparison.OrdinalIgnoreCase))
      {
        return field.Value;
      }

      return HttpUtility.HtmlEncode(SitecoreHelper.FetchFieldValue(item, field.Name, database, string.Empty)).Replace("\n", "<br/>");
    }
  }
}
