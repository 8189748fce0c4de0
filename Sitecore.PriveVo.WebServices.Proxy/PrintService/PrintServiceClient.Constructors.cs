namespace Sitecore.PriveVo.WebServices.Proxy.PrintService {

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class PrintServiceClient : System.ServiceModel.ClientBase<PrintService>, PrintService {

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintServiceClient"/> class.
        /// </summary>
        public PrintServiceClient() {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintServiceClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">Name of the endpoint config.</param>
        public PrintServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintServiceClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">Name of the endpoint config.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public PrintServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintServiceClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">Name of the endpoint config.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public PrintServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintServiceClient"/> class.
        /// </summary>
        /// <param name="binding">The binding.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public PrintServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        /// <summary>
        /// Allows set and get of the CookieContainer send as cookies on the HTTP requests.
        /// </summary>
        /// <value>The cookie container.</value>
        /// <exception cref="System.InvalidOperationException">
        /// Unable to set the CookieContainer. Please make sure the binding contains an
        /// HttpCookieContainerBindingElement.
        /// </exception>
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCookieContainerBindingElement.");
                }
            }
        }

        public event System.EventHandler<GetProjectTreeCompletedEventArgs> GetProjectTreeCompleted;

        public event System.EventHandler<GetBrowserProjectTreeCompletedEventArgs> GetBrowserProjectTreeCompleted;

        public event System.EventHandler<GetBrowserProjectChildNodesCompletedEventArgs> GetBrowserProjectChildNodesCompleted;

        public event System.EventHandler<GetProjectChildNodesCompletedEventArgs> GetProjectChildNodesCompleted;

        public event System.EventHandler<GetNodeWithChildNodesCompletedEventArgs> GetNodeWithChildNodesCompleted;

        public event System.EventHandler<CreateItemCompletedEventArgs> CreateItemCompleted;

        public event System.EventHandler<DeleteItemCompletedEventArgs> DeleteItemCompleted;

        public event System.EventHandler<RenameItemCompletedEventArgs> RenameItemCompleted;

        public event System.EventHandler<SaveMetaFieldsCompletedEventArgs> SaveMetaFieldsCompleted;

        public event System.EventHandler<MoveItemCompletedEventArgs> MoveItemCompleted;

        public event System.EventHandler<DuplicateItemCompletedEventArgs> DuplicateItemCompleted;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginGetProjectTreeDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndGetProjectTreeDelegate;

        private System.Threading.SendOrPostCallback onGetProjectTreeCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginGetBrowserProjectTreeDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndGetBrowserProjectTreeDelegate;

        private System.Threading.SendOrPostCallback onGetBrowserProjectTreeCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginGetBrowserProjectChildNodesDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndGetBrowserProjectChildNodesDelegate;

        private System.Threading.SendOrPostCallback onGetBrowserProjectChildNodesCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginGetProjectChildNodesDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndGetProjectChildNodesDelegate;

        private System.Threading.SendOrPostCallback onGetProjectChildNodesCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginGetNodeWithChildNodesDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndGetNodeWithChildNodesDelegate;

        private System.Threading.SendOrPostCallback onGetNodeWithChildNodesCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginCreateItemDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndCreateItemDelegate;

        private System.Threading.SendOrPostCallback onCreateItemCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginDeleteItemDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndDeleteItemDelegate;

        private System.Threading.SendOrPostCallback onDeleteItemCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginRenameItemDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndRenameItemDelegate;

        private System.Threading.SendOrPostCallback onRenameItemCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginSaveMetaFieldsDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndSaveMetaFieldsDelegate;

        private System.Threading.SendOrPostCallback onSaveMetaFieldsCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginMoveItemDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndMoveItemDelegate;

        private System.Threading.SendOrPostCallback onMoveItemCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginDuplicateItemDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndDuplicateItemDelegate;

        private System.Threading.SendOrPostCallback onDuplicateItemCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginEnsureItemVersionDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndEnsureItemVersionDelegate;

        private System.Threading.SendOrPostCallback onEnsureItemVersionCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginCopyItemDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndCopyItemDelegate;

        private System.Threading.SendOrPostCallback onCopyItemCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginCutItemDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndCutItemDelegate;

        private System.Threading.SendOrPostCallback onCutItemCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginCreateFolderDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndCreateFolderDelegate;

        private System.Threading.SendOrPostCallback onCreateFolderCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginGetMetaTreeNodeDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndGetMetaTreeNodeDelegate;

        private System.Threading.SendOrPostCallback onGetMetaTreeNodeCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginGetBrowserMetaTreeNodeDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndGetBrowserMetaTreeNodeDelegate;

        private System.Threading.SendOrPostCallback onGetBrowserMetaTreeNodeCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginGetPageTypesDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndGetPageTypesDelegate;

        private System.Threading.SendOrPostCallback onGetPageTypesCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginCreatePagesDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndCreatePagesDelegate;

        private System.Threading.SendOrPostCallback onCreatePagesCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginGetPageObjectsDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndGetPageObjectsDelegate;

        private System.Threading.SendOrPostCallback onGetPageObjectsCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginGetImageTreeDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndGetImageTreeDelegate;

        private System.Threading.SendOrPostCallback onGetImageTreeCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginGetImageChildNodesDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndGetImageChildNodesDelegate;

        private System.Threading.SendOrPostCallback onGetImageChildNodesCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginGetPreviewImageDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndGetPreviewImageDelegate;

        private System.Threading.SendOrPostCallback onGetPreviewImageCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginPublishPdfDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndPublishPdfDelegate;

        private System.Threading.SendOrPostCallback onPublishPdfCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginGetPrintProcessingJobsDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndGetPrintProcessingJobsDelegate;

        private System.Threading.SendOrPostCallback onGetPrintProcessingJobsCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginGetDocumentDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndGetDocumentDelegate;

        private System.Threading.SendOrPostCallback onGetDocumentCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginGetPageDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndGetPageDelegate;

        private System.Threading.SendOrPostCallback onGetPageCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginSaveDocumentDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndSaveDocumentDelegate;

        private System.Threading.SendOrPostCallback onSaveDocumentCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginSaveWebEditorPageDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndSaveWebEditorPageDelegate;

        private System.Threading.SendOrPostCallback onSaveWebEditorPageCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginSearchDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndSearchDelegate;

        private System.Threading.SendOrPostCallback onSearchCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginGetPrintEditorSettingsDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndGetPrintEditorSettingsDelegate;

        private System.Threading.SendOrPostCallback onGetPrintEditorSettingsCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginReorderPagesDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndReorderPagesDelegate;

        private System.Threading.SendOrPostCallback onReorderPagesCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginGetProjectReportDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndGetProjectReportDelegate;

        private System.Threading.SendOrPostCallback onGetProjectReportCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginGetSnippetItemsDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndGetSnippetItemsDelegate;

        private System.Threading.SendOrPostCallback onGetSnippetItemsCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginGetWorkboxDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndGetWorkboxDelegate;

        private System.Threading.SendOrPostCallback onGetWorkboxCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginOpenDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndOpenDelegate;

        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;

        private System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate onBeginCloseDelegate;

        private System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate onEndCloseDelegate;

        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
    }
}
