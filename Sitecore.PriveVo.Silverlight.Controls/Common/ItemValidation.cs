using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI;

namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
  /// <summary>
  /// Provides methods over what needs to be done for the item that is referred as tree view item or item in general.
  /// </summary>
  public class ItemValidation
  {
    /// <summary>
    /// Checks if an folder name is valid.
    /// </summary>
    /// <param name="strTarget">
    /// The folder name that needs to be checked.
    /// </param>
    /// <returns>
    ///  Indicator if the name is valid or not.
    /// </returns>
    public static bool IsValidName(string strTarget)
    {
    // The pattern comes from GlobalVariables. A null name makes Regex.IsMatch throw.
    return Regex.IsMatch(strTarget, GlobalVariables.ItemNameValidationRegularExpression, RegexOptions.CultureInvariant);
    }

    /// <summary>
    /// Determine if folder with such name is existing in the specified item.
    /// </summary>
    /// <param name="folderName">The folder name.</param>
    /// <param name="item">The item.</param>
    /// <returns></returns>
    public static bool IsExistingFolder(string folderName, PrintTreeNode item)
    {
      if (item == null)
      {
        return false;
      }

    // The name match is exact and case-sensitive, and only Folder children count.
    return item.ChildNodes.Any(s => s.NodeType == TreeNodeType.Folder && s.Name == folderName);
    }

    /// <summary>
    /// Determine if folder with such name is existing in the specified item.
    /// </summary>
    /// <param name="currentID">The current Id.</param>
    /// <param name="folderName">The folder name.</param>
    /// <param name="item">The item.</param>
    /// <returns></returns>
    public static bool IsExistingFolder(Guid currentID, string folderName, PrintTreeNode item)
    {
      if (item == null)
      {
        return false;
      }

      // The node with currentID is skipped so that an item being renamed does not clash with
      // itself.
      return item.ChildNodes.Any(s => currentID != s.ID &&  s.NodeType == TreeNodeType.Folder && s.Name == folderName);
    }

    /// <summary>
    /// Generates the unique document name.
    /// </summary>
    /// <param name="fileName">Name of the file.</param>
    /// <param name="parentNode">The parent node.</param>
    /// <returns></returns>
    public static string GenerateUniqueDocumentName(string fileName, PrintTreeNode parentNode)
    {
      if (string.IsNullOrEmpty(fileName))
      {
        return fileName;
      }

      try
      {
        // Appends _1, _2 and so on until the name is free. With "Report" and "Report_1" present,
        // the result is "Report_2". A null or empty name comes back unchanged, and any exception
        // yields an empty string.
        if (IsExistingDocument(fileName, parentNode))
        {
          var number = 0;

          do
          {
            number++;
          }
          while (IsExistingDocument(fileName + "_" + number, parentNode));

          return fileName + "_" + number;
        }

        return fileName;
      }
      catch (Exception)
      {
        return string.Empty;
      }
    }

    /// <summary>
    /// Determine if document with such name is existing in the specified item.
    /// </summary>
    /// <param name="fileName">Name of the file.</param>
    /// <param name="parentNode">The parent node.</param>
    /// <returns></returns>
    public static bool IsExistingDocument(string fileName, PrintTreeNode parentNode)
    {
      if (parentNode == null)
      {
        return false;
      }

      // Only Document children count, and names are compared case-sensitively.
      return parentNode.ChildNodes.Any(s => (s.Name == fileName) && s.NodeType == TreeNodeType.Document);
    }

    /// <summary>
    /// Determine if document with such name is existing in the specified item.
    /// </summary>
    /// <param name="currentID">The current Id.</param>
    /// <param name="fileName">Name of the file.</param>
    /// <param name="parentNode">The parent node.</param>
    /// <returns></returns>
    public static bool IsExistingDocument(Guid currentID, string fileName, PrintTreeNode parentNode)
    {
      if (parentNode == null)
      {
        return false;
      }

      return parentNode.ChildNodes.Any(s => (s.Name == fileName) && currentID != s.ID && s.NodeType == TreeNodeType.Document);
    }

    /// <summary>
    /// Determines whether [is existing image] [the specified current id].
    /// </summary>
    /// <param name="currentID">The current id.</param>
    /// <param name="fileName">Name of the file.</param>
    /// <param name="parentNode">The parent node.</param>
    /// <param name="newFileExt">The new file ext.</param>
    /// <returns>
    ///   <c>true</c> if [is existing image] [the specified current id]; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsExistingImage(Guid currentID, string fileName, PrintTreeNode parentNode, string newFileExt)
    {
      if (parentNode == null)
      {
        return false;
      }

      // The node Name is compared without the extension, while newFileExt is matched against Type
      // ignoring case. Images, vector images and TTF font files all count as clashes.
      string fileNameWidthouthExct = Path.GetFileNameWithoutExtension(fileName);

      return parentNode.ChildNodes.Any(s => (
              s.Name == fileNameWidthouthExct &&
              currentID != s.ID &&
              ( s.NodeType == TreeNodeType.Image || s.NodeType == TreeNodeType.VectorImage|| s.NodeType == TreeNodeType.TtfFontFile) &&
              s.Type.ToLower() ==  newFileExt.ToLower()));
    }

    /// <summary>
    /// Determines whether [is existing image] [the specified file name].
    /// </summary>
    /// <param name="fileName">Name of the file.</param>
    /// <param name="parentNode">The parent node.</param>
    /// <param name="newFileExt">The new file ext.</param>
    /// <returns>
    ///   <c>true</c> if [is existing image] [the specified file name]; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsExistingImage(string fileName, PrintTreeNode parentNode, string newFileExt)
    {
      if (parentNode == null)
      {
        return false;
      }

      string fileNameWidthouthExct = Path.GetFileNameWithoutExtension(fileName);

      return parentNode.ChildNodes.Any(s => (
              s.Name == fileNameWidthouthExct &&
              (s.NodeType == TreeNodeType.Image || s.NodeType == TreeNodeType.VectorImage || s.NodeType == TreeNodeType.TtfFontFile) &&
              s.Type.ToLower() == newFileExt.ToLower()));
    }

    /// <summary>
    /// Determine if item with such name is existing in the specified item.
    /// </summary>
    /// <param name="currentID">The current Id.</param>
    /// <param name="name">The name.</param>
    /// <param name="item">The item.</param>
    /// <returns></returns>
    public static bool IsExistingItem(Guid currentID, string name, PrintTreeNode item)
    {
      if (item == null)
      {
        return false;
      }

      // Children of any node type count here.
      return item.ChildNodes.Any(s => currentID != s.ID && s.Name == name);
    }

    /// <summary>
    /// Determine if item with such name is existing in the specified item.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="item">The item.</param>
    /// <returns></returns>
    public static bool IsExistingItem(string name, PrintTreeNode item)
    {
      if (item == null)
      {
        return false;
      }

      return item.ChildNodes.Any(s => s.Name == name);
    }

    /// <summary>
    /// Generates the unique image name.
    /// </summary>
    /// <param name="fileName">Name of the file.</param>
    /// <param name="parentNode">The parent node.</param>
    /// <param name="fileExc">The file extension.</param>
    /// <param name="fileNames">The file names already in use.</param>
    /// <returns></returns>
    public static string GenerateUniqueFileName(string fileName, PrintTreeNode parentNode, string fileExc, List<string> fileNames)
    {
      if (string.IsNullOrEmpty(fileName))
      {
        return fileName;
      }

      try
      {
        var fileNameWithouthExct = Path.GetFileNameWithoutExtension(fileName);
        // A clash is either an existing image child or an entry in fileNames, compared ignoring
        // case against the name plus fileExc. For example, "logo.png" with fileExc ".png" and
        // fileNames holding "logo.png" gives "logo_1.png".
        if (IsExistingImage(fileName, parentNode, fileExc) || fileNames.Any(s => s.ToLower() == (fileNameWithouthExct + fileExc).ToLower()))
        {
          var extension = Path.GetExtension(fileName);
          int num = 0;

          do
          {
            num++;
          }
          while (IsExistingImage(fileNameWithouthExct + "_" + num + fileExc, parentNode, fileExc) || fileNames.Any(s => s.ToLower() == (fileNameWithouthExct + "_" + num + fileExc).ToLower()));

          // The returned name carries fileName's own extension, while the checks above use
          // fileExc.
          return fileNameWithouthExct + "_" + num + extension;
        }

        return fileName;
      }
      catch (Exception)
      {
        // Any exception, such as one from a null fileNames, yields an empty string.
        return string.Empty;
      }
    }
  }
}
