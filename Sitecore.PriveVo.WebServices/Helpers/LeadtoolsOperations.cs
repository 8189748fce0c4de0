using Leadtools;
using Leadtools.Codecs;
using Leadtools.ImageProcessing;
using log4net.spi;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.ImageOperations;
using Sitecore.PriveVo.WebServices.Logging;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Sitecore.PriveVo.WebServices.Helpers
{
  /// <summary>
  /// Contains methods to manipulate images with Leadtools
  /// </summary>
  public class LeadtoolsOperations
  {
    /// <summary>
    /// Converts image it gets in byte array . This makes a stream from the byte
    /// array and calls Convert.
    /// </summary>
    /// <param name="imageBytes">Image as byte array</param>
    /// <param name="imageOperations">List of image operations</param>
    /// <returns>Byte array of converted image</returns>
    public static byte[] Convert(byte[] imageBytes, List<Operation> imageOperations)
    {
      // Any failure, here or inside the stream overload, is logged and turned into a null result
      // instead of an exception.
      try
      {
        using (MemoryStream oStream = new MemoryStream(imageBytes))
        {
          using (Stream res = Convert(oStream, imageOperations))
          {
            if (res != null)
            {
              byte[] file = BufferStream(res, 0);
              return file;
            }
          }
        }
      }
      catch (Exception e)
      {
        LoggingManager.FileServiceLogger.LogMessage(e.Message, e, Level.ERROR);
      }

      return null;
    }

    /// <summary>
    /// Uses the leadtools library to convert image
    /// </summary>
    /// <param name="stream">image stream</param>
    /// <param name="imageOperations">List of image operations</param>
    /// <returns>Stream of converted image</returns>
    private static Stream Convert(Stream stream, List<Operation> imageOperations)
    {
      // With no operations the input stream itself is returned unchanged, and the codecs are never
      // started.
      if (imageOperations == null || imageOperations.Count < 1)
      {
        return stream;
      }

      // Startup is matched by Shutdown in the finally block, so the codecs are stopped even when
      // loading or a command throws.
      RasterCodecs.Startup();

      var codecs = new RasterCodecs();
      Stream result = null;

      try
      {
        var imageInMemo = codecs.Load(stream);

        foreach (Operation imageOperation in imageOperations)
        {
          switch (imageOperation.OperationType)
          {
            case ImageOperationType.Flip:
              Flip flip = (Flip)imageOperation;

              bool flipDirection;
              switch (flip.Direction)
              {
                case FlipDirection.Horizontal:
                  flipDirection = true;
                  break;
                case FlipDirection.Vertical:
                  flipDirection = false;
                  break;
                default:
                  // This continue applies to the foreach, so an unknown flip direction skips this
                  // operation and moves on to the next.
                  continue;
              }

              FlipCommand flipCommand = new FlipCommand(flipDirection);
              flipCommand.Run(imageInMemo);
              break;
            case ImageOperationType.Rotate:
              var rotate = (Rotate)imageOperation;

              // The angle is scaled by 100, and a left turn becomes its clockwise complement:
              // Right 90 gives 9000, Left 90 gives (360 - 90) * 100 = 27000.
              int rotationAngle = (rotate.Direction == RotateDirection.Right) ? (rotate.Angle * 100) : (((360 - rotate.Angle)) * 100);

              RotateCommand rotateCommand = new RotateCommand(rotationAngle, RotateCommandFlags.Resize, RasterColor.FromArgb(0xffffff));
              rotateCommand.Run(imageInMemo);
              break;
            case ImageOperationType.Crop:
              var crop = (Crop)imageOperation;

              var cropCommand = new CropCommand
              {
                Rectangle = new Rectangle(crop.X, crop.Y, crop.Width, crop.Height)
              };

              cropCommand.Run(imageInMemo);
              break;
            case ImageOperationType.Resize:
              var resize = (Resize)imageOperation;

              var cropWidth = resize.Width;
              var cropHeight = resize.Height;

              if (resize.Proportional)
              {
                // Proportional mode fits the image inside the box: 2000x1000 into 500x500 gives
                // ratios 0.25 and 0.5, takes 0.25 and yields 500x250. The int casts truncate.
                double widthRatio = (double)cropWidth / imageInMemo.Width;
                double heightRatio = (double)cropHeight / imageInMemo.Height;

                double ratio = heightRatio < widthRatio ? heightRatio : widthRatio;
                // A ratio above 1 would enlarge the image, so it is capped and smaller images keep
                // their size.
                ratio = ratio > 1 ? 1 : ratio;

                cropWidth = (int)(ratio * imageInMemo.Width);
                cropHeight = (int)(ratio * imageInMemo.Height);
              }

              var resizeRasterSizeFlags = RasterSizeFlags.Bicubic;
              var resizeCommand = new SizeCommand(cropWidth, cropHeight, resizeRasterSizeFlags);
              resizeCommand.Run(imageInMemo);
              break;
          }
        }

        result = new MemoryStream();
        // Saved in the format and bit depth the image was loaded with.
        codecs.Save(imageInMemo, result, imageInMemo.OriginalFormat, imageInMemo.BitsPerPixel);
        // Rewound so the caller reads from the first byte.
        result.Position = 0;
      }
      catch (Exception e)
      {
        LoggingManager.FileServiceLogger.LogMessage(e.Message, e, Level.ERROR);
        return null;
      }
      finally
      {
        RasterCodecs.Shutdown();
      }

      return result;
    }

    /// <summary>
    /// Reads the stream to its end into an array holding exactly the bytes read. A start length
    /// below 1 becomes 8192, and the buffer doubles each time it fills.
    /// </summary>
    private static byte[] BufferStream(Stream stream, int initialLength)
    {
      if (initialLength < 1)
        initialLength = 8192;

      byte[] buffer = new byte[initialLength];
      int read = 0;

      int chunk;
      while ((chunk = stream.Read(buffer, read, buffer.Length - read)) > 0)
      {
        read += chunk;

        // If we've reached the end of our buffer, check to see if there's
        // any more information
        if (read == buffer.Length)
        {
          // A full buffer does not show whether more data remains, so one byte is probed.
          int nextByte = stream.ReadByte();

          // End of stream? If so, we're done
          if (nextByte == -1)
          {
            // The buffer is exactly full here, so it is returned without trimming.
            return buffer;
          }

          // Nope. Resize the buffer, put in the byte we've just
          // read, and continue
          byte[] newBuffer = new byte[buffer.Length * 2];
          Array.Copy(buffer, newBuffer, buffer.Length);
          newBuffer[read] = (byte)nextByte;
          buffer = newBuffer;
          read++;
        }
      }

      // Buffer is now too big. Shrink it.
      byte[] ret = new byte[read];
      Array.Copy(buffer, ret, read);
      return ret;
    }
  }
}
