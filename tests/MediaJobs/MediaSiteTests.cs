/*
 * Tests over HTTP against the site served by the SiteHost fixture. The download, icon, QR code and
 * print-cache handlers are fetched with WebClient, and the MediaService operations the worker
 * relies on are called through MediaServiceClient. Links are built from site.Url; DownloadHandler
 * parameters are packed by Download in the form that WorkerJobTests unpacks from the worker's
 * result. Tests that need files on disk write them under site.Folder first. Images are compared by
 * their decoded size through Size, or byte for byte, with Noise supplying test images that do not
 * compress.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.Text;
using Ionic.Zip;
using Sitecore.PriveVo.ImageProcessing.MediaService;
using Xunit;
using ZXing;

namespace Sitecore.PriveVo.Tests.MediaJobs
{
    // The handlers that serve the media library's files, and the operations the worker calls on MediaService
    // (none behind the licence check), over HTTP on the served site.
    public class MediaSiteTests : IClassFixture<SiteHost>
    {
        /// <summary>
        /// An item whose low-res file is 40×30 and whose high-res file is 80×60.
        /// </summary>
        private const string Logo = "{9F1DCC5E-359C-48F5-9922-F82F99546166}";
        private readonly SiteHost site;

        public MediaSiteTests(SiteHost site)
        {
            this.site = site;
        }

        [Fact]
        public void DownloadHandlerGivesTheImageItsHighResFileAZipOfBothAndAStoredFile()
        {
            // A zip placed under the upload folder, where the handler's "link" parameter is
            // resolved: "sitecore/editor/Download/1.zip" below is relative to
            // App_Data/PriveVo/Upload.
            var stored = Path.Combine(site.Folder, "App_Data/PriveVo/Upload/sitecore/editor/Download/1.zip");
            Directory.CreateDirectory(Path.GetDirectoryName(stored));
            File.WriteAllText(stored, "zip");

            using (var client = new WebClient())
            {
                // With only an id, the handler serves the low-res file under the item's name and
                // extension.
                var image = client.DownloadData(Download("id=" + Logo));
                Assert.Equal("attachment; filename=Logo.png", client.ResponseHeaders["content-disposition"]);
                Assert.Equal(new Size(40, 30), Size(image));
                Assert.Equal(new Size(80, 60), Size(client.DownloadData(Download("id=" + Logo + "&highRes=1"))));
                // zip=1 packs both files, named from the filename parameter.
                using (var zip = ZipFile.Read(new MemoryStream(client.DownloadData(Download("id=" + Logo + "&zip=1&filename=logo")))))
                {
                    // The low-res entry comes first with a "_thumb" suffix, and each entry's
                    // comment names its resolution.
                    Assert.Equal(new[] { "logo_thumb.png Lowres", "logo.png Highres" }, new[] { zip[0].FileName + " " + zip[0].Comment, zip[1].FileName + " " + zip[1].Comment });
                }

                // The "link" form serves a stored file as it is, and fileName sets the attachment
                // name, to which ".zip" is added.
                Assert.Equal("zip", client.DownloadString(Download("link=sitecore/editor/Download/1.zip&fileName=20240101")));
                Assert.Equal("attachment; filename=20240101.zip", client.ResponseHeaders["content-disposition"]);
            }
        }

        [Fact]
        public void IconHandlerResizesAMediaItemOrAnImageAtAUrl()
        {
            using (var client = new WebClient())
            {
                // media=1 makes url an item id; with only a width given, 30×20 follows from the
                // cover's 3:2 shape.
                var cover = client.DownloadData(site.Url + "PriveVo/Handlers/IconHandler.ashx?media=1&url={C4BB42F1-BCD9-4FFC-9988-452BFDFB2C05}&width=30");
                Assert.Equal(new Size(30, 20), Size(cover));

                // Escaped so that the QR handler's own "&w=" and "&h=" stay inside IconHandler's
                // url parameter instead of becoming parameters of IconHandler.
                var qrCode = Uri.EscapeDataString(site.Url + "PriveVo/Handlers/QrCodeGeneratorHandler.ashx?url=x&w=64&h=64");
                Assert.Equal(new Size(16, 16), Size(client.DownloadData(site.Url + "PriveVo/Handlers/IconHandler.ashx?url=" + qrCode + "&width=16&height=16")));
            }
        }

        [Fact]
        public void QrCodeGeneratorHandlerGivesAPngOfTheText()
        {
            using (var client = new WebClient())
            using (var image = new Bitmap(new MemoryStream(client.DownloadData(site.Url + "PriveVo/Handlers/QrCodeGeneratorHandler.ashx?url=" + Uri.EscapeDataString("http://privevo.local/?a=1") + "&w=120&h=120"))))
            {
                Assert.Equal("image/png", client.ResponseHeaders["Content-Type"]);
                Assert.Equal(new Size(120, 120), image.Size);
                // Decoding the PNG with ZXing gives back the exact text that was sent.
                Assert.Equal("http://privevo.local/?a=1", new BarcodeReader().Decode(image).Text);
            }
        }

        [Fact]
        public void PrintCacheHandlerGivesAFileOfTheProjectsFolderOnly()
        {
            var file = Path.Combine(site.Folder, "App_Data/PriveVo/Projects/Brochure/page1.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "<Page />");

            using (var client = new WebClient())
            {
                Assert.Equal("<Page />", client.DownloadString(site.Url + "PriveVo/Handlers/PrintCacheHandler.ashx?fileName=Brochure/page1.xml"));
                // A name that climbs out of the projects folder gets an empty response.
                Assert.Empty(client.DownloadString(site.Url + "PriveVo/Handlers/PrintCacheHandler.ashx?fileName=../../users.xml"));
            }
        }

        [Fact]
        public void TheWorkerGetsTheUsersLanguageNamesAndMessage()
        {
            var service = Service();

            Assert.Equal("en", service.GetUserLanguage("sitecore\\editor"));
            Assert.Equal("sitecore\\editor", service.GetQualifiedUserName("editor"));
            Assert.Equal("PriveVo Editor", service.GetFullName("sitecore\\editor"));
            // The message item at this path holds a format string with two placeholders.
            Assert.Equal("{0}: {1}", service.GetWarningMessage("Messages/Image Processing/Image Processing Mail Message File", "sitecore\\editor", "en"));
        }

        [Fact]
        public void AddConvertedImageStoresTheWorkersImageAndItsFilesInTheLibrary()
        {
            var upload = Path.Combine(site.Folder, "App_Data/PriveVo/Upload/sitecore/editor/s9/photo.png");
            Directory.CreateDirectory(Path.GetDirectoryName(upload));
            // Noise keeps the PNG large enough that the preview and the original are clearly
            // different files.
            var original = Noise(300, 200, ImageFormat.Png);
            File.WriteAllBytes(upload, original);
            var preview = Noise(150, 100, ImageFormat.Jpeg);

            var id = Service().AddConvertedImage(preview, "photo.jpg", "/sitecore/media library/PriveVo/Images/Products", "en", "en", upload,
                "{62FF1BC4-7E64-41C0-850E-A52EBECD8C48}", string.Empty, "<MetaCollection />", string.Empty, "sitecore\\editor", true, string.Empty, original, string.Empty, false, ".png", 300, 200);

            // The preview becomes the low-res file, keeping its own ".jpg" extension, under the
            // new item's ID.
            Assert.Equal(preview, File.ReadAllBytes(Path.Combine(site.Folder, "App_Data/Media/LowRes", id + ".jpg")));
            // The original becomes the high-res file, with the ".png" extension passed as an
            // argument.
            Assert.Equal(original, File.ReadAllBytes(Path.Combine(site.Folder, "App_Data/Media/HighRes", id + ".png")));
            // The uploaded file is removed once it has been stored.
            Assert.False(File.Exists(upload));
            using (var client = new WebClient())
            {
                // The default download serves the preview, under the name passed to
                // AddConvertedImage.
                Assert.Equal(preview, client.DownloadData(Download("id=" + id)));
                Assert.Equal("attachment; filename=photo.jpg", client.ResponseHeaders["content-disposition"]);
            }
        }

        [Fact]
        public void AddConvertedImageReplacesTheImageOfTheSameNameOrAddsItUnderAFreeName()
        {
            var upload = Path.Combine(site.Folder, "App_Data/PriveVo/Upload/sitecore/editor/s10/poster.v2.png");
            Directory.CreateDirectory(Path.GetDirectoryName(upload));
            // Writes the upload again before each call, since a stored upload is removed; no
            // preview is passed.
            Func<byte[], bool, string> add = (original, noReplace) =>
            {
                File.WriteAllBytes(upload, original);
                return Service().AddConvertedImage(null, "poster.v2.png", "/sitecore/media library/PriveVo/Images/Products", "en", "en", upload,
                    "{62FF1BC4-7E64-41C0-850E-A52EBECD8C48}", string.Empty, "<MetaCollection />", string.Empty, "sitecore\\editor", false, string.Empty, null, string.Empty, noReplace, string.Empty, 30, 20);
            };
            var first = add(Noise(30, 20, ImageFormat.Png), false);
            var replacing = Noise(40, 20, ImageFormat.Png);
            File.WriteAllBytes(Path.Combine(site.Folder, "App_Data/Media/LowRes/poster.v2.png"), Noise(15, 10, ImageFormat.Png));

            // With noReplace false, an image of the same name in the same folder is replaced, and
            // its ID comes back unchanged.
            Assert.Equal(first, add(replacing, false));
            Assert.Equal(replacing, File.ReadAllBytes(Path.Combine(site.Folder, "App_Data/Media/HighRes", first + ".png")));
            // Without a preview, both the high-res and the low-res files take the bytes of the new
            // original.
            Assert.Equal(replacing, File.ReadAllBytes(Path.Combine(site.Folder, "App_Data/Media/LowRes", first + ".png")));
            // With noReplace true, the image is added as a new item.
            Assert.NotEqual(first, add(replacing, true));
        }

        private MediaServiceClient Service()
        {
            // The default limit of 65,536 bytes is too small for image data; 1 << 24 raises it to
            // 16,777,216 bytes.
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = 1 << 24 };
            return new MediaServiceClient(binding, new EndpointAddress(site.Url + "PriveVo/Services/MediaService.svc"));
        }

        // The handler's link, its parameters in base64 as the clients and the worker write them.
        private string Download(string parameters)
        {
            // The parameters are base64 encoded as UTF-8, then URI-escaped, because base64 text
            // can contain '+', '/' and '='.
            return site.Url + "PriveVo/Handlers/DownloadHandler.ashx?a=" + Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes(parameters)));
        }

        /// <summary>
        /// Decodes image bytes only to read their width and height.
        /// </summary>
        private static Size Size(byte[] image)
        {
            using (var bitmap = new Bitmap(new MemoryStream(image)))
            {
                return bitmap.Size;
            }
        }

        // An image of random pixels: its file is about as large as its pixels.
        private static byte[] Noise(int width, int height, ImageFormat format)
        {
            // A fixed seed makes the same width and height give the same pixels on every run.
            var random = new Random(1);
            using (var bitmap = new Bitmap(width, height))
            using (var data = new MemoryStream())
            {
                for (var x = 0; x < width; x++)
                {
                    for (var y = 0; y < height; y++)
                    {
                        bitmap.SetPixel(x, y, Color.FromArgb(random.Next(256), random.Next(256), random.Next(256)));
                    }
                }

                bitmap.Save(data, format);
                return data.ToArray();
            }
        }
    }
}
