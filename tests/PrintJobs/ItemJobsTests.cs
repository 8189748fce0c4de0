/*
 * Runs the project item operations in one chain as the editor, each step working on what the step
 * before made, so one failure stops the rest. It checks that new projects, documents and pages
 * draw their ID Number from a counter with the prefixes PR, DOC and PG, and that duplicates and
 * copies get fresh numbers. The other two tests check the counter's first value once it is
 * emptied, and that names which fail item name validation change nothing.
 */
using System.Linq;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.WebServices.Providers;
using Xunit;

namespace Sitecore.PriveVo.Tests.PrintJobs
{
    // Creating, renaming, duplicating, copying, cutting, deleting and versioning project items
    // (PrintService.CreateItem, CreateFolder, RenameItem, DuplicateItem, CopyItem, CutItem, DeleteItem,
    // EnsureItemVersion) behind the licence check, as the editor.
    [Collection("PrintJobs")]
    public class ItemJobsTests
    {
        [Fact]
        public void ProjectsAndDocumentsComeFromTheirBranchesWithTheNextIDAndMoveAbout()
        {
            SiteFolder.Run(() =>
            {
                using (SiteFolder.Editor())
                {
                    var provider = PrintServiceManager.Instance();
                    var projects = SiteFolder.Item("/sitecore/content/PriveVo/Projects");

                    provider.CreateItem(projects.ID.Guid, TreeNodeType.Project, "Autumn", "Autumn catalogue", "editor", "en");
                    var project = SiteFolder.Item("/sitecore/content/PriveVo/Projects/Autumn");
                    Assert.Equal("P_Project", project.TemplateName);
                    Assert.Equal("Autumn catalogue", project.DisplayName);
                    // The project's number equals the counter item's value afterwards, so the
                    // counter holds the last number handed out.
                    Assert.Equal(SiteFolder.Item("/sitecore/system/Modules/PriveVo/App Settings/ProjectID Settings/Project ID")["ID Number"], project["ID Number"]);
                    Assert.StartsWith("PR", project["ID Number"]);

                    var documents = SiteFolder.Item(project.Paths.FullPath + "/Books/Book/Documents");
                    provider.CreateItem(documents.ID.Guid, TreeNodeType.Document, "Leaflet", "Leaflet", "editor", "en");
                    var leaflet = SiteFolder.Item(documents.Paths.FullPath + "/Leaflet");
                    Assert.StartsWith("DOC", leaflet["ID Number"]);
                    // The document's branch brings a first page, which gets its own PG number.
                    Assert.StartsWith("PG", SiteFolder.Item(leaflet.Paths.FullPath + "/Pages/Page")["ID Number"]);

                    // CreateFolder returns the new item's ID, which SiteFolder.Item accepts in
                    // place of a path.
                    var archive = SiteFolder.Item(provider.CreateFolder(projects.ID.Guid, "Archive", "Archive", "en", "editor"));
                    Assert.Equal("Folder", archive.TemplateName);

                    provider.RenameItem(leaflet.ID.Guid, "Flyer", "The flyer", "editor", "en");
                    Assert.Equal("Flyer", SiteFolder.Item(leaflet.ID.ToString()).Name);
                    Assert.Equal("The flyer", SiteFolder.Item(leaflet.ID.ToString()).DisplayName);

                    provider.DuplicateItem(leaflet.ID.Guid, "Flyer2", "Second flyer", "editor", "en");
                    var second = SiteFolder.Item(documents.Paths.FullPath + "/Flyer2");
                    Assert.Equal("Second flyer", second.DisplayName);
                    // A duplicate draws a new number instead of keeping its source's number.
                    Assert.NotEqual(leaflet["ID Number"], second["ID Number"]);

                    provider.CopyItem(project.ID.Guid, archive.ID.Guid, "Autumn", "editor", "en");
                    var copy = SiteFolder.Item(archive.Paths.FullPath + "/Autumn");
                    Assert.NotEqual(project["ID Number"], copy["ID Number"]);
                    // Copying a project copies its subtree, including Flyer2 made by
                    // DuplicateItem.
                    Assert.NotNull(SiteFolder.Item(copy.Paths.FullPath + "/Books/Book/Documents/Flyer2"));

                    provider.CutItem(second.ID.Guid, SiteFolder.Item(copy.Paths.FullPath + "/Books/Book/Documents").ID.Guid, "en", "editor");
                    // The target already holds the copied Flyer2, so the moved item is renamed
                    // Flyer2_1.
                    Assert.Equal(copy.Paths.FullPath + "/Books/Book/Documents/Flyer2_1", SiteFolder.Item(second.ID.ToString()).Paths.FullPath);

                    provider.EnsureItemVersion(copy.ID.Guid, "editor", "de");
                    // Adds a de version where the copy had none.
                    Assert.Equal(1, SiteFolder.Item(copy.ID.ToString(), "de").Versions.Count);

                    provider.DeleteItem(project.ID.Guid, "editor");
                    Assert.Null(SiteFolder.Item(project.ID.ToString()));
                }
            });
        }

        [Fact]
        public void AnEmptyCounterGivesThePrefixAndTheFirstNumber()
        {
            SiteFolder.Run(() =>
            {
                using (SiteFolder.Editor())
                {
                    var counter = SiteFolder.Item("/sitecore/system/Modules/PriveVo/App Settings/ProjectID Settings/Project ID");
                    // With the counter emptied, the next creation starts it over.
                    counter.Fields["ID Number"].Value = string.Empty;

                    PrintServiceManager.Instance().CreateItem(SiteFolder.Item("/sitecore/content/PriveVo/Projects").ID.Guid, TreeNodeType.Project, "Winter", "Winter", "editor", "en");

                    // The first number is 1, padded to five digits after PR.
                    Assert.Equal("PR00001", SiteFolder.Item("/sitecore/content/PriveVo/Projects/Winter")["ID Number"]);
                }
            });
        }

        [Fact]
        public void ANameThatFailsTheItemNameValidationIsRefused()
        {
            SiteFolder.Run(() =>
            {
                using (SiteFolder.Editor())
                {
                    var provider = PrintServiceManager.Instance();
                    var projects = SiteFolder.Item("/sitecore/content/PriveVo/Projects");

                    // The dot fails validation: nothing named Summer is created, and no exception
                    // reaches the test.
                    provider.CreateItem(projects.ID.Guid, TreeNodeType.Project, "Summer.2024", "Summer", "editor", "en");
                    Assert.DoesNotContain(projects.Children, c => c.Name.StartsWith("Summer"));

                    provider.CreateItem(projects.ID.Guid, TreeNodeType.Project, "Summer", "Summer", "editor", "en");
                    // A slash fails as well, and the item keeps the name Summer.
                    provider.RenameItem(SiteFolder.Item("/sitecore/content/PriveVo/Projects/Summer").ID.Guid, "Summer/2024", "Summer", "editor", "en");
                    Assert.NotNull(SiteFolder.Item("/sitecore/content/PriveVo/Projects/Summer"));
                }
            });
        }
    }
}
