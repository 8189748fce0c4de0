using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using HtmlAgilityPack;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Globalization;
using Sitecore.PriveVo.Configuration;

namespace Sitecore.PriveVo.PublishingEngine.Text
{
  /// <summary>
  /// Converts the HTML of rich text fields to the engine's text: ParagraphStyle elements, one a
  /// paragraph, holding the text and CharacterStyle elements, styled by parse definitions. Parse
  /// definitions are items (fields "Html Tag" and "Style") in a folder: the one an item or its nearest
  /// ancestor names in "Parse Definitions", or by default "App Settings/Parse Definitions".
  /// </summary>
  public static class RichTextParser
  {
    private const string NormalParagraphStyle = "NormalParagraphStyle";

    private static readonly HashSet<string> Blocks = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
      "p", "div", "h1", "h2", "h3", "h4", "h5", "h6", "li", "blockquote", "pre", "address", "dt", "dd", "td", "th"
    };

    /// <summary>
    /// Gets the definitions in the folder the item, or its nearest ancestor, names in "Parse
    /// Definitions"; null when none names one.
    /// </summary>
    public static ParseDefinitionCollection GetParseDefinitionCollection(Item item)
    {
      for (var current = item; current != null; current = current.Parent)
      {
        var folder = string.IsNullOrEmpty(current["Parse Definitions"]) ? null : current.Database.GetItem(current["Parse Definitions"]);
        if (folder != null)
        {
          return Definitions(folder);
        }
      }

      return null;
    }

    /// <summary>
    /// Gets the definitions of the database's "App Settings/Parse Definitions" folder; none when it is missing.
    /// </summary>
    public static ParseDefinitionCollection GetDefaultParseDefinitions(Database database)
    {
      var folder = database.GetItem(WebConfigHandler.CommonSettings.AppSettings + "/App Settings/Parse Definitions");
      return folder != null ? Definitions(folder) : new ParseDefinitionCollection();
    }

    /// <summary>
    /// Converts the HTML to the engine's text. Whitespace runs become one space, a line break a new line
    /// within its paragraph; text outside any block, and blocks no definition styles, get the context's
    /// default paragraph style.
    /// </summary>
    public static string ConvertToXml(string html, ParseContext context, Language language)
    {
      var document = new HtmlDocument();
      document.LoadHtml(html ?? string.Empty);
      var writer = new ParagraphWriter(context.ParseDefinitions ?? GetDefaultParseDefinitions(context.Database),
        string.IsNullOrEmpty(context.DefaultParagraphStyle) ? NormalParagraphStyle : context.DefaultParagraphStyle);
      writer.Write(document.DocumentNode);
      return writer.ToString();
    }

    private static ParseDefinitionCollection Definitions(Item folder)
    {
      var definitions = new ParseDefinitionCollection();
      definitions.AddRange(folder.Children.Where(d => !string.IsNullOrEmpty(d["Html Tag"])).Select(d => new ParseDefinition { Tag = d["Html Tag"].Trim(), Style = d["Style"] }));
      return definitions;
    }

    private class ParagraphWriter
    {
      private readonly ParseDefinitionCollection definitions;
      private readonly Stack<string> paragraphStyles = new Stack<string>();
      private readonly StringWriter output = new StringWriter();
      private readonly XmlWriter xml;
      private readonly StringBuilder run = new StringBuilder();
      private string runStyle;
      private bool paragraphOpen;

      public ParagraphWriter(ParseDefinitionCollection definitions, string defaultStyle)
      {
        this.definitions = definitions;
        paragraphStyles.Push(defaultStyle);
        xml = XmlWriter.Create(output, new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment, OmitXmlDeclaration = true });
      }

      public void Write(HtmlNode node)
      {
        Children(node, null);
        CloseParagraph();
      }

      public override string ToString()
      {
        xml.Flush();
        return output.ToString();
      }

      private void Children(HtmlNode node, string characterStyle)
      {
        foreach (var child in node.ChildNodes)
        {
          Node(child, characterStyle);
        }
      }

      private void Node(HtmlNode node, string characterStyle)
      {
        switch (node.NodeType)
        {
          case HtmlNodeType.Text:
            var text = Regex.Replace(HtmlEntity.DeEntitize(((HtmlTextNode)node).Text), @"\s+", " ");
            if (!paragraphOpen)
            {
              text = text.TrimStart();
            }

            if (text.Length > 0)
            {
              Text(text, characterStyle);
            }

            break;
          case HtmlNodeType.Element:
            var name = node.Name.ToLowerInvariant();
            if (name == "script" || name == "style")
            {
              break;
            }

            if (name == "br")
            {
              Text("\n", characterStyle);
            }
            else if (Blocks.Contains(name))
            {
              CloseParagraph();
              paragraphStyles.Push(Style(node) ?? paragraphStyles.Peek());
              Children(node, characterStyle);
              CloseParagraph();
              paragraphStyles.Pop();
            }
            else
            {
              Children(node, Style(node) ?? characterStyle);
            }

            break;
        }
      }

      // Text is written in runs: a run ends where the character style changes or the paragraph ends.
      private void Text(string text, string characterStyle)
      {
        if (!paragraphOpen)
        {
          xml.WriteStartElement("ParagraphStyle");
          xml.WriteAttributeString("Style", paragraphStyles.Peek());
          paragraphOpen = true;
        }
        else if (characterStyle != runStyle)
        {
          WriteRun();
        }

        runStyle = characterStyle;
        run.Append(text);
      }

      private void WriteRun()
      {
        if (run.Length == 0)
        {
          return;
        }

        if (runStyle != null)
        {
          xml.WriteStartElement("CharacterStyle");
          xml.WriteAttributeString("Style", runStyle);
        }

        xml.WriteCData(run.ToString());
        if (runStyle != null)
        {
          xml.WriteEndElement();
        }

        run.Clear();
      }

      private void CloseParagraph()
      {
        if (paragraphOpen)
        {
          WriteRun();
          xml.WriteEndElement();
          paragraphOpen = false;
        }
      }

      // The style of the first definition for the element's tag and one of its classes, else for its tag.
      private string Style(HtmlNode node)
      {
        var tags = node.GetAttributeValue("class", string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
          .Select(c => node.Name + "." + c).Concat(new[] { node.Name });
        var definition = tags.Select(t => definitions.FirstOrDefault(d => d.Tag.Equals(t, StringComparison.OrdinalIgnoreCase))).FirstOrDefault(d => d != null);
        return definition != null && !string.IsNullOrEmpty(definition.Style) ? definition.Style : null;
      }
    }
  }
}
