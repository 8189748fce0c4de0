/*
 * Drives the media service provider's Convert and editor-settings calls on fixture items, each
 * photo 40 x 30 with red in the top-left. Every test runs inside SiteFolder.Run with the editor
 * logged in through Library.AsEditor. After a convert the test rereads the item. The private Image
 * helper decodes the stored media into a Bitmap to check the size and where the red moved. History
 * reads the edits log that the item's "Convert History" field points to.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.ImageOperations;
using Sitecore.Resources.Media;
using Xunit;

namespace Sitecore.PriveVo.Tests.MediaJobs
{
    // The image editor's jobs: Convert runs the edits on the image (the web services' LeadtoolsOperations), stores the result in
    // the media item and the edits in its history; the editor's settings. The photos are 40 x 30, red top-left.
    public class ImageEditTests
    {
        [Fact]
        public void ConvertRotatesAndCropsTheImageAndKeepsTheEditsInItsHistory()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                var id = Library.Id(Library.Tests + "Edit/Right");

                // Rotating right makes the photo 30 x 40 with red at the top-right. The crop then
                // keeps x 15 to 30 and y 0 to 20, so the 15 x 20 result should be red throughout.
                Assert.True(Library.Provider.Convert(id, new Operation[] { new Rotate { Angle = 90, Direction = RotateDirection.Right }, new Crop { X = 15, Y = 0, Width = 15, Height = 20 } }, "editor", "en"));

                var item = SiteFolder.Item(Library.Tests + "Edit/Right");
                Assert.Equal(new[] { "15", "20", "15 x 20" }, new[] { item["Width"], item["Height"], item["Dimensions"] });
                using (var image = Image(item))
                {
                    Assert.Equal(new Size(15, 20), image.Size);
                    Assert.Equal(Color.Red.ToArgb(), image.GetPixel(7, 10).ToArgb());
                }

                // Each history entry is the element name followed by its child values in document
                // order. The Crop element's values therefore read 20 15 15 0, not in the order the
                // properties were set.
                Assert.Equal(new[] { "Rotate Right 90", "Crop 20 15 15 0" }, History(item));
                // A successful convert is expected to clear "Is In Sync".
                Assert.Empty(item["Is In Sync"]);
            }));
        }

        [Fact]
        public void RotatingLeftTurnsTheImageTheOtherWay()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                Library.Provider.Convert(Library.Id(Library.Tests + "Edit/Left"), new Operation[] { new Rotate { Angle = 90, Direction = RotateDirection.Left } }, "editor", "en");

                using (var image = Image(SiteFolder.Item(Library.Tests + "Edit/Left")))
                {
                    // Turning 40 x 30 left by 90 degrees gives 30 x 40 and moves the red corner
                    // from top-left to bottom-left, which is why (5, 35) is red and (25, 5) is
                    // white.
                    Assert.Equal(new Size(30, 40), image.Size);
                    Assert.Equal(Color.Red.ToArgb(), image.GetPixel(5, 35).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), image.GetPixel(25, 5).ToArgb());
                }
            }));
        }

        [Fact]
        public void RotatingLeftByHalfATurnTurnsTheImageUpsideDown()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                Library.Provider.Convert(Library.Id(Library.Tests + "Edit/Half Turn"), new Operation[] { new Rotate { Angle = 180, Direction = RotateDirection.Left } }, "editor", "en");

                using (var image = Image(SiteFolder.Item(Library.Tests + "Edit/Half Turn")))
                {
                    // A half turn keeps 40 x 30 and moves the red corner from top-left to
                    // bottom-right.
                    Assert.Equal(new Size(40, 30), image.Size);
                    Assert.Equal(Color.Red.ToArgb(), image.GetPixel(35, 25).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), image.GetPixel(5, 5).ToArgb());
                }
            }));
        }

        [Fact]
        public void EachConvertAddsItsEditsToTheHistory()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                var id = Library.Id(Library.Tests + "Edit/Flip");

                Library.Provider.Convert(id, new Operation[] { new Flip { Direction = FlipDirection.Horizontal } }, "editor", "en");
                // The second convert works on the flipped image, which already has red top-right.
                // Fitting 40 x 30 into 20 x 20 proportionally gives 20 x 15, and the red stays
                // near (15, 3).
                Library.Provider.Convert(id, new Operation[] { new Resize { Width = 20, Height = 20, Proportional = true } }, "editor", "en");

                var item = SiteFolder.Item(Library.Tests + "Edit/Flip");
                using (var image = Image(item))
                {
                    Assert.Equal(new Size(20, 15), image.Size);
                    Assert.Equal(Color.Red.ToArgb(), image.GetPixel(15, 3).ToArgb());
                }

                // Each convert appends its edits, so two calls give two history entries.
                Assert.Equal(new[] { "Flip Horizontal", "Resize 20 20 True" }, History(item));
            }));
        }

        [Fact]
        public void ImageEditorSettingsAreTheCropSettings()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                var settings = Library.Provider.GetImageEditorSettings();

                // Exactly these three settings, in this order, are expected from
                // GetImageEditorSettings.
                Assert.Equal(new[] { "Crop Fixed=0", "Crop Width=400", "Crop Height=300" }, settings.Select(s => s.Key + "=" + s.Value));
            }));
        }

        /// <summary>
        /// The media stream is copied into a MemoryStream before decoding. A GDI+ Bitmap needs its
        /// source stream kept open for its lifetime, and the media stream is closed when this using
        /// block ends.
        /// </summary>
        private static Bitmap Image(Sitecore.Data.Items.Item item)
        {
            using (var stream = MediaManager.GetMedia(item).GetStream().Stream)
            {
                var data = new MemoryStream();
                stream.CopyTo(data);
                return new Bitmap(data);
            }
        }

        private static string[] History(Sitecore.Data.Items.Item item)
        {
            var history = new XmlDocument();
            // The item's "Convert History" field names the item whose media holds the edits XML.
            // Each child of its root element becomes one string.
            history.Load(MediaManager.GetMedia(SiteFolder.Item(item["Convert History"])).GetStream().Stream);
            return history.DocumentElement.ChildNodes.Cast<XmlNode>().Select(edit => edit.Name + " " + string.Join(" ", edit.ChildNodes.Cast<XmlNode>().Select(value => value.InnerText))).ToArray();
        }
    }
}
