/*
 * Checks that the post-install step imports a German translation placed in the temp translations
 * folder into the core database, and that it changes no file count under the site.
 */
using System.Collections.Specialized;
using System.IO;
using Sitecore.Configuration;
using Sitecore.Globalization;
using Sitecore.Install.Framework;
using Sitecore.IO;
using Sitecore.PriveVo.WebServices.Configuration.Installer;
using Sitecore.SecurityModel;
using Xunit;

namespace Sitecore.PriveVo.Tests.WebServices
{
    // The package's post-install step, run as Sitecore's installer runs it, on a copy of the site folder.
    public class PostInstallActionTests
    {
        [Fact]
        public void InstallsThePackagesTranslationsAndNoAdditionalPackageThatIsNotThere()
        {
            SiteFolder.Run(() =>
            {
                var translations = FileUtil.MapPath("temp/APS/Silverlight/Translations");
                Directory.CreateDirectory(translations);
                // Gives the PriveVo application item a German display name.
                File.WriteAllText(Path.Combine(translations, "de.xml"),
                    "<sitecore><phrase path=\"/sitecore/content/Applications/PriveVo\" fieldid=\"__Display name\"><de>PriveVo auf Deutsch</de></phrase></sitecore>");
                // Counted after the translation file is written, so the later check fails if the
                // step creates or deletes any file, that one included.
                var files = Directory.GetFiles(FileUtil.MapPath("/"), "*", SearchOption.AllDirectories).Length;

                IPostStep step = new PostInstallAction();
                // An empty output and an empty metadata collection are all the step is given.
                step.Run(new Output(), new NameValueCollection());

                // Item reads here are not limited by the context user's rights.
                using (new SecurityDisabler())
                {
                    var core = Factory.GetDatabase("core");
                    Assert.Equal("PriveVo auf Deutsch", core.GetItem("/sitecore/content/Applications/PriveVo", Language.Parse("de")).DisplayName);
                    // English keeps its name, showing that only the German version changed.
                    Assert.Equal("PriveVo", core.GetItem("/sitecore/content/Applications/PriveVo", Language.Parse("en")).DisplayName);
                }

                Assert.Equal(files, Directory.GetFiles(FileUtil.MapPath("/"), "*", SearchOption.AllDirectories).Length);
                // Removes the temp folder this test created.
                Directory.Delete(FileUtil.MapPath("temp"), true);
            });
        }

        private class Output : ITaskOutput
        {
        }
    }
}
