// Stand-in for LEADTOOLS v16 Leadtools.Codecs: loading, inspecting and saving images through
// System.Drawing's codecs (BMP, GIF, JPEG, PNG, TIFF), keeping the resolution in JPEG and PNG files
// and the transparent colour in GIF files. There is no PDF engine.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Leadtools.Codecs
{
  public enum CodecsLoadByteOrder
  {
    BgrOrGray
  }

  public enum CodecsSavePageMode
  {
    Replace
  }

  public class CodecsImageInfo
  {
    public int TotalPages { get; internal set; }

    public RasterImageFormat Format { get; internal set; }

    public int BitsPerPixel { get; internal set; }

    public bool HasAlpha { get; internal set; }
  }

  public class CodecsPdfOptions
  {
    /// <summary>There is no PDF engine in this stand-in, wherever InitialPath points.</summary>
    public bool IsEngineInstalled
    {
      get { return false; }
    }

    public string InitialPath { get; set; }
  }

  public class CodecsOptions
  {
    internal CodecsOptions()
    {
      Pdf = new CodecsPdfOptions();
    }

    public CodecsPdfOptions Pdf { get; private set; }
  }

  public class RasterCodecs : IDisposable
  {
    /// <summary>The formats System.Drawing's codecs read and write.</summary>
    private static readonly Dictionary<RasterImageFormat, ImageFormat> Formats = new Dictionary<RasterImageFormat, ImageFormat>
    {
      { RasterImageFormat.Bmp, ImageFormat.Bmp },
      { RasterImageFormat.Gif, ImageFormat.Gif },
      { RasterImageFormat.Jpeg, ImageFormat.Jpeg },
      { RasterImageFormat.Png, ImageFormat.Png },
      { RasterImageFormat.Tif, ImageFormat.Tiff }
    };

    public RasterCodecs()
    {
      Options = new CodecsOptions();
    }

    public CodecsOptions Options { get; private set; }

    /// <summary>Kept for the callers; an invalid image always throws here.</summary>
    public bool ThrowExceptionsOnInvalidImages { get; set; }

    /// <summary>System.Drawing's codecs need no start-up.</summary>
    public static void Startup()
    {
    }

    public static void Shutdown()
    {
    }

    public void Dispose()
    {
    }

    /// <summary>Decodes the image that the stream holds from its current position.</summary>
    public RasterImage Load(Stream stream)
    {
      return Load(stream, 0, CodecsLoadByteOrder.BgrOrGray, 1, 1);
    }

    /// <summary>Decodes page firstPage; bitsPerPixel 0 keeps the file's own.</summary>
    public RasterImage Load(Stream stream, int bitsPerPixel, CodecsLoadByteOrder order, int firstPage, int lastPage)
    {
      // Only page firstPage is decoded, and lastPage and order are ignored. Pixels are always held
      // at 32 bits ARGB, and bitsPerPixel is only recorded on the result. LEADTOOLS loads the
      // whole page range into the image and converts it to the requested bits per pixel.
      using (var image = Decode(stream))
      {
        if (firstPage > 1)
        {
          image.SelectActiveFrame(new FrameDimension(image.FrameDimensionsList[0]), firstPage - 1);
        }

        var bitmap = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
        using (var graphics = Graphics.FromImage(bitmap))
        {
          graphics.CompositingMode = CompositingMode.SourceCopy;
          graphics.DrawImage(image, 0, 0, image.Width, image.Height);
        }

        return new RasterImage(bitmap, FormatOf(image), bitsPerPixel > 0 ? bitsPerPixel : Image.GetPixelFormatSize(image.PixelFormat),
          (int)Math.Round(image.HorizontalResolution), (int)Math.Round(image.VerticalResolution));
      }
    }

    /// <summary>Reads what the stream holds from its current position.</summary>
    public CodecsImageInfo GetInformation(Stream stream, bool totalPages)
    {
      using (var image = Decode(stream))
      {
        return new CodecsImageInfo
        {
          Format = FormatOf(image),
          BitsPerPixel = Image.GetPixelFormatSize(image.PixelFormat),
          HasAlpha = Image.IsAlphaPixelFormat(image.PixelFormat),
          TotalPages = totalPages ? image.GetFrameCount(new FrameDimension(image.FrameDimensionsList[0])) : 1
        };
      }
    }

    public void Save(RasterImage image, Stream stream, RasterImageFormat format, int bitsPerPixel)
    {
      var bytes = Encode(image, format, bitsPerPixel);
      stream.Write(bytes, 0, bytes.Length);
    }

    public void Save(RasterImage image, string fileName, RasterImageFormat format, int bitsPerPixel)
    {
      File.WriteAllBytes(fileName, Encode(image, format, bitsPerPixel));
    }

    /// <summary>Saves one page; the files written here hold one page, so Replace overwrites the file.</summary>
    public void Save(RasterImage image, string fileName, RasterImageFormat format, int bitsPerPixel, int firstPage, int lastPage, int firstSavePageNumber, CodecsSavePageMode pageMode)
    {
      Save(image, fileName, format, bitsPerPixel);
    }

    private static Image Decode(Stream stream)
    {
      var memory = new MemoryStream();
      stream.CopyTo(memory);
      memory.Position = 0;
      // The stream is read from its current position to its end and a copy is decoded. Data that
      // is not an image makes Image.FromStream throw ArgumentException, where LEADTOOLS reports an
      // invalid image with a RasterException.
      return Image.FromStream(memory);
    }

    private static RasterImageFormat FormatOf(Image image)
    {
      // Icons, metafiles and other images that System.Drawing can decode but that are missing from
      // Formats come out as Unknown here, while LEADTOOLS names their actual format.
      return Formats.Where(f => f.Value.Guid == image.RawFormat.Guid).Select(f => f.Key).DefaultIfEmpty(RasterImageFormat.Unknown).First();
    }

    private static ImageFormat EncoderOf(RasterImageFormat format)
    {
      ImageFormat encoder;
      if (!Formats.TryGetValue(format, out encoder))
      {
        // Only BMP, GIF, JPEG, PNG and TIFF can be written here; LEADTOOLS has encoders for many
        // more formats.
        throw new NotSupportedException("No codec saves the format " + format);
      }

      return encoder;
    }

    /// <summary>JPEG is written at 24 bits, GIF at 8; the rest at 32, 24 or 8 bits as asked.</summary>
    private static byte[] Encode(RasterImage image, RasterImageFormat format, int bitsPerPixel)
    {
      bitsPerPixel = format == RasterImageFormat.Jpeg ? 24 : format == RasterImageFormat.Gif ? 8 : bitsPerPixel;
      var bounds = new Rectangle(0, 0, image.Width, image.Height);
      var transparentIndex = -1;
      using (var bitmap = bitsPerPixel > 24 ? image.Bitmap.Clone(bounds, PixelFormat.Format32bppArgb)
        : bitsPerPixel > 8 ? image.Bitmap.Clone(bounds, PixelFormat.Format24bppRgb)
        : Quantize(image, out transparentIndex))
      using (var memory = new MemoryStream())
      {
        bitmap.Save(memory, EncoderOf(format));
        var bytes = memory.ToArray();
        if (format == RasterImageFormat.Gif && transparentIndex >= 0)
        {
          bytes = MarkTransparent(bytes, transparentIndex);
        }

        return WriteResolution(bytes, format, image.XResolution, image.YResolution);
      }
    }

    /// <summary>
    /// An 8-bit palette image: the image's own colours when there are at most 256 of them, else a
    /// 6x7x6 colour cube. The transparent colour, when the image has one, keeps an entry of its own.
    /// </summary>
    private static Bitmap Quantize(RasterImage image, out int transparentIndex)
    {
      var pixels = image.GetPixels();
      var transparent = image.Transparent ? image.TransparentColor.Color.ToArgb() & 0xffffff : -1;
      var colours = new Dictionary<int, int>();
      if (transparent >= 0)
      {
        colours[transparent] = 0;
      }

      foreach (var pixel in pixels)
      {
        var rgb = pixel & 0xffffff;
        if (!colours.ContainsKey(rgb))
        {
          if (colours.Count == 256)
          {
            colours = null;
            break;
          }

          colours[rgb] = colours.Count;
        }
      }

      var palette = new int[256];
      if (colours == null)
      {
        for (var i = 0; i < 252; i++)
        {
          palette[i] = ((i / 42) * 255 / 5 << 16) | ((i / 6 % 7) * 255 / 6 << 8) | (i % 6) * 255 / 5;
        }

        colours = new Dictionary<int, int>();
        if (transparent >= 0)
        {
          colours[transparent] = 252;
        }
      }

      foreach (var colour in colours)
      {
        palette[colour.Value] = colour.Key;
      }

      var bitmap = new Bitmap(image.Width, image.Height, PixelFormat.Format8bppIndexed);
      var bitmapPalette = bitmap.Palette;
      for (var i = 0; i < 256; i++)
      {
        bitmapPalette.Entries[i] = Color.FromArgb(255, Color.FromArgb(palette[i]));
      }

      bitmap.Palette = bitmapPalette;

      var data = bitmap.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
      var row = new byte[data.Stride];
      for (var y = 0; y < image.Height; y++)
      {
        for (var x = 0; x < image.Width; x++)
        {
          var rgb = pixels[y * image.Width + x] & 0xffffff;
          int index;
          row[x] = (byte)(colours.TryGetValue(rgb, out index) ? index
            : ((((rgb >> 16) & 0xff) * 5 + 127) / 255 * 7 + (((rgb >> 8) & 0xff) * 6 + 127) / 255) * 6 + ((rgb & 0xff) * 5 + 127) / 255);
        }

        Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, row.Length);
      }

      bitmap.UnlockBits(data);
      transparentIndex = transparent >= 0 ? colours[transparent] : -1;
      return bitmap;
    }

    /// <summary>Adds a graphic control extension naming the transparent palette entry (GIF89a).</summary>
    private static byte[] MarkTransparent(byte[] gif, int index)
    {
      var flags = gif[10];
      var position = 13 + ((flags & 0x80) != 0 ? 3 << ((flags & 7) + 1) : 0);
      var result = new byte[gif.Length + 8];
      Array.Copy(gif, result, position);
      new byte[] { 0x21, 0xf9, 4, 1, 0, 0, (byte)index, 0 }.CopyTo(result, position);
      Array.Copy(gif, position, result, position + 8, gif.Length - position);
      result[4] = (byte)'9';
      return result;
    }

    /// <summary>Writes the resolution in dots per inch into a JPEG's JFIF header or a PNG's pHYs chunk.</summary>
    private static byte[] WriteResolution(byte[] bytes, RasterImageFormat format, int xResolution, int yResolution)
    {
      if (xResolution <= 0 || yResolution <= 0)
      {
        return bytes;
      }

      if (format == RasterImageFormat.Jpeg && bytes.Length > 17 && Encoding.ASCII.GetString(bytes, 6, 4) == "JFIF")
      {
        bytes[13] = 1;
        bytes[14] = (byte)(xResolution >> 8);
        bytes[15] = (byte)xResolution;
        bytes[16] = (byte)(yResolution >> 8);
        bytes[17] = (byte)yResolution;
      }
      else if (format == RasterImageFormat.Png)
      {
        var chunk = new byte[21];
        WriteBigEndian(chunk, 0, 9);
        Encoding.ASCII.GetBytes("pHYs").CopyTo(chunk, 4);
        WriteBigEndian(chunk, 8, (uint)Math.Round(xResolution / 0.0254));
        WriteBigEndian(chunk, 12, (uint)Math.Round(yResolution / 0.0254));
        chunk[16] = 1;
        WriteBigEndian(chunk, 17, Crc32(chunk, 4, 13));

        var result = new byte[bytes.Length + chunk.Length];
        Array.Copy(bytes, result, 33);
        chunk.CopyTo(result, 33);
        Array.Copy(bytes, 33, result, 33 + chunk.Length, bytes.Length - 33);
        return result;
      }

      return bytes;
    }

    private static void WriteBigEndian(byte[] bytes, int offset, uint value)
    {
      for (var i = 0; i < 4; i++)
      {
        bytes[offset + i] = (byte)(value >> (24 - 8 * i));
      }
    }

    private static uint Crc32(byte[] bytes, int offset, int count)
    {
      var crc = 0xffffffffu;
      for (var i = offset; i < offset + count; i++)
      {
        crc ^= bytes[i];
        for (var k = 0; k < 8; k++)
        {
          crc = (crc & 1) != 0 ? 0xedb88320u ^ (crc >> 1) : crc >> 1;
        }
      }

      return ~crc;
    }
  }
}
