/*
 * Declares the media service contract that a concrete provider must implement. It covers user
 * lookups, image tree browsing and search, copying, moving, renaming and deleting items and
 * folders, adding and converting images, metadata, processing jobs, the workbox and image editor
 * settings. Items and folders are addressed by Guid, and many calls carry the acting user and a
 * language.
 */
using System.Collections.Generic;
using System.Configuration.Provider;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.ImageOperations;
using Sitecore.PriveVo.Models.Meta;
using Sitecore.PriveVo.Models;
using Sitecore.PriveVo.Models.ProcessingJobs;
using Sitecore.PriveVo.Models.UI;
using System;

namespace Sitecore.PriveVo.WebServices.Providers
{
    public abstract class MediaServiceProvider : ProviderBase
    {
        /// <summary>
        /// These three take a user ID string, but other members differ: some take userName and some
        /// take userID, so match each signature.
        /// </summary>
        public abstract string GetUserLanguage(string userID);

        public abstract string GetQualifiedUserName(string userId);

        public abstract string GetFullName(string userId);
        public abstract PrintTree GetImageTree(string username, Guid nodeToExpandID, string contentLanguage);

        /// <summary>
        /// Takes a MediaTreeType, where the desktop provider's GetChildNodes takes a root Guid.
        /// </summary>
        public abstract List<PrintTreeNode> GetChildNodes(Guid nodeID, string userName, string contentLanguage, MediaTreeType treeType);

        /// <summary>
        /// templates maps strings to bool flags, and searchTerms carries the criteria; the print
        /// provider's Search takes a plain list of allowed templates instead.
        /// </summary>
        public abstract List<PrintTreeNode> Search(Guid rootItemID, string userName, string contentLanguage, Dictionary<string, bool> templates, List<Models.Common.SearchTerm> searchTerms);

        /// <summary>
        /// Copy, web copy and move share the same parameters: source item, destination item, a name
        /// for the result, the user and the content language.
        /// </summary>
        public abstract string CopyImageTo(Guid itemID, Guid destinationItemID, string copyName, string userName, string contentLanguage);

        public abstract void EnsureItemVersion(Guid itemID, string userName, string contentLanguage);

        public abstract string CopyImageForWeb(Guid itemID, Guid destinationItemID, string copyName, string userName, string contentLanguage);

        public abstract string MoveImageTo(Guid itemID, Guid destinationItemID, string copyName, string userName, string contentLanguage);

        public abstract string MoveItem(Guid itemID, ItemMovementType movement, string userName, string contentLanguage);

        public abstract string RenameItem(Guid itemID, string newfilename, string displayName, string userName, string contentLanguage);

        public abstract string DeleteItem(Guid itemID, string userName);

        /// <summary>
        /// Takes the converted bytes and a separate high-resolution byte array with its own
        /// extension, plus the original width and height as ints. metaFields arrives as one string
        /// rather than a MetaItem list.
        /// </summary>
        public abstract string AddConvertedImage(
            byte[] bytesArray, string fileName, string path, string clientLanguage, string contentLanguage, string originalFilePath,
            string processID, string processStatus, string metaFields, string iccImageName, string userID, bool deleteFiles, string previewExt, byte[] highResBytesArray,
            string referencedItemID, bool noReplace, string highResExtension, int originalWidth, int originalHeight);

        public abstract string AddImage(string fileName, string originalFilePath, string parentFolderPath, string processID, string userID, string clientLanguage);

        public abstract string CreateMetaFields(List<MetaItem> metaFields, Guid itemID, string userName, string contentLanguage);

        /// <summary>
        /// Unlike the print provider's CreateFolder, this one also takes a roleID.
        /// </summary>
        public abstract string CreateFolder(Guid parentID, string newFolderName, string newFolderDisplayName, string contentLanguage, string roleID, string userName);

        public abstract string MoveFolderTo(Guid folderID, Guid destinationFolderID, string userName, string contentLanguage);

        public abstract string CopyFolderTo(Guid folderID, Guid destinationFolderID, string userName, string contentLanguage);

        public abstract List<MetaItem> GetMetaItemsFromTemplate(string userName, string clientLanguage, string contentLanguage);

        public abstract string CreateSoapMessage(string userName, string clientLanguage, string sessionId, string nodesDoc, bool upload);

        public abstract string GetWarningMessage(string path, string userName, string clientLanguage);

        public abstract MediaProcessingJob MediaProcessingJobByID(string workflowId, string language);

        /// <summary>
        /// Takes a ProcessingJobType and a language, with no user parameter.
        /// </summary>
        public abstract List<MediaProcessingJob> GetMediaProcessingJobs(string language, ProcessingJobType type);

        public abstract bool Convert(Guid sourceID, Operation[] imageOperations, string userID, string language);

        public abstract List<PrintTreeNode> GetWorkbox(string userName, string contentLanguage);

        public abstract Dictionary<string, string> GetImageEditorSettings();

        public abstract PrintTreeNode GetMetaTreeNode(Guid itemID, string userName, string clientLanguage, string contentLanguage);

        /// <summary>
        /// Takes only the item Guid, with no user or language.
        /// </summary>
        public abstract bool ItemHasReference(Guid itemId);
        
    }
}
