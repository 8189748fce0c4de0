/*
 * Wraps LEADTOOLS raster codecs to check, measure, resize, crop, recolour and re-encode uploaded
 * files held as byte arrays on a SitecoreItem. Results and rejection state are written back onto
 * that item. Most codec-based methods bracket their work between RasterCodecs.Startup and
 * Shutdown. For items with UsePdf, they first unlock the extra LEADTOOLS support types and clear
 * the PDF lock in their finally blocks. InstallCodecs takes that lock through the instance-wide
 * locked flag before pointing the codecs at the PDF engine path. Image edits load FileBytes, run a
 * command, save through a temporary file in the source's own format and copy that file's bytes
 * back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using Leadtools;
using Leadtools.Codecs;
using Leadtools.ImageProcessing;
using Leadtools.ImageProcessing.Color;
using Sitecore.PriveVo.Logger;

namespace Sitecore.PriveVo.ImageProcessing
{
  public class LeadtoolsOperations : IImageOperations
  {
    /// <summary>
    /// Instance-wide flag set by LockPdf and cleared by UnlockPdf. WaitPdf polls it, so a call that
    /// needs to install the PDF engine on this instance waits until the current holder clears it.
    /// </summary>
    private bool locked;
    /// <summary>
    /// Receives failure messages with stack traces from several catch blocks, so it has to be set
    /// before those methods run.
    /// </summary>
    public FileLogger Logger { get; set; }
    /// <summary>
    /// Folder handed to the PDF engine as its initial path in InstallCodecs.
    /// </summary>
    public string LeadToolsPath { get; set; }

    /// <summary>
    /// Reports PDF support unconditionally. Whether a given item actually gets the PDF engine
    /// depends on its UsePdf flag and on InstallCodecs.
    /// </summary>
    public bool PdfSupported
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Treats FileBytes as an image when LEADTOOLS can decode it without throwing. Decode
    /// exceptions are logged and rethrown, not turned into false; false comes only from
    /// InstallCodecs rejecting the item.
    /// </summary>
    public bool IsImage(ref SitecoreItem siteCoreItem)
    {
      try
      {
        // Unlocks the extra support types before any codecs are created, so PDF reading is
        // available when the file is loaded below.
        if (siteCoreItem.UsePdf)
        {
          UnlockLeadtools();
        }

        RasterCodecs.Startup();

        using (var rc = new RasterCodecs())
        {
          if (!InstallCodecs(rc, ref siteCoreItem))
          {
            return false;
          }

          using (Stream memory = new MemoryStream(siteCoreItem.FileBytes))
          {
            // The branch is chosen from the FileName extension, not from the bytes, so a PDF
            // without a .pdf name takes the plain Load path.
            var extensionType = Path.GetExtension(siteCoreItem.FileName).ToLower();

            if (extensionType == ".pdf")
            {
              // Loads with bits per pixel 0 and a page range of 1 to 1, so only the first page of
              // the PDF is decoded.
              rc.Load(memory, 0, CodecsLoadByteOrder.BgrOrGray, 1, 1);
            }
            else
            {
              rc.Load(memory);
            }

            return true;
          }
        }
      }
      catch (Exception e)
      {
        Logger.Info("IsImage failed: " + e.Message + " " + e.StackTrace);
        throw;
      }
      finally
      {
        // Runs on success, early return and rethrow alike. UnlockPdf here releases the lock that
        // InstallCodecs may have taken.
        RasterCodecs.Shutdown();

        if (siteCoreItem.UsePdf)
        {
          UnlockPdf();
        }
      }
    }

    /// <summary>
    /// Fills OriginalWidth and OriginalHeight from OriginalFile and OriginalFileName rather than
    /// from FileBytes, which the editing methods below overwrite.
    /// </summary>
    public bool InitOriginalSize(ref SitecoreItem siteCoreItem)
    {
      try
      {
        if (siteCoreItem.UsePdf)
        {
          UnlockLeadtools();
        }

        RasterCodecs.Startup();

        using (var rc = new RasterCodecs())
        {
          if (!InstallCodecs(rc, ref siteCoreItem))
          {
            return false;
          }

          using (Stream memory = new MemoryStream(siteCoreItem.OriginalFile))
          {
            var extensionType = Path.GetExtension(siteCoreItem.OriginalFileName).ToLower();

            if (extensionType == ".pdf")
            {
              var raster = rc.Load(memory, 0, CodecsLoadByteOrder.BgrOrGray, 1, 1);
              // Errors reading the first PDF page's dimensions are swallowed. The original size
              // fields keep their previous values while the method still returns true.
              try
              {
                siteCoreItem.OriginalWidth = raster.Width;
                siteCoreItem.OriginalHeight = raster.Height;
              }
              catch
              {
                //ignored
              }
            }
            else
            {
              var raster = rc.Load(memory);
              siteCoreItem.OriginalWidth = raster.Width;
              siteCoreItem.OriginalHeight = raster.Height;
            }

            return true;
          }
        }
      }
      catch (Exception e)
      {
        // Appends the message to ProcessStatus before rethrowing, so the caller gets both the
        // exception and the item's status text.
        siteCoreItem.ProcessStatus += e.Message;
        throw;
      }
      finally
      {
        RasterCodecs.Shutdown();

        if (siteCoreItem.UsePdf)
        {
          UnlockPdf();
        }
      }
    }

    public bool CheckFileSize(double upperLimitMBs, SitecoreItem siteCoreItem)
    {
      // Size is measured in binary megabytes and the limit is inclusive: 5,242,880 bytes is
      // exactly 5.0, which passes a limit of 5.
      var itemSize = siteCoreItem.FileBytes.Length / 1024d / 1024d;
      return !(itemSize > upperLimitMBs);
    }

    /// <summary>
    /// Looks the extension up in a map of extension to flag, where only the value "1" allows it.
    /// For a disallowed file, the allowed extensions are appended to msg.
    /// </summary>
    public bool CheckInputFile(Dictionary<string, string> checks, string fileName, ref string msg)
    {
      var fileExtension = Path.GetExtension(fileName).ToLower();

      // Strips the leading dot, so "photo.JPG" is looked up as "jpg". An empty extension stays
      // empty, and a lone "." is kept as it is.
      if (fileExtension.Length > 1)
      {
        fileExtension = fileExtension.Remove(0, 1);
      }

      var fileTypeAllowed = false;

      if (checks.ContainsKey(fileExtension))
      {
        fileTypeAllowed = checks[fileExtension].Equals("1");
      }

      if (!fileTypeAllowed)
      {
        var exts = new StringBuilder();

        // With checks {jpg:1, gif:0, png:1} and "scan.bmp", this builds "jpg, png, " in the
        // dictionary's enumeration order before the trailing separator is removed.
        foreach (var check in checks)
        {
          if (check.Value.Equals("1"))
          {
            exts.Append(check.Key);
            exts.Append(", ");
          }
        }

        if (exts.Length > 1)
        {
          exts.Remove(exts.Length - 2, 2);
        }

        // With no allowed extensions at all, exts is empty and msg only gains a trailing space.
        msg = msg + " " + exts;
      }

      return fileTypeAllowed;
    }

    /// <summary>
    /// Passes only a file named .pdf whose total page count, read with totalPages true, is exactly
    /// one. Any other extension, a codec rejection or an exception returns false.
    /// </summary>
    public bool CheckPagesCount(int count, ref SitecoreItem siteCoreItem)
    {
      try
      {
        if (siteCoreItem.UsePdf)
        {
          UnlockLeadtools();
        }

        RasterCodecs.Startup();

        using (var rc = new RasterCodecs())
        {
          if (!InstallCodecs(rc, ref siteCoreItem))
          {
            return false;
          }

          var extensionType = Path.GetExtension(siteCoreItem.FileName).ToLower();

          if (extensionType == ".pdf")
          {
            using (Stream memory = new MemoryStream(siteCoreItem.FileBytes))
            {
              var info = rc.GetInformation(memory, true);
              if (info.TotalPages != 1)
              {
                return false;
              }

              return true;
            }
          }
        }

        return false;
      }
      catch (Exception e)
      {
        // Unlike IsImage, failures here are logged and turned into false instead of being
        // rethrown.
        Logger.Info("CheckPagesCount failed: " + e.Message + " " + e.StackTrace);
        return false;
      }
      finally
      {
        RasterCodecs.Shutdown();

        if (siteCoreItem.UsePdf)
        {
          UnlockPdf();
        }
      }
    }

    /// <summary>
    /// Loads the whole file without a page range and checks both DPI values against an inclusive
    /// range.
    /// </summary>
    public bool CheckForResolution(SitecoreItem siteCoreItem, double lowerRes, double upperRes)
    {
      try
      {
        if (siteCoreItem.UsePdf)
        {
          UnlockLeadtools();
        }

        RasterCodecs.Startup();

        using (var rc = new RasterCodecs())
        {
          if (!InstallCodecs(rc, ref siteCoreItem))
          {
            return false;
          }

          using (Stream memory = new MemoryStream(siteCoreItem.FileBytes))
          {
            using (var raster = rc.Load(memory))
            {
              var xRes = raster.XResolution;
              var yRes = raster.YResolution;

              // With lowerRes 72 and upperRes 300, a 300 by 300 image passes, while 72 by 600
              // fails on its vertical value.
              return xRes <= upperRes && xRes >= lowerRes && yRes >= lowerRes && yRes <= upperRes;
            }
          }
        }
      }
      catch (Exception e)
      {
        Logger.Info("CheckForResolution failed: " + e.Message + " " + e.StackTrace);
        return false;
      }
      finally
      {
        RasterCodecs.Shutdown();

        if (siteCoreItem.UsePdf)
        {
          UnlockPdf();
        }
      }
    }

    /// <summary>
    /// Rewrites FileBytes with the same resolution value on both axes and returns false on any
    /// failure.
    /// </summary>
    public bool ChangeResolution(int resolution, ref SitecoreItem siteCoreItem)
    {
      try
      {
        if (siteCoreItem.UsePdf)
        {
          UnlockLeadtools();
        }

        RasterCodecs.Startup();

        using (var rc = new RasterCodecs())
        {
          if (!InstallCodecs(rc, ref siteCoreItem))
          {
            return false;
          }

          using (Stream memory = new MemoryStream(siteCoreItem.FileBytes))
          {
            using (var raster = rc.Load(memory))
            {
              // Only the stored resolution values change; this code does not resample the pixel
              // dimensions.
              raster.XResolution = resolution;
              raster.YResolution = resolution;

              using (var result = new MemoryStream())
              {
                // Saves with the image's original format and bit depth, so the file type is kept
                // and only the resolution differs.
                rc.Save(raster, result, raster.OriginalFormat, raster.BitsPerPixel);
                siteCoreItem.FileBytes = result.ToArray();
              }

              return true;
            }
          }
        }
      }
      catch (Exception e)
      {
        Logger.Info("ChangeResolution failed: " + e.Message + " " + e.StackTrace);
        return false;
      }
      finally
      {
        RasterCodecs.Shutdown();

        if (siteCoreItem.UsePdf)
        {
          UnlockPdf();
        }
      }
    }

    /// <summary>
    /// Scales both axes by one factor so that the chosen side reaches sizeStr pixels, never
    /// enlarging. An unparsable or negative size rejects the item with rejMsg and leaves FileBytes
    /// unchanged.
    /// </summary>
    public void ResizeImageProportional(string sizeStr, string resizeSide, string rejMsg, ref SitecoreItem sitecoreItem)
    {
      var success = true;
      var rasterResize = RasterSizeFlags.Bicubic;

      using (var stream = new MemoryStream(sitecoreItem.FileBytes))
      {
        RasterCodecs.Startup();
        var rc = new RasterCodecs();

        using (var raster = rc.Load(stream))
        {
          // The -1 sentinels survive a failed int.Parse, which the empty catch swallows. The
          // finally block below then turns the sentinel into a rejection.
          var newWithOrHeight = -1;
          var newWidth = -1;
          var newHeight = -1;

          try
          {
            try
            {
              newWithOrHeight = int.Parse(sizeStr);
            }
            catch { }
          }
          finally
          {
            if (newWithOrHeight < 0)
            {
              success = false;
            }
            else
            {
              double xFactor = (double)newWithOrHeight / raster.Width;
              double yFactor = (double)newWithOrHeight / raster.Height;
              double resizeFactor;

              // An empty resizeSide picks the longer side, or width on a tie. With sizeStr "400"
              // and an 800 by 600 image, the factor is 400/800 = 0.5, giving 400 by 300.
              if (resizeSide == "width" || (string.IsNullOrEmpty(resizeSide) && raster.Width >= raster.Height))
              {
                resizeFactor = xFactor;
              }
              else if (resizeSide == "height" || (string.IsNullOrEmpty(resizeSide) && raster.Height > raster.Width))
              {
                resizeFactor = yFactor;
              }
              else
              {
                // Any other resizeSide value uses the smaller factor, so neither side exceeds
                // sizeStr.
                resizeFactor = yFactor < xFactor ? yFactor : xFactor;
              }

              // Caps the factor at 1 so small images are never enlarged: sizeStr "1000" on 800 by
              // 600 gives 1.25, which is capped, and the size stays 800 by 600.
              resizeFactor = resizeFactor > 1 ? 1 : resizeFactor;

              // The int cast truncates, so fractional pixels are dropped: 0.375 times 601 gives
              // 225.375, which becomes 225.
              newWidth = (int)(resizeFactor * raster.Width);
              newHeight = (int)(resizeFactor * raster.Height);
            }
          }

          if (!success)
          {
            sitecoreItem.ProcessStatus += rejMsg;
            sitecoreItem.IsRejected = true;
            return;
          }

          var sizeCommand = new SizeCommand(newWidth, newHeight, rasterResize);
          sizeCommand.Run(raster);

          // Rewinds the source stream, which Load advanced, so GetInformation can read the
          // original format and bit depth for the save.
          stream.Position = 0;
          var fileInfo = rc.GetInformation(stream, false);
          // The result goes through a temporary file named for that format. A fresh codecs
          // instance loads it, and that load only has to succeed before the raw file bytes replace
          // FileBytes.
          var tempPath = HelperOperations.GetTempPath(fileInfo.Format.ToString());
          rc.Save(raster, tempPath, fileInfo.Format, fileInfo.BitsPerPixel);

          using (var resultFile = File.Open(tempPath, FileMode.Open))
          {
            using (var resultRC = new RasterCodecs())
            {
              using (resultRC.Load(resultFile))
              {
                sitecoreItem.FileBytes = new byte[resultFile.Length];
                resultFile.Read(sitecoreItem.FileBytes, 0, sitecoreItem.FileBytes.Length);
              }
            }
          }

          stream.Close();

          if (File.Exists(tempPath))
          {
            File.Delete(tempPath);
          }
        }
      }
    }

    /// <summary>
    /// Scales proportionally to fit a target width, height or both, never enlarging. A blank or
    /// non-numeric target counts as 0, and the item is rejected only when neither side is at least
    /// 1.
    /// </summary>
    public void ResizeImageProportional(string width, string height, bool useSmallestSide, string rejMsg, ref SitecoreItem sitecoreItem)
    {
      var success = true;

      var rasterResize = RasterSizeFlags.Bicubic;

      using (var stream = new MemoryStream(sitecoreItem.FileBytes))
      {
        RasterCodecs.Startup();

        try
        {
          var rc = new RasterCodecs();

          using (var raster = rc.Load(stream))
          {
            var newWidth = 0;
            var newHeight = 0;
            var resultWidth = -1;
            var resultHeigh = -1;

            // TryParse leaves 0 on failure, so "abc" behaves like an omitted side.
            if (!string.IsNullOrEmpty(width))
            {
              int.TryParse(width, out newWidth);
            }

            if (!string.IsNullOrEmpty(height))
            {
              int.TryParse(height, out newHeight);
            }

            if (newWidth < 1 && newHeight < 1)
            {
              success = false;
            }
            else
            {
              // With equal targets, useSmallestSide fits the image's shorter side. For 800 by 600
              // and 300/300, width is dropped, the factor is 300/600 = 0.5, and the result is 400
              // by 300. A square image keeps both targets.
              if (useSmallestSide)
              {
                if (newHeight == newWidth)
                {
                  if (raster.Width > raster.Height)
                  {
                    newWidth = 0;
                  }
                  else if (raster.Width < raster.Height)
                  {
                    newHeight = 0;
                  }
                }
              }

              try
              {
                double resizeFactor;

                // A zero target lets that side follow the other: width "300" alone on 800 by 600
                // gives 300/800 = 0.375 and a result of 300 by 225.
                if (newHeight == 0)
                {
                  resizeFactor = (double)newWidth / raster.Width;
                }
                else if (newWidth == 0)
                {
                  resizeFactor = (double)newHeight / raster.Height;
                }
                else
                {
                  // With both targets set, the smaller factor wins so the image fits inside the
                  // box: 400 by 400 on 800 by 600 gives min(0.5, 0.667) = 0.5.
                  var xFactor = (double)newWidth / raster.Width;
                  var yFactor = (double)newHeight / raster.Height;
                  resizeFactor = yFactor < xFactor ? yFactor : xFactor;
                }

                // Caps the factor at 1, as in the other overload, so nothing is upscaled.
                resizeFactor = resizeFactor > 1 ? 1 : resizeFactor;

                resultWidth = (int)(resizeFactor * raster.Width);
                resultHeigh = (int)(resizeFactor * raster.Height);
              }
              catch (Exception e)
              {
                Logger.Info("ResizeImageProportional failed :" + e.Message + " " + e.StackTrace);
                success = false;
              }
            }

            // Rejections return before any command runs, leaving FileBytes unchanged. The outer
            // finally still shuts the codecs down.
            if (!success)
            {
              sitecoreItem.ProcessStatus += rejMsg;
              sitecoreItem.IsRejected = true;
              return;
            }

            // Failures while resizing, saving or reading back are logged and reject the item
            // rather than propagating.
            try
            {
              var sizeCommand = new SizeCommand(resultWidth, resultHeigh, rasterResize);
              sizeCommand.Run(raster);

              stream.Position = 0;
              var fileInfo = rc.GetInformation(stream, false);
              var tempPath = HelperOperations.GetTempPath(fileInfo.Format.ToString());
              rc.Save(raster, tempPath, fileInfo.Format, fileInfo.BitsPerPixel);

              using (var resultFile = File.Open(tempPath, FileMode.Open))
              {
                using (var resultRC = new RasterCodecs())
                {
                  using (resultRC.Load(resultFile))
                  {
                    sitecoreItem.FileBytes = new byte[resultFile.Length];
                    // Rewinds the temp file, whose position the verification Load moved, so the
                    // copy starts at byte zero.
                    resultFile.Position = 0;
                    resultFile.Read(sitecoreItem.FileBytes, 0, sitecoreItem.FileBytes.Length);
                  }
                }
              }

              stream.Close();

              if (File.Exists(tempPath))
              {
                File.Delete(tempPath);
              }
            }
            catch (Exception e)
            {
              Logger.Info("ResizeImageProportional failed: " + e.Message + " " + e.StackTrace);
              sitecoreItem.ProcessStatus += rejMsg;
              sitecoreItem.IsRejected = true;
            }
          }
        }
        catch (Exception e)
        {
          // Failures while loading the source are only logged here; the item is not marked as
          // rejected.
          Logger.Info("ResizeImageProportional failed: " + e.Message + " " + e.StackTrace);
        }
        finally
        {
          RasterCodecs.Shutdown();
        }
      }
    }

    /// <summary>
    /// Crops a centred rectangle of the requested size. Both sizes must parse to at least 1, or the
    /// item is rejected with rejMsg.
    /// </summary>
    public void CropImage(string width, string height, string rejMsg, ref SitecoreItem sitecoreItem)
    {
      var success = true;
      using (var stream = new MemoryStream(sitecoreItem.FileBytes))
      {     
        RasterCodecs.Startup();

        var rc = new RasterCodecs();
        try
        {
          using (var raster = rc.Load(stream))
          {
            var newWidth = -1;
            var newHeight = -1;
            var x = -1;
            var y = -1;
            try
            {
              try
              {
                // TryParse sets 0 on failure, and 0 fails the check below, so a blank size rejects
                // the item.
                int.TryParse(width, out newWidth);
                int.TryParse(height, out newHeight);
              }
              catch { }
            }
            finally
            {
              if (newWidth < 1 || newHeight < 1)
              {
                success = false;
              }
              else
              {
                // Centres the crop: 400 by 300 from 800 by 600 starts at (200, 150). Integer
                // division drops the odd pixel, so a 401-wide crop from 800 starts at x = 199.
                x = (raster.Width - newWidth) / 2;
                y = (raster.Height - newHeight) / 2;
              }
            }

            if (!success)
            {
              sitecoreItem.ProcessStatus += rejMsg;
              sitecoreItem.IsRejected = true;
              return;
            }
            
            var cropCommand = new CropCommand();
            cropCommand.Rectangle = new Rectangle(x, y, newWidth, newHeight);
            cropCommand.Run(raster);

            // Rewinds the source so GetInformation sees the original format and bit depth for
            // saving the cropped raster.
            stream.Position = 0;
            var fileInfo = rc.GetInformation(stream, false);
            var tempPath = HelperOperations.GetTempPath(fileInfo.Format.ToString());
            rc.Save(raster, tempPath, fileInfo.Format, fileInfo.BitsPerPixel);

            using (var resultFile = File.Open(tempPath, FileMode.Open))
            {
              using (var resultRC = new RasterCodecs())
              {
                using (resultRC.Load(resultFile))
                {
                  sitecoreItem.FileBytes = new byte[resultFile.Length];
                  // Rewinds the temp file after the verification Load so the whole file is copied.
                  resultFile.Position = 0;
                  resultFile.Read(sitecoreItem.FileBytes, 0, sitecoreItem.FileBytes.Length);
                }
              }
            }

            stream.Close();

            if (File.Exists(tempPath))
            {
              File.Delete(tempPath);
            }
          }
        }
        catch (Exception e)
        {
          // Any failure after Startup, including decode errors, is logged and rejects the item
          // with rejMsg.
          Logger.Info("CropImage: " + e.Message + " " + e.StackTrace);
          sitecoreItem.ProcessStatus += rejMsg;
          sitecoreItem.IsRejected = true;
        }
        finally
        {
          RasterCodecs.Shutdown(); 
        }
      }
    }

    /// <summary>
    /// Re-encodes FileBytes as 24-bit JPEG, or as 8-bit GIF when format is "gif" in any case.
    /// Non-PDF items are renamed to the new extension, while PDF items keep their name and record
    /// the extension in PreviewExt.
    /// </summary>
    public bool ConvertToJpgOrGif(bool isTransperent, string format, ref SitecoreItem siteCoreItem)
    {
      // The intermediate file is written to the application base directory under the new name and
      // deleted once read back.
      var outputFolder = AppDomain.CurrentDomain.BaseDirectory;
      if (!Directory.Exists(outputFolder))
      {
        Directory.CreateDirectory(outputFolder);
      }

      var extension = ".jpg";
      var outputFormat = RasterImageFormat.Jpeg;
      var bitsPerPixel = 24;

      if (format.ToLower().Equals("gif"))
      {
        extension = ".gif";
        outputFormat = RasterImageFormat.Gif;
        bitsPerPixel = 8;
      }

      // The name is cut at the last dot, so "a.b.png" becomes "a.b.jpg". This runs before the try
      // block, so a FileName without a dot throws to the caller unlogged.
      var nameWithoutExt = siteCoreItem.FileName.Substring(0, siteCoreItem.FileName.LastIndexOf("."));
      // Path.GetFileName drops any directory part, so the output file lands directly in
      // outputFolder.
      var finalName = Path.GetFileName(nameWithoutExt + extension);

      if (siteCoreItem.ItemType != UploadType.Pdf)
      {
        siteCoreItem.FileName = nameWithoutExt + extension;
      }
      else
      {
        siteCoreItem.PreviewExt = extension;
      }

      try
      {
        if (siteCoreItem.UsePdf)
        {
          UnlockLeadtools();
        }

        RasterCodecs.Startup();

        using (var rc = new RasterCodecs())
        {
          if (!InstallCodecs(rc, ref siteCoreItem))
          {
            return false;
          }

          // For non-PDF items, FileName already carries the new extension here, so the first-page
          // PDF load below is chosen by ItemType for PDF uploads.
          var fileType = Path.GetExtension(siteCoreItem.FileName).ToLower();

          using (Stream memory = new MemoryStream(siteCoreItem.FileBytes))
          {
            RasterImage image = null;

            // PDFs load only their first page, and that page is what gets converted.
            if (siteCoreItem.ItemType == UploadType.Pdf || fileType == ".pdf")
            {
              image = rc.Load(memory, 0, CodecsLoadByteOrder.BgrOrGray, 1, 1);
            }
            else
            {
              image = rc.Load(memory);
            }

            // Transparency handling applies only to GIF output, and only when the source reports
            // an alpha channel; otherwise the image is saved plainly.
            if (isTransperent && bitsPerPixel == 8)
            {
              // Rewinds the stream before reading its information and reloading it, since the
              // first Load advanced it.
              memory.Position = 0;
              var imageInfo = rc.GetInformation(memory, false);

              if (imageInfo.HasAlpha)
              {
                RasterImage newRaster = null;

                memory.Position = 0;
                if (siteCoreItem.ItemType == UploadType.Pdf || fileType == ".pdf")
                {
                  newRaster = rc.Load(memory, 0, CodecsLoadByteOrder.BgrOrGray, 1, 1);
                }
                else
                {
                  newRaster = rc.Load(memory);
                }

                using (newRaster)
                {
                  // Builds a mask from the alpha channel and turns its inverse into a region. That
                  // region is filled with the system control colour, which is then declared the
                  // transparent colour.
                  var alphaImage = new RasterImage(newRaster.CreateAlphaImage());
                  image = newRaster.Clone();
                  image.AddMaskToRegion(null, alphaImage, RasterRegionCombineMode.SetNot);
									FillCommand fillCommand = new FillCommand(new RasterColor(SystemColors.Control));

									fillCommand.Run(image);

									image.TransparentColor = new RasterColor(SystemColors.Control); ;
                  image.Transparent = true;
                  // Saves page 1 only, as an 8-bit GIF, replacing any existing file of that name.
                  rc.Save(image, Path.Combine(outputFolder, finalName), RasterImageFormat.Gif, 8, 1, 1, 1, CodecsSavePageMode.Replace);
                }
              }
              else
              {
                rc.Save(image, Path.Combine(outputFolder, finalName), outputFormat, bitsPerPixel);
              }
            }
            else
            {
              rc.Save(image, Path.Combine(outputFolder, finalName), outputFormat, bitsPerPixel);
            }

            if (image != null)
            {
              image.Dispose();
            }
          }

          // Reads the saved file back into FileBytes in one call, into a buffer sized by the file
          // length.
          var resultFile = File.Open(Path.Combine(outputFolder, finalName), FileMode.Open, FileAccess.Read);

          using (resultFile)
          {
            siteCoreItem.FileBytes = new byte[(int)resultFile.Length];
            resultFile.Read(siteCoreItem.FileBytes, 0, (int)resultFile.Length);
          }

          if (File.Exists(Path.Combine(outputFolder, finalName)))
          {
            File.Delete(Path.Combine(outputFolder, finalName));

            if (siteCoreItem.ItemType != UploadType.Pdf)
            {
              // Non-PDF items get FileName set to the bare output name, without any directory
              // part.
              siteCoreItem.FileName = Path.GetFileName(Path.Combine(outputFolder, finalName));
            }
          }

          return true;
        }
      }
      catch (Exception e)
      {
        // Any failure from unlocking through read-back is logged, rejects the item with the
        // exception message and returns false.
        Logger.Info("ConvertToJpgOrGif: " + e.Message + " " + e.StackTrace);
        siteCoreItem.IsRejected = true;
        siteCoreItem.ProcessStatus += e.Message;
        return false;
      }
      finally
      {
        RasterCodecs.Shutdown();

        if (siteCoreItem.UsePdf)
        {
          UnlockPdf();
        }
      }
    }

    /// <summary>
    /// Dispatches on colConv case-insensitively: "rgb" runs a channel-separation command,
    /// "grayscale" delegates to GrayScaleImage, "cmyk" delegates to ConvertToCmyk, and any other
    /// value rejects the item. An empty colConv returns with nothing changed.
    /// </summary>
    public void ColorConverter(string colConv, string rejMsg, ref SitecoreItem siteCoreItem, bool isHighResConvert, out string resultFileExtension, string iccProfilePath)
    {
      resultFileExtension = string.Empty;
      if (!string.IsNullOrEmpty(colConv))
      {
        // PDF unlocking and engine installation apply only to high-resolution conversions of
        // UsePdf items; the same condition governs UnlockPdf in the finally below.
        if (isHighResConvert && siteCoreItem.UsePdf)
        {
          UnlockLeadtools();
        }

        RasterCodecs.Startup();
        using (var rc = new RasterCodecs())
        {
          if (isHighResConvert && siteCoreItem.UsePdf)
          {
            // This early return sits outside the try below, so it shuts down and releases the PDF
            // lock itself.
            if (!InstallCodecs(rc, ref siteCoreItem))
            {
              RasterCodecs.Shutdown();
              UnlockPdf();
              return;
            }
          }

          using (Stream memory = new MemoryStream(siteCoreItem.FileBytes))
          {
            ColorSeparateCommandType commandType = ColorSeparateCommandType.Rgb;
            bool grayScale = false;
            try
            {
              // The source is decoded before the switch, so an undecodable file reaches the catch
              // and is rejected even when colConv is unknown.
              using (var raster = rc.Load(memory))
              {
                switch (colConv.ToLower())
                {
                  case "cmyk":
                    // ConvertToCmyk rejects the item; returning here still runs the finally below.
                    ConvertToCmyk(rejMsg, ref siteCoreItem, isHighResConvert, out resultFileExtension, iccProfilePath);
                    return;

                  case "rgb":
                    commandType = ColorSeparateCommandType.Rgb;
                    break;

                  case "grayscale":
                    grayScale = true;
                    break;

                  default:
                    siteCoreItem.ProcessStatus += rejMsg;
                    siteCoreItem.IsRejected = true;
                    return;
                }

                if (!grayScale)
                {
                  var command = new ColorSeparateCommand();
                  command.Type = commandType;
                  command.Run(raster);

                  memory.Position = 0;
                  var fileInfo = rc.GetInformation(memory, false);
                  var tempPath = HelperOperations.GetTempPath(fileInfo.Format.ToString());
                  rc.Save(raster, tempPath, fileInfo.Format, fileInfo.BitsPerPixel);

                  // isHighResConvert routes the result into CovertedHighRes; otherwise FileBytes
                  // is replaced. The target is cleared before the temp file is opened.
                  if (isHighResConvert)
                  {
                    siteCoreItem.CovertedHighRes = null;
                  }
                  else
                  {
                    siteCoreItem.FileBytes = null;
                  }

                  using (var resultFile = File.Open(tempPath, FileMode.Open))
                  {
                    if (isHighResConvert)
                    {
                      siteCoreItem.CovertedHighRes = new byte[resultFile.Length];
                      resultFile.Read(siteCoreItem.CovertedHighRes, 0, siteCoreItem.CovertedHighRes.Length);
                    }
                    else
                    {
                      siteCoreItem.FileBytes = new byte[resultFile.Length];
                      resultFile.Read(siteCoreItem.FileBytes, 0, siteCoreItem.FileBytes.Length);
                    }
                  }

                  if (File.Exists(tempPath))
                  {
                    File.Delete(tempPath);
                  }
                }
                else
                {
                  // The weights 300, 590 and 110 sum to 1000. GrayScaleImage reloads FileBytes
                  // itself rather than using this raster, and a false result rejects the item.
                  if (!GrayScaleImage(ref siteCoreItem, 300, 590, 110, isHighResConvert))
                  {
                    siteCoreItem.ProcessStatus += rejMsg;
                    siteCoreItem.IsRejected = true;
                  }
                }
              }
            }
            catch (Exception e)
            {
              Logger.Info("ColorConverter: " + e.Message + " " + e.StackTrace);
              siteCoreItem.ProcessStatus += rejMsg;
              siteCoreItem.IsRejected = true;
            }
            finally
            {
              RasterCodecs.Shutdown();

              if (isHighResConvert && siteCoreItem.UsePdf)
              {
                UnlockPdf();
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Converts FileBytes to grayscale with the given channel weights. The result goes to
    /// CovertedHighRes when isHighResConvert is set and back into FileBytes otherwise, and any
    /// failure is logged and returns false.
    /// </summary>
    public bool GrayScaleImage(ref SitecoreItem siteCoreItem, int redFactor, int greenFactor, int blueFactor, bool isHighResConvert)
    {
      try
      {
        using (Stream memory = new MemoryStream(siteCoreItem.FileBytes))
        {
          RasterCodecs.Startup();
          using (var rc = new RasterCodecs())
          {
            // Makes invalid image data raise an exception, which the catch below turns into false.
            rc.ThrowExceptionsOnInvalidImages = true;
            using (var raster = rc.Load(memory))
            {
              var command = new GrayScaleExtendedCommand();
              command.RedFactor = redFactor;
              command.GreenFactor = greenFactor;
              command.BlueFactor = blueFactor;
              command.Run(raster);

              // Rewinds the source so the result is saved in the source's own format and bit
              // depth.
              memory.Position = 0;
              var fileInfo = rc.GetInformation(memory, false);
              var tempPath = HelperOperations.GetTempPath(fileInfo.Format.ToString());
              rc.Save(raster, tempPath, fileInfo.Format, fileInfo.BitsPerPixel);

              using (var resultFile = File.Open(tempPath, FileMode.Open, FileAccess.Read))
              {
                if (isHighResConvert)
                {
                  siteCoreItem.CovertedHighRes = new byte[resultFile.Length];
                  resultFile.Read(siteCoreItem.CovertedHighRes, 0, siteCoreItem.CovertedHighRes.Length);
                }
                else
                {
                  siteCoreItem.FileBytes = new byte[resultFile.Length];
                  resultFile.Read(siteCoreItem.FileBytes, 0, siteCoreItem.FileBytes.Length);
                }
              }

              memory.Close();

              if (File.Exists(tempPath))
              {
                File.Delete(tempPath);
              }

              return true;
            }
          }
        }
      }
      catch (Exception e)
      {
        Logger.Info("GrayScaleImage: " + e.Message + " " + e.StackTrace);
        return false;
      }
      finally
      {
        RasterCodecs.Shutdown();
      }
    }

    /// <summary>
    /// Always appends rejMsg and rejects the item. highResExtension returns "tif" or "jpg" without
    /// the dot for those two, and the dotted lower-case extension, such as ".png", for anything
    /// else.
    /// </summary>
    [Obsolete]
    public void ConvertToCmyk(string rejMsg, ref SitecoreItem siteCoreItem, bool isHighResConvert, out string highResExtension, string iccProfilePath)
    {
      siteCoreItem.ProcessStatus += rejMsg;
      siteCoreItem.IsRejected = true;
      highResExtension = Path.GetExtension(siteCoreItem.FileName).ToLower();
      switch (highResExtension)
      {
        case ".tif":
        case ".jpg":
          highResExtension = highResExtension.Remove(0, 1);
          break;

        default:
          return;
      }
    }

    /// <summary>
    /// Waits for any current holder, then takes the flag; UnlockPdf is the only place that clears
    /// it.
    /// </summary>
    private void LockPdf()
    {
      WaitPdf();
      locked = true;
    }

    private void UnlockPdf()
    {
      locked = false;
    }

    private void WaitPdf()
    {
      // Polls every 500 ms with no timeout, so this returns only after UnlockPdf clears the flag.
      while (locked)
      {
        Thread.Sleep(500);
      }
    }

    /// <summary>
    /// Unlocks forms, PDF read, PDF write and CMYK support with the configured keys. Callers invoke
    /// it before Startup whenever the item uses PDF.
    /// </summary>
    private void UnlockLeadtools()
    {
      RasterSupport.Unlock(RasterSupportType.Forms, "YOUR_FORMS_UNLOCK_KEY");
      RasterSupport.Unlock(RasterSupportType.PdfRead, "YOUR_PDF_READ_UNLOCK_KEY");
      RasterSupport.Unlock(RasterSupportType.PdfWrite, "YOUR_PDF_WRITE_UNLOCK_KEY");
      RasterSupport.Unlock(RasterSupportType.CmykImage, "YOUR_CMYK_UNLOCK_KEY");
    }

    /// <summary>
    /// Returns true unless the item needs PDF and the engine is still missing after being pointed
    /// at LeadToolsPath; in that case the reason is appended to ProcessStatus.
    /// </summary>
    private bool InstallCodecs(RasterCodecs codecs, ref SitecoreItem siteCoreItem)
    {
      if (siteCoreItem.UsePdf && !codecs.Options.Pdf.IsEngineInstalled)
      {
        // Takes the PDF lock before changing the engine path. Every caller releases it with
        // UnlockPdf in its finally block, including when this method returns false.
        LockPdf();
        codecs.Options.Pdf.InitialPath = LeadToolsPath;

        // Re-checks after setting InitialPath; if the engine is still missing, the item is
        // rejected.
        if (!codecs.Options.Pdf.IsEngineInstalled)
        {
          siteCoreItem.IsRejected = true;
          siteCoreItem.ProcessStatus += "Pdf engine not installed";
          return false;
        }
      }

      return true;
    }
  }
}
