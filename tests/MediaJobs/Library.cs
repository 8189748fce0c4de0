using System;
using Sitecore.Configuration;
using Sitecore.Data.Items;
using Sitecore.PriveVo.WebServices.Helpers;
using Sitecore.PriveVo.WebServices.Providers;
using Sitecore.Security.Accounts;
using Sitecore.SecurityModel;

namespace Sitecore.PriveVo.Tests.MediaJobs
{
    // The media library as MediaService works on it once the licence check has passed: its provider, called
    // with the editor logged in (the check's user), on the site's content and the tests' own items.
    internal static class Library
    {
        public const string Images = "/sitecore/media library/PriveVo/Images/";

        public const string Tests = Images + "Media Job Tests/";

        public static MediaServiceProvider Provider
        {
            get { return MediaServiceManager.Instance(); }
        }

        public static void AsEditor(Action test)
        {
            using (new UserSwitcher(UserHelper.GetUser("editor")))
            {
                test();
            }
        }

        public static Item Item(string path)
        {
            using (new SecurityDisabler())
            {
                return Factory.GetDatabase("master").GetItem(path);
            }
        }

        public static Guid Id(string path)
        {
            return Item(path).ID.Guid;
        }
    }
}
