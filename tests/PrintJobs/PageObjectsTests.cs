/*
 * Asks the print service, as the editor inside the site's application domain, for a page's library
 * tree and for a snippet's frames. The first test checks the tree's shape and that each frame's
 * text comes back as ParagraphStyle and CharacterStyle markup with the snippet's data merged in.
 * The second test passes a data-item map keyed by the snippet's ID and checks that the mapped item
 * is merged instead. Both tests read items whose IDs are fixed in the fields below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.WebEditor;
using Sitecore.PriveVo.Models.WebEditor.Enums;
using Sitecore.PriveVo.WebServices.Providers;
using Xunit;

namespace Sitecore.PriveVo.Tests.PrintJobs
{
    // What the editor's library offers for a page and what a snippet holds with its data merged
    // (PrintService.GetPageObjects, GetSnippetItems) behind the licence check, as the editor.
    [Collection("PrintJobs")]
    public class PageObjectsTests
    {
        /// <summary>
        /// Fixed item IDs from the tests' content: the page whose library is read, and the snippet
        /// whose frames are read in both tests.
        /// </summary>
        private static readonly Guid BackPage = new Guid("{7A110000-0000-4000-8000-000000000005}");
        private static readonly Guid ProductSnippet = new Guid("{7A110000-0000-4000-8000-00000000000B}");

        [Fact]
        public void ThePagesProjectOffersItsSnippetsAndDataAndASnippetsFramesShowItsData()
        {
            // Run executes the lambda in the site's application domain; Editor switches the
            // current user for the using block, so the licence check sees the editor.
            SiteFolder.Run(() =>
            {
                using (SiteFolder.Editor())
                {
                    var provider = PrintServiceManager.Instance();

                    // Single also asserts that the library is the only root node.
                    var library = provider.GetPageObjects(BackPage, TreeNodeType.Page, "editor", "en", "en", Guid.Empty).RootNodes.Single();
                    // The library's first child holds exactly one node, named Snippets, which in
                    // turn holds exactly one snippet.
                    var snippets = library.ChildNodes[0].ChildNodes.Single();
                    Assert.Equal("Snippets", snippets.Name);
                    Assert.Equal(TreeNodeType.Snippet, snippets.ChildNodes.Single().NodeType);
                    // The library's second child holds one node with exactly two data items.
                    var data = library.ChildNodes[1].ChildNodes.Single();
                    Assert.Equal(new[] { TreeNodeType.Item, TreeNodeType.Item }, data.ChildNodes.Select(n => n.NodeType).ToArray());

                    // With an empty map, the snippet's own data item is merged.
                    var snippet = provider.GetSnippetItems(ProductSnippet, "editor", "en", new Dictionary<Guid, Guid>());
                    Assert.Equal(PrintWebEditorItemState.CompleteTemplate, snippet.ItemState);
                    // Cast throws if any item is not a text frame, so this line also asserts that
                    // every item of the snippet is a text frame.
                    var frames = snippet.Items.Cast<PrintWebEditorTextFrame>().ToList();
                    Assert.Equal(new[] { "Name", "Offer", "Sizes" }, frames.Select(f => f.Name));
                    Assert.Equal(PrintWebEditorContentType.RichText, frames[0].Text.ContentType);
                    // Inside CDATA the ampersand stays literal, and nested rich text becomes a
                    // CharacterStyle within the Body paragraph.
                    Assert.Equal("<ParagraphStyle Style=\"Headline\"><![CDATA[Pens & Paper]]></ParagraphStyle><ParagraphStyle Style=\"Body\"><![CDATA[Writes ]]><CharacterStyle Style=\"Bold\"><![CDATA[well]]></CharacterStyle></ParagraphStyle>", frames[0].Text.Content);
                    Assert.Equal("<ParagraphStyle Style=\"Body\"><![CDATA[Only 3 EUR!]]></ParagraphStyle>", frames[1].Text.Content);
                    // Unlike the first two frames, the third frame's expected text sits directly
                    // in the ParagraphStyle, with no CDATA around it.
                    Assert.Equal("<ParagraphStyle Style=\"Body\">Price: 3 EUR</ParagraphStyle>", frames[2].Text.Content);
                }
            });
        }

        [Fact]
        public void ADataItemGivenForTheSnippetReplacesTheOneItNames()
        {
            SiteFolder.Run(() =>
            {
                using (SiteFolder.Editor())
                {
                    var productB = new Guid("{7A110000-0000-4000-8000-000000000028}");
                    // The map's key is the snippet's own ID and its value is the data item to use
                    // in place of the one the snippet names.
                    var snippet = PrintServiceManager.Instance().GetSnippetItems(ProductSnippet, "editor", "en", new Dictionary<Guid, Guid> { { ProductSnippet, productB } });

                    Assert.Equal(productB, snippet.DataItemID);
                    // The offer frame now shows 5 EUR, where the first test, with the snippet's
                    // own data item, shows 3 EUR.
                    Assert.Equal("<ParagraphStyle Style=\"Body\"><![CDATA[Only 5 EUR!]]></ParagraphStyle>", ((PrintWebEditorTextFrame)snippet.Items[1]).Text.Content);
                }
            });
        }
    }
}
