namespace Sitecore.PriveVo.WebServices.Proxy.MediaService
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using Sitecore.PriveVo.Models.Common;
    using Sitecore.PriveVo.Models.ImageOperations;
    using Sitecore.PriveVo.Models.Meta;
    using Sitecore.PriveVo.Models.ProcessingJobs;
    using Sitecore.PriveVo.Models.Skin;
    using Sitecore.PriveVo.Models.UI;
    using Sitecore.PriveVo.Models.UI.TreeView;
    using Sitecore.PriveVo.Models.Workflows;
    using Sitecore.PriveVo.Models.Enums;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://sitecore.net/privevo/", ConfigurationName = "MediaService.MediaService")]
    public interface MediaService
    {

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/GetUserLanguage", ReplyAction = "http://sitecore.net/privevo/MediaService/GetUserLanguageResponse")]
        System.IAsyncResult BeginGetUserLanguage(string userID, System.AsyncCallback callback, object asyncState);

        string EndGetUserLanguage(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/GetQualifiedUserName", ReplyAction = "http://sitecore.net/privevo/MediaService/GetQualifiedUserNameResponse")]
        System.IAsyncResult BeginGetQualifiedUserName(string userId, System.AsyncCallback callback, object asyncState);

        string EndGetQualifiedUserName(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/GetFullName", ReplyAction = "http://sitecore.net/privevo/MediaService/GetFullNameResponse")]
        System.IAsyncResult BeginGetFullName(string userId, System.AsyncCallback callback, object asyncState);

        string EndGetFullName(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/GetWarningMessage", ReplyAction = "http://sitecore.net/privevo/MediaService/GetWarningMessageResponse")]
        System.IAsyncResult BeginGetWarningMessage(string path, string userName, string clientLanguage, System.AsyncCallback callback, object asyncState);

        string EndGetWarningMessage(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/GetMediaProcessingJobByID", ReplyAction = "http://sitecore.net/privevo/MediaService/GetMediaProcessingJobByIDResponse")]
        System.IAsyncResult BeginGetMediaProcessingJobByID(string jobId, string language, System.AsyncCallback callback, object asyncState);

        MediaProcessingJob EndGetMediaProcessingJobByID(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/AddConvertedImage", ReplyAction = "http://sitecore.net/privevo/MediaService/AddConvertedImageResponse")]
        System.IAsyncResult BeginAddConvertedImage(byte[] bytesArray, string fileName, string parentItemPath, string clientLanguage, string contentLanguage, string originalFilePath, string processID, string processStatus, string metaFields, string iccImageName, string userID, bool deleteFiles, string previewExt, byte[] highResBytesArray, string referencedItemID, bool noReplace, string highResExtension, int originalWidth, int originalHeight, System.AsyncCallback callback, object asyncState);

        string EndAddConvertedImage(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/GetImageTree", ReplyAction = "http://sitecore.net/privevo/MediaService/GetImageTreeResponse")]
        System.IAsyncResult BeginGetImageTree(string userName, System.Guid nodeToExpandID, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState);

        PrintTree EndGetImageTree(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/GetChildNodes", ReplyAction = "http://sitecore.net/privevo/MediaService/GetChildNodesResponse")]
        System.IAsyncResult BeginGetChildNodes(System.Guid nodeID, string userName, string contentLanguage, MediaTreeType treeType, string userId, System.AsyncCallback callback, object asyncState);

        System.Collections.Generic.List<PrintTreeNode> EndGetChildNodes(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/Search", ReplyAction = "http://sitecore.net/privevo/MediaService/SearchResponse")]
        System.IAsyncResult BeginSearch(System.Guid rootItemID, string userName, string contentLanguage, Dictionary<string, bool> templates, System.Collections.Generic.List<SearchTerm> searchTerms, string userId, System.AsyncCallback callback, object asyncState);

        System.Collections.Generic.List<PrintTreeNode> EndSearch(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/CopyImageTo", ReplyAction = "http://sitecore.net/privevo/MediaService/CopyImageToResponse")]
        System.IAsyncResult BeginCopyImageTo(System.Guid itemID, System.Guid destinationItemID, string copyName, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState);

        string EndCopyImageTo(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/EnsureItemVersion", ReplyAction = "http://sitecore.net/privevo/MediaService/EnsureItemVersionResponse")]
        System.IAsyncResult BeginEnsureItemVersion(System.Guid itemID, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState);

        string EndEnsureItemVersion(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/CopyImageForWeb", ReplyAction = "http://sitecore.net/privevo/MediaService/CopyImageForWebResponse")]
        System.IAsyncResult BeginCopyImageForWeb(System.Guid itemID, System.Guid destinationItemID, string copyName, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState);

        string EndCopyImageForWeb(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/MoveImageTo", ReplyAction = "http://sitecore.net/privevo/MediaService/MoveImageToResponse")]
        System.IAsyncResult BeginMoveImageTo(System.Guid itemID, System.Guid destinationItemID, string copyName, string contentLanguage, string userName, string userId, System.AsyncCallback callback, object asyncState);

        string EndMoveImageTo(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/MoveItem", ReplyAction = "http://sitecore.net/privevo/MediaService/MoveItemResponse")]
        System.IAsyncResult BeginMoveItem(System.Guid itemID, ItemMovementType movement, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState);

        string EndMoveItem(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/RenameItem", ReplyAction = "http://sitecore.net/privevo/MediaService/RenameItemResponse")]
        System.IAsyncResult BeginRenameItem(System.Guid itemID, string newfilename, string displayName, string contentLanguage, string userName, string userId, System.AsyncCallback callback, object asyncState);

        string EndRenameItem(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/DeleteItem", ReplyAction = "http://sitecore.net/privevo/MediaService/DeleteItemResponse")]
        System.IAsyncResult BeginDeleteItem(System.Guid itemID, string userName, string userId, System.AsyncCallback callback, object asyncState);

        string EndDeleteItem(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/CreateMetaFields", ReplyAction = "http://sitecore.net/privevo/MediaService/CreateMetaFieldsResponse")]
        System.IAsyncResult BeginCreateMetaFields(System.Collections.Generic.List<MetaItem> metaFields, System.Guid itemID, string userName, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState);

        string EndCreateMetaFields(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/CreateFolder", ReplyAction = "http://sitecore.net/privevo/MediaService/CreateFolderResponse")]
        System.IAsyncResult BeginCreateFolder(System.Guid parentID, string newFolderName, string folderDisplayName, string contentLanguage, string roleID, string userName, string userId, System.AsyncCallback callback, object asyncState);

        string EndCreateFolder(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/MoveFolderTo", ReplyAction = "http://sitecore.net/privevo/MediaService/MoveFolderToResponse")]
        System.IAsyncResult BeginMoveFolderTo(System.Guid folderID, System.Guid destinationFolderID, string contentLanguage, string userName, string userId, System.AsyncCallback callback, object asyncState);

        string EndMoveFolderTo(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/CopyFolderTo", ReplyAction = "http://sitecore.net/privevo/MediaService/CopyFolderToResponse")]
        System.IAsyncResult BeginCopyFolderTo(System.Guid folderID, System.Guid destinationFolderID, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState);

        string EndCopyFolderTo(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/GetEmptyMetaItemsList", ReplyAction = "http://sitecore.net/privevo/MediaService/GetEmptyMetaItemsListResponse")]
        System.IAsyncResult BeginGetEmptyMetaItemsList(string userName, string clientLanguage, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState);

        System.Collections.Generic.List<MetaItem> EndGetEmptyMetaItemsList(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/CreateSoapMessage", ReplyAction = "http://sitecore.net/privevo/MediaService/CreateSoapMessageResponse")]
        System.IAsyncResult BeginCreateSoapMessage(string userName, string clientLanguage, string sessionId, string nodesDoc, bool upload, string userId, System.AsyncCallback callback, object asyncState);

        string EndCreateSoapMessage(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/GetMediaProcessingJobs", ReplyAction = "http://sitecore.net/privevo/MediaService/GetMediaProcessingJobsResponse")]
        System.IAsyncResult BeginGetMediaProcessingJobs(string language, ProcessingJobType type, string userId, System.AsyncCallback callback, object asyncState);

        System.Collections.Generic.List<MediaProcessingJob> EndGetMediaProcessingJobs(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/Convert", ReplyAction = "http://sitecore.net/privevo/MediaService/ConvertResponse")]
        System.IAsyncResult BeginConvert(System.Guid sourceID, System.Collections.Generic.List<Operation> imageOperations, string userID, string language, System.AsyncCallback callback, object asyncState);

        bool EndConvert(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/GetWorkbox", ReplyAction = "http://sitecore.net/privevo/MediaService/GetWorkboxResponse")]
        System.IAsyncResult BeginGetWorkbox(string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState);

        System.Collections.Generic.List<PrintTreeNode> EndGetWorkbox(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/GetImageEditorSettings", ReplyAction = "http://sitecore.net/privevo/MediaService/GetImageEditorSettingsResponse")]
        System.IAsyncResult BeginGetImageEditorSettings(string userId, System.AsyncCallback callback, object asyncState);

        System.Collections.Generic.Dictionary<string, string> EndGetImageEditorSettings(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);

        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RotateDirection))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<MetaItem>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MetaItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<MetaSourceItem>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MetaSourceItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MetaItemType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TreeNodeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MediaTreeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(LicenseStatusMessage))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchField))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ItemMovementType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ImageOperationType))]
        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/GetMetaTreeNode", ReplyAction = "http://sitecore.net/privevo/MediaService/GetMetaTreeNodeResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FlipDirection))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Operation>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Operation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Rotate))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Crop))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Flip))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Resize))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ProcessingJobType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ProjectTreeNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MediaTreeNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PdfTreeNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ImageTreeNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SavedDocumentTreeNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, bool>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrintTree))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrintWorkflowCommand))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentTreeNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MediaProcessingJob))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseProcessingJob))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrintProcessingJob))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrintProcessingJobExportType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<MediaProcessingJobItem>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MediaProcessingJobItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MediaProcessingJobActionType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MediaProcessingJobItemType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<PrintWorkflowCommand>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MediaUploadType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrintUser))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrintWorkflowState))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SkinItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<PrintTreeNode>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BasePrintItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<PrintUser>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<MediaProcessingJob>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<SearchTerm>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchTerm))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrintWorkflow))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseWorkflow))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<PrintWorkflowState>))]
        System.IAsyncResult BeginGetMetaTreeNode(System.Guid nodeId, string userName, string clientLanguage, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState);

        PrintTreeNode EndGetMetaTreeNode(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/MediaService/ItemHasReferences", ReplyAction = "http://sitecore.net/privevo/MediaService/ItemHasReferencesResponse")]
        System.IAsyncResult BeginItemHasReferences(System.Guid itemId, string userId, System.AsyncCallback callback, object asyncState);

        bool EndItemHasReferences(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
    }
}
