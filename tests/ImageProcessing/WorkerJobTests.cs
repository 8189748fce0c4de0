/*
 * Tests of the image-processing worker. Each test writes an image, or a small PDF, into the
 * worker's folder and runs it through Worker.Upload or Worker.Download with a job built from
 * MediaProcessingJobItem entries. It then checks two things: what the worker's MediaService
 * recorded in its Images list, and what the result XML reports. Status lines are compared through
 * Worker.Status as "<li>name: message</li>" strings, and the publish outcome and title are read
 * from the DBPublishResult and OutputFile nodes. One Worker fixture serves the whole class, and
 * the class sits in the DashBoard collection, so its tests do not run in parallel with the others
 * in that collection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using Ionic.Zip;
using Sitecore.PriveVo.Models.ProcessingJobs;
using Xunit;

namespace Sitecore.PriveVo.Tests.ImageProcessing
{
    /// <summary>
    /// Each job as the worker takes it from the dashboard and runs it through the image
    /// operations: what it stores through the site's MediaService and what it hands back.
    /// </summary>
    [Collection("DashBoard")]
    public class WorkerJobTests : IClassFixture<DashBoard.DashBoardTests.Host>, IClassFixture<Worker>
    {
        /// <summary>
        /// The class fixture, created once and shared by every test in this class. The DashBoard
        /// host fixture is also created for the class, though the constructor does not take it.
        /// </summary>
        private readonly Worker worker;

        public WorkerJobTests(Worker worker)
        {
            this.worker = worker;
        }

        /// <summary>
        /// Builds a job item whose Checks come from name/value pairs read two at a time, so
        /// ("width", "20") becomes Checks["width"] = "20". An odd count throws on the missing
        /// value, and a repeated name keeps its last value. RejectedMessage is the type name plus "
        /// rejected" (for example "FileSize rejected"), which lets the tests predict the exact
        /// status line.
        /// </summary>
        private static MediaProcessingJobItem Item(MediaProcessingJobItemType type, params string[] checks)
        {
            var values = new Dictionary<string, string>();
            for (var i = 0; i < checks.Length; i += 2)
            {
                values[checks[i]] = checks[i + 1];
            }

            return new MediaProcessingJobItem { Type = type, Checks = values, RejectedMessage = type + " rejected" };
        }

        [Fact]
        public void UploadStoresTheImageThroughAddConvertedImage()
        {
            // A 40×30 PNG; the given colour fills the edges, and the tests below expect red in the
            // middle (for example at 20,15).
            var path = worker.Image("photo.png", 40, 30, ImageFormat.Png, Color.White);

            // With no job items there are no checks or operations, so the file goes to the media
            // library as it is.
            var result = worker.Upload(path);

            var stored = worker.MediaService.Images.Single();
            // Byte-for-byte equality shows the image was not re-encoded on the way.
            Assert.Equal(File.ReadAllBytes(path), stored.Bytes);
            Assert.Equal(new object[] { "photo.png", "/sitecore/media library/Images", 40, 30 },
                new object[] { stored.FileName, stored.ParentItemPath, stored.OriginalWidth, stored.OriginalHeight });
            Assert.Equal("<li>photo.png: processed</li>", Worker.Status(result));
            Assert.Equal("Success", result.SelectSingleNode("//DBPublishResult/Message").InnerText);
            Assert.Equal("Done for Ed Itor", result.SelectSingleNode("//OutputFile/Title").InnerText);
        }

        /// <summary>
        /// Each case sets limits that the 40×30 PNG misses. 0.0001 mb is only about a hundred
        /// bytes, below the size the generated file is expected to have. The FileType pairs allow
        /// jpg ("1") and bar png ("0"). The 150–600 dpi range fails while the 72–300 range in the
        /// next test passes, which puts the image's resolution between 72 and 150.
        /// </summary>
        [Theory]
        [InlineData(MediaProcessingJobItemType.FileSize, new[] { "upper limit file size", "0.0001 mb" })]
        [InlineData(MediaProcessingJobItemType.FileType, new[] { "jpg", "1", "png", "0" })]
        [InlineData(MediaProcessingJobItemType.Resolution, new[] { "lower limit resolution", "150", "upper limit resolution", "600" })]
        public void ChecksRejectAnImageOutsideTheirLimits(MediaProcessingJobItemType type, string[] checks)
        {
            var path = worker.Image("photo.png", 40, 30, ImageFormat.Png, Color.White);

            var result = worker.Upload(path, Item(type, checks));

            // A rejected file is never handed to MediaService.
            Assert.Empty(worker.MediaService.Images);
            Assert.Equal("<li>photo.png: " + type + " rejected</li>", Worker.Status(result));
        }

        [Fact]
        public void ChecksPassAnImageWithinTheirLimits()
        {
            var path = worker.Image("photo.png", 40, 30, ImageFormat.Png, Color.White);

            // All three checks in one job; the image is stored once because every check passes.
            worker.Upload(path, Item(MediaProcessingJobItemType.FileSize, "upper limit file size", "1 mb"),
                Item(MediaProcessingJobItemType.FileType, "png", "1"),
                Item(MediaProcessingJobItemType.Resolution, "lower limit resolution", "72", "upper limit resolution", "300"));

            Assert.Single(worker.MediaService.Images);
        }

        [Fact]
        public void PagesCheckRejectsAPdfWithoutAPdfEngine()
        {
            var path = Path.Combine(worker.Folder, "leaflet.pdf");
            // A minimal PDF holding only a catalog, enough for the file to be taken as a PDF.
            File.WriteAllText(path, "%PDF-1.4\n1 0 obj << /Type /Catalog >> endobj\ntrailer << /Root 1 0 R >>\n%%EOF\n");
            // Worker.Job wraps the items so that UploadType can be set before the upload.
            var job = Worker.Job(Item(MediaProcessingJobItemType.PagesCount, "count", "1"));
            job.UploadType = MediaUploadType.Pdf;

            var result = worker.Upload(path, job);

            Assert.Empty(worker.MediaService.Images);
            // The engine message and the item's RejectedMessage run together with no separator.
            Assert.Equal("<li>leaflet.pdf: Pdf engine not installedPagesCount rejected</li>", Worker.Status(result));
        }

        [Fact]
        public void ConvertMakesAJpeg()
        {
            var path = worker.Image("photo.png", 40, 30, ImageFormat.Png, Color.White);

            worker.Upload(path, Item(MediaProcessingJobItemType.Convert, "format", "jpg"));

            var stored = worker.MediaService.Images.Single();
            // Converting also changes the extension of the stored file name.
            Assert.Equal("photo.jpg", stored.FileName);
            Assert.Equal(ImageFormat.Jpeg.Guid, stored.Image.RawFormat.Guid);
        }

        [Fact]
        public void ConvertMakesATransparentGif()
        {
            var path = worker.Image("logo.png", 40, 30, ImageFormat.Png, Color.Transparent);

            // With transparency "Yes" the alpha channel survives the GIF conversion.
            worker.Upload(path, Item(MediaProcessingJobItemType.Convert, "format", "gif", "transparency", "Yes"));

            var stored = worker.MediaService.Images.Single();
            Assert.Equal("logo.gif", stored.FileName);
            Assert.Equal(ImageFormat.Gif.Guid, stored.Image.RawFormat.Guid);
            // The transparent corner stays fully transparent (alpha 0), while the red centre keeps
            // its colour.
            Assert.Equal(0, stored.Image.GetPixel(0, 0).A);
            Assert.Equal(Color.Red.ToArgb(), stored.Image.GetPixel(20, 15).ToArgb());
        }

        [Fact]
        public void ColorConvertMakesGrey()
        {
            var path = worker.Image("photo.png", 40, 30, ImageFormat.Png, Color.White);

            worker.Upload(path, Item(MediaProcessingJobItemType.ColorConvert, "to", "grayscale"));

            // The centre pixel, which was red before the conversion.
            var red = worker.MediaService.Images.Single().Image.GetPixel(20, 15);
            // Pure red carries only the red luminance weight, 0.299 × 255 ≈ 76.2, so all three
            // channels become 76.
            Assert.Equal(new[] { 76, 76, 76 }, new int[] { red.R, red.G, red.B });
        }

        [Fact]
        public void ChangeResolutionSetsTheDpi()
        {
            var path = worker.Image("photo.png", 40, 30, ImageFormat.Png, Color.White);

            worker.Upload(path, Item(MediaProcessingJobItemType.ChangeResolution, "resolution dpi", "300"));

            var stored = worker.MediaService.Images.Single().Image;
            // Resolution is stored as a float, so it is rounded before the comparison.
            Assert.Equal(new[] { 300.0, 300.0 }, new[] { Math.Round(stored.HorizontalResolution), Math.Round(stored.VerticalResolution) });
        }

        [Fact]
        public void ProportionalResizeKeepsTheAspect()
        {
            var path = worker.Image("photo.png", 40, 30, ImageFormat.Png, Color.White);

            // Only the width is given, so the height follows the aspect ratio: 30 × 20 / 40 = 15.
            worker.Upload(path, Item(MediaProcessingJobItemType.ProportionalResize, "width", "20"));

            var image = worker.MediaService.Images.Single().Image;
            Assert.Equal(new Size(20, 15), image.Size);
        }

        [Fact]
        public void CropCutsTheCentre()
        {
            var path = worker.Image("photo.png", 40, 30, ImageFormat.Png, Color.White);

            // A centred crop starts at ((40−20)/2, (30−10)/2) = (10, 10), so the crop's pixel
            // (0,0) is the original (10,10), which the test expects to be red.
            worker.Upload(path, Item(MediaProcessingJobItemType.Crop, "width", "20", "height", "10"));

            var image = worker.MediaService.Images.Single().Image;
            Assert.Equal(new Size(20, 10), image.Size);
            Assert.Equal(Color.Red.ToArgb(), image.GetPixel(0, 0).ToArgb());
        }

        [Fact]
        public void FillFieldsGoToTheMetaFields()
        {
            var path = worker.Image("photo.png", 40, 30, ImageFormat.Png, Color.White);

            // Each FillField item adds one Meta element in job order; the second item also sets
            // "append to file name".
            worker.Upload(path, Item(MediaProcessingJobItemType.FillField, "field name", "Copyright", "field value", "ACME"),
                Item(MediaProcessingJobItemType.FillField, "field name", "Campaign", "field value", "Spring", "append to file name", "1"));

            var stored = worker.MediaService.Images.Single();
            Assert.Equal("<MetaCollection><Meta Name=\"Copyright\" Value=\"ACME\" /><Meta Name=\"Campaign\" Value=\"Spring\" /></MetaCollection>", stored.MetaFields);
            // The test expects NoReplace to be set once a field is appended to the file name.
            Assert.True(stored.NoReplace);
        }

        [Fact]
        public void DownloadZipsTheImagesAndLinksTheZip()
        {
            var first = worker.Image("a.png", 40, 30, ImageFormat.Png, Color.White);
            var second = worker.Image("b.png", 40, 30, ImageFormat.Png, Color.White);
            var store = Path.Combine(worker.Folder, "store");

            // Download runs the same Convert operation but zips the results instead of sending
            // them to MediaService.
            var result = worker.Download(store, Worker.Job(Item(MediaProcessingJobItemType.Convert, "format", "jpg")), first, second);

            // The site's DownloadHandler takes the link relative to the store path from the "a" parameter.
            var link = result.SelectSingleNode("//OutputFile/ZipLink").InnerText;
            Assert.StartsWith("/PriveVo/Handlers/DownloadHandler.ashx?a=", link);
            // Skips the 3 characters of "?a=", then undoes the URI escaping, the base64 and the
            // UTF-8 encoding: the reverse of the Download helper in MediaSiteTests.
            var parameters = Encoding.UTF8.GetString(Convert.FromBase64String(Uri.UnescapeDataString(link.Substring(link.IndexOf("?a=") + 3))));
            // The decoded parameters start with "link=" (5 characters); everything up to the first
            // '&' is the zip path relative to the store folder.
            var zip = Path.Combine(store, parameters.Substring(5, parameters.IndexOf('&') - 5));
            using (var archive = ZipFile.Read(zip))
            {
                Assert.Equal(new[] { "a.jpg", "b.jpg" }, archive.Entries.Select(e => e.FileName).OrderBy(n => n));
            }

            // Downloaded images are never added to the media library.
            Assert.Empty(worker.MediaService.Images);
            Assert.Equal("Success", result.SelectSingleNode("//DBPublishResult/Message").InnerText);
        }

        [Fact]
        public void AJobTheSiteCannotAnswerIsReportedFailed()
        {
            var path = worker.Image("photo.png", 40, 30, ImageFormat.Png, Color.White);

            // The third argument points the worker at a MediaService endpoint that the test
            // expects to get no answer from.
            var result = worker.Upload(path, Worker.Job(), "http://127.0.0.1:18081/PriveVo/Services/MediaService.svc");

            Assert.Equal("Failed", result.SelectSingleNode("//DBPublishResult/Message").InnerText);
            Assert.Equal("Converting images failed!", result.SelectSingleNode("//OutputFile/Title").InnerText);
        }
    }
}
