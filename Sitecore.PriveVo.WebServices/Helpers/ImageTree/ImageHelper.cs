/*
 * Turns Sitecore media items into tree-node view models for image, general media and PDF entries,
 * and fills the shared node attributes used by the tree views. Each Create method builds its node
 * the same way: read the item's fields, copy and convert field values, set the database-or-disk
 * storage flag and the latest update time, and optionally add a root-relative folder path and
 * metadata. CreatePrintTreeNodeAttributes adds identity, dates, security and workflow state to a
 * node. The remaining helpers check whether an item is a print image, read dimensions and resolve
 * file paths through the configured database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.IO;
using Sitecore;
using Sitecore.Collections;
using Sitecore.Configuration;
using Sitecore.Data;
using Sitecore.Data.Fields;
using Sitecore.Data.Items;
using Sitecore.Links;
using Sitecore.Resources.Media;
using Sitecore.Sites;
using Sitecore.PriveVo.Configuration;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.UI.TreeView;
using Sitecore.PriveVo.PublishingEngine;
using Sitecore.PriveVo.WebServices.Configuration;
using Sitecore.PriveVo.WebServices.Workflows;
using WebDB = Sitecore.Configuration.Factory;

namespace Sitecore.PriveVo.WebServices.Helpers.ImageTree {
  public static class ImageHelper {
    /// <summary>
    /// Short form: passes empty languages and loadMeta false, so the node gets no metadata.
    /// </summary>
    public static ImageTreeNode CreatePrintImageItem(Item item, Item rootItem, Sitecore.Security.Accounts.User user) {
      return CreatePrintImageItem(item, rootItem, user, string.Empty, string.Empty, false);
    }

    public static ImageTreeNode CreatePrintImageItem(Item item, Item rootItem, Sitecore.Security.Accounts.User user,
                                                     string clientLanguage, string contentLanguage, bool loadMeta) {
      // HasLanguageVersion is true when the item has at least one version in its current language.
      ImageTreeNode node = new ImageTreeNode {
        NodeType = TreeNodeType.Image,
        Language = item.Language.Name,
        HasLanguageVersion = (item.Versions.Count != 0)
      };

      // Loads all fields before the many lookups by name below. A lookup gives null for a field
      // the item lacks, which is why every access is guarded.
      item.Fields.ReadAll();
      node.LowResFilePath = GetImagePath(item, "Low Resolution File Path");
      node.LowResUrl = GetImagePath(item, "Low Resolution Url");
      node.HighResFilePath = GetImagePath(item, "High Resolution File Path");
      node.HightResUrl = GetImagePath(item, "High Resolution Url");
      // If the field is absent, IsInSync keeps its default; only the exact value "1" counts as
      // true.
      if (item.Fields["Is In Sync"] != null) {
        node.IsInSync = (item.Fields["Is In Sync"].Value == "1");
      }

      node.Dimensions = item.Fields["Dimensions"] == null ? string.Empty : item.Fields["Dimensions"].Value;
      if (item.Fields["Size"] != null) {
        if (item.Fields["Size"].Value != string.Empty) {
          // The value is read as bytes and divided by 1048576 (2^20), then rounded to two
          // decimals. For example, 1572864 becomes "1.5 MB". Non-numeric text makes double.Parse
          // throw.
          node.Size = Math.Round(double.Parse(item.Fields["Size"].Value)/1048576, 2) + @" MB";
        }
      }
      node.Alt = item.Fields["Alt"] != null ? item.Fields["Alt"].Value : string.Empty;
      // A missing or empty Height gives 0. Text that is not a number makes int.Parse throw.
      if (item.Fields["Height"] != null && !string.IsNullOrEmpty(item.Fields["Height"].Value)) {
        node.Height = int.Parse(item.Fields["Height"].Value);
      }
      else {
        node.Height = 0;
      }

      if (item.Fields["Width"] != null && !string.IsNullOrEmpty(item.Fields["Width"].Value)) {
        node.Width = int.Parse(item.Fields["Width"].Value);
      }
      else {
        node.Width = 0;
      }

      if (item.Fields["Original Height"] != null && !string.IsNullOrEmpty(item.Fields["Original Height"].Value)) {
        node.OriginalHeight = int.Parse(item.Fields["Original Height"].Value);
      }
      else {
        // Falls back to the Height already set above, so this block must run after it. The same
        // holds for OriginalWidth and Width.
        node.OriginalHeight = node.Height;
      }

      if (item.Fields["Original Width"] != null && !string.IsNullOrEmpty(item.Fields["Original Width"].Value)) {
        node.OriginalWidth = int.Parse(item.Fields["Original Width"].Value);
      }
      else {
        node.OriginalWidth = node.Width;
      }

      SetIsInDb(item, node);

      if (item.Fields["For Web"] != null) {
        node.IsForWeb = (item.Fields["For Web"].Value == "1");
      }

      node.LastUpdateTime = GetLastUpdatedTime(item);
      // FolderPath is set only when a root is supplied; otherwise it keeps its default.
      if (rootItem != null) {
        node.FolderPath = GetItemEscapedFolderPath(item, rootItem);
      }

      // The client language is resolved with the flag true and the content language with false,
      // then both go to the metadata lookup for the configured media meta section.
      if (loadMeta) {
        // get meta data
        var clientlang = LanguageHelper.GetLanguage(clientLanguage, true);
        var contentlang = LanguageHelper.GetLanguage(contentLanguage, false);
        node.Meta = MetaHelper.GetMetaItems(item, SilverlightConfigHandler.MediaSettings.MediaMetaSectionName, user, clientlang, contentlang);
      }

      return node;
    }

    public static MediaTreeNode CreateMediaItem(Item item, Item rootItem, Sitecore.Security.Accounts.User user) {
      return CreateMediaItem(item, rootItem, user, string.Empty, string.Empty, false);
    }

    /// <summary>
    /// Fills fewer fields than the image node: size, storage flag, update time, folder path and
    /// optional metadata.
    /// </summary>
    public static MediaTreeNode CreateMediaItem(Item item, Item rootItem, Sitecore.Security.Accounts.User user,
                                                string clientLanguage, string contentLanguage, bool loadMeta) {
      var node = new MediaTreeNode {
        NodeType = TreeNodeType.MediaFile,
        Language = item.Language.Name,
        HasLanguageVersion = (item.Versions.Count != 0)
      };
      item.Fields.ReadAll();
      if (item.Fields["Size"] != null) {
        if (item.Fields["Size"].Value != string.Empty) {
          // Uses the same byte-to-MB conversion as the image node.
          node.Size = item.Fields["Size"] == null ? string.Empty : Math.Round(double.Parse(item.Fields["Size"].Value)/1048576, 2) + " MB";
        }
      }
      SetIsInDb(item, node);
      node.LastUpdateTime = GetLastUpdatedTime(item);
      if (rootItem != null) {
        node.FolderPath = GetItemEscapedFolderPath(item, rootItem);
      }

      if (loadMeta) {
        // get meta data
        var clientlang = LanguageHelper.GetLanguage(clientLanguage, true);
        var contentlang = LanguageHelper.GetLanguage(contentLanguage, false);
        node.Meta = MetaHelper.GetMetaItems(item, SilverlightConfigHandler.MediaSettings.MediaMetaSectionName, user, clientlang, contentlang);
      }

      return node;
    }

    public static PrintTreeNode CreatePdfItem(Item item, Item rootItem, Sitecore.Security.Accounts.User user) {
      return CreatePdfItem(item, rootItem, user, string.Empty, string.Empty, false);
    }


    public static PrintTreeNode CreatePdfItem(Item item, Item rootItem, Sitecore.Security.Accounts.User user,
                                              string clientLanguage, string contentLanguage, bool loadMeta) {
      // A PdfTreeNode is built and returned as a PrintTreeNode, and it is also accepted by
      // SetIsInDb as a MediaTreeNode.
      var node = new PdfTreeNode {
        NodeType = TreeNodeType.Pdf,
        Language = item.Language.Name,
        HasLanguageVersion = (item.Versions.Count != 0)
      };

      item.Fields.ReadAll();
      if (item.Fields["Size"] != null) {
        if (item.Fields["Size"].Value != string.Empty) {
          node.Size = item.Fields["Size"] == null ? string.Empty : Math.Round(double.Parse(item.Fields["Size"].Value)/1048576, 2) + " MB";
        }
      }
      SetIsInDb(item, node);

      if (rootItem != null) {
        node.FolderPath = GetItemEscapedFolderPath(item, rootItem);
      }

      node.LastUpdateTime = GetLastUpdatedTime(item);
      node.LowResFilePath = GetImagePath(item, "Low Resolution File Path");
      node.LowResUrl = GetImagePath(item, "Low Resolution Url");
      if (loadMeta) {
        // get meta data
        var clientlang = LanguageHelper.GetLanguage(clientLanguage, true);
        var contentlang = LanguageHelper.GetLanguage(contentLanguage, false);
        node.Meta = MetaHelper.GetMetaItems(item, SilverlightConfigHandler.MediaSettings.MediaMetaSectionName, user, clientlang, contentlang);
      }

      return node;
    }

    /// <summary>
    /// Every step is inside a catch-all. If any exception occurs, the node keeps whatever was set
    /// before it, and the caller is not told.
    /// </summary>
    public static void CreatePrintTreeNodeAttributes(Sitecore.Security.Accounts.User userItem, PrintTreeNode treeNode,
                                                     Item item, MediaTreeType treeType, bool addWorkflowInformation) {
      try {
        // including: createdDate, updatedDate, type, parentID, parentName, toolTip and isEnabled.
        treeNode.ID = item.ID.Guid;
        treeNode.TreeType = treeType;
        treeNode.HasChildren = item.HasChildren;
        treeNode.Name = item.Name;
        treeNode.DisplayName = item.Fields[FieldIDs.DisplayName].Value;
        treeNode.IconPath = ItemHelper.GetIconPath(item);

        bool dateValid;
        treeNode.CreatedDate = ItemHelper.GetDate(item, FieldIDs.Created.ToString(), out dateValid);
        treeNode.UpdatedDate = ItemHelper.GetDate(item, FieldIDs.Updated.ToString(), out dateValid);

        // When the item has an Extension field, Type is that value with a dot in front, so "pdf"
        // gives ".pdf". Otherwise Type is the template's display name.
        treeNode.Type = item.Fields["Extension"] == null ? item.Template.DisplayName : "." + item.Fields["Extension"].Value;
        treeNode.IsEnabled = true;
        treeNode.ParentID = item.ParentID.Guid;
        treeNode.ParentName = item.Parent.Name;
        treeNode.ToolTip = item.Name;
        
        Item rootItemForSecurity = null;
        // The security root depends on the tree type. Any type other than Media or Image passes
        // null to SecurityAssignments.
        switch (treeType) {
          case MediaTreeType.Media:
            rootItemForSecurity = UserHelper.GetUserMediaStartItem(userItem);
            break;
          case MediaTreeType.Image:
           rootItemForSecurity = UserHelper.GetUserImagesStartItem(userItem);
            break;
        }
        SecurityHelper.SecurityAssignments(treeNode, item, userItem, rootItemForSecurity);
        // Without workflow information, the node is simply marked approved.
        if (addWorkflowInformation) {
          WorkflowOperations.InitWorkflow(treeNode, item, userItem);
        }
        else {
          treeNode.Approved = true;
        }
      }
      catch {}
    }

    /// <summary>
    /// Determines whether [is print image] [the specified item].
    /// </summary>
    /// <param name="item">The item.</param>
    /// <returns>
    /// 	<c>true</c> if [is print image] [the specified item]; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsPrintImage(Item item) {
      return IsPrintImage(item, false);
    }

    /// <summary>
    /// Determines whether [is print image] [the specified item].
    /// </summary>
    /// <param name="item">The item.</param>
    /// <returns>
    /// 	<c>true</c> if [is print image] [the specified item]; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsPrintImage(Item item, bool forPrint) {
      // Only these three template names qualify; any other template returns false before any
      // fields are read.
      if (item.TemplateName != "PriveVo Image" && item.TemplateName != "Image" &&
          item.TemplateName != "Jpeg") {
        return false;
      }

      item.Fields.ReadAll();
      // All four resolution path and URL fields must exist on the item. Their values may still be
      // empty.
      if (item.Fields["Low Resolution Url"] == null ||
          item.Fields["Low Resolution File Path"] == null ||
          item.Fields["High Resolution File Path"] == null ||
          item.Fields["High Resolution Url"] == null) {
        return false;
      }

      // With forPrint set, images flagged "For Web" with "1" are excluded.
      if (forPrint && item.Fields["For Web"] != null && item.Fields["For Web"].Value == "1") {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Uses TryParse, so a missing, empty or non-numeric field returns 0 instead of throwing.
    /// </summary>
    public static int GetImageDimension(this Item item, string fieldName) {
      item.Fields.ReadAll();
      int result;
      if (item.Fields[fieldName] != null && !string.IsNullOrEmpty(item.Fields[fieldName].Value) && int.TryParse(item.Fields[fieldName].Value, out result)) {
        return result;
      }
      return 0;
    }

    /// <summary>
    /// Returns the raw field value unless both the value and the field's reference folder are
    /// non-empty. In that case, anything before the first "{" is dropped and the rest is joined
    /// onto the folder. For example, "x/{A}.jpg" with folder "/media" becomes "{A}.jpg" under
    /// "/media".
    /// </summary>
    public static string GetImagePath(Item item, string fieldName, Database sitecoreDatabase) {
      string resultValue = string.Empty;
      item.Fields.ReadAll();
      if (item.Fields[fieldName] != null) {
        resultValue = item.Fields[fieldName].Value;
        string folder = SitecoreHelper.GetReferencePath(sitecoreDatabase, item, fieldName);
        if (!string.IsNullOrEmpty(resultValue) && !string.IsNullOrEmpty(folder)) {
          int idx = resultValue.IndexOf("{");
          // The test is idx > 0, not >= 0. A value that already starts with "{", or has no brace
          // (-1), is joined whole.
          if (idx > 0) {
            resultValue = resultValue.Substring(idx);
          }
          resultValue = Sitecore.IO.FileUtil.MakePath(folder, resultValue);
        }
      }

      return resultValue;
    }

    public static string GetImagePath(Item item, string fieldName) {
      // The database is looked up by the name in the common configuration settings each time this
      // is called.
      Database sitecoreDatabase = WebDB.GetDatabase(WebConfigHandler.CommonSettings.Database);
      return GetImagePath(item, fieldName, sitecoreDatabase);
    }

    public static string GetFullPath(Item item, string fieldName, string partPath) {
      Database sitecoreDatabase = WebDB.GetDatabase(WebConfigHandler.CommonSettings.Database);
      return SitecoreHelper.GetFullPath(sitecoreDatabase, item, fieldName, partPath);
    }

    /// <summary>
    /// Takes the newest date across all versions. A version whose Updated date is not valid falls
    /// back to its Created date.
    /// </summary>
    public static DateTime GetLastUpdatedTime(this Item item) {
      DateTime updated = DateTime.MinValue;
      try {
        // The true argument asks for versions in all languages, not only the item's current one.
        Item[] versions = item.Versions.GetVersions(true);
        foreach (Item ver in versions) {
          bool dateValid;
          DateTime date = ItemHelper.GetDate(ver, FieldIDs.Updated.ToString(), out dateValid);
          if (!dateValid) {
            date = ItemHelper.GetDate(ver, FieldIDs.Created.ToString(), out dateValid);
          }
          if (updated < date) {
            updated = date;
          }
        }

      }
      catch {
        // Any exception while reading versions makes the result the current time instead of a
        // version date.
        updated = DateTime.Now;
      }
      // The result is converted to UTC. With no versions, it comes from DateTime.MinValue.
      return updated.ToUniversalTime();
    }

    /// <summary>
    /// Sets whether the image is stored in db or on the disk.
    /// </summary>
    /// <param name="item">The Sitecore item.</param>
    /// <param name="imageNode">The image node.</param>
    private static void SetIsInDb(Item item, MediaTreeNode imageNode) {

      // If GetMedia returns null, IsStoredInDb is left unchanged. A media item that is not
      // file-based counts as stored in the database.
      var media = MediaManager.GetMedia((MediaItem)item);
      if (media != null) {
        imageNode.IsStoredInDb = !media.MediaData.MediaItem.FileBased;
      }
    }

    /// <summary>
    /// Gets the item's escaped path in a direct relationship with the root item (root item is not part of the path).
    /// </summary>
    /// <param name="item">The item.</param>
    /// <param name="rootItem">The root item.</param>
    /// <returns>
    /// The item as folder path.
    /// </returns>
    private static string GetItemEscapedFolderPath(Item item, Item rootItem) {
      string result;
      // The prefix removed is the root's parent path, so the root's own name stays in the result.
      // For example, with root "/sitecore/media library/Images" and item parent "/sitecore/media
      // library/Images/Cars", the result is "Images/Cars".
      string folderPath = rootItem.Parent.Paths.FullPath;

      // Contains matches the prefix anywhere in the path, but Remove always cuts from the start.
      // When the root path does not appear at all, the parent's media path is used instead.
      result = item.Parent.Paths.FullPath.Contains(folderPath)
                 ? item.Parent.Paths.FullPath.Remove(0, folderPath.Length)
                 : item.Parent.Paths.MediaPath;
      // Drops one leading slash so the path is relative.
      if (result.StartsWith("/")) {
        return result.Substring(1);
      }

      return result;
    }
  }
}
