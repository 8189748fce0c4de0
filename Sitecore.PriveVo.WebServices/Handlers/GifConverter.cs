/*
 * Image helpers used by IconHandler: Resize scales a stream image down to fit a bounding box, and
 * ConvertGif re-encodes a bitmap with the PNG encoder that GetEncoderInfo finds among the
 * installed codecs.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace Sitecore.PriveVo.WebServices.Handlers
{
  public class GifConverter
  {
    /// <summary>
    /// Encodes the bitmap as PNG with three encoder parameters (compression, quality 100 and 24-bit
    /// colour depth) and returns the bytes. A null image throws.
    /// </summary>
    public static byte[] ConvertGif(Bitmap image)
    {
      var memoryStream = new MemoryStream();
      var imageCodecInfo = GetEncoderInfo("image/png");

      try
      {
        if (image == null)
        {
          throw new Exception("ImageObject is not initialized.");
        }

        var encoderParameters = new EncoderParameters(3);

        encoderParameters.Param[0] = new EncoderParameter(Encoder.Compression, 2L);
        encoderParameters.Param[1] = new EncoderParameter(Encoder.Quality, 100L);
        encoderParameters.Param[2] = new EncoderParameter(Encoder.ColorDepth, 24L);

        image.Save(memoryStream, imageCodecInfo, encoderParameters);
      }

      catch
      {
        throw;
      }

      return memoryStream.ToArray();
    }

    /// <summary>
    /// A non-positive maxWidth or maxHeight leaves that side unbounded. The smaller ratio wins and
    /// is capped at 1, so images are never enlarged. For example, 800x600 with maxWidth 200 and
    /// maxHeight 0 gives ratios 0.25 and 1.0, so the result is 200x150. Sizes are truncated to int,
    /// and the returned bitmap belongs to the caller.
    /// </summary>
    public static Bitmap Resize(Stream sourceImage, int maxWidth, int maxHeight)
    {
      Bitmap bitmap;
      using (var image = Image.FromStream(sourceImage))
      {
        var width = maxWidth > 0 ? maxWidth : image.Width;
        var height = maxHeight > 0 ? maxHeight : image.Height;

        var widthRatio = width / (double)image.Width;
        var heightRatio = height / (double)image.Height;

        var bestRatio = heightRatio < widthRatio ? heightRatio : widthRatio;

        bestRatio = bestRatio > 1 ? 1 : bestRatio;

        var newWidth = (int)(bestRatio * image.Width);
        var newHeight = (int)(bestRatio * image.Height);

        bitmap = new Bitmap(newWidth, newHeight);
        using (var graphics = Graphics.FromImage(bitmap))
        {
          graphics.CompositingQuality = CompositingQuality.HighQuality;
          graphics.SmoothingMode = SmoothingMode.HighQuality;
          graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;

          graphics.DrawImage(image, new Rectangle(0, 0, newWidth, newHeight));
          graphics.Save();
        }
      }

      return bitmap;
    }

    /// <summary>
    /// Linear search by exact, case-sensitive MIME type; returns null when no encoder matches.
    /// </summary>
    private static ImageCodecInfo GetEncoderInfo(string mimeType)
    {
      var encoders = ImageCodecInfo.GetImageEncoders();
      for (var j = 0; j < encoders.Length; ++j)
      {
        if (encoders[j].MimeType.Equals(mimeType))
          return encoders[j];
      }

      return null;
    }
  }
}
