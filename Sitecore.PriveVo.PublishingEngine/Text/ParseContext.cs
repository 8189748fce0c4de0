using System.Collections.Generic;
using Sitecore.Data;

namespace Sitecore.PriveVo.PublishingEngine.Text
{
  /// <summary>
  /// What a rich text is converted with: the database its parse definitions come from, the definitions,
  /// and the paragraph style of text no definition styles.
  /// </summary>
  public class ParseContext
  {
    public ParseContext(Database database)
    {
      Database = database;
    }

    public Database Database { get; private set; }

    /// <summary>The paragraph style of text no definition styles; "NormalParagraphStyle" when empty.</summary>
    public string DefaultParagraphStyle { get; set; }

    /// <summary>The definitions; the database's default ones when null.</summary>
    public ParseDefinitionCollection ParseDefinitions { get; set; }
  }

  /// <summary>
  /// A parse definition: the engine style an HTML element of a tag, or of a tag and class ("p.intro"),
  /// gets; a paragraph style for a block element (p, h1, li, ...), else a character style.
  /// </summary>
  public class ParseDefinition
  {
    public string Tag { get; set; }

    public string Style { get; set; }
  }

  public class ParseDefinitionCollection : List<ParseDefinition>
  {
  }
}
