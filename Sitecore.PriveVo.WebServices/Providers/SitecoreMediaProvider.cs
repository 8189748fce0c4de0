/*
 * Implements the media-service provider by forwarding each call to static helpers. User lookups go
 * to UserHelper; tree browsing, search and meta nodes go to ImageTreeManager; copy, move, rename,
 * delete and uploads go to ItemOperations; metadata goes to MetaHelper; processing jobs and SOAP
 * messages go to MediaProcessingHelper. The class keeps no fields of its own, and configuration
 * values such as the meta section name, image template and workbox flag are read from
 * SilverlightConfigHandler at the point of each call. The tree, search and job lookups catch every
 * exception and return either null or an empty list, so callers must handle both shapes of
 * failure. Every other method lets exceptions from its helper reach the caller.
 */
using System;
using System.Collections.Generic;
using Sitecore.PriveVo.WebServices.Configuration;
using Sitecore.PriveVo.WebServices.Helpers;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Meta;
using Sitecore.PriveVo.Models.ProcessingJobs;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.ImageOperations;
using Sitecore.PriveVo.WebServices.Providers.MediaProviderUtils;
using Sitecore.PriveVo.WebServices.Helpers.ImageTree;
using Sitecore.PriveVo.WebServices.Helpers.UI;

namespace Sitecore.PriveVo.WebServices.Providers
{
  public class SitecoreMediaProvider : MediaServiceProvider
  {
    public override string GetUserLanguage(string userID)
    {
      return UserHelper.GetUserLanguage(userID);
    }

    public override string GetQualifiedUserName(string userId)
    {
      return UserHelper.UserNameQualified(userId);
    }

    public override string GetFullName(string userId)
    {
      return UserHelper.GetFullName(userId);
    }

    public override Dictionary<string,string> GetImageEditorSettings()
    {
      return ItemOperations.GetImageEditorSettings();
    }

    /// <summary>
    /// Loads both images and files, passing nodeToExpandID through with fixed flags. Any exception
    /// while building the tree produces null, so a failed load looks the same to the caller as
    /// having no tree.
    /// </summary>
    public override PrintTree GetImageTree(string username, Guid nodeToExpandID, string contentLanguage)
    {
      try
      {
        return ImageTreeManager.GetImageTree(username, true, ImageTreeLoadType.ImagesAndFiles, true, nodeToExpandID, contentLanguage);
      }
      catch
      {        
        return null;
      }
    }

    /// <summary>
    /// The workbox flag comes from configuration rather than from the caller. A failure here yields
    /// an empty list, unlike GetImageTree and Search, which yield null.
    /// </summary>
    public override List<PrintTreeNode> GetChildNodes(Guid nodeID, string userName, string contentLanguage, MediaTreeType treeType)
    {
      try
      {
        return ImageTreeManager.GetChildNodes(nodeID, userName, contentLanguage, ImageTreeLoadType.ImagesAndFiles, treeType, SilverlightConfigHandler.MediaSettings.HasWorkbox, false);
      }
      catch
      {
        return new List<PrintTreeNode>();
      }

    }

    /// <summary>
    /// The templates dictionary and the search terms are passed through unchanged. Any exception
    /// during the search produces null instead of an empty result list.
    /// </summary>
    public override List<PrintTreeNode> Search(Guid rootItemID, string userName, string contentLanguage, Dictionary<string, bool> templates, List<SearchTerm> searchTerms)
    {
      try
      {
        return ImageTreeManager.Search(rootItemID, userName, contentLanguage, ImageTreeLoadType.ImagesAndFiles, templates, searchTerms, false);
      }
      catch
      {        
        return null;
      }
    }

    /// <summary>
    /// Shares ItemOperations.CopyImageTo with CopyImageTo below. The only difference is the
    /// trailing true argument, so a change to either path should be checked against the other.
    /// </summary>
    public override string CopyImageForWeb(Guid itemID, Guid destinationItemID, string copyName, string userName, string contentLanguage)
    {
      return ItemOperations.CopyImageTo(itemID, destinationItemID, copyName, userName, contentLanguage, true);
    }

    public override string CopyImageTo(Guid itemID, Guid destinationItemID, string copyName, string userName, string contentLanguage)
    {
        return ItemOperations.CopyImageTo(itemID, destinationItemID, copyName, userName, contentLanguage);
    }

    public override void EnsureItemVersion(Guid itemID, string userName, string contentLanguage)
    {
      // ItemHelper takes the user name before the item ID, which is the reverse of this method's
      // parameter order.
      ItemHelper.EnsureItemVersion(userName, itemID, contentLanguage);
    }

    public override string MoveImageTo(Guid itemID, Guid destinationItemID, string copyName, string userName, string contentLanguage)
    {
      return ItemOperations.MoveImageTo(itemID, destinationItemID, copyName, userName, contentLanguage);		
    }

    public override string MoveItem(Guid itemID, ItemMovementType movement, string userName, string contentLanguage)
    {
      return ItemHelper.MoveItem(itemID, movement, userName, contentLanguage);      
    }

    public override string RenameItem(Guid itemID, string newfilename, string displayName, string userName, string contentLanguage)
    {
      return ItemOperations.RenameFile(itemID, newfilename, displayName, userName, contentLanguage);			
    }

    public override string DeleteItem(Guid itemID, string userName)
    {
      return ItemOperations.DeleteItem(itemID, userName);      
    }

