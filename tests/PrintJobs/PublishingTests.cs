/*
 * Covers two print outputs, run as the editor. The first renders a page's preview, then checks the
 * media item it is stored in, the page field that points at it, the image's size and a pixel
 * colour, and that a second call returns the same value. The second test creates a publishing job
 * item under SecurityDisabler before GetPrintProcessingJobs is called, so the list already
 * includes it. It then publishes a document through that job into a temporary folder and inspects
 * the PDF written there.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Sitecore.Data.Fields;
using Sitecore.Data.Items;
using Sitecore.PriveVo.WebServices.Providers;
using Sitecore.Resources.Media;
using Sitecore.SecurityModel;
using Xunit;

namespace Sitecore.PriveVo.Tests.PrintJobs
{
    // A page's preview and a document's PDF through the print engine's stand-in (PrintService.GetPreviewImage,
    // GetPrintProcessingJobs, PublishPdf) behind the licence check, as the editor.
    [Collection("PrintJobs")]
    public class PublishingTests
    {
        [Fact]
        public void APagesPreviewIsStoredAsAMediaItem()
        {
            SiteFolder.Run(() =>
            {
                using (SiteFolder.Editor())
                {
                    var provider = PrintServiceManager.Instance();

                    // The returned value is passed to SiteFolder.Item, so it is a path or ID of
                    // the stored media item.
                    var preview = provider.GetPreviewImage("{7A110000-0000-4000-8000-000000000004}", "editor", "session", "en", false);
                    var media = SiteFolder.Item(preview);
                    Assert.Equal("Page Previews", media.Parent.Name);
                    // The page's Preview Image field points at the same media item that was
                    // returned.
                    Assert.Equal(media.ID, ((ImageField)SiteFolder.Item("{7A110000-0000-4000-8000-000000000004}").Fields["Preview Image"]).MediaID);
                    using (var image = new Bitmap(MediaManager.GetMedia((MediaItem)media).GetStream().Stream))
                    {
                        Assert.Equal(new Size(595, 842), image.Size);
                        // The pixel must be almost fully red, with green between 220 and 250; the
                        // colour's text is the message if the check fails.
                        var headline = image.GetPixel(50, 50);
                        Assert.True(headline.R > 240 && headline.G < 250 && headline.G > 220, headline.ToString());
                    }

                    // Asking again for the same page returns the same value.
                    Assert.Equal(preview, provider.GetPreviewImage("{7A110000-0000-4000-8000-000000000004}", "editor", "session", "en", false));
                }
            });
        }

        [Fact]
        public void ADocumentIsPrintedWhereTheJobSays()
        {
            SiteFolder.Run(() =>
            {
                using (SiteFolder.Editor())
                {
                    var provider = PrintServiceManager.Instance();

                    // A new GUID in the folder name keeps each run's output apart.
                    var folder = Path.Combine(Path.GetTempPath(), "printjobs-" + Guid.NewGuid().ToString("N"));
                    Item job;
                    using (new SecurityDisabler())
                    {
                        var settings = SiteFolder.Item("/sitecore/system/Modules/PriveVo/Publishing Settings");
                        // The new job uses the template of the first existing publishing setting,
                        // and its output folder is the temporary one.
                        job = settings.Add("Proof", settings.Children.First().Template);
                        job.Fields["absolute filename path"].Value = folder;
                    }

                    var jobs = provider.GetPrintProcessingJobs("editor", "en");
                    Assert.Equal("Print PDF", jobs.Single(j => j.ID == new Guid("{7A110000-0000-4000-8000-000000000040}")).Name);
                    // The field set above comes back as AbsoluteFileNamePath.
                    Assert.Equal(folder, jobs.Single(j => j.ID == job.ID.Guid).AbsoluteFileNamePath);

                    provider.PublishPdf("{7A110000-0000-4000-8000-000000000002}", "editor", "session", "en", job.ID.Guid, "en");
                    var pdf = File.ReadAllBytes(Path.Combine(folder, "Brochure.pdf"));
                    // The folder is deleted right after the file is read and before any assertion,
                    // so a failing assertion leaves no folder behind.
                    Directory.Delete(folder, true);
                    var text = System.Text.Encoding.ASCII.GetString(pdf);
                    Assert.StartsWith("%PDF", text);
                    // Page objects are counted by "/Type /Page" followed by a character other than
                    // "s", which excludes the "/Pages" tree node; the brochure has two pages.
                    Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(text, @"/Type\s*/Page[^s]").Count);
                }
            });
        }
    }
}
