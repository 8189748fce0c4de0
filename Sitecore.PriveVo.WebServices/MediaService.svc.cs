/*
 * Exposes the WCF operations for the media library and image processing, each handed to the
 * provider held in the service field. Operations that take a userId with an out
 * LicenseStatusMessage first call ValidateLicense. When that check fails, they return null, false
 * or string.Empty without touching the provider. When it passes, they return the provider's
 * result. Other operations forward straight to the provider with no license check: user lookups,
 * warning messages, job lookup by id, and AddConvertedImage. Several methods take their parameters
 * in a different order than the provider call, or call a provider method with another name. Any
 * change must keep each argument mapped to the matching provider parameter. The hosting attributes
 * require ASP.NET compatibility mode and lift the serializer's object count limit.
 */
using Sitecore.PriveVo.WebServices.Providers;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System;
using Sitecore.PriveVo.Models.ImageOperations;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Meta;
using Sitecore.PriveVo.Models.ProcessingJobs;
using Sitecore.PriveVo.Models.Enums;

namespace Sitecore.PriveVo.WebServices
{
    /// <summary>
    /// This service holds all the methods for the media library and media processing parts
    /// of the application
    /// </summary>
    [ServiceContract(Namespace = "http://sitecore.net/privevo/")]
    [ServiceBehavior(MaxItemsInObjectGraph = Int32.MaxValue)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Required)]
    public class MediaService
    {
        #region CONSTRCUTORS

        /// <summary>
        /// Provider that all operations delegate to. It is readonly and set only in the
        /// constructor.
        /// </summary>
        private readonly MediaServiceProvider service;

        public MediaService()
        {
            // The instance comes from MediaServiceManager.Instance(); whether it is shared between
            // service objects depends on that manager.
            service = MediaServiceManager.Instance();
        }

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// This method has no [OperationContract], so it is not exposed to clients. It wraps
        /// UserHelper.ValidateLicense, which always sets userStatusMessage because it is an out
        /// parameter.
        /// </summary>
        public bool ValidateLicense(string userId, out LicenseStatusMessage userStatusMessage)
        {
            return Helpers.UserHelper.ValidateLicense(userId, out userStatusMessage);
        }

        #endregion

        #region MEDIA METHODS

        [OperationContract]
        public string GetUserLanguage(string userID)
        {
            // Forwards without any license check; the provider's string is returned unchanged.
            return service.GetUserLanguage(userID);
        }

        [OperationContract]
        public string GetQualifiedUserName(string userId)
        {
            // Another unchecked lookup keyed only by userId.
            return service.GetQualifiedUserName(userId);
        }

        /// <summary>
        /// Retrieves the full name of the user from the server
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        [OperationContract]
        public string GetFullName(string userId)
        {
            // Returns the provider's full name for userId with no license check.
            return service.GetFullName(userId);
        }

        /// <summary>
        /// Looks for the processing job info on the server and depending on its status message it creates the appropriate message
        /// </summary>
        /// <param name="path"></param>
        /// <param name="userName"></param>
        /// <param name="clientLanguage"></param>
        /// <returns></returns>
        [OperationContract]
        public string GetWarningMessage(string path, string userName, string clientLanguage)
        {
            // No license check is made here; path, userName and clientLanguage reach the provider
            // unchanged.
            return service.GetWarningMessage(path, userName, clientLanguage);
        }

        /// <summary>
        /// Retreieves a processing job from the server
        /// </summary>
        /// <param name="jobId"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        [OperationContract]
        public MediaProcessingJob GetMediaProcessingJobByID(string jobId, string language)
        {
            // The provider method is named MediaProcessingJobByID, without the Get prefix; no
            // license check is made.
            return service.MediaProcessingJobByID(jobId, language);
        }

        /// <summary>
        /// Adds a converted image on the server
        /// </summary>
        /// <param name="bytesArray"></param>
        /// <param name="fileName"></param>
        /// <param name="parentItemPath"></param>
        /// <param name="clientLanguage"></param>
        /// <param name="contentLanguage"></param>
        /// <param name="originalFilePath"></param>
        /// <param name="processID"></param>
        /// <param name="processStatus"></param>
        /// <param name="metaFields"></param>
        /// <param name="iccImageName"></param>
        /// <param name="userID"></param>
        /// <returns></returns>
        [OperationContract]
        public string AddConvertedImage(byte[] bytesArray, string fileName, string parentItemPath, string clientLanguage, string contentLanguage, string originalFilePath, string processID, string processStatus, string metaFields, string iccImageName, string userID, bool deleteFiles, string previewExt, byte[] highResBytesArray, string referencedItemID, bool noReplace, string highResExtension, int originalWidth, int originalHeight)
        {
            // All nineteen arguments are passed through in the same order they were received. No
            // license check is made, so userID here is only forwarded data. The two byte arrays
            // hold the preview and high-resolution content, and previewExt and highResExtension go
            // with them.
            return service.AddConvertedImage(bytesArray, fileName, parentItemPath, clientLanguage, contentLanguage, originalFilePath, processID, processStatus, metaFields, iccImageName, userID, deleteFiles, previewExt, highResBytesArray, referencedItemID, noReplace, highResExtension, originalWidth, originalHeight);
        }

        /// <summary>
        /// Retreives the Media Library tree nodes
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="nodeToExpandID"></param>
        /// <param name="userId"></param>
        /// <param name="contentLanguage"></param>
        /// <returns></returns>
        [OperationContract]
        public PrintTree GetImageTree(string userName, Guid nodeToExpandID, string userId, string contentLanguage, out LicenseStatusMessage userStatusMessage)
        {
            // On license failure the tree is null; otherwise the provider builds it, expanded
            // toward nodeToExpandID in contentLanguage.
            if (!ValidateLicense(userId, out userStatusMessage))
                return null;

            return service.GetImageTree(userName, nodeToExpandID, contentLanguage);
        }

        [OperationContract]
        public List<PrintTreeNode> GetChildNodes(Guid nodeID, string userName, string contentLanguage, MediaTreeType treeType, string userId, out LicenseStatusMessage userStatusMessage)
        {
            if (!ValidateLicense(userId, out userStatusMessage))
                return null;

            // treeType is forwarded with the node so the provider knows which media tree the
            // children come from.
            return service.GetChildNodes(nodeID, userName, contentLanguage, treeType);
        }

        [OperationContract]
        public List<PrintTreeNode> Search(Guid rootItemID, string userName, string contentLanguage, Dictionary<string, bool> templates, List<SearchTerm> searchTerms, string userId, out LicenseStatusMessage userStatusMessage)
        {
            if (!ValidateLicense(userId, out userStatusMessage))
                return null;

            // The templates dictionary and searchTerms list are passed on unchanged; a null result
            // means the license check failed.
            return service.Search(rootItemID, userName, contentLanguage, templates, searchTerms);
        }

        [OperationContract]
        public string CopyImageTo(Guid itemID, Guid destinationItemID, string copyName, string userName, string userId, string contentLanguage, out LicenseStatusMessage userStatusMessage)
        {
            // String-returning operations return string.Empty on license failure, so the caller
            // must check userStatusMessage to tell this apart from a provider result.
            if (!ValidateLicense(userId, out userStatusMessage))
                return string.Empty;

            return service.CopyImageTo(itemID, destinationItemID, copyName, userName, contentLanguage);
        }

        /// <summary>
        /// Ensures that new version of the item if the new language version was created is on the server
        /// </summary>
        /// <param name="itemID"></param>
        /// <param name="userName"></param>
        /// <param name="userId"></param>
        /// <param name="contentLanguage"></param>
        /// <param name="userStatusMessage"></param>
        /// <returns></returns>
        [OperationContract]
        public string EnsureItemVersion(Guid itemID, string userName, string userId, string contentLanguage, out LicenseStatusMessage userStatusMessage)
        {
            // The method returns string.Empty in every case; it creates the version only when the
            // license is valid, and reports a failure only through userStatusMessage.
            if (ValidateLicense(userId, out userStatusMessage))
                service.EnsureItemVersion(itemID, userName, contentLanguage);
            return string.Empty;
        }

        [OperationContract]
        public string CopyImageForWeb(Guid itemID, Guid destinationItemID, string copyName, string userName, string userId, string contentLanguage, out LicenseStatusMessage userStatusMessage)
        {
            if (!ValidateLicense(userId, out userStatusMessage))
                return string.Empty;

            // Same argument order as CopyImageTo, but this calls the provider's CopyImageForWeb.
            return service.CopyImageForWeb(itemID, destinationItemID, copyName, userName, contentLanguage);
        }

        [OperationContract]
        public string MoveImageTo(Guid itemID, Guid destinationItemID, string copyName, string contentLanguage, string userName, string userId, out LicenseStatusMessage userStatusMessage)
        {
            if (!ValidateLicense(userId, out userStatusMessage))
                return string.Empty;

            // This operation receives contentLanguage before userName but passes userName first,
            // to match the provider's parameter order.
            return service.MoveImageTo(itemID, destinationItemID, copyName, userName, contentLanguage);
        }

        [OperationContract]
        public string MoveItem(Guid itemID, ItemMovementType movement, string userName, string userId, string contentLanguage, out LicenseStatusMessage userStatusMessage)
        {
            if (!ValidateLicense(userId, out userStatusMessage))
                return string.Empty;

            // movement is an ItemMovementType value and is forwarded as is with the item id.
            return service.MoveItem(itemID, movement, userName, contentLanguage);
        }

        [OperationContract]
        public string RenameItem(Guid itemID, string newfilename, string displayName, string contentLanguage, string userName, string userId, out LicenseStatusMessage userStatusMessage)
        {
            if (!ValidateLicense(userId, out userStatusMessage))
                return string.Empty;

            // The contentLanguage and userName arguments are swapped here to match the provider's
            // signature; newfilename and displayName keep their order.
            return service.RenameItem(itemID, newfilename, displayName, userName, contentLanguage);
        }

        [OperationContract]
        public string DeleteItem(Guid itemID, string userName, string userId, out LicenseStatusMessage userStatusMessage)
        {
            if (!ValidateLicense(userId, out userStatusMessage))
                return string.Empty;

            // Only the item id and userName reach the provider; no content language is taken or
            // passed.
            return service.DeleteItem(itemID, userName);
        }

        [OperationContract]
        public string CreateMetaFields(List<MetaItem> metaFields, Guid itemID, string userName, string contentLanguage, string userId, out LicenseStatusMessage userStatusMessage)
        {
            if (!ValidateLicense(userId, out userStatusMessage))
                return string.Empty;

            // The whole metaFields list is handed over for the given item and content language.
            return service.CreateMetaFields(metaFields, itemID, userName, contentLanguage);
        }

        [OperationContract]
        public string CreateFolder(Guid parentID, string newFolderName, string folderDisplayName, string contentLanguage, string roleID, string userName, string userId, out LicenseStatusMessage userStatusMessage)
        {
            if (!ValidateLicense(userId, out userStatusMessage))
                return string.Empty;

            // roleID is passed through with the folder names, in the same order the operation
            // received them.
            return service.CreateFolder(parentID, newFolderName, folderDisplayName, contentLanguage, roleID, userName);
        }

        [OperationContract]
        public string MoveFolderTo(Guid folderID, Guid destinationFolderID, string contentLanguage, string userName, string userId, out LicenseStatusMessage userStatusMessage)
        {
            if (!ValidateLicense(userId, out userStatusMessage))
                return string.Empty;

            // As with MoveImageTo, contentLanguage is moved after userName in the provider call.
            return service.MoveFolderTo(folderID, destinationFolderID, userName, contentLanguage);
        }

        [OperationContract]
        public string CopyFolderTo(Guid folderID, Guid destinationFolderID, string userName, string userId, string contentLanguage, out LicenseStatusMessage userStatusMessage)
        {
            if (!ValidateLicense(userId, out userStatusMessage))
                return string.Empty;

            // Unlike MoveFolderTo, this operation already receives userName before
            // contentLanguage, so the arguments keep their order.
            return service.CopyFolderTo(folderID, destinationFolderID, userName, contentLanguage);
        }

        [OperationContract]
        public List<MetaItem> GetEmptyMetaItemsList(string userName, string clientLanguage,
             string contentLanguage, string userId, out LicenseStatusMessage userStatusMessage)
        {
            if (!ValidateLicense(userId, out userStatusMessage))
                return null;

            // The provider method called is GetMetaItemsFromTemplate, which takes both client and
            // content language.
            return service.GetMetaItemsFromTemplate(userName, clientLanguage, contentLanguage);
        }

        [OperationContract]
        public string CreateSoapMessage(string userName, string clientLanguage, string sessionId,
            string nodesDoc, bool upload, string userId, out LicenseStatusMessage userStatusMessage)
        {
            if (!ValidateLicense(userId, out userStatusMessage))
                return string.Empty;

            // sessionId, the nodesDoc string and the upload flag go to the provider unchanged; the
            // built message comes back as a string, or string.Empty on license failure.
            return service.CreateSoapMessage(userName, clientLanguage, sessionId, nodesDoc, upload);
        }

        #endregion

        #region MEDIA PROCESSING METHODS
        [OperationContract]
        public List<MediaProcessingJob> GetMediaProcessingJobs(string language, ProcessingJobType type, string userId, out LicenseStatusMessage userStatusMessage)
        {
            if (!ValidateLicense(userId, out userStatusMessage))
                return null;

            // type filters which processing jobs the provider returns for the given language.
            return service.GetMediaProcessingJobs(language, type);
        }

        [OperationContract]
        public bool Convert(Guid sourceID, Operation[] imageOperations, string userID, string language, out LicenseStatusMessage userStatusMessage)
        {
            if (!ValidateLicense(userID, out userStatusMessage))
                return false;

            // The imageOperations array is forwarded as is. A false result means either the
            // license failed or the provider's conversion returned false.
            return service.Convert(sourceID, imageOperations, userID, language);
        }

        [OperationContract]
        public List<PrintTreeNode> GetWorkbox(string userName, string userId, string contentLanguage, out LicenseStatusMessage userStatusMessage)
        {
            if (!ValidateLicense(userId, out userStatusMessage))
                return null;

            // Returns the workbox nodes the provider finds for userName in contentLanguage, or
            // null on license failure.
            return service.GetWorkbox(userName, contentLanguage);
        }

        [OperationContract]
        public Dictionary<string, string> GetImageEditorSettings(string userId, out LicenseStatusMessage userStatusMessage)
        {
            if (!ValidateLicense(userId, out userStatusMessage))
                return null;

            // The provider call takes no arguments; the license check is the only use of userId.
            return service.GetImageEditorSettings();
        }

        [OperationContract]
        public PrintTreeNode GetMetaTreeNode(Guid nodeId, string userName, string clientLanguage, string contentLanguage, string userId, out LicenseStatusMessage userStatusMessage)
        {
            if (!ValidateLicense(userId, out userStatusMessage))
                return null;

            // Both client and content language are forwarded so the provider can build the meta
            // node for nodeId.
            return service.GetMetaTreeNode(nodeId, userName, clientLanguage, contentLanguage);
        }

        /// <summary>
        /// Checks if the specified item is referenced by an output job or an input job.
        /// Returns True if the item is reference by a job.
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        [OperationContract]
        public bool ItemHasReferences(Guid itemId, string userId, out LicenseStatusMessage userStatusMessage)
        {
            // The explicit this. calls the same ValidateLicense as the other operations.
            if (!this.ValidateLicense(userId, out userStatusMessage))
                return false;
            // The provider method is the singular ItemHasReference; on license failure the
            // operation returns false, the same value as "no references".
            return service.ItemHasReference(itemId);
        }

        #endregion
    }
}
