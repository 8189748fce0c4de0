/*
 * Encodes a URL into a QR bitmap with a given size and brushes, then checks the size, the colour
 * of sample pixels and that ZXing decodes the URL back. It also checks that HexColor returns
 * Color.Empty for text that is not a colour.
 */
using System.Drawing;
using Sitecore.PriveVo.PublishingEngine.Helpers;
using Xunit;
using ZXing;

namespace Sitecore.PriveVo.Tests.PublishingEngine
{
    // The QR code handler's image (QrCodeGeneratorHandler): its options as the print editor sends them.
    public class QrCodeTests
    {
        [Fact]
        public void TheCodeDecodesToTheTextAtTheSizeInTheColours()
        {
            // HexColor takes the colour with or without a leading '#'; the assertions expect these
            // two colours to draw as Color.Navy and Color.Yellow.
            var options = new QrEncodeOptions
            {
                Width = 210, Height = 150,
                Foreground = new SolidBrush(ColorConvertor.HexColor("#FF000080")), Background = new SolidBrush(ColorConvertor.HexColor("FFFF00"))
            };

            using (var bitmap = QrEncodeUtils.Encode("http://127.0.0.1/PriveVo/item?id=42", options))
            {
                Assert.Equal(new Size(210, 150), bitmap.Size);
                // The corner pixel lies outside the code, so it has the background colour.
                Assert.Equal(Color.Yellow.ToArgb(), bitmap.GetPixel(1, 1).ToArgb());
                // Which points are dark depends on the pattern, so only one of the three sample
                // pixels needs to be in the foreground colour.
                Assert.Contains(Color.Navy.ToArgb(), new[] { bitmap.GetPixel(105, 75).ToArgb(), bitmap.GetPixel(30, 30).ToArgb(), bitmap.GetPixel(35, 25).ToArgb() });
                Assert.Equal("http://127.0.0.1/PriveVo/item?id=42", new BarcodeReader().Decode(bitmap).Text);
            }

            Assert.Equal(Color.Empty, ColorConvertor.HexColor("#nonsense"));
        }
    }
}
