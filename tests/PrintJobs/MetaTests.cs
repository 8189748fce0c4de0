/*
 * Reads and saves meta fields of fresh content made by Content.NewDocument. The provider returns
 * the fields as a list; the tests change values in that list, hand it back to SaveMetaFields whole
 * or filtered, and then reread the item to see what was stored.
 */
using System;
using System.Linq;
using Sitecore.PriveVo.WebServices.Providers;
using Xunit;

namespace Sitecore.PriveVo.Tests.PrintJobs
{
    // Meta data of projects, documents and pages (PrintService.GetMetaTreeNode, GetBrowserMetaTreeNode,
    // SaveMetaFields) behind the licence check, as the editor.
    [Collection("PrintJobs")]
    public class MetaTests
    {
        [Fact]
        public void AProjectsMetaDataIsReadAndSaved()
        {
            SiteFolder.Run(() =>
            {
                using (SiteFolder.Editor())
                {
                    var provider = PrintServiceManager.Instance();
                    // NewDocument returns the document; four Parent steps climb through Documents,
                    // Book and Books to the project.
                    var project = Content.NewDocument("Meta").Parent.Parent.Parent.Parent;

                    var meta = provider.GetMetaTreeNode(project.ID.Guid, "editor", "en", "en").Meta;
                    // The fields come in this fixed order, which the indexes below rely on.
                    Assert.Equal(new[] { "ID Number", "Name", "Description", "Start date", "Due date", "Percentage done", "Start item data", "Start item images", "Location Masters", "Location Snippets" }, meta.Select(m => m.Name));
                    Assert.True(meta[0].IsReadOnly && meta[1].IsReadOnly);
                    Assert.Equal("Meta", meta[1].Value);
                    // Start item data offers a tree to choose from; its last root holds the Data
                    // folder.
                    Assert.Equal("Data", meta[6].SourceTree.RootNodes.Last().ChildNodes.Single(n => n.ID == new Guid("{7A110000-0000-4000-8000-000000000021}")).Name);

                    meta[2].Value = "Autumn leaves";
                    // Dates go in as ticks in a string and are stored in Sitecore's compact date
                    // form.
                    meta[3].Value = new DateTime(2024, 9, 1).Ticks.ToString();
                    // ID Number is read only, so this change is ignored, as the last check shows.
                    meta[0].Value = "changed";
                    // An empty result means the save went through.
                    Assert.Equal(string.Empty, provider.SaveMetaFields(meta, project.ID.Guid, "editor", "en"));

                    project = SiteFolder.Item(project.ID.ToString());
                    Assert.Equal("Autumn leaves", project["Description"]);
                    Assert.Equal("20240901T000000", project["Start date"]);
                    Assert.StartsWith("PR", project["ID Number"]);
                }
            });
        }

        [Fact]
        public void ChoosingADocumentsMasterTakesTheMastersPageSize()
        {
            SiteFolder.Run(() =>
            {
                using (SiteFolder.Editor())
                {
                    var provider = PrintServiceManager.Instance();
                    var document = Content.NewDocument("Master");

                    var meta = provider.GetMetaTreeNode(document.ID.Guid, "editor", "en", "en").Meta;
                    var master = meta.Single(m => m.Name == "reference");
                    Assert.Equal("A5 Master", master.SourceTree.RootNodes.Last().ChildNodes.Single().Name);
                    master.Value = "{7A110000-0000-4000-8000-000000000026}";
                    // Only the reference field is sent; choosing a master copies its page width,
                    // height and bleed onto the document.
                    provider.SaveMetaFields(meta.Where(m => m.Name == "reference").ToList(), document.ID.Guid, "editor", "en");

                    document = SiteFolder.Item(document.ID.ToString());
                    Assert.Equal(new[] { "420", "595", "3" }, new[] { document["PageWidth"], document["PageHeight"], document["Bleed"] });
                }
            });
        }
    }
}
