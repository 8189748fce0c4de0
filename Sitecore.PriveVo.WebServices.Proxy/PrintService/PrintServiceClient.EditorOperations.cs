#pragma warning disable 1591

namespace Sitecore.PriveVo.WebServices.Proxy.PrintService {
    
    
    public partial class PrintServiceClient : System.ServiceModel.ClientBase<PrintService>, PrintService {
        private void OnGetPrintEditorSettingsCompleted(object state) {
            if ((this.GetPrintEditorSettingsCompleted != null)) {
                System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPrintEditorSettingsCompleted(this, new GetPrintEditorSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void GetPrintEditorSettingsAsync(string userId) {
            this.GetPrintEditorSettingsAsync(userId, null);
        }

        public void GetPrintEditorSettingsAsync(string userId, object userState) {
            if ((this.onBeginGetPrintEditorSettingsDelegate == null)) {
                this.onBeginGetPrintEditorSettingsDelegate = new System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate(this.OnBeginGetPrintEditorSettings);
            }
            if ((this.onEndGetPrintEditorSettingsDelegate == null)) {
                this.onEndGetPrintEditorSettingsDelegate = new System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate(this.OnEndGetPrintEditorSettings);
            }
            if ((this.onGetPrintEditorSettingsCompletedDelegate == null)) {
                this.onGetPrintEditorSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPrintEditorSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginGetPrintEditorSettingsDelegate, new object[] {
                        userId}, this.onEndGetPrintEditorSettingsDelegate, this.onGetPrintEditorSettingsCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginReorderPages(System.Guid pagesId, int startNumber, string userName, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginReorderPages(pagesId, startNumber, userName, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string PrintService.EndReorderPages(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndReorderPages(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginReorderPages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid pagesId = ((System.Guid)(inValues[0]));
            int startNumber = ((int)(inValues[1]));
            string userName = ((string)(inValues[2]));
            string userId = ((string)(inValues[3]));
            return ((PrintService)(this)).BeginReorderPages(pagesId, startNumber, userName, userId, callback, asyncState);
        }
        
        private object[] OnEndReorderPages(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            string retVal = ((PrintService)(this)).EndReorderPages(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnReorderPagesCompleted(object state) {
            if ((this.ReorderPagesCompleted != null)) {
                System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs)(state));
                this.ReorderPagesCompleted(this, new ReorderPagesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ReorderPagesAsync(System.Guid pagesId, int startNumber, string userName, string userId) {
            this.ReorderPagesAsync(pagesId, startNumber, userName, userId, null);
        }
        
        public void ReorderPagesAsync(System.Guid pagesId, int startNumber, string userName, string userId, object userState) {
            if ((this.onBeginReorderPagesDelegate == null)) {
                this.onBeginReorderPagesDelegate = new System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate(this.OnBeginReorderPages);
            }
            if ((this.onEndReorderPagesDelegate == null)) {
                this.onEndReorderPagesDelegate = new System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate(this.OnEndReorderPages);
            }
            if ((this.onReorderPagesCompletedDelegate == null)) {
                this.onReorderPagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnReorderPagesCompleted);
            }
            base.InvokeAsync(this.onBeginReorderPagesDelegate, new object[] {
                        pagesId,
                        startNumber,
                        userName,
                        userId}, this.onEndReorderPagesDelegate, this.onReorderPagesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginGetProjectReport(System.Guid itemId, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProjectReport(itemId, userName, userId, contentLanguage, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Sitecore.PriveVo.Models.Projects.PrintReportItem> PrintService.EndGetProjectReport(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetProjectReport(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetProjectReport(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid itemId = ((System.Guid)(inValues[0]));
            string userName = ((string)(inValues[1]));
            string userId = ((string)(inValues[2]));
            string contentLanguage = ((string)(inValues[3]));
            return ((PrintService)(this)).BeginGetProjectReport(itemId, userName, userId, contentLanguage, callback, asyncState);
        }
        
        private object[] OnEndGetProjectReport(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            System.Collections.Generic.List<Sitecore.PriveVo.Models.Projects.PrintReportItem> retVal = ((PrintService)(this)).EndGetProjectReport(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnGetProjectReportCompleted(object state) {
            if ((this.GetProjectReportCompleted != null)) {
                System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetProjectReportCompleted(this, new GetProjectReportCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetProjectReportAsync(System.Guid itemId, string userName, string userId, string contentLanguage) {
            this.GetProjectReportAsync(itemId, userName, userId, contentLanguage, null);
        }
        
        public void GetProjectReportAsync(System.Guid itemId, string userName, string userId, string contentLanguage, object userState) {
            if ((this.onBeginGetProjectReportDelegate == null)) {
                this.onBeginGetProjectReportDelegate = new System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate(this.OnBeginGetProjectReport);
            }
            if ((this.onEndGetProjectReportDelegate == null)) {
                this.onEndGetProjectReportDelegate = new System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate(this.OnEndGetProjectReport);
            }
            if ((this.onGetProjectReportCompletedDelegate == null)) {
                this.onGetProjectReportCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProjectReportCompleted);
            }
            base.InvokeAsync(this.onBeginGetProjectReportDelegate, new object[] {
                        itemId,
                        userName,
                        userId,
                        contentLanguage}, this.onEndGetProjectReportDelegate, this.onGetProjectReportCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginGetSnippetItems(System.Guid snippetId, string userName, string lang, System.Collections.Generic.Dictionary<System.Guid, System.Guid> dataItemIds, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSnippetItems(snippetId, userName, lang, dataItemIds, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Sitecore.PriveVo.Models.WebEditor.PrintWebEditorItem PrintService.EndGetSnippetItems(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetSnippetItems(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetSnippetItems(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid snippetId = ((System.Guid)(inValues[0]));
            string userName = ((string)(inValues[1]));
            string lang = ((string)(inValues[2]));
            System.Collections.Generic.Dictionary<System.Guid, System.Guid> dataItemIds = ((System.Collections.Generic.Dictionary<System.Guid, System.Guid>)(inValues[3]));
            string userId = ((string)(inValues[4]));
            return ((PrintService)(this)).BeginGetSnippetItems(snippetId, userName, lang, dataItemIds, userId, callback, asyncState);
        }
        
        private object[] OnEndGetSnippetItems(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            Sitecore.PriveVo.Models.WebEditor.PrintWebEditorItem retVal = ((PrintService)(this)).EndGetSnippetItems(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnGetSnippetItemsCompleted(object state) {
            if ((this.GetSnippetItemsCompleted != null)) {
                System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSnippetItemsCompleted(this, new GetSnippetItemsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSnippetItemsAsync(System.Guid snippetId, string userName, string lang, System.Collections.Generic.Dictionary<System.Guid, System.Guid> dataItemIds, string userId) {
            this.GetSnippetItemsAsync(snippetId, userName, lang, dataItemIds, userId, null);
        }
        
        public void GetSnippetItemsAsync(System.Guid snippetId, string userName, string lang, System.Collections.Generic.Dictionary<System.Guid, System.Guid> dataItemIds, string userId, object userState) {
            if ((this.onBeginGetSnippetItemsDelegate == null)) {
                this.onBeginGetSnippetItemsDelegate = new System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate(this.OnBeginGetSnippetItems);
            }
            if ((this.onEndGetSnippetItemsDelegate == null)) {
                this.onEndGetSnippetItemsDelegate = new System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate(this.OnEndGetSnippetItems);
            }
            if ((this.onGetSnippetItemsCompletedDelegate == null)) {
                this.onGetSnippetItemsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSnippetItemsCompleted);
            }
            base.InvokeAsync(this.onBeginGetSnippetItemsDelegate, new object[] {
                        snippetId,
                        userName,
                        lang,
                        dataItemIds,
                        userId}, this.onEndGetSnippetItemsDelegate, this.onGetSnippetItemsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginGetWorkbox(string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetWorkbox(userName, userId, contentLanguage, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> PrintService.EndGetWorkbox(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetWorkbox(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetWorkbox(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            string userId = ((string)(inValues[1]));
            string contentLanguage = ((string)(inValues[2]));
            return ((PrintService)(this)).BeginGetWorkbox(userName, userId, contentLanguage, callback, asyncState);
        }
        
        private object[] OnEndGetWorkbox(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> retVal = ((PrintService)(this)).EndGetWorkbox(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnGetWorkboxCompleted(object state) {
            if ((this.GetWorkboxCompleted != null)) {
                System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetWorkboxCompleted(this, new GetWorkboxCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetWorkboxAsync(string userName, string userId, string contentLanguage) {
            this.GetWorkboxAsync(userName, userId, contentLanguage, null);
        }
        
        public void GetWorkboxAsync(string userName, string userId, string contentLanguage, object userState) {
            if ((this.onBeginGetWorkboxDelegate == null)) {
                this.onBeginGetWorkboxDelegate = new System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate(this.OnBeginGetWorkbox);
            }
            if ((this.onEndGetWorkboxDelegate == null)) {
                this.onEndGetWorkboxDelegate = new System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate(this.OnEndGetWorkbox);
            }
            if ((this.onGetWorkboxCompletedDelegate == null)) {
                this.onGetWorkboxCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWorkboxCompleted);
            }
            base.InvokeAsync(this.onBeginGetWorkboxDelegate, new object[] {
                        userName,
                        userId,
                        contentLanguage}, this.onEndGetWorkboxDelegate, this.onGetWorkboxCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override PrintService CreateChannel() {
            return new PrintServiceClientChannel(this);
        }
        
        private partial class PrintServiceClientChannel : System.ServiceModel.ClientBase<PrintService>.ChannelBase<PrintService>, PrintService {
            
            public PrintServiceClientChannel(System.ServiceModel.ClientBase<PrintService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginGetProjectTree(string userName, System.Guid nodeToExpandId, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = userName;
                _args[1] = nodeToExpandId;
                _args[2] = userId;
                _args[3] = contentLanguage;
                System.IAsyncResult _result = base.BeginInvoke("GetProjectTree", _args, callback, asyncState);
                return _result;
            }
            
            public Sitecore.PriveVo.Models.UI.PrintTree EndGetProjectTree(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                Sitecore.PriveVo.Models.UI.PrintTree _result = ((Sitecore.PriveVo.Models.UI.PrintTree)(base.EndInvoke("GetProjectTree", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetBrowserProjectTree(string userName, System.Guid nodeToExpandId, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = userName;
                _args[1] = nodeToExpandId;
                _args[2] = userId;
                _args[3] = contentLanguage;
                System.IAsyncResult _result = base.BeginInvoke("GetBrowserProjectTree", _args, callback, asyncState);
                return _result;
            }
            
            public Sitecore.PriveVo.Models.UI.PrintTree EndGetBrowserProjectTree(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                Sitecore.PriveVo.Models.UI.PrintTree _result = ((Sitecore.PriveVo.Models.UI.PrintTree)(base.EndInvoke("GetBrowserProjectTree", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetBrowserProjectChildNodes(System.Guid nodeId, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = nodeId;
                _args[1] = userName;
                _args[2] = userId;
                _args[3] = contentLanguage;
                System.IAsyncResult _result = base.BeginInvoke("GetBrowserProjectChildNodes", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> EndGetBrowserProjectChildNodes(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> _result = ((System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode>)(base.EndInvoke("GetBrowserProjectChildNodes", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetProjectChildNodes(System.Guid nodeId, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = nodeId;
                _args[1] = userName;
                _args[2] = userId;
                _args[3] = contentLanguage;
                System.IAsyncResult _result = base.BeginInvoke("GetProjectChildNodes", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> EndGetProjectChildNodes(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> _result = ((System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode>)(base.EndInvoke("GetProjectChildNodes", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetNodeWithChildNodes(System.Guid nodeId, string userName, string language, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = nodeId;
                _args[1] = userName;
                _args[2] = language;
                _args[3] = userId;
                System.IAsyncResult _result = base.BeginInvoke("GetNodeWithChildNodes", _args, callback, asyncState);
                return _result;
            }
            
            public Sitecore.PriveVo.Models.UI.PrintTreeNode EndGetNodeWithChildNodes(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                Sitecore.PriveVo.Models.UI.PrintTreeNode _result = ((Sitecore.PriveVo.Models.UI.PrintTreeNode)(base.EndInvoke("GetNodeWithChildNodes", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginCreateItem(System.Guid itemId, Sitecore.PriveVo.Models.Enums.TreeNodeType nodeType, string name, string displayName, string userName, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[7];
                _args[0] = itemId;
                _args[1] = nodeType;
                _args[2] = name;
                _args[3] = displayName;
                _args[4] = userName;
                _args[5] = contentLanguage;
                _args[6] = userId;
                System.IAsyncResult _result = base.BeginInvoke("CreateItem", _args, callback, asyncState);
                return _result;
            }
            
            public string EndCreateItem(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                string _result = ((string)(base.EndInvoke("CreateItem", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginDeleteItem(System.Guid itemId, string userName, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = itemId;
                _args[1] = userName;
                _args[2] = userId;
                System.IAsyncResult _result = base.BeginInvoke("DeleteItem", _args, callback, asyncState);
                return _result;
            }
            
            public string EndDeleteItem(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                string _result = ((string)(base.EndInvoke("DeleteItem", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginRenameItem(System.Guid itemId, string name, string displayName, string contentLanguage, string userName, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[6];
                _args[0] = itemId;
                _args[1] = name;
                _args[2] = displayName;
                _args[3] = contentLanguage;
                _args[4] = userName;
                _args[5] = userId;
                System.IAsyncResult _result = base.BeginInvoke("RenameItem", _args, callback, asyncState);
                return _result;
            }
            
            public string EndRenameItem(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                string _result = ((string)(base.EndInvoke("RenameItem", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginSaveMetaFields(System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem> metaFields, System.Guid itemId, string userName, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = metaFields;
                _args[1] = itemId;
                _args[2] = userName;
                _args[3] = contentLanguage;
                _args[4] = userId;
                System.IAsyncResult _result = base.BeginInvoke("SaveMetaFields", _args, callback, asyncState);
                return _result;
            }
            
            public string EndSaveMetaFields(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                string _result = ((string)(base.EndInvoke("SaveMetaFields", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginMoveItem(System.Guid itemId, Sitecore.PriveVo.Models.Enums.ItemMovementType movement, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = itemId;
                _args[1] = movement;
                _args[2] = userName;
                _args[3] = userId;
                _args[4] = contentLanguage;
                System.IAsyncResult _result = base.BeginInvoke("MoveItem", _args, callback, asyncState);
                return _result;
            }
            
            public string EndMoveItem(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                string _result = ((string)(base.EndInvoke("MoveItem", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginDuplicateItem(System.Guid itemId, string name, string displayName, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[6];
                _args[0] = itemId;
                _args[1] = name;
                _args[2] = displayName;
                _args[3] = userName;
                _args[4] = userId;
                _args[5] = contentLanguage;
                System.IAsyncResult _result = base.BeginInvoke("DuplicateItem", _args, callback, asyncState);
                return _result;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetPrintEditorSettingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetPrintEditorSettingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.Generic.Dictionary<string, string> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.Dictionary<string, string>)(this.results[1]));
            }
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class ReorderPagesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ReorderPagesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public partial class GetProjectReportCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetProjectReportCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public System.Collections.Generic.List<Sitecore.PriveVo.Models.Projects.PrintReportItem> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Sitecore.PriveVo.Models.Projects.PrintReportItem>)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetSnippetItemsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetSnippetItemsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
        
        public Sitecore.PriveVo.Models.WebEditor.PrintWebEditorItem Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.WebEditor.PrintWebEditorItem)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetWorkboxCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetWorkboxCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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

#pragma warning restore 1591
