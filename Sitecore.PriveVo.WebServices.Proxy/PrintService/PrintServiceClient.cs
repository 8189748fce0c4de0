namespace Sitecore.PriveVo.WebServices.Proxy.PrintService {
    
    
    public partial class PrintServiceClient {
        
        public void GetPreviewImageAsync(string itemId, string username, string userSessionId, string lang, bool useHighRes, string userId, object userState) {
            if ((this.onBeginGetPreviewImageDelegate == null)) {
                this.onBeginGetPreviewImageDelegate = new BeginOperationDelegate(this.OnBeginGetPreviewImage);
            }
            if ((this.onEndGetPreviewImageDelegate == null)) {
                this.onEndGetPreviewImageDelegate = new EndOperationDelegate(this.OnEndGetPreviewImage);
            }
            if ((this.onGetPreviewImageCompletedDelegate == null)) {
                this.onGetPreviewImageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPreviewImageCompleted);
            }
            base.InvokeAsync(this.onBeginGetPreviewImageDelegate, new object[] {
                        itemId,
                        username,
                        userSessionId,
                        lang,
                        useHighRes,
                        userId}, this.onEndGetPreviewImageDelegate, this.onGetPreviewImageCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginPublishPdf(string itemId, string username, string userSessionId, string contentLanguage, System.Guid printJobId, string clientLanguage, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPublishPdf(itemId, username, userSessionId, contentLanguage, printJobId, clientLanguage, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool PrintService.EndPublishPdf(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndPublishPdf(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginPublishPdf(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string itemId = ((string)(inValues[0]));
            string username = ((string)(inValues[1]));
            string userSessionId = ((string)(inValues[2]));
            string contentLanguage = ((string)(inValues[3]));
            System.Guid printJobId = ((System.Guid)(inValues[4]));
            string clientLanguage = ((string)(inValues[5]));
            string userId = ((string)(inValues[6]));
            return ((PrintService)(this)).BeginPublishPdf(itemId, username, userSessionId, contentLanguage, printJobId, clientLanguage, userId, callback, asyncState);
        }
        
        private object[] OnEndPublishPdf(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = this.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            bool retVal = ((PrintService)(this)).EndPublishPdf(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnPublishPdfCompleted(object state) {
            if ((this.PublishPdfCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.PublishPdfCompleted(this, new PublishPdfCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PublishPdfAsync(string itemId, string username, string userSessionId, string contentLanguage, System.Guid printJobId, string clientLanguage, string userId) {
            this.PublishPdfAsync(itemId, username, userSessionId, contentLanguage, printJobId, clientLanguage, userId, null);
        }
        
        public void PublishPdfAsync(string itemId, string username, string userSessionId, string contentLanguage, System.Guid printJobId, string clientLanguage, string userId, object userState) {
            if ((this.onBeginPublishPdfDelegate == null)) {
                this.onBeginPublishPdfDelegate = new BeginOperationDelegate(this.OnBeginPublishPdf);
            }
            if ((this.onEndPublishPdfDelegate == null)) {
                this.onEndPublishPdfDelegate = new EndOperationDelegate(this.OnEndPublishPdf);
            }
            if ((this.onPublishPdfCompletedDelegate == null)) {
                this.onPublishPdfCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPublishPdfCompleted);
            }
            base.InvokeAsync(this.onBeginPublishPdfDelegate, new object[] {
                        itemId,
                        username,
                        userSessionId,
                        contentLanguage,
                        printJobId,
                        clientLanguage,
                        userId}, this.onEndPublishPdfDelegate, this.onPublishPdfCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginGetPrintProcessingJobs(string userName, string clientLanguage, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPrintProcessingJobs(userName, clientLanguage, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Sitecore.PriveVo.Models.ProcessingJobs.PrintProcessingJob> PrintService.EndGetPrintProcessingJobs(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetPrintProcessingJobs(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetPrintProcessingJobs(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            string clientLanguage = ((string)(inValues[1]));
            string userId = ((string)(inValues[2]));
            return ((PrintService)(this)).BeginGetPrintProcessingJobs(userName, clientLanguage, userId, callback, asyncState);
        }
        
        private object[] OnEndGetPrintProcessingJobs(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = this.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            System.Collections.Generic.List<Sitecore.PriveVo.Models.ProcessingJobs.PrintProcessingJob> retVal = ((PrintService)(this)).EndGetPrintProcessingJobs(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnGetPrintProcessingJobsCompleted(object state) {
            if ((this.GetPrintProcessingJobsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetPrintProcessingJobsCompleted(this, new GetPrintProcessingJobsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetPrintProcessingJobsAsync(string userName, string clientLanguage, string userId) {
            this.GetPrintProcessingJobsAsync(userName, clientLanguage, userId, null);
        }
        
        public void GetPrintProcessingJobsAsync(string userName, string clientLanguage, string userId, object userState) {
            if ((this.onBeginGetPrintProcessingJobsDelegate == null)) {
                this.onBeginGetPrintProcessingJobsDelegate = new BeginOperationDelegate(this.OnBeginGetPrintProcessingJobs);
            }
            if ((this.onEndGetPrintProcessingJobsDelegate == null)) {
                this.onEndGetPrintProcessingJobsDelegate = new EndOperationDelegate(this.OnEndGetPrintProcessingJobs);
            }
            if ((this.onGetPrintProcessingJobsCompletedDelegate == null)) {
                this.onGetPrintProcessingJobsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPrintProcessingJobsCompleted);
            }
            base.InvokeAsync(this.onBeginGetPrintProcessingJobsDelegate, new object[] {
                        userName,
                        clientLanguage,
                        userId}, this.onEndGetPrintProcessingJobsDelegate, this.onGetPrintProcessingJobsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginGetDocument(string documentPath, string username, string language, string userId, bool fullContent, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDocument(documentPath, username, language, userId, fullContent, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Sitecore.PriveVo.Models.WebEditor.PrintWebEditorDocument PrintService.EndGetDocument(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetDocument(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetDocument(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string documentPath = ((string)(inValues[0]));
            string username = ((string)(inValues[1]));
            string language = ((string)(inValues[2]));
            string userId = ((string)(inValues[3]));
            bool fullContent = ((bool)(inValues[4]));
            return ((PrintService)(this)).BeginGetDocument(documentPath, username, language, userId, fullContent, callback, asyncState);
        }
        
        private object[] OnEndGetDocument(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = this.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            Sitecore.PriveVo.Models.WebEditor.PrintWebEditorDocument retVal = ((PrintService)(this)).EndGetDocument(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnGetDocumentCompleted(object state) {
            if ((this.GetDocumentCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetDocumentCompleted(this, new GetDocumentCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDocumentAsync(string documentPath, string username, string language, string userId, bool fullContent) {
            this.GetDocumentAsync(documentPath, username, language, userId, fullContent, null);
        }
        
        public void GetDocumentAsync(string documentPath, string username, string language, string userId, bool fullContent, object userState) {
            if ((this.onBeginGetDocumentDelegate == null)) {
                this.onBeginGetDocumentDelegate = new BeginOperationDelegate(this.OnBeginGetDocument);
            }
            if ((this.onEndGetDocumentDelegate == null)) {
                this.onEndGetDocumentDelegate = new EndOperationDelegate(this.OnEndGetDocument);
            }
            if ((this.onGetDocumentCompletedDelegate == null)) {
                this.onGetDocumentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDocumentCompleted);
            }
            base.InvokeAsync(this.onBeginGetDocumentDelegate, new object[] {
                        documentPath,
                        username,
                        language,
                        userId,
                        fullContent}, this.onEndGetDocumentDelegate, this.onGetDocumentCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginGetPage(string pageId, string username, string language, string userId, bool fullContent, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPage(pageId, username, language, userId, fullContent, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPage PrintService.EndGetPage(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetPage(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetPage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string pageId = ((string)(inValues[0]));
            string username = ((string)(inValues[1]));
            string language = ((string)(inValues[2]));
            string userId = ((string)(inValues[3]));
            bool fullContent = ((bool)(inValues[4]));
            return ((PrintService)(this)).BeginGetPage(pageId, username, language, userId, fullContent, callback, asyncState);
        }
        
        private object[] OnEndGetPage(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = this.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPage retVal = ((PrintService)(this)).EndGetPage(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnGetPageCompleted(object state) {
            if ((this.GetPageCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetPageCompleted(this, new GetPageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetPageAsync(string pageId, string username, string language, string userId, bool fullContent) {
            this.GetPageAsync(pageId, username, language, userId, fullContent, null);
        }
        
        public void GetPageAsync(string pageId, string username, string language, string userId, bool fullContent, object userState) {
            if ((this.onBeginGetPageDelegate == null)) {
                this.onBeginGetPageDelegate = new BeginOperationDelegate(this.OnBeginGetPage);
            }
            if ((this.onEndGetPageDelegate == null)) {
                this.onEndGetPageDelegate = new EndOperationDelegate(this.OnEndGetPage);
            }
            if ((this.onGetPageCompletedDelegate == null)) {
                this.onGetPageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPageCompleted);
            }
            base.InvokeAsync(this.onBeginGetPageDelegate, new object[] {
                        pageId,
                        username,
                        language,
                        userId,
                        fullContent}, this.onEndGetPageDelegate, this.onGetPageCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginSaveDocument(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorDocument documentToSave, string userName, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveDocument(documentToSave, userName, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int PrintService.EndSaveDocument(out System.Collections.Generic.Dictionary<System.Guid, System.Guid> insertedItemIDs, out System.Collections.Generic.Dictionary<System.Guid, int> savePagesStatus, out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndSaveDocument(out insertedItemIDs, out savePagesStatus, out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginSaveDocument(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Sitecore.PriveVo.Models.WebEditor.PrintWebEditorDocument documentToSave = ((Sitecore.PriveVo.Models.WebEditor.PrintWebEditorDocument)(inValues[0]));
            string userName = ((string)(inValues[1]));
            string userId = ((string)(inValues[2]));
            return ((PrintService)(this)).BeginSaveDocument(documentToSave, userName, userId, callback, asyncState);
        }
        
        private object[] OnEndSaveDocument(System.IAsyncResult result) {
            System.Collections.Generic.Dictionary<System.Guid, System.Guid> insertedItemIDs = this.GetDefaultValueForInitialization<System.Collections.Generic.Dictionary<System.Guid, System.Guid>>();
            System.Collections.Generic.Dictionary<System.Guid, int> savePagesStatus = this.GetDefaultValueForInitialization<System.Collections.Generic.Dictionary<System.Guid, int>>();
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = this.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            int retVal = ((PrintService)(this)).EndSaveDocument(out insertedItemIDs, out savePagesStatus, out userStatusMessage, result);
            return new object[] {
                    insertedItemIDs,
                    savePagesStatus,
                    userStatusMessage,
                    retVal};
        }
        
        private void OnSaveDocumentCompleted(object state) {
            if ((this.SaveDocumentCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SaveDocumentCompleted(this, new SaveDocumentCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveDocumentAsync(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorDocument documentToSave, string userName, string userId) {
            this.SaveDocumentAsync(documentToSave, userName, userId, null);
        }
        
        public void SaveDocumentAsync(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorDocument documentToSave, string userName, string userId, object userState) {
            if ((this.onBeginSaveDocumentDelegate == null)) {
                this.onBeginSaveDocumentDelegate = new BeginOperationDelegate(this.OnBeginSaveDocument);
            }
            if ((this.onEndSaveDocumentDelegate == null)) {
                this.onEndSaveDocumentDelegate = new EndOperationDelegate(this.OnEndSaveDocument);
            }
            if ((this.onSaveDocumentCompletedDelegate == null)) {
                this.onSaveDocumentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveDocumentCompleted);
            }
            base.InvokeAsync(this.onBeginSaveDocumentDelegate, new object[] {
                        documentToSave,
                        userName,
                        userId}, this.onEndSaveDocumentDelegate, this.onSaveDocumentCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginSaveWebEditorPage(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPage pageToSave, string userName, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveWebEditorPage(pageToSave, userName, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int PrintService.EndSaveWebEditorPage(out System.Collections.Generic.Dictionary<System.Guid, System.Guid> insertedItemIDs, out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndSaveWebEditorPage(out insertedItemIDs, out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginSaveWebEditorPage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPage pageToSave = ((Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPage)(inValues[0]));
            string userName = ((string)(inValues[1]));
            string userId = ((string)(inValues[2]));
            return ((PrintService)(this)).BeginSaveWebEditorPage(pageToSave, userName, userId, callback, asyncState);
        }
        
        private object[] OnEndSaveWebEditorPage(System.IAsyncResult result) {
            System.Collections.Generic.Dictionary<System.Guid, System.Guid> insertedItemIDs = this.GetDefaultValueForInitialization<System.Collections.Generic.Dictionary<System.Guid, System.Guid>>();
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = this.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            int retVal = ((PrintService)(this)).EndSaveWebEditorPage(out insertedItemIDs, out userStatusMessage, result);
            return new object[] {
                    insertedItemIDs,
                    userStatusMessage,
                    retVal};
        }
        
        private void OnSaveWebEditorPageCompleted(object state) {
            if ((this.SaveWebEditorPageCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SaveWebEditorPageCompleted(this, new SaveWebEditorPageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveWebEditorPageAsync(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPage pageToSave, string userName, string userId) {
            this.SaveWebEditorPageAsync(pageToSave, userName, userId, null);
        }
        
        public void SaveWebEditorPageAsync(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPage pageToSave, string userName, string userId, object userState) {
            if ((this.onBeginSaveWebEditorPageDelegate == null)) {
                this.onBeginSaveWebEditorPageDelegate = new BeginOperationDelegate(this.OnBeginSaveWebEditorPage);
            }
            if ((this.onEndSaveWebEditorPageDelegate == null)) {
                this.onEndSaveWebEditorPageDelegate = new EndOperationDelegate(this.OnEndSaveWebEditorPage);
            }
            if ((this.onSaveWebEditorPageCompletedDelegate == null)) {
                this.onSaveWebEditorPageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveWebEditorPageCompleted);
            }
            base.InvokeAsync(this.onBeginSaveWebEditorPageDelegate, new object[] {
                        pageToSave,
                        userName,
                        userId}, this.onEndSaveWebEditorPageDelegate, this.onSaveWebEditorPageCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginSearch(System.Guid rootNodeId, string username, string contentLanguage, System.Collections.Generic.List<string> allowedTemplates, System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.SearchTerm> searchTerms, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSearch(rootNodeId, username, contentLanguage, allowedTemplates, searchTerms, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> PrintService.EndSearch(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndSearch(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginSearch(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid rootNodeId = ((System.Guid)(inValues[0]));
            string username = ((string)(inValues[1]));
            string contentLanguage = ((string)(inValues[2]));
            System.Collections.Generic.List<string> allowedTemplates = ((System.Collections.Generic.List<string>)(inValues[3]));
            System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.SearchTerm> searchTerms = ((System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.SearchTerm>)(inValues[4]));
            string userId = ((string)(inValues[5]));
            return ((PrintService)(this)).BeginSearch(rootNodeId, username, contentLanguage, allowedTemplates, searchTerms, userId, callback, asyncState);
        }
        
        private object[] OnEndSearch(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = this.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> retVal = ((PrintService)(this)).EndSearch(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnSearchCompleted(object state) {
            if ((this.SearchCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SearchCompleted(this, new SearchCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SearchAsync(System.Guid rootNodeId, string username, string contentLanguage, System.Collections.Generic.List<string> allowedTemplates, System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.SearchTerm> searchTerms, string userId) {
            this.SearchAsync(rootNodeId, username, contentLanguage, allowedTemplates, searchTerms, userId, null);
        }
        
        public void SearchAsync(System.Guid rootNodeId, string username, string contentLanguage, System.Collections.Generic.List<string> allowedTemplates, System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.SearchTerm> searchTerms, string userId, object userState) {
            if ((this.onBeginSearchDelegate == null)) {
                this.onBeginSearchDelegate = new BeginOperationDelegate(this.OnBeginSearch);
            }
            if ((this.onEndSearchDelegate == null)) {
                this.onEndSearchDelegate = new EndOperationDelegate(this.OnEndSearch);
            }
            if ((this.onSearchCompletedDelegate == null)) {
                this.onSearchCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSearchCompleted);
            }
            base.InvokeAsync(this.onBeginSearchDelegate, new object[] {
                        rootNodeId,
                        username,
                        contentLanguage,
                        allowedTemplates,
                        searchTerms,
                        userId}, this.onEndSearchDelegate, this.onSearchCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginGetPrintEditorSettings(string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPrintEditorSettings(userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.Dictionary<string, string> PrintService.EndGetPrintEditorSettings(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetPrintEditorSettings(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetPrintEditorSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userId = ((string)(inValues[0]));
            return ((PrintService)(this)).BeginGetPrintEditorSettings(userId, callback, asyncState);
        }
        
        private object[] OnEndGetPrintEditorSettings(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = this.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            System.Collections.Generic.Dictionary<string, string> retVal = ((PrintService)(this)).EndGetPrintEditorSettings(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetProjectTreeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetProjectTreeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public Sitecore.PriveVo.Models.UI.PrintTree Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.UI.PrintTree)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetBrowserProjectTreeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetBrowserProjectTreeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public Sitecore.PriveVo.Models.UI.PrintTree Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.UI.PrintTree)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetBrowserProjectChildNodesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetBrowserProjectChildNodesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode>)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetProjectChildNodesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetProjectChildNodesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode>)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetNodeWithChildNodesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetNodeWithChildNodesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public Sitecore.PriveVo.Models.UI.PrintTreeNode Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.UI.PrintTreeNode)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class CreateItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CreateItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class DeleteItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal DeleteItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class RenameItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RenameItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class SaveMetaFieldsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SaveMetaFieldsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class MoveItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal MoveItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class DuplicateItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal DuplicateItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class EnsureItemVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal EnsureItemVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class CopyItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CopyItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class CutItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CutItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class CreateFolderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CreateFolderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetMetaTreeNodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetMetaTreeNodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public Sitecore.PriveVo.Models.UI.PrintTreeNode Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.UI.PrintTreeNode)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetBrowserMetaTreeNodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetBrowserMetaTreeNodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public Sitecore.PriveVo.Models.UI.PrintTreeNode Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.UI.PrintTreeNode)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetPageTypesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetPageTypesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public System.Collections.Generic.List<Sitecore.PriveVo.Models.Projects.PrintPageType> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Sitecore.PriveVo.Models.Projects.PrintPageType>)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class CreatePagesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CreatePagesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetPageObjectsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetPageObjectsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public Sitecore.PriveVo.Models.UI.PrintTree Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.UI.PrintTree)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetImageTreeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetImageTreeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public Sitecore.PriveVo.Models.UI.PrintTree Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.UI.PrintTree)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetImageChildNodesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetImageChildNodesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode>)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetPreviewImageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetPreviewImageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class PublishPdfCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal PublishPdfCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetPrintProcessingJobsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetPrintProcessingJobsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public System.Collections.Generic.List<Sitecore.PriveVo.Models.ProcessingJobs.PrintProcessingJob> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Sitecore.PriveVo.Models.ProcessingJobs.PrintProcessingJob>)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetDocumentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetDocumentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public Sitecore.PriveVo.Models.WebEditor.PrintWebEditorDocument Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.WebEditor.PrintWebEditorDocument)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetPageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetPageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPage Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPage)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class SaveDocumentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SaveDocumentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.Generic.Dictionary<System.Guid, System.Guid> insertedItemIDs {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.Dictionary<System.Guid, System.Guid>)(this.results[0]));
            }
        }
        
        public System.Collections.Generic.Dictionary<System.Guid, int> savePagesStatus {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.Dictionary<System.Guid, int>)(this.results[1]));
            }
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[2]));
            }
        }
        
        public int Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[3]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class SaveWebEditorPageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SaveWebEditorPageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.Generic.Dictionary<System.Guid, System.Guid> insertedItemIDs {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.Dictionary<System.Guid, System.Guid>)(this.results[0]));
            }
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[1]));
            }
        }
        
        public int Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[2]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class SearchCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SearchCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode>)(this.results[1]));
            }
        }
    }
}
