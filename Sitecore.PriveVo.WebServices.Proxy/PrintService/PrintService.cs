namespace Sitecore.PriveVo.WebServices.Proxy.PrintService {
    using Sitecore.PriveVo.Models.Enums;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://sitecore.net/privevo/", ConfigurationName="PrintService.PrintService")]
    public interface PrintService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/GetProjectTree", ReplyAction="http://sitecore.net/privevo/PrintService/GetProjectTreeResponse")]
        System.IAsyncResult BeginGetProjectTree(string userName, System.Guid nodeToExpandId, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState);
        Sitecore.PriveVo.Models.UI.PrintTree EndGetProjectTree(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/GetBrowserProjectTree", ReplyAction="http://sitecore.net/privevo/PrintService/GetBrowserProjectTreeResponse")]
        System.IAsyncResult BeginGetBrowserProjectTree(string userName, System.Guid nodeToExpandId, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState);
        Sitecore.PriveVo.Models.UI.PrintTree EndGetBrowserProjectTree(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/PrintService/GetBrowserProjectChildNodes", ReplyAction = "http://sitecore.net/privevo/PrintService/GetBrowserProjectChildNodesResponse")]
        System.IAsyncResult BeginGetBrowserProjectChildNodes(System.Guid nodeId, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState);
        System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> EndGetBrowserProjectChildNodes(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/PrintService/GetProjectChildNodes", ReplyAction = "http://sitecore.net/privevo/PrintService/GetProjectChildNodesResponse")]
        System.IAsyncResult BeginGetProjectChildNodes(System.Guid nodeId, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState);
        System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> EndGetProjectChildNodes(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/GetNodeWithChildNodes", ReplyAction="http://sitecore.net/privevo/PrintService/GetNodeWithChildNodesResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorLine))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Projects.PrintPageType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.Projects.PrintReportItem>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Projects.PrintReportItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.ProcessingJobs.PrintProcessingJob>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.ProcessingJobs.PrintProcessingJob))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.ProcessingJobs.BaseProcessingJob))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJob))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJobItem>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJobItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJobActionType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJobItemType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJob>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Enums.TreeNodeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.WebEditor.PrintWebEditorTextStyle>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorTextStyle))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.WebEditor.PrintWebEditorSwatch>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorSwatch))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorEmbbededFontSource))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.WebEditor.PrintWebEditorLayer>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorLayer))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPage>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPage))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorDocument))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.WebEditor.PrintWebEditorItem>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorText))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorImage))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorFramedItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorTextFrame))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorSnippet))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorStickyNote))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorEllipse))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorImageFrame))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPath))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorRectangle))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPolygon))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.WebEditor.PrintWebEditorTableStyle>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorTableStyle))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.Enums.PrintWebEditorTextStyleType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.Enums.PrintWebEditorColorMode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.Enums.PrintWebEditorItemState))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.Enums.PrintWebEditorItemType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.Enums.PrintWebEditorContentType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.Enums.PrintWebEditorTransparencyField))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Enums.MediaTreeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.ProcessingJobs.MediaUploadType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.ProcessingJobs.PrintProcessingJobExportType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Enums.LicenseStatusMessage))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Enums.ItemMovementType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Enums.SearchField))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.Projects.PrintPageType>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.UI.TreeView.MediaTreeNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.UI.TreeView.PdfTreeNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.UI.TreeView.ImageTreeNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.UI.TreeView.ProjectTreeNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.UI.TreeView.DocumentTreeNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.UI.TreeView.SavedDocumentTreeNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.UI.PrintTree))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Common.BasePrintItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.PrintUser>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Common.PrintUser))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.SearchTerm>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Common.SearchTerm))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Workflows.PrintWorkflow))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Workflows.BaseWorkflow))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.Workflows.PrintWorkflowState>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Workflows.PrintWorkflowState))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.Workflows.PrintWorkflowCommand>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Workflows.PrintWorkflowCommand))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, Sitecore.PriveVo.Models.WebEditor.PrintWebEditorEmbbededFontSource>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<double>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<System.Guid, System.Guid>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<System.Guid, int>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Skin.SkinItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Meta.MetaItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaSourceItem>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Meta.MetaSourceItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Enums.MetaItemType))]
        System.IAsyncResult BeginGetNodeWithChildNodes(System.Guid nodeId, string userName, string language, string userId, System.AsyncCallback callback, object asyncState);
        Sitecore.PriveVo.Models.UI.PrintTreeNode EndGetNodeWithChildNodes(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/CreateItem", ReplyAction="http://sitecore.net/privevo/PrintService/CreateItemResponse")]
        System.IAsyncResult BeginCreateItem(System.Guid itemId, Sitecore.PriveVo.Models.Enums.TreeNodeType nodeType, string name, string displayName, string userName, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState);
        string EndCreateItem(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/DeleteItem", ReplyAction="http://sitecore.net/privevo/PrintService/DeleteItemResponse")]
        System.IAsyncResult BeginDeleteItem(System.Guid itemId, string userName, string userId, System.AsyncCallback callback, object asyncState);
        string EndDeleteItem(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/RenameItem", ReplyAction="http://sitecore.net/privevo/PrintService/RenameItemResponse")]
        System.IAsyncResult BeginRenameItem(System.Guid itemId, string name, string displayName, string contentLanguage, string userName, string userId, System.AsyncCallback callback, object asyncState);
        string EndRenameItem(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/SaveMetaFields", ReplyAction="http://sitecore.net/privevo/PrintService/SaveMetaFieldsResponse")]
        System.IAsyncResult BeginSaveMetaFields(System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem> metaFields, System.Guid itemId, string userName, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState);
        string EndSaveMetaFields(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/MoveItem", ReplyAction="http://sitecore.net/privevo/PrintService/MoveItemResponse")]
        System.IAsyncResult BeginMoveItem(System.Guid itemId, Sitecore.PriveVo.Models.Enums.ItemMovementType movement, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState);
        string EndMoveItem(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/DuplicateItem", ReplyAction="http://sitecore.net/privevo/PrintService/DuplicateItemResponse")]
        System.IAsyncResult BeginDuplicateItem(System.Guid itemId, string name, string displayName, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState);
        string EndDuplicateItem(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/EnsureItemVersion", ReplyAction="http://sitecore.net/privevo/PrintService/EnsureItemVersionResponse")]
        System.IAsyncResult BeginEnsureItemVersion(System.Guid itemId, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState);
        string EndEnsureItemVersion(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/CopyItem", ReplyAction="http://sitecore.net/privevo/PrintService/CopyItemResponse")]
        System.IAsyncResult BeginCopyItem(System.Guid itemId, System.Guid parentId, string name, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState);
        string EndCopyItem(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/CutItem", ReplyAction="http://sitecore.net/privevo/PrintService/CutItemResponse")]
        System.IAsyncResult BeginCutItem(System.Guid itemId, System.Guid parentId, string contentLanguage, string userName, string userId, System.AsyncCallback callback, object asyncState);
        string EndCutItem(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/CreateFolder", ReplyAction="http://sitecore.net/privevo/PrintService/CreateFolderResponse")]
        System.IAsyncResult BeginCreateFolder(System.Guid parentId, string folderName, string folderDisplayName, string contentLanguage, string userName, string userId, System.AsyncCallback callback, object asyncState);
        string EndCreateFolder(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/GetMetaTreeNode", ReplyAction="http://sitecore.net/privevo/PrintService/GetMetaTreeNodeResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.Enums.PrintWebEditorColorMode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.Workflows.PrintWorkflowCommand>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Workflows.PrintWorkflowCommand))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.Enums.PrintWebEditorTextStyleType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.Enums.PrintWebEditorItemState))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.Enums.PrintWebEditorItemType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.Enums.PrintWebEditorContentType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.Enums.PrintWebEditorTransparencyField))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.UI.TreeView.MediaTreeNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.UI.TreeView.PdfTreeNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.UI.TreeView.ImageTreeNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.UI.TreeView.ProjectTreeNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.UI.TreeView.DocumentTreeNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.UI.TreeView.SavedDocumentTreeNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.UI.PrintTree))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Common.BasePrintItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.PrintUser>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Common.PrintUser))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.SearchTerm>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Common.SearchTerm))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Workflows.PrintWorkflow))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Workflows.BaseWorkflow))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.Workflows.PrintWorkflowState>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Workflows.PrintWorkflowState))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, Sitecore.PriveVo.Models.WebEditor.PrintWebEditorEmbbededFontSource>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<double>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<System.Guid, System.Guid>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<System.Guid, int>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Skin.SkinItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Meta.MetaItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaSourceItem>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Meta.MetaSourceItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Enums.MetaItemType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Enums.TreeNodeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Enums.MediaTreeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Enums.LicenseStatusMessage))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Enums.ItemMovementType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Enums.SearchField))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.Projects.PrintPageType>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Projects.PrintPageType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.Projects.PrintReportItem>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Projects.PrintReportItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.ProcessingJobs.PrintProcessingJob>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.ProcessingJobs.PrintProcessingJob))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.ProcessingJobs.BaseProcessingJob))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJob))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJobItem>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJobItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJobActionType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJobItemType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJob>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.ProcessingJobs.MediaUploadType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.ProcessingJobs.PrintProcessingJobExportType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorDocument))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.WebEditor.PrintWebEditorTextStyle>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorTextStyle))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.WebEditor.PrintWebEditorSwatch>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorSwatch))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorEmbbededFontSource))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.WebEditor.PrintWebEditorLayer>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorLayer))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPage>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPage))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.WebEditor.PrintWebEditorItem>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorText))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorImage))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorFramedItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorStickyNote))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorTextFrame))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorSnippet))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorEllipse))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorImageFrame))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorLine))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPath))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorRectangle))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPolygon))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.WebEditor.PrintWebEditorTableStyle>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorTableStyle))]
        System.IAsyncResult BeginGetMetaTreeNode(System.Guid nodeId, string userName, string clientLanguage, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState);
        Sitecore.PriveVo.Models.UI.PrintTreeNode EndGetMetaTreeNode(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/GetBrowserMetaTreeNode", ReplyAction="http://sitecore.net/privevo/PrintService/GetBrowserMetaTreeNodeResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.UI.PrintTree))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorEllipse))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorImageFrame))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.ProcessingJobs.BaseProcessingJob))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.ProcessingJobs.PrintProcessingJob))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Common.BasePrintItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.PrintUser>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Common.PrintUser))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.UI.TreeView.MediaTreeNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.UI.TreeView.PdfTreeNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.UI.TreeView.ImageTreeNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.UI.TreeView.ProjectTreeNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.SearchTerm>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Common.SearchTerm))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Workflows.PrintWorkflow))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Workflows.BaseWorkflow))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.Workflows.PrintWorkflowState>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Workflows.PrintWorkflowState))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.Workflows.PrintWorkflowCommand>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Workflows.PrintWorkflowCommand))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, Sitecore.PriveVo.Models.WebEditor.PrintWebEditorEmbbededFontSource>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<double>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<System.Guid, System.Guid>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<System.Guid, int>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Skin.SkinItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Meta.MetaItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaSourceItem>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.UI.TreeView.DocumentTreeNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.UI.TreeView.SavedDocumentTreeNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Meta.MetaSourceItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Enums.MetaItemType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Enums.TreeNodeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Enums.MediaTreeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Enums.LicenseStatusMessage))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Enums.ItemMovementType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Enums.SearchField))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.Projects.PrintPageType>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Projects.PrintPageType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.Projects.PrintReportItem>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.Projects.PrintReportItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.ProcessingJobs.PrintProcessingJob>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.WebEditor.PrintWebEditorItem>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJob))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJobItem>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.Enums.PrintWebEditorTransparencyField))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJobActionType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJobItemType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJob>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.ProcessingJobs.MediaUploadType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.ProcessingJobs.PrintProcessingJobExportType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorDocument))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.WebEditor.PrintWebEditorTextStyle>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorTextStyle))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.WebEditor.PrintWebEditorSwatch>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorSwatch))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorEmbbededFontSource))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.WebEditor.PrintWebEditorLayer>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorLayer))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPage>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPage))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJobItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorText))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorImage))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorFramedItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorStickyNote))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorTextFrame))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorSnippet))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorLine))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPath))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorRectangle))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPolygon))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Sitecore.PriveVo.Models.WebEditor.PrintWebEditorTableStyle>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorTableStyle))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.Enums.PrintWebEditorTextStyleType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.Enums.PrintWebEditorColorMode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.Enums.PrintWebEditorItemState))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.Enums.PrintWebEditorItemType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.Enums.PrintWebEditorContentType))]
        System.IAsyncResult BeginGetBrowserMetaTreeNode(System.Guid nodeId, string userName, string clientLanguage, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState);
        Sitecore.PriveVo.Models.UI.PrintTreeNode EndGetBrowserMetaTreeNode(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/GetPageTypes", ReplyAction="http://sitecore.net/privevo/PrintService/GetPageTypesResponse")]
        System.IAsyncResult BeginGetPageTypes(string userId, string clientLanguage, System.AsyncCallback callback, object asyncState);
        System.Collections.Generic.List<Sitecore.PriveVo.Models.Projects.PrintPageType> EndGetPageTypes(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/CreatePages", ReplyAction="http://sitecore.net/privevo/PrintService/CreatePagesResponse")]
        System.IAsyncResult BeginCreatePages(System.Guid parentNode, System.Guid pageBranchId, System.Guid afterElement, int count, string userName, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState);
        string EndCreatePages(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/GetPageObjects", ReplyAction="http://sitecore.net/privevo/PrintService/GetPageObjectsResponse")]
        System.IAsyncResult BeginGetPageObjects(System.Guid pageId, Sitecore.PriveVo.Models.Enums.TreeNodeType type, string userName, string clientLanguage, string contentLanguage, System.Guid nodeToExpand, string userId, System.AsyncCallback callback, object asyncState);
        Sitecore.PriveVo.Models.UI.PrintTree EndGetPageObjects(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/GetImageTree", ReplyAction="http://sitecore.net/privevo/PrintService/GetImageTreeResponse")]
        System.IAsyncResult BeginGetImageTree(string username, bool addSearchNode, bool forPrint, string currentNodeId, System.Guid nodeToExpand, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState);
        Sitecore.PriveVo.Models.UI.PrintTree EndGetImageTree(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/GetImageChildNodes", ReplyAction="http://sitecore.net/privevo/PrintService/GetImageChildNodesResponse")]
        System.IAsyncResult BeginGetImageChildNodes(System.Guid nodeId, string userName, string contentLanguage, bool forPrint, string userId, System.AsyncCallback callback, object asyncState);
        System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> EndGetImageChildNodes(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/GetPreviewImage", ReplyAction="http://sitecore.net/privevo/PrintService/GetPreviewImageResponse")]
        System.IAsyncResult BeginGetPreviewImage(string itemId, string username, string userSessionId, string lang, bool useHighRes, string userId, System.AsyncCallback callback, object asyncState);
        string EndGetPreviewImage(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/PublishPdf", ReplyAction="http://sitecore.net/privevo/PrintService/PublishPdfResponse")]
        System.IAsyncResult BeginPublishPdf(string itemId, string username, string userSessionId, string contentLanguage, System.Guid printJobId, string clientLanguage, string userId, System.AsyncCallback callback, object asyncState);
        bool EndPublishPdf(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/GetPrintProcessingJobs", ReplyAction="http://sitecore.net/privevo/PrintService/GetPrintProcessingJobsResponse")]
        System.IAsyncResult BeginGetPrintProcessingJobs(string userName, string clientLanguage, string userId, System.AsyncCallback callback, object asyncState);
        System.Collections.Generic.List<Sitecore.PriveVo.Models.ProcessingJobs.PrintProcessingJob> EndGetPrintProcessingJobs(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/GetDocument", ReplyAction="http://sitecore.net/privevo/PrintService/GetDocumentResponse")]
        System.IAsyncResult BeginGetDocument(string documentPath, string username, string language, string userId, bool fullContent, System.AsyncCallback callback, object asyncState);
        Sitecore.PriveVo.Models.WebEditor.PrintWebEditorDocument EndGetDocument(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/GetPage", ReplyAction="http://sitecore.net/privevo/PrintService/GetPageResponse")]
        System.IAsyncResult BeginGetPage(string pageId, string username, string language, string userId, bool fullContent, System.AsyncCallback callback, object asyncState);
        Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPage EndGetPage(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/SaveDocument", ReplyAction="http://sitecore.net/privevo/PrintService/SaveDocumentResponse")]
        System.IAsyncResult BeginSaveDocument(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorDocument documentToSave, string userName, string userId, System.AsyncCallback callback, object asyncState);
        int EndSaveDocument(out System.Collections.Generic.Dictionary<System.Guid, System.Guid> insertedItemIDs, out System.Collections.Generic.Dictionary<System.Guid, int> savePagesStatus, out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/SaveWebEditorPage", ReplyAction="http://sitecore.net/privevo/PrintService/SaveWebEditorPageResponse")]
        System.IAsyncResult BeginSaveWebEditorPage(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPage pageToSave, string userName, string userId, System.AsyncCallback callback, object asyncState);
        int EndSaveWebEditorPage(out System.Collections.Generic.Dictionary<System.Guid, System.Guid> insertedItemIDs, out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/Search", ReplyAction="http://sitecore.net/privevo/PrintService/SearchResponse")]
        System.IAsyncResult BeginSearch(System.Guid rootNodeId, string username, string contentLanguage, System.Collections.Generic.List<string> allowedTemplates, System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.SearchTerm> searchTerms, string userId, System.AsyncCallback callback, object asyncState);
        System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> EndSearch(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/GetPrintEditorSettings", ReplyAction="http://sitecore.net/privevo/PrintService/GetPrintEditorSettingsResponse")]
        System.IAsyncResult BeginGetPrintEditorSettings(string userId, System.AsyncCallback callback, object asyncState);
        System.Collections.Generic.Dictionary<string, string> EndGetPrintEditorSettings(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/ReorderPages", ReplyAction="http://sitecore.net/privevo/PrintService/ReorderPagesResponse")]
        System.IAsyncResult BeginReorderPages(System.Guid pagesId, int startNumber, string userName, string userId, System.AsyncCallback callback, object asyncState);
        string EndReorderPages(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/GetProjectReport", ReplyAction="http://sitecore.net/privevo/PrintService/GetProjectReportResponse")]
        System.IAsyncResult BeginGetProjectReport(System.Guid itemId, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState);
        System.Collections.Generic.List<Sitecore.PriveVo.Models.Projects.PrintReportItem> EndGetProjectReport(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/PrintService/GetSnippetItems", ReplyAction="http://sitecore.net/privevo/PrintService/GetSnippetItemsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorFramedItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorLine))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorImage))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorTextFrame))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorStickyNote))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorEllipse))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorImageFrame))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPath))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPolygon))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorText))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorSnippet))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPage))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorRectangle))]
        System.IAsyncResult BeginGetSnippetItems(System.Guid snippetId, string userName, string lang, System.Collections.Generic.Dictionary<System.Guid, System.Guid> dataItemIds, string userId, System.AsyncCallback callback, object asyncState);
        Sitecore.PriveVo.Models.WebEditor.PrintWebEditorItem EndGetSnippetItems(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://sitecore.net/privevo/PrintService/GetWorkbox", ReplyAction = "http://sitecore.net/privevo/PrintService/GetWorkboxResponse")]
        System.IAsyncResult BeginGetWorkbox(string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState);
        System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> EndGetWorkbox(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
    }
}
