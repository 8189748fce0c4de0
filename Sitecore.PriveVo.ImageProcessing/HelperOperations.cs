/*
 * Holds shared helper checks used by the image operations. It tests a byte buffer's size against a
 * megabyte limit, tests a file extension against a table of allowed types, and builds a unique
 * temporary file path under the application base directory.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Sitecore.PriveVo.ImageProcessing
{
  internal class HelperOperations
  {
    internal static bool CheckFileSize(double upperLimitMBs, SitecoreItem siteCoreItem)
    {
      // Converts bytes to megabytes by dividing by 1024 twice. A 3,145,728-byte file gives 3.0,
      // which passes a limit of 3 because only a strictly greater size fails.
      var itemSize = siteCoreItem.FileBytes.Length / 1024d / 1024d;
      return !(itemSize > upperLimitMBs);
    }

    internal static bool CheckInputFile(Dictionary<string, string> checks, string fileName, ref string msg)
    {
      var fileExtension = Path.GetExtension(fileName).ToLower();

      // Strips the leading dot, so ".JPG" becomes "jpg". Keys in checks must therefore be
      // lowercase with no dot, and a type is allowed only when its value is "1".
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

        msg = msg + " " + exts;
      }

      return fileTypeAllowed;
    }

    internal static string GetTempPath(string ext)
    {
      // Each call makes a fresh GUID followed by a dot under the base directory. The extension is
      // then appended without its own dot.
      var tempDir = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, string.Format("{0}.", System.Guid.NewGuid().ToString()));
      var resultExtension = ext.StartsWith(".") ? ext.Remove(0, 1) : ext;

      var result = tempDir + resultExtension;

      return result;
    }
  }
}
