using System;
using Sitecore.PriveVo.WebServices.Providers;

namespace Sitecore.PriveVo.Tests.MediaJobs
{
    // The media library as MediaService works on it once the licence check has passed: its provider, called
    // with the editor logged in (the check's user), on the site's content and the tests' own items.
    internal static class Library
    {
        public const string Images = "/sitecore/media library/PriveVo/Images/";

        public const string Tests = Images + "Media Job Tests/";

        /// <summary>
        /// Each call asks MediaServiceManager.Instance() for the provider.
        /// </summary>
        public static MediaServiceProvider Provider
        {
            get { return MediaServiceManager.Instance(); }
        }

        /// <summary>
        /// The editor scope is disposed after the test, including when the test throws.
        /// </summary>
        public static void AsEditor(Action test)
        {
            using (SiteFolder.Editor())
            {
                test();
            }
        }

        /// <summary>
        /// The Guid of the item at the path. The provider's calls take Guids, not paths.
        /// </summary>
        public static Guid Id(string path)
        {
            return SiteFolder.Item(path).ID.Guid;
        }
    }
}
