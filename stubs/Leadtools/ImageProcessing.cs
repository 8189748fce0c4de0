// Stand-in for LEADTOOLS v16 Leadtools.ImageProcessing (Core): the commands PriveVo runs on a
// RasterImage, each changing the image in place through System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Leadtools.ImageProcessing
{
  public enum RotateCommandFlags
  {
    Resize
  }

  /// <summary>Resamples the image to the given size.</summary>
  public class SizeCommand
  {
    private readonly int width;
    private readonly int height;

    public SizeCommand(int width, int height, RasterSizeFlags flags)
    {
      this.width = width;
      this.height = height;
    }

    public void Run(RasterImage image)
    {
      var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
      using (var graphics = Graphics.FromImage(bitmap))
      using (var attributes = new ImageAttributes())
      {
        graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
        graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
        graphics.CompositingMode = CompositingMode.SourceCopy;
        attributes.SetWrapMode(WrapMode.TileFlipXY);
        graphics.DrawImage(image.Bitmap, new Rectangle(0, 0, width, height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
      }

      image.Replace(bitmap);
    }
  }

  /// <summary>Cuts the image to a rectangle that lies within it.</summary>
  public class CropCommand
  {
    public Rectangle Rectangle { get; set; }

    public void Run(RasterImage image)
    {
      if (Rectangle.Width < 1 || Rectangle.Height < 1 || !new Rectangle(0, 0, image.Width, image.Height).Contains(Rectangle))
      {
        throw new ArgumentOutOfRangeException("Rectangle", Rectangle, "The rectangle is not within the image.");
      }

      image.Replace(image.Bitmap.Clone(Rectangle, PixelFormat.Format32bppArgb));
    }
  }

  /// <summary>Paints the image's region, or the whole image when it has none, with one colour.</summary>
  public class FillCommand
  {
    private readonly RasterColor color;

    public FillCommand(RasterColor color)
    {
      this.color = color;
    }

    public void Run(RasterImage image)
    {
      var pixels = image.GetPixels();
      var argb = color.Color.ToArgb();
      for (var i = 0; i < pixels.Length; i++)
      {
        if (image.Region == null || image.Region[i])
        {
          pixels[i] = argb;
        }
      }

      image.SetPixels(pixels);
    }
  }

  /// <summary>Mirrors the image: left to right when horizontal, else top to bottom.</summary>
  public class FlipCommand
  {
    private readonly bool horizontal;

    public FlipCommand(bool horizontal)
    {
      this.horizontal = horizontal;
    }

    /// <summary>Mirrors the pixels (Mono's RotateFlip leaves a drawn-on 32-bit bitmap as it was).</summary>
    public void Run(RasterImage image)
    {
      var pixels = image.GetPixels();
      var flipped = new int[pixels.Length];
      for (var y = 0; y < image.Height; y++)
      {
        for (var x = 0; x < image.Width; x++)
        {
          flipped[y * image.Width + x] = horizontal ? pixels[y * image.Width + image.Width - 1 - x] : pixels[(image.Height - 1 - y) * image.Width + x];
        }
      }

      image.SetPixels(flipped);
      image.Region = null;
    }
  }

  /// <summary>Rotates clockwise by an angle in hundredths of a degree, growing the canvas to hold the
  /// whole image and filling the uncovered corners with a colour.</summary>
  public class RotateCommand
  {
    private readonly int angle;
    private readonly RasterColor fillColor;

    public RotateCommand(int angle, RotateCommandFlags flags, RasterColor fillColor)
    {
      this.angle = angle;
      this.fillColor = fillColor;
    }

    public void Run(RasterImage image)
    {
      var radians = angle / 100.0 * Math.PI / 180;
      var cos = Math.Abs(Math.Cos(radians));
      var sin = Math.Abs(Math.Sin(radians));
      var width = (int)Math.Round(image.Width * cos + image.Height * sin);
      var height = (int)Math.Round(image.Width * sin + image.Height * cos);

      var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
      using (var graphics = Graphics.FromImage(bitmap))
      {
        graphics.Clear(fillColor.Color);
        graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
        graphics.TranslateTransform(width / 2f, height / 2f);
        graphics.RotateTransform(angle / 100f);
        graphics.DrawImage(image.Bitmap, -image.Width / 2f, -image.Height / 2f, image.Width, image.Height);
      }

      image.Replace(bitmap);
    }
  }
}
