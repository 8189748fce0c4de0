/*
 * Walks the Sample Project the way the client does: the project tree, then a project's child
 * nodes, then a document with its pages, then the page browser's tree for that document.
 * SiteFolder.Run puts the calls on the site's content and SiteFolder.Editor makes them as the
 * editor. Each step uses an ID taken from the node the step before returned, so an early failure
 * stops the walk.
 */
using System;
using System.Linq;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI.TreeView;
using Sitecore.PriveVo.WebServices.Providers;
using Xunit;

namespace Sitecore.PriveVo.Tests.PrintJobs
{
    // Browsing the projects (PrintService.GetProjectTree, GetProjectChildNodes, GetBrowserProjectTree,
    // GetBrowserProjectChildNodes, GetNodeWithChildNodes) behind the licence check: the print provider the
    // service gets, on the site's content, as the editor.
    [Collection("PrintJobs")]
    public class BrowseTests
    {
        [Fact]
        public void TheTreeShowsTheProjectsAndADocumentHoldsItsPagesInOrder()
        {
            SiteFolder.Run(() =>
            {
                using (SiteFolder.Editor())
                {
                    var provider = PrintServiceManager.Instance();
                    var tree = provider.GetProjectTree("editor", Guid.Empty, "en");

                    var projects = tree.RootNodes[0];
                    Assert.Equal("Projects", projects.Name);
                    // Cast to ProjectTreeNode to read the project's IDNumber.
                    var sample = (ProjectTreeNode)projects.ChildNodes.Single(n => n.Name == "Sample Project");
                    Assert.Equal(TreeNodeType.Project, sample.NodeType);
                    Assert.Equal("PR00900", sample.IDNumber);
                    Assert.True(sample.HasChildren);

                    // The project's only child node is its Documents group, which lists the
                    // documents directly.
                    var documents = provider.GetProjectChildNodes(sample.ID, "editor", "en").Single();
                    Assert.Equal(TreeNodeType.ProjectDocuments, documents.NodeType);
                    var brochure = (ProjectTreeNode)documents.ChildNodes.Single();
                    Assert.Equal(TreeNodeType.Document, brochure.NodeType);
                    // The range 1-2 matches the two pages below.
                    Assert.Equal("1-2", brochure.PageRange);

                    var document = provider.GetNodeWithChildNodes(brochure.ID, "editor", "en");
                    var pages = document.ChildNodes.Single();
                    Assert.Equal(TreeNodeType.Pages, pages.NodeType);
                    // Cover comes before Back, so pages keep their content order rather than
                    // alphabetical order.
                    Assert.Equal(new[] { "Cover", "Back" }, pages.ChildNodes.Select(p => p.Name));
                    Assert.All(pages.ChildNodes, p => Assert.Equal(TreeNodeType.Page, p.NodeType));
                    Assert.Equal("2", ((ProjectTreeNode)pages.ChildNodes[1]).PageNumber);

                    var browser = provider.GetPageBrowserProjectTree("editor", brochure.ID, "en");
                    // The browser tree keeps the path from Projects down to Brochure, with a
                    // single child at each level below the project.
                    Assert.Equal("Brochure", browser.RootNodes[0].ChildNodes.Single(n => n.Name == "Sample Project").ChildNodes.Single().ChildNodes.Single().Name);
                    // The browser's child nodes of the Pages group are the same pages in the same
                    // order.
                    Assert.Equal(pages.ChildNodes.Select(p => p.ID), provider.GetBrowserProjectChildNodes(pages.ID, "editor", "en").Select(p => p.ID));
                }
            });
        }
    }
}
