/*
 * Loads a document or page from the print service, changes the returned model in memory, sets
 * ItemState on whatever was changed, saves it and reads it back. The first test checks a known
 * document's design and pages. It then places a snippet on a fresh page, saves it with
 * SaveWebEditorPage, edits it through GetDocument, and saves again with SaveDocument. The second
 * test deletes a saved frame and then saves the same frame object again as Changed. Each placement
 * happens on a fresh document from Content.NewDocument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sitecore.PriveVo.Models.WebEditor;
using Sitecore.PriveVo.Models.WebEditor.Enums;
using Sitecore.PriveVo.WebServices.Providers;
using Xunit;

namespace Sitecore.PriveVo.Tests.PrintJobs
{
    // The web editor's documents and pages (PrintService.GetDocument, GetPage, SaveDocument,
    // SaveWebEditorPage, GetPrintEditorSettings) behind the licence check, as the editor.
    [Collection("PrintJobs")]
    public class WebEditorTests
    {
        /// <summary>
        /// The snippet placed in both tests and the data item the first test assigns to it.
        /// </summary>
        private static readonly Guid ProductBox = new Guid("{7A110000-0000-4000-8000-000000000023}");
        private static readonly Guid ProductA = new Guid("{7A110000-0000-4000-8000-000000000020}");

        [Fact]
        public void ADocumentOpensWithItsDesignAndPagesAndASnippetPlacedOnAPageIsSaved()
        {
            SiteFolder.Run(() =>
            {
                using (SiteFolder.Editor())
                {
                    var provider = PrintServiceManager.Instance();
                    // The settings are a dictionary of strings, so Snap comes back as the text
                    // "1".
                    Assert.Equal("1", provider.GetPrintEditorSettings()["Snap"]);

                    var brochure = provider.GetDocument("{7A110000-0000-4000-8000-000000000002}", "editor", "en", true);
                    Assert.Equal(new[] { "Cover", "Back" }, brochure.Pages.Select(p => p.Name));
                    Assert.Equal(200, brochure.Colors.Single().Red);
                    Assert.Equal("Default", brochure.Layers.Single().Name);
                    Assert.Equal(new[] { "Headline", "Body" }, brochure.ParagraphStyles.Select(s => s.Name));
                    // The Cover page has one top-level item, and exactly one of that item's items
                    // is a text frame.
                    var title = brochure.Pages[0].Items.Single().Items.OfType<PrintWebEditorTextFrame>().Single();
                    // This frame holds PrintText, while the snippet's frames read elsewhere hold
                    // RichText.
                    Assert.Equal(PrintWebEditorContentType.PrintText, title.Text.ContentType);
                    Assert.Equal("<ParagraphStyle Style=\"Headline\"><![CDATA[Spring Collection]]></ParagraphStyle>", title.Text.Content);

                    // A new document's page starts with no items.
                    var pageId = SiteFolder.Item(Content.NewDocument("Editing").Paths.FullPath + "/Pages/Page").ID.ToString();
                    var page = provider.GetPage(pageId, "editor", "en", true);
                    Assert.Empty(page.Items);
                    var snippet = provider.GetSnippetItems(ProductBox, "editor", "en", new Dictionary<Guid, Guid>());
                    // A snippet from GetSnippetItems is given the New state, and so is each of its
                    // frames, before it goes on the page.
                    snippet.ItemState = PrintWebEditorItemState.New;
                    snippet.Items.ForEach(i => i.ItemState = PrintWebEditorItemState.New);
                    snippet.DataItemID = ProductA;
                    snippet.Items[0].X = 50;
                    page.Items.Add(snippet);
                    page.MarginTop = 20;
                    Dictionary<Guid, Guid> inserted;
                    // The save reports 1 and fills inserted, whose first value turns out below to
                    // be the saved snippet's ID.
                    Assert.Equal(1, provider.SaveWebEditorPage(page, "editor", out inserted));

                    page = provider.GetPage(pageId, "editor", "en", true);
                    var saved = page.Items.Single();
                    Assert.Equal(inserted.Values.First(), saved.ID);
                    Assert.Equal(50, saved.Items.Single().X);
                    Assert.Equal(20, page.MarginTop);
                    // The merged text shows ProductA's data.
                    Assert.Contains("Pens & Paper", ((PrintWebEditorTextFrame)saved.Items.Single()).Text.Content);

                    // Given the page's ID, GetDocument returns a document whose only page is this
                    // one.
                    var document = provider.GetDocument(pageId, "editor", "en", true);
                    saved = document.Pages.Single().Items.Single();
                    saved.ItemState = PrintWebEditorItemState.Changed;
                    saved.Items.Single().ItemState = PrintWebEditorItemState.Changed;
                    saved.Items.Single().Y = 12;
                    Dictionary<Guid, int> pages;
                    // For the document save, both the snippet and its frame must be marked
                    // Changed; pages comes back with one entry whose value is 1.
                    Assert.Equal(1, provider.SaveDocument(document, "editor", out inserted, out pages));
                    Assert.Equal(1, pages.Single().Value);
                    Assert.Equal(12, provider.GetPage(pageId, "editor", "en", true).Items.Single().Items.Single().Y);
                }
            });
        }

        [Fact]
        public void AFrameDeletedInTheEditorGoesAndComesBackWhenTheDeletionIsUndone()
        {
            SiteFolder.Run(() =>
            {
                using (SiteFolder.Editor())
                {
                    var provider = PrintServiceManager.Instance();
                    var pageId = SiteFolder.Item(Content.NewDocument("Undoing").Paths.FullPath + "/Pages/Page").ID.ToString();
                    var page = provider.GetPage(pageId, "editor", "en", true);
                    var snippet = provider.GetSnippetItems(ProductBox, "editor", "en", new Dictionary<Guid, Guid>());
                    snippet.ItemState = PrintWebEditorItemState.New;
                    snippet.Items.ForEach(i => i.ItemState = PrintWebEditorItemState.New);
                    page.Items.Add(snippet);
                    Dictionary<Guid, Guid> inserted;
                    provider.SaveWebEditorPage(page, "editor", out inserted);

                    page = provider.GetPage(pageId, "editor", "en", true);
                    // The saved ProductBox snippet has exactly one frame.
                    var frame = page.Items.Single().Items.Single();
                    frame.ItemState = PrintWebEditorItemState.Deleted;
                    provider.SaveWebEditorPage(page, "editor", out inserted);
                    // Saving the frame as Deleted removes its item from the database.
                    Assert.Null(SiteFolder.Item(frame.ID.ToString()));

                    // Saving the same frame object again as Changed brings the item back under its
                    // old ID, with the new X value.
                    frame.ItemState = PrintWebEditorItemState.Changed;
                    frame.X = 7;
                    provider.SaveWebEditorPage(page, "editor", out inserted);
                    Assert.Equal("7", SiteFolder.Item(frame.ID.ToString())["X"]);
                }
            });
        }
    }
}
