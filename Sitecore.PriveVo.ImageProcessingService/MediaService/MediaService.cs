namespace Sitecore.PriveVo.ImageProcessing.MediaService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://sitecore.net/privevo/", ConfigurationName="MediaService.MediaService")]
    public interface MediaService
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/GetUserLanguage", ReplyAction="http://sitecore.net/privevo/MediaService/GetUserLanguageResponse")]
        string GetUserLanguage(string userID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/GetQualifiedUserName", ReplyAction="http://sitecore.net/privevo/MediaService/GetQualifiedUserNameResponse")]
        string GetQualifiedUserName(string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/GetFullName", ReplyAction="http://sitecore.net/privevo/MediaService/GetFullNameResponse")]
        string GetFullName(string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/GetWarningMessage", ReplyAction="http://sitecore.net/privevo/MediaService/GetWarningMessageResponse")]
        string GetWarningMessage(string path, string userName, string clientLanguage);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/GetMediaProcessingJobByID", ReplyAction="http://sitecore.net/privevo/MediaService/GetMediaProcessingJobByIDResponse")]
        Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJob GetMediaProcessingJobByID(string jobId, string language);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/AddConvertedImage", ReplyAction="http://sitecore.net/privevo/MediaService/AddConvertedImageResponse")]
        string AddConvertedImage(byte[] bytesArray, string fileName, string parentItemPath, string clientLanguage, string contentLanguage, string originalFilePath, string processID, string processStatus, string metaFields, string iccImageName, string userID, bool deleteFiles, string previewExt, byte[] highResBytesArray, string referencedItemID, bool noReplace, string highResExtension, int originalWidth, int originalHeight);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/GetImageTree", ReplyAction="http://sitecore.net/privevo/MediaService/GetImageTreeResponse")]
        Sitecore.PriveVo.Models.UI.PrintTree GetImageTree(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, string userName, System.Guid nodeToExpandID, string userId, string contentLanguage);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/GetChildNodes", ReplyAction="http://sitecore.net/privevo/MediaService/GetChildNodesResponse")]
        System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> GetChildNodes(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid nodeID, string userName, string contentLanguage, Sitecore.PriveVo.Models.Enums.MediaTreeType treeType, string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/Search", ReplyAction="http://sitecore.net/privevo/MediaService/SearchResponse")]
        System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> Search(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid rootItemID, string userName, string contentLanguage, System.Collections.Generic.Dictionary<string, bool> templates, System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.SearchTerm> searchTerms, string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/CopyImageTo", ReplyAction="http://sitecore.net/privevo/MediaService/CopyImageToResponse")]
        string CopyImageTo(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid itemID, System.Guid destinationItemID, string copyName, string userName, string userId, string contentLanguage);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/EnsureItemVersion", ReplyAction="http://sitecore.net/privevo/MediaService/EnsureItemVersionResponse")]
        string EnsureItemVersion(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid itemID, string userName, string userId, string contentLanguage);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/CopyImageForWeb", ReplyAction="http://sitecore.net/privevo/MediaService/CopyImageForWebResponse")]
        string CopyImageForWeb(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid itemID, System.Guid destinationItemID, string copyName, string userName, string userId, string contentLanguage);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/MoveImageTo", ReplyAction="http://sitecore.net/privevo/MediaService/MoveImageToResponse")]
        string MoveImageTo(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid itemID, System.Guid destinationItemID, string copyName, string contentLanguage, string userName, string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/MoveItem", ReplyAction="http://sitecore.net/privevo/MediaService/MoveItemResponse")]
        string MoveItem(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid itemID, Sitecore.PriveVo.Models.Enums.ItemMovementType movement, string userName, string userId, string contentLanguage);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/RenameItem", ReplyAction="http://sitecore.net/privevo/MediaService/RenameItemResponse")]
        string RenameItem(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid itemID, string newfilename, string displayName, string contentLanguage, string userName, string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/DeleteItem", ReplyAction="http://sitecore.net/privevo/MediaService/DeleteItemResponse")]
        string DeleteItem(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid itemID, string userName, string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/CreateMetaFields", ReplyAction="http://sitecore.net/privevo/MediaService/CreateMetaFieldsResponse")]
        string CreateMetaFields(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem> metaFields, System.Guid itemID, string userName, string contentLanguage, string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/CreateFolder", ReplyAction="http://sitecore.net/privevo/MediaService/CreateFolderResponse")]
        string CreateFolder(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid parentID, string newFolderName, string folderDisplayName, string contentLanguage, string roleID, string userName, string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/MoveFolderTo", ReplyAction="http://sitecore.net/privevo/MediaService/MoveFolderToResponse")]
        string MoveFolderTo(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid folderID, System.Guid destinationFolderID, string contentLanguage, string userName, string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/CopyFolderTo", ReplyAction="http://sitecore.net/privevo/MediaService/CopyFolderToResponse")]
        string CopyFolderTo(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid folderID, System.Guid destinationFolderID, string userName, string userId, string contentLanguage);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/GetEmptyMetaItemsList", ReplyAction="http://sitecore.net/privevo/MediaService/GetEmptyMetaItemsListResponse")]
        System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem> GetEmptyMetaItemsList(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, string userName, string clientLanguage, string contentLanguage, string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/CreateSoapMessage", ReplyAction="http://sitecore.net/privevo/MediaService/CreateSoapMessageResponse")]
        string CreateSoapMessage(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, string userName, string clientLanguage, string sessionId, string nodesDoc, bool upload, string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/GetMediaProcessingJobs", ReplyAction="http://sitecore.net/privevo/MediaService/GetMediaProcessingJobsResponse")]
        System.Collections.Generic.List<Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJob> GetMediaProcessingJobs(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, string language, Sitecore.PriveVo.Models.ProcessingJobs.ProcessingJobType type, string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/Convert", ReplyAction="http://sitecore.net/privevo/MediaService/ConvertResponse")]
        bool Convert(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid sourceID, System.Collections.Generic.List<Sitecore.PriveVo.Models.ImageOperations.Operation> imageOperations, string userID, string language);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/GetWorkbox", ReplyAction="http://sitecore.net/privevo/MediaService/GetWorkboxResponse")]
        System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> GetWorkbox(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, string userName, string userId, string contentLanguage);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/GetImageEditorSettings", ReplyAction="http://sitecore.net/privevo/MediaService/GetImageEditorSettingsResponse")]
        System.Collections.Generic.Dictionary<string, string> GetImageEditorSettings(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/GetMetaTreeNode", ReplyAction="http://sitecore.net/privevo/MediaService/GetMetaTreeNodeResponse")]
        Sitecore.PriveVo.Models.UI.PrintTreeNode GetMetaTreeNode(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid nodeId, string userName, string clientLanguage, string contentLanguage, string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sitecore.net/privevo/MediaService/ItemHasReferences", ReplyAction="http://sitecore.net/privevo/MediaService/ItemHasReferencesResponse")]
        bool ItemHasReferences(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid itemId, string userId);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MediaServiceClient : System.ServiceModel.ClientBase<Sitecore.PriveVo.ImageProcessing.MediaService.MediaService>, Sitecore.PriveVo.ImageProcessing.MediaService.MediaService
    {
        
        public MediaServiceClient()
        {
        }
        
        public MediaServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public MediaServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public MediaServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public MediaServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        public string GetUserLanguage(string userID)
        {
            return base.Channel.GetUserLanguage(userID);
        }
        
        public string GetQualifiedUserName(string userId)
        {
            return base.Channel.GetQualifiedUserName(userId);
        }
        
        public string GetFullName(string userId)
        {
            return base.Channel.GetFullName(userId);
        }
        
        public string GetWarningMessage(string path, string userName, string clientLanguage)
        {
            return base.Channel.GetWarningMessage(path, userName, clientLanguage);
        }
        
        public Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJob GetMediaProcessingJobByID(string jobId, string language)
        {
            return base.Channel.GetMediaProcessingJobByID(jobId, language);
        }
        
        public string AddConvertedImage(
                    byte[] bytesArray, 
                    string fileName, 
                    string parentItemPath, 
                    string clientLanguage, 
                    string contentLanguage, 
                    string originalFilePath, 
                    string processID, 
                    string processStatus, 
                    string metaFields, 
                    string iccImageName, 
                    string userID, 
                    bool deleteFiles, 
                    string previewExt, 
                    byte[] highResBytesArray, 
                    string referencedItemID, 
                    bool noReplace, 
                    string highResExtension, 
                    int originalWidth, 
                    int originalHeight)
        {
            return base.Channel.AddConvertedImage(bytesArray, fileName, parentItemPath, clientLanguage, contentLanguage, originalFilePath, processID, processStatus, metaFields, iccImageName, userID, deleteFiles, previewExt, highResBytesArray, referencedItemID, noReplace, highResExtension, originalWidth, originalHeight);
        }
        
        public Sitecore.PriveVo.Models.UI.PrintTree GetImageTree(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, string userName, System.Guid nodeToExpandID, string userId, string contentLanguage)
        {
            return base.Channel.GetImageTree(out userStatusMessage, userName, nodeToExpandID, userId, contentLanguage);
        }
        
        public System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> GetChildNodes(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid nodeID, string userName, string contentLanguage, Sitecore.PriveVo.Models.Enums.MediaTreeType treeType, string userId)
        {
            return base.Channel.GetChildNodes(out userStatusMessage, nodeID, userName, contentLanguage, treeType, userId);
        }
        
        public System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> Search(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid rootItemID, string userName, string contentLanguage, System.Collections.Generic.Dictionary<string, bool> templates, System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.SearchTerm> searchTerms, string userId)
        {
            return base.Channel.Search(out userStatusMessage, rootItemID, userName, contentLanguage, templates, searchTerms, userId);
        }

        public string CopyImageTo(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid itemID, System.Guid destinationItemID, string copyName, string userName, string userId, string contentLanguage)
        {
            return base.Channel.CopyImageTo(out userStatusMessage, itemID, destinationItemID, copyName, userName, userId, contentLanguage);
        }
        
        public string EnsureItemVersion(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid itemID, string userName, string userId, string contentLanguage)
        {
            return base.Channel.EnsureItemVersion(out userStatusMessage, itemID, userName, userId, contentLanguage);
        }
        
        public string CopyImageForWeb(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid itemID, System.Guid destinationItemID, string copyName, string userName, string userId, string contentLanguage)
        {
            return base.Channel.CopyImageForWeb(out userStatusMessage, itemID, destinationItemID, copyName, userName, userId, contentLanguage);
        }
        
        public string MoveImageTo(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid itemID, System.Guid destinationItemID, string copyName, string contentLanguage, string userName, string userId)
        {
            return base.Channel.MoveImageTo(out userStatusMessage, itemID, destinationItemID, copyName, contentLanguage, userName, userId);
        }
        
        public string MoveItem(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid itemID, Sitecore.PriveVo.Models.Enums.ItemMovementType movement, string userName, string userId, string contentLanguage)
        {
            return base.Channel.MoveItem(out userStatusMessage, itemID, movement, userName, userId, contentLanguage);
        }
        
        public string RenameItem(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid itemID, string newfilename, string displayName, string contentLanguage, string userName, string userId)
        {
            return base.Channel.RenameItem(out userStatusMessage, itemID, newfilename, displayName, contentLanguage, userName, userId);
        }
        
        public string DeleteItem(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid itemID, string userName, string userId)
        {
            return base.Channel.DeleteItem(out userStatusMessage, itemID, userName, userId);
        }
        
        public string CreateMetaFields(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem> metaFields, System.Guid itemID, string userName, string contentLanguage, string userId)
        {
            return base.Channel.CreateMetaFields(out userStatusMessage, metaFields, itemID, userName, contentLanguage, userId);
        }
        
        public string CreateFolder(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid parentID, string newFolderName, string folderDisplayName, string contentLanguage, string roleID, string userName, string userId)
        {
            return base.Channel.CreateFolder(out userStatusMessage, parentID, newFolderName, folderDisplayName, contentLanguage, roleID, userName, userId);
        }
        
        public string MoveFolderTo(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid folderID, System.Guid destinationFolderID, string contentLanguage, string userName, string userId)
        {
            return base.Channel.MoveFolderTo(out userStatusMessage, folderID, destinationFolderID, contentLanguage, userName, userId);
        }
        
        public string CopyFolderTo(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid folderID, System.Guid destinationFolderID, string userName, string userId, string contentLanguage)
        {
            return base.Channel.CopyFolderTo(out userStatusMessage, folderID, destinationFolderID, userName, userId, contentLanguage);
        }
        
        public System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem> GetEmptyMetaItemsList(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, string userName, string clientLanguage, string contentLanguage, string userId)
        {
            return base.Channel.GetEmptyMetaItemsList(out userStatusMessage, userName, clientLanguage, contentLanguage, userId);
        }
        
        public string CreateSoapMessage(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, string userName, string clientLanguage, string sessionId, string nodesDoc, bool upload, string userId)
        {
            return base.Channel.CreateSoapMessage(out userStatusMessage, userName, clientLanguage, sessionId, nodesDoc, upload, userId);
        }
        
        public System.Collections.Generic.List<Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJob> GetMediaProcessingJobs(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, string language, Sitecore.PriveVo.Models.ProcessingJobs.ProcessingJobType type, string userId)
        {
            return base.Channel.GetMediaProcessingJobs(out userStatusMessage, language, type, userId);
        }
        
        public bool Convert(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid sourceID, System.Collections.Generic.List<Sitecore.PriveVo.Models.ImageOperations.Operation> imageOperations, string userID, string language)
        {
            return base.Channel.Convert(out userStatusMessage, sourceID, imageOperations, userID, language);
        }
        
        public System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> GetWorkbox(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, string userName, string userId, string contentLanguage)
        {
            return base.Channel.GetWorkbox(out userStatusMessage, userName, userId, contentLanguage);
        }
        
        public System.Collections.Generic.Dictionary<string, string> GetImageEditorSettings(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, string userId)
        {
            return base.Channel.GetImageEditorSettings(out userStatusMessage, userId);
        }
        
        public Sitecore.PriveVo.Models.UI.PrintTreeNode GetMetaTreeNode(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid nodeId, string userName, string clientLanguage, string contentLanguage, string userId)
        {
            return base.Channel.GetMetaTreeNode(out userStatusMessage, nodeId, userName, clientLanguage, contentLanguage, userId);
        }
        
        public bool ItemHasReferences(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.Guid itemId, string userId)
        {
            return base.Channel.ItemHasReferences(out userStatusMessage, itemId, userId);
        }
    }
}
