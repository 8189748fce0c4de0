using Sitecore.Configuration;
using Sitecore.Data.Items;
using Sitecore.Globalization;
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

        public static Item Find(string pathOrId, string language = "en")
        {
            using (new SecurityDisabler())
                return Factory.GetDatabase("master").GetItem(pathOrId, Language.Parse(language));
        }
    }
}
