namespace Sitecore.PriveVo.ImageProcessing.MediaService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Flip", Namespace="http://schemas.datacontract.org/2004/07/Sitecore.PriveVo.Models.ImageOperatio" +
        "ns")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Flip : Sitecore.PriveVo.ImageProcessing.MediaService.Operation
    {
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Sitecore.PriveVo.ImageProcessing.MediaService.FlipDirection DirectionField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Sitecore.PriveVo.ImageProcessing.MediaService.FlipDirection Direction
        {
            get
            {
                return this.DirectionField;
            }
            set
            {
                if ((this.DirectionField.Equals(value) != true))
                {
                    this.DirectionField = value;
                    this.RaisePropertyChanged("Direction");
                }
            }
        }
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
        
        public Sitecore.PriveVo.ImageProcessing.MediaService.MediaProcessingJob GetMediaProcessingJobByID(string jobId, string language)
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
        
        public Sitecore.PriveVo.ImageProcessing.MediaService.PrintTree GetImageTree(out Sitecore.PriveVo.ImageProcessing.MediaService.LicenseStatusMessage userStatusMessage, string userName, System.Guid nodeToExpandID, string userId, string contentLanguage)
        {
            return base.Channel.GetImageTree(out userStatusMessage, userName, nodeToExpandID, userId, contentLanguage);
        }
        
        public System.Collections.Generic.List<Sitecore.PriveVo.ImageProcessing.MediaService.PrintTreeNode> GetChildNodes(out Sitecore.PriveVo.ImageProcessing.MediaService.LicenseStatusMessage userStatusMessage, System.Guid nodeID, string userName, string contentLanguage, Sitecore.PriveVo.ImageProcessing.MediaService.MediaTreeType treeType, string userId)
        {
            return base.Channel.GetChildNodes(out userStatusMessage, nodeID, userName, contentLanguage, treeType, userId);
        }
        
        public System.Collections.Generic.List<Sitecore.PriveVo.ImageProcessing.MediaService.PrintTreeNode> Search(out Sitecore.PriveVo.ImageProcessing.MediaService.LicenseStatusMessage userStatusMessage, System.Guid rootItemID, string userName, string contentLanguage, System.Collections.Generic.Dictionary<string, bool> templates, System.Collections.Generic.List<Sitecore.PriveVo.ImageProcessing.MediaService.SearchTerm> searchTerms, string userId)
        {
            return base.Channel.Search(out userStatusMessage, rootItemID, userName, contentLanguage, templates, searchTerms, userId);
        }

        public string CopyImageTo(out Sitecore.PriveVo.ImageProcessing.MediaService.LicenseStatusMessage userStatusMessage, System.Guid itemID, System.Guid destinationItemID, string copyName, string userName, string userId, string contentLanguage)
        {
            return base.Channel.CopyImageTo(out userStatusMessage, itemID, destinationItemID, copyName, userName, userId, contentLanguage);
        }
        
        public string EnsureItemVersion(out Sitecore.PriveVo.ImageProcessing.MediaService.LicenseStatusMessage userStatusMessage, System.Guid itemID, string userName, string userId, string contentLanguage)
        {
            return base.Channel.EnsureItemVersion(out userStatusMessage, itemID, userName, userId, contentLanguage);
        }
        
        public string CopyImageForWeb(out Sitecore.PriveVo.ImageProcessing.MediaService.LicenseStatusMessage userStatusMessage, System.Guid itemID, System.Guid destinationItemID, string copyName, string userName, string userId, string contentLanguage)
        {
            return base.Channel.CopyImageForWeb(out userStatusMessage, itemID, destinationItemID, copyName, userName, userId, contentLanguage);
        }
        
        public string MoveImageTo(out Sitecore.PriveVo.ImageProcessing.MediaService.LicenseStatusMessage userStatusMessage, System.Guid itemID, System.Guid destinationItemID, string copyName, string contentLanguage, string userName, string userId)
        {
            return base.Channel.MoveImageTo(out userStatusMessage, itemID, destinationItemID, copyName, contentLanguage, userName, userId);
        }
        
        public string MoveItem(out Sitecore.PriveVo.ImageProcessing.MediaService.LicenseStatusMessage userStatusMessage, System.Guid itemID, Sitecore.PriveVo.ImageProcessing.MediaService.ItemMovementType movement, string userName, string userId, string contentLanguage)
        {
            return base.Channel.MoveItem(out userStatusMessage, itemID, movement, userName, userId, contentLanguage);
        }
        
        public string RenameItem(out Sitecore.PriveVo.ImageProcessing.MediaService.LicenseStatusMessage userStatusMessage, System.Guid itemID, string newfilename, string displayName, string contentLanguage, string userName, string userId)
        {
            return base.Channel.RenameItem(out userStatusMessage, itemID, newfilename, displayName, contentLanguage, userName, userId);
        }
        
        public string DeleteItem(out Sitecore.PriveVo.ImageProcessing.MediaService.LicenseStatusMessage userStatusMessage, System.Guid itemID, string userName, string userId)
        {
            return base.Channel.DeleteItem(out userStatusMessage, itemID, userName, userId);
        }
        
        public string CreateMetaFields(out Sitecore.PriveVo.ImageProcessing.MediaService.LicenseStatusMessage userStatusMessage, System.Collections.Generic.List<Sitecore.PriveVo.ImageProcessing.MediaService.MetaItem> metaFields, System.Guid itemID, string userName, string contentLanguage, string userId)
        {
            return base.Channel.CreateMetaFields(out userStatusMessage, metaFields, itemID, userName, contentLanguage, userId);
        }
        
        public string CreateFolder(out Sitecore.PriveVo.ImageProcessing.MediaService.LicenseStatusMessage userStatusMessage, System.Guid parentID, string newFolderName, string folderDisplayName, string contentLanguage, string roleID, string userName, string userId)
        {
            return base.Channel.CreateFolder(out userStatusMessage, parentID, newFolderName, folderDisplayName, contentLanguage, roleID, userName, userId);
        }
        
        public string MoveFolderTo(out Sitecore.PriveVo.ImageProcessing.MediaService.LicenseStatusMessage userStatusMessage, System.Guid folderID, System.Guid destinationFolderID, string contentLanguage, string userName, string userId)
        {
            return base.Channel.MoveFolderTo(out userStatusMessage, folderID, destinationFolderID, contentLanguage, userName, userId);
        }
        
        public string CopyFolderTo(out Sitecore.PriveVo.ImageProcessing.MediaService.LicenseStatusMessage userStatusMessage, System.Guid folderID, System.Guid destinationFolderID, string userName, string userId, string contentLanguage)
        {
            return base.Channel.CopyFolderTo(out userStatusMessage, folderID, destinationFolderID, userName, userId, contentLanguage);
        }
        
        public System.Collections.Generic.List<Sitecore.PriveVo.ImageProcessing.MediaService.MetaItem> GetEmptyMetaItemsList(out Sitecore.PriveVo.ImageProcessing.MediaService.LicenseStatusMessage userStatusMessage, string userName, string clientLanguage, string contentLanguage, string userId)
        {
            return base.Channel.GetEmptyMetaItemsList(out userStatusMessage, userName, clientLanguage, contentLanguage, userId);
        }
        
        public string CreateSoapMessage(out Sitecore.PriveVo.ImageProcessing.MediaService.LicenseStatusMessage userStatusMessage, string userName, string clientLanguage, string sessionId, string nodesDoc, bool upload, string userId)
        {
            return base.Channel.CreateSoapMessage(out userStatusMessage, userName, clientLanguage, sessionId, nodesDoc, upload, userId);
        }
        
        public System.Collections.Generic.List<Sitecore.PriveVo.ImageProcessing.MediaService.MediaProcessingJob> GetMediaProcessingJobs(out Sitecore.PriveVo.ImageProcessing.MediaService.LicenseStatusMessage userStatusMessage, string language, Sitecore.PriveVo.ImageProcessing.MediaService.ProcessingJobType type, string userId)
        {
            return base.Channel.GetMediaProcessingJobs(out userStatusMessage, language, type, userId);
        }
        
        public bool Convert(out Sitecore.PriveVo.ImageProcessing.MediaService.LicenseStatusMessage userStatusMessage, System.Guid sourceID, System.Collections.Generic.List<Sitecore.PriveVo.ImageProcessing.MediaService.Operation> imageOperations, string userID, string language)
        {
            return base.Channel.Convert(out userStatusMessage, sourceID, imageOperations, userID, language);
        }
        
        public System.Collections.Generic.List<Sitecore.PriveVo.ImageProcessing.MediaService.PrintTreeNode> GetWorkbox(out Sitecore.PriveVo.ImageProcessing.MediaService.LicenseStatusMessage userStatusMessage, string userName, string userId, string contentLanguage)
        {
            return base.Channel.GetWorkbox(out userStatusMessage, userName, userId, contentLanguage);
        }
        
        public System.Collections.Generic.Dictionary<string, string> GetImageEditorSettings(out Sitecore.PriveVo.ImageProcessing.MediaService.LicenseStatusMessage userStatusMessage, string userId)
        {
            return base.Channel.GetImageEditorSettings(out userStatusMessage, userId);
        }
        
        public Sitecore.PriveVo.ImageProcessing.MediaService.PrintTreeNode GetMetaTreeNode(out Sitecore.PriveVo.ImageProcessing.MediaService.LicenseStatusMessage userStatusMessage, System.Guid nodeId, string userName, string clientLanguage, string contentLanguage, string userId)
        {
            return base.Channel.GetMetaTreeNode(out userStatusMessage, nodeId, userName, clientLanguage, contentLanguage, userId);
        }
        
        public bool ItemHasReferences(out Sitecore.PriveVo.ImageProcessing.MediaService.LicenseStatusMessage userStatusMessage, System.Guid itemId, string userId)
        {
            return base.Channel.ItemHasReferences(out userStatusMessage, itemId, userId);
        }
    }
}
