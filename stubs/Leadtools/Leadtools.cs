// Stand-in for LEADTOOLS v16 (Leadtools.dll): the colour, enumerations and support-unlock members
// that PriveVo calls. Not the LEADTOOLS product; see RasterImage.cs for the image itself.
using System.Drawing;

namespace Leadtools
{
  public enum RasterImageFormat
  {
    Unknown,
    Bmp,
    Gif,
    Jpeg,
    Png,
    Tif
  }

  public enum RasterSizeFlags
  {
    Bicubic
  }

  public enum RasterRegionCombineMode
  {
    SetNot
  }

  public enum RasterSupportType
  {
    Forms,
    PdfRead,
    PdfWrite,
    CmykImage
  }

  public struct RasterColor
  {
    internal readonly Color Color;

    public RasterColor(Color color)
    {
      Color = Color.FromArgb(255, color);
    }

    /// <summary>A colour from 0xRRGGBB.</summary>
    public static RasterColor FromArgb(int rgb)
    {
      return new RasterColor(Color.FromArgb((rgb >> 16) & 0xff, (rgb >> 8) & 0xff, rgb & 0xff));
    }
  }

  public static class RasterSupport
  {
    /// <summary>
    /// LEADTOOLS's unlock of an optional feature. The features it unlocks (forms, PDF read and write,
    /// CMYK) are not part of this stand-in, so no key changes anything here.
    /// </summary>
    public static void Unlock(RasterSupportType type, string key)
    {
    }
  }
}
