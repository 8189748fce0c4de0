/*
 * Works on fresh documents from Content.NewDocument, each starting with one page under its Pages
 * folder. After every print-service call, the tests read back the "number", "ID Number" and
 * "Spread ID" fields of that folder's children. The steps in the first test depend on one another:
 * pages are created, then a page is moved, then the document is renumbered, and every check
 * re-reads the folder by ID. Numbers returns the page numbers in child order.
 */
using System;
using System.Linq;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.WebServices.Providers;
using Xunit;

namespace Sitecore.PriveVo.Tests.PrintJobs
{
    // Pages: page types, new pages from them, moving and renumbering (PrintService.GetPageTypes, CreatePages,
    // MoveItem, ReorderPages) behind the licence check, as the editor.
    [Collection("PrintJobs")]
    public class PagesTests
    {
        [Fact]
        public void NewPagesComeAfterTheOneChosenAndMovingOrReorderingKeepsTheNumbersInOrder()
        {
            SiteFolder.Run(() =>
            {
                using (SiteFolder.Editor())
                {
                    var provider = PrintServiceManager.Instance();
                    var pages = SiteFolder.Item(Content.NewDocument("Pages").Paths.FullPath + "/Pages");
                    // Single asserts that a new document has exactly one page.
                    var first = pages.Children.Single();

                    var types = provider.GetPageTypes("en");
                    Assert.Equal(new[] { "Single Page", "Spread" }, types.Select(t => t.Name));
                    Assert.Equal(new[] { 1, 2 }, types.Select(t => t.PagesCount));

                    // Adds two pages of the first type after the existing page, so with it the
                    // numbers run 1, 2, 3.
                    provider.CreatePages(pages.ID.Guid, types[0].ID, first.ID.Guid, 2, "editor", "en");
                    Assert.Equal(new[] { "1", "2", "3" }, Numbers(pages.ID.ToString()));
                    // Each of the three pages also gets its own ID Number.
                    Assert.Equal(3, SiteFolder.Item(pages.ID.ToString()).Children.Select(p => p["ID Number"]).Distinct().Count());

                    // Moving the original page down swaps it to index 1, and the numbers still
                    // follow child order, not the page.
                    provider.MoveItem(first.ID.Guid, ItemMovementType.Down, "editor", "en");
                    Assert.Equal(first.ID, SiteFolder.Item(pages.ID.ToString()).Children[1].ID);
                    Assert.Equal(new[] { "1", "2", "3" }, Numbers(pages.ID.ToString()));

                    // The numbering restarts at 5 while the order stays as it is: 5, 6, 7, and the
                    // moved page is still second.
                    provider.ReorderPages(pages.ID.Guid, 5, "editor");
                    Assert.Equal(new[] { "5", "6", "7" }, Numbers(pages.ID.ToString()));
                    Assert.Equal(first.ID, SiteFolder.Item(pages.ID.ToString()).Children[1].ID);
                }
            });
        }

        [Fact]
        public void ASpreadsPagesShareANewSpreadID()
        {
            SiteFolder.Run(() =>
            {
                using (SiteFolder.Editor())
                {
                    var pages = SiteFolder.Item(Content.NewDocument("Spreads").Paths.FullPath + "/Pages");

                    // Creates one page of the type with this ID, with Guid.Empty as the page to
                    // insert after.
                    PrintServiceManager.Instance().CreatePages(pages.ID.Guid, new Guid("{7A110000-0000-4000-8000-000000000031}"), Guid.Empty, 1, "editor", "en");

                    // Only pages with a non-empty Spread ID are kept, so a count of 2 also shows
                    // that the document's original page has none.
                    var spread = SiteFolder.Item(pages.ID.ToString()).Children.Where(p => p["Spread ID"].Length > 0).Select(p => p["Spread ID"]).ToList();
                    Assert.Equal(2, spread.Count);
                    Assert.StartsWith("SpreadID_", spread[0]);
                    // Both pages of the one spread carry the same ID.
                    Assert.Equal(spread[0], spread[1]);
                }
            });
        }

        [Fact]
        public void DeletingAPageRenumbersThoseAfterIt()
        {
            SiteFolder.Run(() =>
            {
                using (SiteFolder.Editor())
                {
                    var provider = PrintServiceManager.Instance();
                    var pages = SiteFolder.Item(Content.NewDocument("Deleting").Paths.FullPath + "/Pages");
                    // Two new pages after the existing one give three pages, so the page at index
                    // 1 is the middle one.
                    provider.CreatePages(pages.ID.Guid, new Guid("{7A110000-0000-4000-8000-000000000030}"), pages.Children.Single().ID.Guid, 2, "editor", "en");
                    var second = SiteFolder.Item(pages.ID.ToString()).Children[1];

                    provider.DeleteItem(second.ID.Guid, "editor");

                    Assert.Null(SiteFolder.Item(second.ID.ToString()));
                    // After the middle page is deleted, the last page moves up from 3 to 2.
                    Assert.Equal(new[] { "1", "2" }, Numbers(pages.ID.ToString()));
                }
            });
        }

        /// <summary>
        /// Re-reads the folder by ID on every call and returns its children's "number" fields in
        /// child order.
        /// </summary>
        private static string[] Numbers(string pagesId)
        {
            return SiteFolder.Item(pagesId).Children.Select(p => p["number"]).ToArray();
        }
    }
}
