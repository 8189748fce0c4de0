using Sitecore.Data.Items;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.WebServices.Providers;

namespace Sitecore.PriveVo.Tests.PrintJobs
{
    // What the print job tests share: a project to work on.
    internal static class Content
    {
        // A new project of the editor's with one document ("Leaflet", of one page), as the Explorer makes it.
        public static Item NewDocument(string projectName)
        {
            var provider = PrintServiceManager.Instance();
            // The project's branch brings Books/Book/Documents, and the next line relies on that
            // path.
            provider.CreateItem(SiteFolder.Item("/sitecore/content/PriveVo/Projects").ID.Guid, TreeNodeType.Project, projectName, projectName, "editor", "en");
            var documents = SiteFolder.Item("/sitecore/content/PriveVo/Projects/" + projectName + "/Books/Book/Documents");
            provider.CreateItem(documents.ID.Guid, TreeNodeType.Document, "Leaflet", "Leaflet", "editor", "en");
            // The document branch gives the Leaflet one page under Pages.
            return SiteFolder.Item(documents.Paths.FullPath + "/Leaflet");
        }
    }
}
