// Stand-in for LEADTOOLS v16 Leadtools.ImageProcessing.Color: the colour commands PriveVo runs.
namespace Leadtools.ImageProcessing.Color
{
  public enum ColorSeparateCommandType
  {
    Rgb
  }

  /// <summary>Separates the image into the planes of a colour space; with Rgb the image is kept as
  /// red, green and blue at 8 bits each (24 bits per pixel).</summary>
  public class ColorSeparateCommand
  {
    public ColorSeparateCommandType Type { get; set; }

    public void Run(RasterImage image)
    {
      image.BitsPerPixel = 24;
    }
  }

  /// <summary>Turns the image grey: each pixel's level is the sum of its red, green and blue weighted
  /// by the factors, in thousandths.</summary>
  public class GrayScaleExtendedCommand
  {
    public int RedFactor { get; set; }

    public int GreenFactor { get; set; }

    public int BlueFactor { get; set; }

    public void Run(RasterImage image)
    {
      var pixels = image.GetPixels();
      for (var i = 0; i < pixels.Length; i++)
      {
        var pixel = pixels[i];
        var level = (((pixel >> 16) & 0xff) * RedFactor + ((pixel >> 8) & 0xff) * GreenFactor + (pixel & 0xff) * BlueFactor) / 1000;
        level = level > 255 ? 255 : level;
        pixels[i] = (pixel & unchecked((int)0xff000000)) | (level << 16) | (level << 8) | level;
      }

      image.SetPixels(pixels);
      image.BitsPerPixel = 8;
    }
  }
}
