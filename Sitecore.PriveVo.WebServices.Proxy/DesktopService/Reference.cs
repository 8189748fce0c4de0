namespace Sitecore.PriveVo.WebServices.Proxy.DesktopService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://sitecore.net/privevo/", ConfigurationName="DesktopService.DesktopService")]
    public interface DesktopService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/DesktopService/GetSkin", ReplyAction="http://sitecore.net/privevo/DesktopService/GetSkinResponse")]
        System.IAsyncResult BeginGetSkin(string userName, string userId, System.AsyncCallback callback, object asyncState);
        
        Sitecore.PriveVo.Models.Skin.SkinItem EndGetSkin(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/DesktopService/ExecuteWorkflowCommand", ReplyAction="http://sitecore.net/privevo/DesktopService/ExecuteWorkflowCommandResponse")]
        System.IAsyncResult BeginExecuteWorkflowCommand(System.Guid itemID, string commandID, string comment, string userID, string contentLanguage, System.AsyncCallback callback, object asyncState);
        
        bool EndExecuteWorkflowCommand(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/DesktopService/StartWorkfow", ReplyAction="http://sitecore.net/privevo/DesktopService/StartWorkfowResponse")]
        System.IAsyncResult BeginStartWorkfow(System.Guid itemID, string userName, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState);
        
        string EndStartWorkfow(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/DesktopService/GetHomePanels", ReplyAction="http://sitecore.net/privevo/DesktopService/GetHomePanelsResponse")]
        System.IAsyncResult BeginGetHomePanels(string userName, string clientLanguage, string userId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintPanel> EndGetHomePanels(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/DesktopService/SaveUser", ReplyAction="http://sitecore.net/privevo/DesktopService/SaveUserResponse")]
        System.IAsyncResult BeginSaveUser(Sitecore.PriveVo.Models.Common.PrintUser user, string userId, System.AsyncCallback callback, object asyncState);
        
        Sitecore.PriveVo.Models.Common.PrintUser EndSaveUser(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/DesktopService/GetAllLanguages", ReplyAction="http://sitecore.net/privevo/DesktopService/GetAllLanguagesResponse")]
        System.IAsyncResult BeginGetAllLanguages(string userId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.LanguageItem> EndGetAllLanguages(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/DesktopService/GetAllSkins", ReplyAction="http://sitecore.net/privevo/DesktopService/GetAllSkinsResponse")]
        System.IAsyncResult BeginGetAllSkins(string userId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Sitecore.PriveVo.Models.Skin.SkinItem> EndGetAllSkins(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/DesktopService/ChangePassword", ReplyAction="http://sitecore.net/privevo/DesktopService/ChangePasswordResponse")]
        System.IAsyncResult BeginChangePassword(string userName, string oldPass, string newPass, string userId, System.AsyncCallback callback, object asyncState);
        
        bool EndChangePassword(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/DesktopService/ResetAndSendPassword", ReplyAction="http://sitecore.net/privevo/DesktopService/ResetAndSendPasswordResponse")]
        System.IAsyncResult BeginResetAndSendPassword(string userName, string email, System.AsyncCallback callback, object asyncState);
        
        bool EndResetAndSendPassword(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/DesktopService/GetLocalizationMessages", ReplyAction="http://sitecore.net/privevo/DesktopService/GetLocalizationMessagesResponse")]
        System.IAsyncResult BeginGetLocalizationMessages(Sitecore.PriveVo.Models.Enums.PrintApplicationType application, string clientLanguage, string userId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.Dictionary<string, string> EndGetLocalizationMessages(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/DesktopService/GetGridColumns", ReplyAction="http://sitecore.net/privevo/DesktopService/GetGridColumnsResponse")]
        System.IAsyncResult BeginGetGridColumns(Sitecore.PriveVo.Models.Enums.GridType gridType, string clientLanguage, string userId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintGridColumn> EndGetGridColumns(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/DesktopService/GetNodeParentsList", ReplyAction="http://sitecore.net/privevo/DesktopService/GetNodeParentsListResponse")]
        System.IAsyncResult BeginGetNodeParentsList(System.Guid itemID, string userName, string userId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> EndGetNodeParentsList(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/DesktopService/GetChildNodes", ReplyAction="http://sitecore.net/privevo/DesktopService/GetChildNodesResponse")]
        System.IAsyncResult BeginGetChildNodes(System.Guid nodeID, string userName, string contentLanguage, System.Guid rootID, string userId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> EndGetChildNodes(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/DesktopService/GetToolBar", ReplyAction="http://sitecore.net/privevo/DesktopService/GetToolBarResponse")]
        System.IAsyncResult BeginGetToolBar(string userName, string clientLanguage, Sitecore.PriveVo.Models.Enums.PrintToolbar menuType, string userId, System.AsyncCallback callback, object asyncState);
        
        Sitecore.PriveVo.Models.UI.PrintToolBarItem EndGetToolBar(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface DesktopServiceChannel : Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetSkinCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetSkinCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Skin.SkinItem Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Skin.SkinItem)(this.results[1]));
            }
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ExecuteWorkflowCommandCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ExecuteWorkflowCommandCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[1]));
            }
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class StartWorkfowCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal StartWorkfowCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetHomePanelsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetHomePanelsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintPanel> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintPanel>)(this.results[1]));
            }
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SaveUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SaveUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.Common.PrintUser Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Common.PrintUser)(this.results[1]));
            }
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetAllLanguagesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetAllLanguagesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.LanguageItem> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.LanguageItem>)(this.results[1]));
            }
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetAllSkinsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetAllSkinsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.Generic.List<Sitecore.PriveVo.Models.Skin.SkinItem> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Sitecore.PriveVo.Models.Skin.SkinItem>)(this.results[1]));
            }
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ChangePasswordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ChangePasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[1]));
            }
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ResetAndSendPasswordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ResetAndSendPasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetLocalizationMessagesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetLocalizationMessagesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.Generic.Dictionary<string, string> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.Dictionary<string, string>)(this.results[1]));
            }
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetGridColumnsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetGridColumnsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintGridColumn> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintGridColumn>)(this.results[1]));
            }
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetNodeParentsListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetNodeParentsListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode>)(this.results[1]));
            }
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetChildNodesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetChildNodesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode>)(this.results[1]));
            }
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetToolBarCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetToolBarCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Sitecore.PriveVo.Models.UI.PrintToolBarItem Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.UI.PrintToolBarItem)(this.results[1]));
            }
        }
        
        public Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DesktopServiceClient : System.ServiceModel.ClientBase<Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService>, Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService {
        
        private BeginOperationDelegate onBeginGetSkinDelegate;
        
        private EndOperationDelegate onEndGetSkinDelegate;
        
        private System.Threading.SendOrPostCallback onGetSkinCompletedDelegate;
        
        private BeginOperationDelegate onBeginExecuteWorkflowCommandDelegate;
        
        private EndOperationDelegate onEndExecuteWorkflowCommandDelegate;
        
        private System.Threading.SendOrPostCallback onExecuteWorkflowCommandCompletedDelegate;
        
        private BeginOperationDelegate onBeginStartWorkfowDelegate;
        
        private EndOperationDelegate onEndStartWorkfowDelegate;
        
        private System.Threading.SendOrPostCallback onStartWorkfowCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetHomePanelsDelegate;
        
        private EndOperationDelegate onEndGetHomePanelsDelegate;
        
        private System.Threading.SendOrPostCallback onGetHomePanelsCompletedDelegate;
        
        private BeginOperationDelegate onBeginSaveUserDelegate;
        
        private EndOperationDelegate onEndSaveUserDelegate;
        
        private System.Threading.SendOrPostCallback onSaveUserCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetAllLanguagesDelegate;
        
        private EndOperationDelegate onEndGetAllLanguagesDelegate;
        
        private System.Threading.SendOrPostCallback onGetAllLanguagesCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetAllSkinsDelegate;
        
        private EndOperationDelegate onEndGetAllSkinsDelegate;
        
        private System.Threading.SendOrPostCallback onGetAllSkinsCompletedDelegate;
        
        private BeginOperationDelegate onBeginChangePasswordDelegate;
        
        private EndOperationDelegate onEndChangePasswordDelegate;
        
        private System.Threading.SendOrPostCallback onChangePasswordCompletedDelegate;
        
        private BeginOperationDelegate onBeginResetAndSendPasswordDelegate;
        
        private EndOperationDelegate onEndResetAndSendPasswordDelegate;
        
        private System.Threading.SendOrPostCallback onResetAndSendPasswordCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetLocalizationMessagesDelegate;
        
        private EndOperationDelegate onEndGetLocalizationMessagesDelegate;
        
        private System.Threading.SendOrPostCallback onGetLocalizationMessagesCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetGridColumnsDelegate;
        
        private EndOperationDelegate onEndGetGridColumnsDelegate;
        
        private System.Threading.SendOrPostCallback onGetGridColumnsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetNodeParentsListDelegate;
        
        private EndOperationDelegate onEndGetNodeParentsListDelegate;
        
        private System.Threading.SendOrPostCallback onGetNodeParentsListCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetChildNodesDelegate;
        
        private EndOperationDelegate onEndGetChildNodesDelegate;
        
        private System.Threading.SendOrPostCallback onGetChildNodesCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetToolBarDelegate;
        
        private EndOperationDelegate onEndGetToolBarDelegate;
        
        private System.Threading.SendOrPostCallback onGetToolBarCompletedDelegate;
        
        private BeginOperationDelegate onBeginOpenDelegate;
        
        private EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private BeginOperationDelegate onBeginCloseDelegate;
        
        private EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public event System.EventHandler<GetSkinCompletedEventArgs> GetSkinCompleted;
        
        public event System.EventHandler<ExecuteWorkflowCommandCompletedEventArgs> ExecuteWorkflowCommandCompleted;
        
        public event System.EventHandler<StartWorkfowCompletedEventArgs> StartWorkfowCompleted;
        
        public event System.EventHandler<GetHomePanelsCompletedEventArgs> GetHomePanelsCompleted;
        
        public event System.EventHandler<SaveUserCompletedEventArgs> SaveUserCompleted;
        
        public event System.EventHandler<GetAllLanguagesCompletedEventArgs> GetAllLanguagesCompleted;
        
        public event System.EventHandler<GetAllSkinsCompletedEventArgs> GetAllSkinsCompleted;
        
        public event System.EventHandler<ChangePasswordCompletedEventArgs> ChangePasswordCompleted;
        
        public event System.EventHandler<ResetAndSendPasswordCompletedEventArgs> ResetAndSendPasswordCompleted;
        
        public event System.EventHandler<GetLocalizationMessagesCompletedEventArgs> GetLocalizationMessagesCompleted;
        
        public event System.EventHandler<GetGridColumnsCompletedEventArgs> GetGridColumnsCompleted;
        
        public event System.EventHandler<GetNodeParentsListCompletedEventArgs> GetNodeParentsListCompleted;
        
        public event System.EventHandler<GetChildNodesCompletedEventArgs> GetChildNodesCompleted;
        
        public event System.EventHandler<GetToolBarCompletedEventArgs> GetToolBarCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        public DesktopServiceClient() {
        }
        
        public DesktopServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DesktopServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DesktopServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DesktopServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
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
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCo" +
                            "okieContainerBindingElement.");
                }
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.BeginGetSkin(string userName, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSkin(userName, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Sitecore.PriveVo.Models.Skin.SkinItem Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.EndGetSkin(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetSkin(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetSkin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            string userId = ((string)(inValues[1]));
            return ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).BeginGetSkin(userName, userId, callback, asyncState);
        }
        
        private object[] OnEndGetSkin(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage;
            Sitecore.PriveVo.Models.Skin.SkinItem retVal = ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).EndGetSkin(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnGetSkinCompleted(object state) {
            if ((this.GetSkinCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetSkinCompleted(this, new GetSkinCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSkinAsync(string userName, string userId) {
            this.GetSkinAsync(userName, userId, null);
        }
        
        public void GetSkinAsync(string userName, string userId, object userState) {
            if ((this.onBeginGetSkinDelegate == null)) {
                this.onBeginGetSkinDelegate = new BeginOperationDelegate(this.OnBeginGetSkin);
            }
            if ((this.onEndGetSkinDelegate == null)) {
                this.onEndGetSkinDelegate = new EndOperationDelegate(this.OnEndGetSkin);
            }
            if ((this.onGetSkinCompletedDelegate == null)) {
                this.onGetSkinCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSkinCompleted);
            }
            base.InvokeAsync(this.onBeginGetSkinDelegate, new object[] {
                        userName,
                        userId}, this.onEndGetSkinDelegate, this.onGetSkinCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.BeginExecuteWorkflowCommand(System.Guid itemID, string commandID, string comment, string userID, string contentLanguage, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExecuteWorkflowCommand(itemID, commandID, comment, userID, contentLanguage, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.EndExecuteWorkflowCommand(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndExecuteWorkflowCommand(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginExecuteWorkflowCommand(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid itemID = ((System.Guid)(inValues[0]));
            string commandID = ((string)(inValues[1]));
            string comment = ((string)(inValues[2]));
            string userID = ((string)(inValues[3]));
            string contentLanguage = ((string)(inValues[4]));
            return ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).BeginExecuteWorkflowCommand(itemID, commandID, comment, userID, contentLanguage, callback, asyncState);
        }
        
        private object[] OnEndExecuteWorkflowCommand(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage;
            bool retVal = ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).EndExecuteWorkflowCommand(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnExecuteWorkflowCommandCompleted(object state) {
            if ((this.ExecuteWorkflowCommandCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ExecuteWorkflowCommandCompleted(this, new ExecuteWorkflowCommandCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExecuteWorkflowCommandAsync(System.Guid itemID, string commandID, string comment, string userID, string contentLanguage) {
            this.ExecuteWorkflowCommandAsync(itemID, commandID, comment, userID, contentLanguage, null);
        }
        
        public void ExecuteWorkflowCommandAsync(System.Guid itemID, string commandID, string comment, string userID, string contentLanguage, object userState) {
            if ((this.onBeginExecuteWorkflowCommandDelegate == null)) {
                this.onBeginExecuteWorkflowCommandDelegate = new BeginOperationDelegate(this.OnBeginExecuteWorkflowCommand);
            }
            if ((this.onEndExecuteWorkflowCommandDelegate == null)) {
                this.onEndExecuteWorkflowCommandDelegate = new EndOperationDelegate(this.OnEndExecuteWorkflowCommand);
            }
            if ((this.onExecuteWorkflowCommandCompletedDelegate == null)) {
                this.onExecuteWorkflowCommandCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExecuteWorkflowCommandCompleted);
            }
            base.InvokeAsync(this.onBeginExecuteWorkflowCommandDelegate, new object[] {
                        itemID,
                        commandID,
                        comment,
                        userID,
                        contentLanguage}, this.onEndExecuteWorkflowCommandDelegate, this.onExecuteWorkflowCommandCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.BeginStartWorkfow(System.Guid itemID, string userName, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStartWorkfow(itemID, userName, contentLanguage, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.EndStartWorkfow(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndStartWorkfow(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginStartWorkfow(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid itemID = ((System.Guid)(inValues[0]));
            string userName = ((string)(inValues[1]));
            string contentLanguage = ((string)(inValues[2]));
            string userId = ((string)(inValues[3]));
            return ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).BeginStartWorkfow(itemID, userName, contentLanguage, userId, callback, asyncState);
        }
        
        private object[] OnEndStartWorkfow(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage;
            string retVal = ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).EndStartWorkfow(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnStartWorkfowCompleted(object state) {
            if ((this.StartWorkfowCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.StartWorkfowCompleted(this, new StartWorkfowCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void StartWorkfowAsync(System.Guid itemID, string userName, string contentLanguage, string userId) {
            this.StartWorkfowAsync(itemID, userName, contentLanguage, userId, null);
        }
        
        public void StartWorkfowAsync(System.Guid itemID, string userName, string contentLanguage, string userId, object userState) {
            if ((this.onBeginStartWorkfowDelegate == null)) {
                this.onBeginStartWorkfowDelegate = new BeginOperationDelegate(this.OnBeginStartWorkfow);
            }
            if ((this.onEndStartWorkfowDelegate == null)) {
                this.onEndStartWorkfowDelegate = new EndOperationDelegate(this.OnEndStartWorkfow);
            }
            if ((this.onStartWorkfowCompletedDelegate == null)) {
                this.onStartWorkfowCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStartWorkfowCompleted);
            }
            base.InvokeAsync(this.onBeginStartWorkfowDelegate, new object[] {
                        itemID,
                        userName,
                        contentLanguage,
                        userId}, this.onEndStartWorkfowDelegate, this.onStartWorkfowCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.BeginGetHomePanels(string userName, string clientLanguage, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetHomePanels(userName, clientLanguage, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintPanel> Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.EndGetHomePanels(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetHomePanels(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetHomePanels(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            string clientLanguage = ((string)(inValues[1]));
            string userId = ((string)(inValues[2]));
            return ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).BeginGetHomePanels(userName, clientLanguage, userId, callback, asyncState);
        }
        
        private object[] OnEndGetHomePanels(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage;
            System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintPanel> retVal = ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).EndGetHomePanels(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnGetHomePanelsCompleted(object state) {
            if ((this.GetHomePanelsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetHomePanelsCompleted(this, new GetHomePanelsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetHomePanelsAsync(string userName, string clientLanguage, string userId) {
            this.GetHomePanelsAsync(userName, clientLanguage, userId, null);
        }
        
        public void GetHomePanelsAsync(string userName, string clientLanguage, string userId, object userState) {
            if ((this.onBeginGetHomePanelsDelegate == null)) {
                this.onBeginGetHomePanelsDelegate = new BeginOperationDelegate(this.OnBeginGetHomePanels);
            }
            if ((this.onEndGetHomePanelsDelegate == null)) {
                this.onEndGetHomePanelsDelegate = new EndOperationDelegate(this.OnEndGetHomePanels);
            }
            if ((this.onGetHomePanelsCompletedDelegate == null)) {
                this.onGetHomePanelsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetHomePanelsCompleted);
            }
            base.InvokeAsync(this.onBeginGetHomePanelsDelegate, new object[] {
                        userName,
                        clientLanguage,
                        userId}, this.onEndGetHomePanelsDelegate, this.onGetHomePanelsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.BeginSaveUser(Sitecore.PriveVo.Models.Common.PrintUser user, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveUser(user, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Sitecore.PriveVo.Models.Common.PrintUser Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.EndSaveUser(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndSaveUser(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginSaveUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Sitecore.PriveVo.Models.Common.PrintUser user = ((Sitecore.PriveVo.Models.Common.PrintUser)(inValues[0]));
            string userId = ((string)(inValues[1]));
            return ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).BeginSaveUser(user, userId, callback, asyncState);
        }
        
        private object[] OnEndSaveUser(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage;
            Sitecore.PriveVo.Models.Common.PrintUser retVal = ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).EndSaveUser(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnSaveUserCompleted(object state) {
            if ((this.SaveUserCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SaveUserCompleted(this, new SaveUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveUserAsync(Sitecore.PriveVo.Models.Common.PrintUser user, string userId) {
            this.SaveUserAsync(user, userId, null);
        }
        
        public void SaveUserAsync(Sitecore.PriveVo.Models.Common.PrintUser user, string userId, object userState) {
            if ((this.onBeginSaveUserDelegate == null)) {
                this.onBeginSaveUserDelegate = new BeginOperationDelegate(this.OnBeginSaveUser);
            }
            if ((this.onEndSaveUserDelegate == null)) {
                this.onEndSaveUserDelegate = new EndOperationDelegate(this.OnEndSaveUser);
            }
            if ((this.onSaveUserCompletedDelegate == null)) {
                this.onSaveUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveUserCompleted);
            }
            base.InvokeAsync(this.onBeginSaveUserDelegate, new object[] {
                        user,
                        userId}, this.onEndSaveUserDelegate, this.onSaveUserCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.BeginGetAllLanguages(string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAllLanguages(userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.LanguageItem> Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.EndGetAllLanguages(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetAllLanguages(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetAllLanguages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userId = ((string)(inValues[0]));
            return ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).BeginGetAllLanguages(userId, callback, asyncState);
        }
        
        private object[] OnEndGetAllLanguages(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage;
            System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.LanguageItem> retVal = ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).EndGetAllLanguages(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnGetAllLanguagesCompleted(object state) {
            if ((this.GetAllLanguagesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetAllLanguagesCompleted(this, new GetAllLanguagesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAllLanguagesAsync(string userId) {
            this.GetAllLanguagesAsync(userId, null);
        }
        
        public void GetAllLanguagesAsync(string userId, object userState) {
            if ((this.onBeginGetAllLanguagesDelegate == null)) {
                this.onBeginGetAllLanguagesDelegate = new BeginOperationDelegate(this.OnBeginGetAllLanguages);
            }
            if ((this.onEndGetAllLanguagesDelegate == null)) {
                this.onEndGetAllLanguagesDelegate = new EndOperationDelegate(this.OnEndGetAllLanguages);
            }
            if ((this.onGetAllLanguagesCompletedDelegate == null)) {
                this.onGetAllLanguagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAllLanguagesCompleted);
            }
            base.InvokeAsync(this.onBeginGetAllLanguagesDelegate, new object[] {
                        userId}, this.onEndGetAllLanguagesDelegate, this.onGetAllLanguagesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.BeginGetAllSkins(string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAllSkins(userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Sitecore.PriveVo.Models.Skin.SkinItem> Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.EndGetAllSkins(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetAllSkins(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetAllSkins(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userId = ((string)(inValues[0]));
            return ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).BeginGetAllSkins(userId, callback, asyncState);
        }
        
        private object[] OnEndGetAllSkins(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage;
            System.Collections.Generic.List<Sitecore.PriveVo.Models.Skin.SkinItem> retVal = ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).EndGetAllSkins(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnGetAllSkinsCompleted(object state) {
            if ((this.GetAllSkinsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetAllSkinsCompleted(this, new GetAllSkinsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAllSkinsAsync(string userId) {
            this.GetAllSkinsAsync(userId, null);
        }
        
        public void GetAllSkinsAsync(string userId, object userState) {
            if ((this.onBeginGetAllSkinsDelegate == null)) {
                this.onBeginGetAllSkinsDelegate = new BeginOperationDelegate(this.OnBeginGetAllSkins);
            }
            if ((this.onEndGetAllSkinsDelegate == null)) {
                this.onEndGetAllSkinsDelegate = new EndOperationDelegate(this.OnEndGetAllSkins);
            }
            if ((this.onGetAllSkinsCompletedDelegate == null)) {
                this.onGetAllSkinsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAllSkinsCompleted);
            }
            base.InvokeAsync(this.onBeginGetAllSkinsDelegate, new object[] {
                        userId}, this.onEndGetAllSkinsDelegate, this.onGetAllSkinsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.BeginChangePassword(string userName, string oldPass, string newPass, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginChangePassword(userName, oldPass, newPass, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.EndChangePassword(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndChangePassword(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginChangePassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            string oldPass = ((string)(inValues[1]));
            string newPass = ((string)(inValues[2]));
            string userId = ((string)(inValues[3]));
            return ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).BeginChangePassword(userName, oldPass, newPass, userId, callback, asyncState);
        }
        
        private object[] OnEndChangePassword(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage;
            bool retVal = ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).EndChangePassword(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnChangePasswordCompleted(object state) {
            if ((this.ChangePasswordCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ChangePasswordCompleted(this, new ChangePasswordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ChangePasswordAsync(string userName, string oldPass, string newPass, string userId) {
            this.ChangePasswordAsync(userName, oldPass, newPass, userId, null);
        }
        
        public void ChangePasswordAsync(string userName, string oldPass, string newPass, string userId, object userState) {
            if ((this.onBeginChangePasswordDelegate == null)) {
                this.onBeginChangePasswordDelegate = new BeginOperationDelegate(this.OnBeginChangePassword);
            }
            if ((this.onEndChangePasswordDelegate == null)) {
                this.onEndChangePasswordDelegate = new EndOperationDelegate(this.OnEndChangePassword);
            }
            if ((this.onChangePasswordCompletedDelegate == null)) {
                this.onChangePasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnChangePasswordCompleted);
            }
            base.InvokeAsync(this.onBeginChangePasswordDelegate, new object[] {
                        userName,
                        oldPass,
                        newPass,
                        userId}, this.onEndChangePasswordDelegate, this.onChangePasswordCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.BeginResetAndSendPassword(string userName, string email, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginResetAndSendPassword(userName, email, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.EndResetAndSendPassword(System.IAsyncResult result) {
            return base.Channel.EndResetAndSendPassword(result);
        }
        
        private System.IAsyncResult OnBeginResetAndSendPassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            string email = ((string)(inValues[1]));
            return ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).BeginResetAndSendPassword(userName, email, callback, asyncState);
        }
        
        private object[] OnEndResetAndSendPassword(System.IAsyncResult result) {
            bool retVal = ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).EndResetAndSendPassword(result);
            return new object[] {
                    retVal};
        }
        
        private void OnResetAndSendPasswordCompleted(object state) {
            if ((this.ResetAndSendPasswordCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ResetAndSendPasswordCompleted(this, new ResetAndSendPasswordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ResetAndSendPasswordAsync(string userName, string email) {
            this.ResetAndSendPasswordAsync(userName, email, null);
        }
        
        public void ResetAndSendPasswordAsync(string userName, string email, object userState) {
            if ((this.onBeginResetAndSendPasswordDelegate == null)) {
                this.onBeginResetAndSendPasswordDelegate = new BeginOperationDelegate(this.OnBeginResetAndSendPassword);
            }
            if ((this.onEndResetAndSendPasswordDelegate == null)) {
                this.onEndResetAndSendPasswordDelegate = new EndOperationDelegate(this.OnEndResetAndSendPassword);
            }
            if ((this.onResetAndSendPasswordCompletedDelegate == null)) {
                this.onResetAndSendPasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnResetAndSendPasswordCompleted);
            }
            base.InvokeAsync(this.onBeginResetAndSendPasswordDelegate, new object[] {
                        userName,
                        email}, this.onEndResetAndSendPasswordDelegate, this.onResetAndSendPasswordCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.BeginGetLocalizationMessages(Sitecore.PriveVo.Models.Enums.PrintApplicationType application, string clientLanguage, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLocalizationMessages(application, clientLanguage, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.Dictionary<string, string> Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.EndGetLocalizationMessages(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetLocalizationMessages(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetLocalizationMessages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Sitecore.PriveVo.Models.Enums.PrintApplicationType application = ((Sitecore.PriveVo.Models.Enums.PrintApplicationType)(inValues[0]));
            string clientLanguage = ((string)(inValues[1]));
            string userId = ((string)(inValues[2]));
            return ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).BeginGetLocalizationMessages(application, clientLanguage, userId, callback, asyncState);
        }
        
        private object[] OnEndGetLocalizationMessages(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage;
            System.Collections.Generic.Dictionary<string, string> retVal = ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).EndGetLocalizationMessages(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnGetLocalizationMessagesCompleted(object state) {
            if ((this.GetLocalizationMessagesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetLocalizationMessagesCompleted(this, new GetLocalizationMessagesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetLocalizationMessagesAsync(Sitecore.PriveVo.Models.Enums.PrintApplicationType application, string clientLanguage, string userId) {
            this.GetLocalizationMessagesAsync(application, clientLanguage, userId, null);
        }
        
        public void GetLocalizationMessagesAsync(Sitecore.PriveVo.Models.Enums.PrintApplicationType application, string clientLanguage, string userId, object userState) {
            if ((this.onBeginGetLocalizationMessagesDelegate == null)) {
                this.onBeginGetLocalizationMessagesDelegate = new BeginOperationDelegate(this.OnBeginGetLocalizationMessages);
            }
            if ((this.onEndGetLocalizationMessagesDelegate == null)) {
                this.onEndGetLocalizationMessagesDelegate = new EndOperationDelegate(this.OnEndGetLocalizationMessages);
            }
            if ((this.onGetLocalizationMessagesCompletedDelegate == null)) {
                this.onGetLocalizationMessagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLocalizationMessagesCompleted);
            }
            base.InvokeAsync(this.onBeginGetLocalizationMessagesDelegate, new object[] {
                        application,
                        clientLanguage,
                        userId}, this.onEndGetLocalizationMessagesDelegate, this.onGetLocalizationMessagesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.BeginGetGridColumns(Sitecore.PriveVo.Models.Enums.GridType gridType, string clientLanguage, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetGridColumns(gridType, clientLanguage, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintGridColumn> Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.EndGetGridColumns(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetGridColumns(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetGridColumns(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Sitecore.PriveVo.Models.Enums.GridType gridType = ((Sitecore.PriveVo.Models.Enums.GridType)(inValues[0]));
            string clientLanguage = ((string)(inValues[1]));
            string userId = ((string)(inValues[2]));
            return ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).BeginGetGridColumns(gridType, clientLanguage, userId, callback, asyncState);
        }
        
        private object[] OnEndGetGridColumns(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage;
            System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintGridColumn> retVal = ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).EndGetGridColumns(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnGetGridColumnsCompleted(object state) {
            if ((this.GetGridColumnsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetGridColumnsCompleted(this, new GetGridColumnsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetGridColumnsAsync(Sitecore.PriveVo.Models.Enums.GridType gridType, string clientLanguage, string userId) {
            this.GetGridColumnsAsync(gridType, clientLanguage, userId, null);
        }
        
        public void GetGridColumnsAsync(Sitecore.PriveVo.Models.Enums.GridType gridType, string clientLanguage, string userId, object userState) {
            if ((this.onBeginGetGridColumnsDelegate == null)) {
                this.onBeginGetGridColumnsDelegate = new BeginOperationDelegate(this.OnBeginGetGridColumns);
            }
            if ((this.onEndGetGridColumnsDelegate == null)) {
                this.onEndGetGridColumnsDelegate = new EndOperationDelegate(this.OnEndGetGridColumns);
            }
            if ((this.onGetGridColumnsCompletedDelegate == null)) {
                this.onGetGridColumnsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetGridColumnsCompleted);
            }
            base.InvokeAsync(this.onBeginGetGridColumnsDelegate, new object[] {
                        gridType,
                        clientLanguage,
                        userId}, this.onEndGetGridColumnsDelegate, this.onGetGridColumnsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.BeginGetNodeParentsList(System.Guid itemID, string userName, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNodeParentsList(itemID, userName, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.EndGetNodeParentsList(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetNodeParentsList(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetNodeParentsList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid itemID = ((System.Guid)(inValues[0]));
            string userName = ((string)(inValues[1]));
            string userId = ((string)(inValues[2]));
            return ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).BeginGetNodeParentsList(itemID, userName, userId, callback, asyncState);
        }
        
        private object[] OnEndGetNodeParentsList(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage;
            System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> retVal = ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).EndGetNodeParentsList(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnGetNodeParentsListCompleted(object state) {
            if ((this.GetNodeParentsListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetNodeParentsListCompleted(this, new GetNodeParentsListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetNodeParentsListAsync(System.Guid itemID, string userName, string userId) {
            this.GetNodeParentsListAsync(itemID, userName, userId, null);
        }
        
        public void GetNodeParentsListAsync(System.Guid itemID, string userName, string userId, object userState) {
            if ((this.onBeginGetNodeParentsListDelegate == null)) {
                this.onBeginGetNodeParentsListDelegate = new BeginOperationDelegate(this.OnBeginGetNodeParentsList);
            }
            if ((this.onEndGetNodeParentsListDelegate == null)) {
                this.onEndGetNodeParentsListDelegate = new EndOperationDelegate(this.OnEndGetNodeParentsList);
            }
            if ((this.onGetNodeParentsListCompletedDelegate == null)) {
                this.onGetNodeParentsListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNodeParentsListCompleted);
            }
            base.InvokeAsync(this.onBeginGetNodeParentsListDelegate, new object[] {
                        itemID,
                        userName,
                        userId}, this.onEndGetNodeParentsListDelegate, this.onGetNodeParentsListCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.BeginGetChildNodes(System.Guid nodeID, string userName, string contentLanguage, System.Guid rootID, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetChildNodes(nodeID, userName, contentLanguage, rootID, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.EndGetChildNodes(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetChildNodes(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetChildNodes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid nodeID = ((System.Guid)(inValues[0]));
            string userName = ((string)(inValues[1]));
            string contentLanguage = ((string)(inValues[2]));
            System.Guid rootID = ((System.Guid)(inValues[3]));
            string userId = ((string)(inValues[4]));
            return ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).BeginGetChildNodes(nodeID, userName, contentLanguage, rootID, userId, callback, asyncState);
        }
        
        private object[] OnEndGetChildNodes(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage;
            System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> retVal = ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).EndGetChildNodes(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnGetChildNodesCompleted(object state) {
            if ((this.GetChildNodesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetChildNodesCompleted(this, new GetChildNodesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetChildNodesAsync(System.Guid nodeID, string userName, string contentLanguage, System.Guid rootID, string userId) {
            this.GetChildNodesAsync(nodeID, userName, contentLanguage, rootID, userId, null);
        }
        
        public void GetChildNodesAsync(System.Guid nodeID, string userName, string contentLanguage, System.Guid rootID, string userId, object userState) {
            if ((this.onBeginGetChildNodesDelegate == null)) {
                this.onBeginGetChildNodesDelegate = new BeginOperationDelegate(this.OnBeginGetChildNodes);
            }
            if ((this.onEndGetChildNodesDelegate == null)) {
                this.onEndGetChildNodesDelegate = new EndOperationDelegate(this.OnEndGetChildNodes);
            }
            if ((this.onGetChildNodesCompletedDelegate == null)) {
                this.onGetChildNodesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetChildNodesCompleted);
            }
            base.InvokeAsync(this.onBeginGetChildNodesDelegate, new object[] {
                        nodeID,
                        userName,
                        contentLanguage,
                        rootID,
                        userId}, this.onEndGetChildNodesDelegate, this.onGetChildNodesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.BeginGetToolBar(string userName, string clientLanguage, Sitecore.PriveVo.Models.Enums.PrintToolbar menuType, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetToolBar(userName, clientLanguage, menuType, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Sitecore.PriveVo.Models.UI.PrintToolBarItem Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService.EndGetToolBar(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetToolBar(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetToolBar(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            string clientLanguage = ((string)(inValues[1]));
            Sitecore.PriveVo.Models.Enums.PrintToolbar menuType = ((Sitecore.PriveVo.Models.Enums.PrintToolbar)(inValues[2]));
            string userId = ((string)(inValues[3]));
            return ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).BeginGetToolBar(userName, clientLanguage, menuType, userId, callback, asyncState);
        }
        
        private object[] OnEndGetToolBar(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage;
            Sitecore.PriveVo.Models.UI.PrintToolBarItem retVal = ((Sitecore.PriveVo.WebServices.Proxy.DesktopService.DesktopService)(this)).EndGetToolBar(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnGetToolBarCompleted(object state) {
            if ((this.GetToolBarCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetToolBarCompleted(this, new GetToolBarCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetToolBarAsync(string userName, string clientLanguage, Sitecore.PriveVo.Models.Enums.PrintToolbar menuType, string userId) {
            this.GetToolBarAsync(userName, clientLanguage, menuType, userId, null);
        }
        
        public void GetToolBarAsync(string userName, string clientLanguage, Sitecore.PriveVo.Models.Enums.PrintToolbar menuType, string userId, object userState) {
            if ((this.onBeginGetToolBarDelegate == null)) {
                this.onBeginGetToolBarDelegate = new BeginOperationDelegate(this.OnBeginGetToolBar);
            }
            if ((this.onEndGetToolBarDelegate == null)) {
                this.onEndGetToolBarDelegate = new EndOperationDelegate(this.OnEndGetToolBar);
            }
            if ((this.onGetToolBarCompletedDelegate == null)) {
                this.onGetToolBarCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetToolBarCompleted);
            }
            base.InvokeAsync(this.onBeginGetToolBarDelegate, new object[] {
                        userName,
                        clientLanguage,
                        menuType,
                        userId}, this.onEndGetToolBarDelegate, this.onGetToolBarCompletedDelegate, userState);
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
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new EndOperationDelegate(this.OnEndOpen);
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
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override DesktopService CreateChannel() {
            return new DesktopServiceClientChannel(this);
        }
        
        private class DesktopServiceClientChannel : ChannelBase<DesktopService>, DesktopService {
            
            public DesktopServiceClientChannel(System.ServiceModel.ClientBase<DesktopService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginGetSkin(string userName, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = userName;
                _args[1] = userId;
                System.IAsyncResult _result = base.BeginInvoke("GetSkin", _args, callback, asyncState);
                return _result;
            }
            
            public Sitecore.PriveVo.Models.Skin.SkinItem EndGetSkin(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                Sitecore.PriveVo.Models.Skin.SkinItem _result = ((Sitecore.PriveVo.Models.Skin.SkinItem)(base.EndInvoke("GetSkin", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginExecuteWorkflowCommand(System.Guid itemID, string commandID, string comment, string userID, string contentLanguage, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = itemID;
                _args[1] = commandID;
                _args[2] = comment;
                _args[3] = userID;
                _args[4] = contentLanguage;
                System.IAsyncResult _result = base.BeginInvoke("ExecuteWorkflowCommand", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndExecuteWorkflowCommand(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                bool _result = ((bool)(base.EndInvoke("ExecuteWorkflowCommand", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginStartWorkfow(System.Guid itemID, string userName, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = itemID;
                _args[1] = userName;
                _args[2] = contentLanguage;
                _args[3] = userId;
                System.IAsyncResult _result = base.BeginInvoke("StartWorkfow", _args, callback, asyncState);
                return _result;
            }
            
            public string EndStartWorkfow(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                string _result = ((string)(base.EndInvoke("StartWorkfow", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetHomePanels(string userName, string clientLanguage, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = userName;
                _args[1] = clientLanguage;
                _args[2] = userId;
                System.IAsyncResult _result = base.BeginInvoke("GetHomePanels", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintPanel> EndGetHomePanels(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintPanel> _result = ((System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintPanel>)(base.EndInvoke("GetHomePanels", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginSaveUser(Sitecore.PriveVo.Models.Common.PrintUser user, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = user;
                _args[1] = userId;
                System.IAsyncResult _result = base.BeginInvoke("SaveUser", _args, callback, asyncState);
                return _result;
            }
            
            public Sitecore.PriveVo.Models.Common.PrintUser EndSaveUser(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                Sitecore.PriveVo.Models.Common.PrintUser _result = ((Sitecore.PriveVo.Models.Common.PrintUser)(base.EndInvoke("SaveUser", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetAllLanguages(string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = userId;
                System.IAsyncResult _result = base.BeginInvoke("GetAllLanguages", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.LanguageItem> EndGetAllLanguages(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.LanguageItem> _result = ((System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.LanguageItem>)(base.EndInvoke("GetAllLanguages", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetAllSkins(string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = userId;
                System.IAsyncResult _result = base.BeginInvoke("GetAllSkins", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Sitecore.PriveVo.Models.Skin.SkinItem> EndGetAllSkins(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                System.Collections.Generic.List<Sitecore.PriveVo.Models.Skin.SkinItem> _result = ((System.Collections.Generic.List<Sitecore.PriveVo.Models.Skin.SkinItem>)(base.EndInvoke("GetAllSkins", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginChangePassword(string userName, string oldPass, string newPass, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = userName;
                _args[1] = oldPass;
                _args[2] = newPass;
                _args[3] = userId;
                System.IAsyncResult _result = base.BeginInvoke("ChangePassword", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndChangePassword(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                bool _result = ((bool)(base.EndInvoke("ChangePassword", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginResetAndSendPassword(string userName, string email, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = userName;
                _args[1] = email;
                System.IAsyncResult _result = base.BeginInvoke("ResetAndSendPassword", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndResetAndSendPassword(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("ResetAndSendPassword", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetLocalizationMessages(Sitecore.PriveVo.Models.Enums.PrintApplicationType application, string clientLanguage, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = application;
                _args[1] = clientLanguage;
                _args[2] = userId;
                System.IAsyncResult _result = base.BeginInvoke("GetLocalizationMessages", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.Dictionary<string, string> EndGetLocalizationMessages(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                System.Collections.Generic.Dictionary<string, string> _result = ((System.Collections.Generic.Dictionary<string, string>)(base.EndInvoke("GetLocalizationMessages", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetGridColumns(Sitecore.PriveVo.Models.Enums.GridType gridType, string clientLanguage, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = gridType;
                _args[1] = clientLanguage;
                _args[2] = userId;
                System.IAsyncResult _result = base.BeginInvoke("GetGridColumns", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintGridColumn> EndGetGridColumns(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintGridColumn> _result = ((System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintGridColumn>)(base.EndInvoke("GetGridColumns", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetNodeParentsList(System.Guid itemID, string userName, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = itemID;
                _args[1] = userName;
                _args[2] = userId;
                System.IAsyncResult _result = base.BeginInvoke("GetNodeParentsList", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> EndGetNodeParentsList(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> _result = ((System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode>)(base.EndInvoke("GetNodeParentsList", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetChildNodes(System.Guid nodeID, string userName, string contentLanguage, System.Guid rootID, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = nodeID;
                _args[1] = userName;
                _args[2] = contentLanguage;
                _args[3] = rootID;
                _args[4] = userId;
                System.IAsyncResult _result = base.BeginInvoke("GetChildNodes", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> EndGetChildNodes(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> _result = ((System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode>)(base.EndInvoke("GetChildNodes", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetToolBar(string userName, string clientLanguage, Sitecore.PriveVo.Models.Enums.PrintToolbar menuType, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = userName;
                _args[1] = clientLanguage;
                _args[2] = menuType;
                _args[3] = userId;
                System.IAsyncResult _result = base.BeginInvoke("GetToolBar", _args, callback, asyncState);
                return _result;
            }
            
            public Sitecore.PriveVo.Models.UI.PrintToolBarItem EndGetToolBar(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                Sitecore.PriveVo.Models.UI.PrintToolBarItem _result = ((Sitecore.PriveVo.Models.UI.PrintToolBarItem)(base.EndInvoke("GetToolBar", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
        }
    }
}
