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
                using (Content.Editor())
                {
                    var provider = PrintServiceManager.Instance();
                    var projects = Content.Find("/sitecore/content/PriveVo/Projects");

                    provider.CreateItem(projects.ID.Guid, TreeNodeType.Project, "Autumn", "Autumn catalogue", "editor", "en");
                    var project = Content.Find("/sitecore/content/PriveVo/Projects/Autumn");
                    Assert.Equal("P_Project", project.TemplateName);
                    Assert.Equal("Autumn catalogue", project.DisplayName);
                    Assert.Equal(Content.Find("/sitecore/system/Modules/PriveVo/App Settings/ProjectID Settings/Project ID")["ID Number"], project["ID Number"]);
                    Assert.StartsWith("PR", project["ID Number"]);

                    var documents = Content.Find(project.Paths.FullPath + "/Books/Book/Documents");
                    provider.CreateItem(documents.ID.Guid, TreeNodeType.Document, "Leaflet", "Leaflet", "editor", "en");
                    var leaflet = Content.Find(documents.Paths.FullPath + "/Leaflet");
                    Assert.StartsWith("DOC", leaflet["ID Number"]);
                    Assert.StartsWith("PG", Content.Find(leaflet.Paths.FullPath + "/Pages/Page")["ID Number"]);

                    var archive = Content.Find(provider.CreateFolder(projects.ID.Guid, "Archive", "Archive", "en", "editor"));
                    Assert.Equal("Folder", archive.TemplateName);

                    provider.RenameItem(leaflet.ID.Guid, "Flyer", "The flyer", "editor", "en");
                    Assert.Equal("Flyer", Content.Find(leaflet.ID.ToString()).Name);
                    Assert.Equal("The flyer", Content.Find(leaflet.ID.ToString()).DisplayName);

                    provider.DuplicateItem(leaflet.ID.Guid, "Flyer2", "Second flyer", "editor", "en");
                    var second = Content.Find(documents.Paths.FullPath + "/Flyer2");
                    Assert.Equal("Second flyer", second.DisplayName);
                    Assert.NotEqual(leaflet["ID Number"], second["ID Number"]);

                    provider.CopyItem(project.ID.Guid, archive.ID.Guid, "Autumn", "editor", "en");
                    var copy = Content.Find(archive.Paths.FullPath + "/Autumn");
                    Assert.NotEqual(project["ID Number"], copy["ID Number"]);
                    Assert.NotNull(Content.Find(copy.Paths.FullPath + "/Books/Book/Documents/Flyer2"));

                    provider.CutItem(second.ID.Guid, Content.Find(copy.Paths.FullPath + "/Books/Book/Documents").ID.Guid, "en", "editor");
                    Assert.Equal(copy.Paths.FullPath + "/Books/Book/Documents/Flyer2_1", Content.Find(second.ID.ToString()).Paths.FullPath);

                    provider.EnsureItemVersion(copy.ID.Guid, "editor", "de");
                    Assert.Equal(1, Content.Find(copy.ID.ToString(), "de").Versions.Count);

                    provider.DeleteItem(project.ID.Guid, "editor");
                    Assert.Null(Content.Find(project.ID.ToString()));
                }
            });
        }

        [Fact]
        public void AnEmptyCounterGivesThePrefixAndTheFirstNumber()
        {
            SiteFolder.Run(() =>
            {
                using (Content.Editor())
                {
                    var counter = Content.Find("/sitecore/system/Modules/PriveVo/App Settings/ProjectID Settings/Project ID");
                    counter.Fields["ID Number"].Value = string.Empty;

                    PrintServiceManager.Instance().CreateItem(Content.Find("/sitecore/content/PriveVo/Projects").ID.Guid, TreeNodeType.Project, "Winter", "Winter", "editor", "en");

                    Assert.Equal("PR00001", Content.Find("/sitecore/content/PriveVo/Projects/Winter")["ID Number"]);
                }
            });
        }

        [Fact]
        public void ANameThatFailsTheItemNameValidationIsRefused()
        {
            SiteFolder.Run(() =>
            {
                using (Content.Editor())
                {
                    var provider = PrintServiceManager.Instance();
                    var projects = Content.Find("/sitecore/content/PriveVo/Projects");

                    provider.CreateItem(projects.ID.Guid, TreeNodeType.Project, "Summer.2024", "Summer", "editor", "en");
                    Assert.DoesNotContain(projects.Children, c => c.Name.StartsWith("Summer"));

                    provider.CreateItem(projects.ID.Guid, TreeNodeType.Project, "Summer", "Summer", "editor", "en");
                    provider.RenameItem(Content.Find("/sitecore/content/PriveVo/Projects/Summer").ID.Guid, "Summer/2024", "Summer", "editor", "en");
                    Assert.NotNull(Content.Find("/sitecore/content/PriveVo/Projects/Summer"));
                }
            });
        }
    }
}
