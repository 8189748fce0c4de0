using Sitecore.Configuration;
using Sitecore.Data.Items;
using Sitecore.Globalization;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.WebServices.Providers;
using Sitecore.Security.Accounts;
using Sitecore.SecurityModel;

namespace Sitecore.PriveVo.Tests.PrintJobs
{
    // What the print job tests share: the editor as the logged-in user the licence check lets through, and
    // items of the master database read past access rights.
    internal static class Content
    {
        public static UserSwitcher Editor()
        {
            return new UserSwitcher(@"sitecore\editor", true);
        }

        // A new project of the editor's with one document ("Leaflet", of one page), as the Explorer makes it.
        public static Item NewDocument(string projectName)
        {
            var provider = PrintServiceManager.Instance();
            provider.CreateItem(Find("/sitecore/content/PriveVo/Projects").ID.Guid, TreeNodeType.Project, projectName, projectName, "editor", "en");
            var documents = Find("/sitecore/content/PriveVo/Projects/" + projectName + "/Books/Book/Documents");
            provider.CreateItem(documents.ID.Guid, TreeNodeType.Document, "Leaflet", "Leaflet", "editor", "en");
            return Find(documents.Paths.FullPath + "/Leaflet");
        }

        public static Item Find(string pathOrId, string language = "en")
        {
            using (new SecurityDisabler())
                return Factory.GetDatabase("master").GetItem(pathOrId, Language.Parse(language));
        }
    }
}