    /// <summary>
    /// The arguments reach the helper in a different order from this method's parameters, with
    /// processID placed before originalFilePath. When editing, keep each position aligned with the
    /// helper's signature rather than with this list.
    /// </summary>
    public override string AddConvertedImage(byte[] bytesArray, string fileName, string parentPath, string clientLanguage,
    string contentLanguage, string originalFilePath, string processID, string processStatus, string metaFields, 
    string iccImageName, string userID, bool deleteFiles, string previewExt, byte[] highResBytesArray, 
    string referencedItemID, bool noReplace, string highResExtension, int originalWidth, int originalHeight)
    {
      return
        ItemOperations.AddConvertedImage(bytesArray, fileName, parentPath, clientLanguage, contentLanguage ,processID, originalFilePath,
         metaFields, iccImageName, userID, deleteFiles, previewExt,
         highResBytesArray, referencedItemID, noReplace, highResExtension, originalWidth, originalHeight);
    }

    public override string AddImage(string fileName, string originalFilePath, string parentFolderPath, 
    string processID, string userID, string clientLanguage)
    {
      return
        ItemOperations.AddImage(fileName, originalFilePath, parentFolderPath, processID, userID, clientLanguage);
    }

    public override string CreateMetaFields(List<MetaItem> metaFields, Guid itemID, string userName, string contentLanguage)
    {
      // Metadata is written under the section name taken from the media configuration, so the same
      // fields land in the section that GetMetaItemsFromTemplate reads.
      return MetaHelper.SaveMetaItems(metaFields, itemID, userName, contentLanguage, SilverlightConfigHandler.MediaSettings.MediaMetaSectionName);
    }

    public override string CreateFolder(Guid parentID, string newFolderName, string newFolderDisplayName, string contentLanguage, string roleID, string userName)
    {     
      return ItemHelper.CreateFolder(parentID, newFolderName, newFolderDisplayName, contentLanguage, userName);     
    }

    public override string MoveFolderTo(Guid folderID, Guid destinationFolderID, string userName, string contentLanguage)
    {
      return ItemOperations.MoveFolderTo(folderID, destinationFolderID, userName, contentLanguage);
    }

    public override string CopyFolderTo(Guid folderID, Guid destinationFolderID, string userName, string contentLanguage)
    {
      return ItemOperations.CopyFolderTo(folderID, destinationFolderID, userName, contentLanguage);
    }

    /// <summary>
    /// Returns null when the user name cannot be resolved, before any language lookup happens.
    /// </summary>
    public override List<MetaItem> GetMetaItemsFromTemplate(string userName, string clientLanguage, string contentLanguage)
    {
      var user = UserHelper.GetUser(userName);
      if (user != null)
      {
        // The client and content languages are resolved separately, with true and false
        // respectively as the second argument.
        var language = LanguageHelper.GetLanguage(clientLanguage, true);
        var contentLanguageObj = LanguageHelper.GetLanguage(contentLanguage, false);
        // Both the template and the meta section come from configuration, which ties the returned
        // fields to the configured image template.
        return MetaHelper.GetMetaItemsFromTemplate(SilverlightConfigHandler.MediaSettings.ImageTemplate, SilverlightConfigHandler.MediaSettings.MediaMetaSectionName, user, language, contentLanguageObj);
      }

      return null;
    }
    public override string CreateSoapMessage(string userName, string clientLanguage, string sessionId, string nodesDoc, 
      bool upload)
    {
      // The service address is taken from CommonSettings, not MediaSettings, so it is shared with
      // the rest of the common configuration.
      return MediaProcessingHelper.CreateSoapMessage(userName, clientLanguage, sessionId, nodesDoc, 
        upload, SilverlightConfigHandler.CommonSettings.MediaService);
    }

    public override string GetWarningMessage(string path, string userName, string clientLanguage)
    {
      // The lookup is scoped to the MediaManager application type, so only messages registered for
      // that application are found.
      return LocalizationManager.GetMessage(path, PrintApplicationType.MediaManager, userName, clientLanguage);
    }
    public override MediaProcessingJob MediaProcessingJobByID(string mediaJobId, string language)
    {
      // A failed or unknown job lookup yields null rather than an exception.
      try
      {
        return MediaProcessingHelper.GetMediaProcessingJobByID(mediaJobId, language);
      }
      catch
      {
        return null;
      }
    }

    public override List<MediaProcessingJob> GetMediaProcessingJobs(string language, ProcessingJobType type)
    {
      // Failures yield an empty list, so callers can iterate the result without a null check.
      try
      {
        return MediaProcessingHelper.GetMediaProcessingJobs(language, type);
      }
      catch
      {
        return new List<MediaProcessingJob>();
      }
    }
    public override bool Convert(Guid sourceID, Operation[] imageOperations, string userID, string language)
    {
      return ImageEditOperations.Convert(sourceID, imageOperations, userID, language);
    }

    public override List<PrintTreeNode> GetWorkbox(string userName, string contentLanguage)
    {
      return ItemOperations.GetWorkbox(userName, contentLanguage);
    }

    public override PrintTreeNode GetMetaTreeNode(Guid itemID, string userName, string clientLanguage, 
      string contentLanguage)
    {
      // ImageTreeManager expects the item ID last, after the three name and language arguments.
      return ImageTreeManager.GetMetaTreeNode(userName, clientLanguage, contentLanguage, itemID);
    }

    public override bool ItemHasReference(Guid itemId)
    {
      return ItemOperations.ItemHasReference(itemId);
    }

  }
}
