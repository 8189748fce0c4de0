/*
 * The first test converts an HTML fragment into the engine's ParagraphStyle and CharacterStyle XML
 * using definitions built in code, with no site involved. The second test runs inside the site
 * with security disabled. It reads the frame item's definitions, then merges an offer's text
 * variables with the Merge item as the data and the offer as the container.
 */
using Sitecore.Configuration;
using Sitecore.Data.Managers;
using Sitecore.PriveVo.PublishingEngine;
using Sitecore.PriveVo.PublishingEngine.Text;
using Sitecore.SecurityModel;
using Xunit;

namespace Sitecore.PriveVo.Tests.PublishingEngine
{
    // Rich text to the engine's paragraphs, as the print editor gets a text frame's content (PatternManager,
    // EditorItemHelper).
    public class RichTextTests
    {
        [Fact]
        public void BlocksBecomeParagraphsAndDefinedTagsStyles()
        {
            // A tag may carry a class after a dot: "p.intro" matches only a p of class intro, so
            // the plain p inside the div falls back to the default style.
            var definitions = new ParseDefinitionCollection
            {
                new ParseDefinition { Tag = "h1", Style = "Headline" },
                new ParseDefinition { Tag = "p.intro", Style = "Intro" },
                new ParseDefinition { Tag = "strong", Style = "Bold" },
                new ParseDefinition { Tag = "span.note", Style = "Note" },
            };
            // Text in no defined block gets DefaultParagraphStyle.
            var context = new ParseContext(null) { DefaultParagraphStyle = "Body", ParseDefinitions = definitions };

            // The input mixes loose text, an undefined inline tag, a non-breaking space, repeated
            // spaces, a line break, nested inline styles, a block nested in a div and a script.
            var xml = RichTextParser.ConvertToXml("Loose <em>text</em><h1>Big&nbsp;news</h1><p class=\"intro\">First   line<br/>second <strong>bold <span class=\"note\">noted</span></strong></p>"
                + "<div><p>inner</p> tail </div><script>x()</script>", context, null);

            // As traced: loose text and the em text become one Body paragraph; the entity becomes
            // a space; runs of spaces shrink to one; br becomes a newline; the span inside strong
            // becomes its own CharacterStyle rather than a nested one; the div's trailing text is
            // a separate Body paragraph; the script is dropped.
            Assert.Equal("<ParagraphStyle Style=\"Body\"><![CDATA[Loose text]]></ParagraphStyle><ParagraphStyle Style=\"Headline\"><![CDATA[Big news]]></ParagraphStyle>"
                + "<ParagraphStyle Style=\"Intro\"><![CDATA[First line\nsecond ]]><CharacterStyle Style=\"Bold\"><![CDATA[bold ]]></CharacterStyle><CharacterStyle Style=\"Note\"><![CDATA[noted]]></CharacterStyle></ParagraphStyle>"
                + "<ParagraphStyle Style=\"Body\"><![CDATA[inner]]></ParagraphStyle><ParagraphStyle Style=\"Body\"><![CDATA[tail ]]></ParagraphStyle>", xml);
        }

        [Fact]
        public void MergeFillsTheVariablesFromTheDataItemThenTheContainerWithTheFramesDefinitions()
        {
            SiteFolder.Run(() =>
            {
                using (new SecurityDisabler())
                {
                    var database = Factory.GetDatabase("master");
                    var frame = database.GetItem("/sitecore/content/Tests/Brochure/Frame");
                    var offer = database.GetItem("/sitecore/content/Tests/Brochure/Frame/Offer");
                    var definitions = RichTextParser.GetParseDefinitionCollection(frame);
                    // The merger takes the default language as its index in the database's
                    // language list.
                    var language = LanguageManager.GetLanguages(database).IndexOf(LanguageManager.DefaultLanguage);

                    var merger = new ContentMerger("sitecore\\admin", language, "Merge", new PrintOptions(), definitions);
                    var xml = merger.MergeTextVariables(offer["Content"], database.GetItem("/sitecore/content/Tests/Brochure/Frame/Merge"), offer, "{6D1C2F3E-0000-4000-8000-000000000002}");

                    // The less-than and greater-than signs from the data stay literal inside
                    // CDATA, and a variable with no value shows as [Unknown].
                    Assert.Equal("<ParagraphStyle Style=\"Headline\"><![CDATA[<Pens> & Paper]]></ParagraphStyle><ParagraphStyle Style=\"Body\"><![CDATA[[Unknown] by Anna Author, 3 EUR]]></ParagraphStyle>"
                        + "<ParagraphStyle Style=\"Body\"><![CDATA[Writes ]]><CharacterStyle Style=\"Bold\"><![CDATA[well]]></CharacterStyle></ParagraphStyle>", xml);
                }
            });
        }
    }
}
