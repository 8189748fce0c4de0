namespace Sitecore.PriveVo.WebServices.Proxy.DesktopService {
    /// <summary>
    /// Desktop Service interface
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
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
}
