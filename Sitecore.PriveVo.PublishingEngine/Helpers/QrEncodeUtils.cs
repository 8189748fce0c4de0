using System.Drawing;
using System.Drawing.Drawing2D;
using QRCoder;

namespace Sitecore.PriveVo.PublishingEngine.Helpers
{
  /// <summary>
  /// The size and colours of a QR code image.
  /// </summary>
  public class QrEncodeOptions
  {
    public QrEncodeOptions()
    {
      Width = 200;
      Height = 200;
      Foreground = new SolidBrush(Color.Black);
      Background = new SolidBrush(Color.White);
    }

    public int Width { get; set; }

    public int Height { get; set; }

    public Brush Foreground { get; set; }

    public Brush Background { get; set; }
  }

  /// <summary>
  /// Draws QR codes (encoded by QRCoder) as images.
  /// </summary>
  public static class QrEncodeUtils
  {
    /// <summary>
    /// Encodes the text as a QR code drawn over the whole image of the options' size: the background
    /// first, then each dark module, its quiet zone included, in the foreground.
    /// </summary>
    public static Bitmap Encode(string text, QrEncodeOptions options)
    {
      using (var generator = new QRCodeGenerator())
      using (var data = generator.CreateQrCode(text ?? string.Empty, QRCodeGenerator.ECCLevel.M))
      {
        var modules = data.ModuleMatrix;
        var bitmap = new Bitmap(options.Width, options.Height);
        using (var graphics = Graphics.FromImage(bitmap))
        {
          graphics.SmoothingMode = SmoothingMode.None;
          graphics.FillRectangle(options.Background, 0, 0, options.Width, options.Height);
          float moduleWidth = (float)options.Width / modules.Count;
          float moduleHeight = (float)options.Height / modules.Count;
          for (var row = 0; row < modules.Count; row++)
          {
            for (var column = 0; column < modules.Count; column++)
            {
              if (modules[row][column])
              {
                graphics.FillRectangle(options.Foreground, column * moduleWidth, row * moduleHeight, moduleWidth, moduleHeight);
              }
            }
          }
        }

        return bitmap;
      }
    }
  }
}
