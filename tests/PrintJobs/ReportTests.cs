/*
 * Checks three read-only views in one test, as the editor: the Holiday project's image report, the
 * workbox entry for the Back item, and search by name. The search part first finds an existing
 * document. It then creates a new document and expects searching for its name to return the item
 * four levels above it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.WebServices.Providers;
using Xunit;

namespace Sitecore.PriveVo.Tests.PrintJobs
{
    // A project's image report, the workbox and the project search (PrintService.GetProjectReport, GetWorkbox,
    // Search) behind the licence check, as the editor.
    [Collection("PrintJobs")]
    public class ReportTests
    {
        [Fact]
        public void TheReportCountsAnImagesUsesTheWorkboxHoldsDraftsAndSearchFindsANewProjectByName()
        {
            SiteFolder.Run(() =>
            {
                using (SiteFolder.Editor())
                {
                    var provider = PrintServiceManager.Instance();

                    // Single asserts that the report lists exactly one image, and that image has
                    // two usages.
                    var report = provider.GetProjectReport(SiteFolder.Item("/sitecore/content/PriveVo/Projects/Holiday").ID.Guid, "editor", "en").Single();
                    Assert.Equal("Beach", report.Name);
                    Assert.Equal(new[] { "Picture", "Stamp" }, report.UsagesList.Select(u => u.Name));

                    var draft = provider.GetWorkbox("editor", "en").Single(n => n.Name == "Back");
                    Assert.Equal("Print Workflow", draft.WorkflowName);
                    Assert.Equal("Draft", draft.WorkflowStateName);

                    // Only a name term is given, with Guid.Empty and an empty list for the other
                    // arguments.
                    var brochure = provider.Search(Guid.Empty, "editor", "en", new List<string>(), new List<SearchTerm> { new SearchTerm { Field = SearchField.Name, Value = "brochure" } });
                    Assert.Equal(TreeNodeType.Document, brochure.Single().NodeType);
                    // The expected hit is the new document's fourth ancestor, not the document
                    // itself.
                    var project = Content.NewDocument("Findable").Parent.Parent.Parent.Parent;
                    var found = provider.Search(Guid.Empty, "editor", "en", new List<string>(), new List<SearchTerm> { new SearchTerm { Field = SearchField.Name, Value = "findable" } });
                    Assert.Equal(project.ID.Guid, found.Single().ID);
                }
            });
        }
    }
}
