namespace Sitecore.PriveVo.WebServices.Proxy.MediaService {
    using System;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Sitecore.PriveVo.Models.Meta;
    using Sitecore.PriveVo.Models.Enums;
    using Sitecore.PriveVo.Models.Common;
    using Sitecore.PriveVo.Models.UI;
    using Sitecore.PriveVo.Models.ProcessingJobs;
    using Sitecore.PriveVo.Models.ImageOperations;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MediaServiceClient : System.ServiceModel.ClientBase<Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService>, Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService {
        #region ASync Declarations

        private BeginOperationDelegate onBeginGetUserLanguageDelegate;

        private EndOperationDelegate onEndGetUserLanguageDelegate;

        private System.Threading.SendOrPostCallback onGetUserLanguageCompletedDelegate;

        private BeginOperationDelegate onBeginGetQualifiedUserNameDelegate;

        private EndOperationDelegate onEndGetQualifiedUserNameDelegate;

        private System.Threading.SendOrPostCallback onGetQualifiedUserNameCompletedDelegate;

        private BeginOperationDelegate onBeginGetFullNameDelegate;

        private EndOperationDelegate onEndGetFullNameDelegate;

        private System.Threading.SendOrPostCallback onGetFullNameCompletedDelegate;

        private BeginOperationDelegate onBeginGetWarningMessageDelegate;

        private EndOperationDelegate onEndGetWarningMessageDelegate;

        private System.Threading.SendOrPostCallback onGetWarningMessageCompletedDelegate;

        private BeginOperationDelegate onBeginGetMediaProcessingJobByIDDelegate;

        private EndOperationDelegate onEndGetMediaProcessingJobByIDDelegate;

        private System.Threading.SendOrPostCallback onGetMediaProcessingJobByIDCompletedDelegate;

        private BeginOperationDelegate onBeginAddConvertedImageDelegate;

        private EndOperationDelegate onEndAddConvertedImageDelegate;

        private System.Threading.SendOrPostCallback onAddConvertedImageCompletedDelegate;

        private BeginOperationDelegate onBeginGetImageTreeDelegate;

        private EndOperationDelegate onEndGetImageTreeDelegate;

        private System.Threading.SendOrPostCallback onGetImageTreeCompletedDelegate;

        private BeginOperationDelegate onBeginGetChildNodesDelegate;

        private EndOperationDelegate onEndGetChildNodesDelegate;

        private System.Threading.SendOrPostCallback onGetChildNodesCompletedDelegate;

        private BeginOperationDelegate onBeginSearchDelegate;

        private EndOperationDelegate onEndSearchDelegate;

        private System.Threading.SendOrPostCallback onSearchCompletedDelegate;

        private BeginOperationDelegate onBeginCopyImageToDelegate;

        private EndOperationDelegate onEndCopyImageToDelegate;

        private System.Threading.SendOrPostCallback onCopyImageToCompletedDelegate;

        private BeginOperationDelegate onBeginEnsureItemVersionDelegate;

        private EndOperationDelegate onEndEnsureItemVersionDelegate;

        private System.Threading.SendOrPostCallback onEnsureItemVersionCompletedDelegate;

        private BeginOperationDelegate onBeginCopyImageForWebDelegate;

        private EndOperationDelegate onEndCopyImageForWebDelegate;

        private System.Threading.SendOrPostCallback onCopyImageForWebCompletedDelegate;

        private BeginOperationDelegate onBeginMoveImageToDelegate;

        private EndOperationDelegate onEndMoveImageToDelegate;

        private System.Threading.SendOrPostCallback onMoveImageToCompletedDelegate;

        private BeginOperationDelegate onBeginMoveItemDelegate;

        private EndOperationDelegate onEndMoveItemDelegate;

        private System.Threading.SendOrPostCallback onMoveItemCompletedDelegate;

        private BeginOperationDelegate onBeginRenameItemDelegate;

        private EndOperationDelegate onEndRenameItemDelegate;

        private System.Threading.SendOrPostCallback onRenameItemCompletedDelegate;

        private BeginOperationDelegate onBeginDeleteItemDelegate;

        private EndOperationDelegate onEndDeleteItemDelegate;

        private System.Threading.SendOrPostCallback onDeleteItemCompletedDelegate;

        private BeginOperationDelegate onBeginCreateMetaFieldsDelegate;

        private EndOperationDelegate onEndCreateMetaFieldsDelegate;

        private System.Threading.SendOrPostCallback onCreateMetaFieldsCompletedDelegate;

        private BeginOperationDelegate onBeginCreateFolderDelegate;

        private EndOperationDelegate onEndCreateFolderDelegate;

        private System.Threading.SendOrPostCallback onCreateFolderCompletedDelegate;

        private BeginOperationDelegate onBeginMoveFolderToDelegate;

        private EndOperationDelegate onEndMoveFolderToDelegate;

        private System.Threading.SendOrPostCallback onMoveFolderToCompletedDelegate;

        private BeginOperationDelegate onBeginCopyFolderToDelegate;

        private EndOperationDelegate onEndCopyFolderToDelegate;

        private System.Threading.SendOrPostCallback onCopyFolderToCompletedDelegate;

        private BeginOperationDelegate onBeginGetEmptyMetaItemsListDelegate;

        private EndOperationDelegate onEndGetEmptyMetaItemsListDelegate;

        private System.Threading.SendOrPostCallback onGetEmptyMetaItemsListCompletedDelegate;

        private BeginOperationDelegate onBeginCreateSoapMessageDelegate;

        private EndOperationDelegate onEndCreateSoapMessageDelegate;

        private System.Threading.SendOrPostCallback onCreateSoapMessageCompletedDelegate;

        private BeginOperationDelegate onBeginGetMediaProcessingJobsDelegate;

        private EndOperationDelegate onEndGetMediaProcessingJobsDelegate;

        private System.Threading.SendOrPostCallback onGetMediaProcessingJobsCompletedDelegate;

        private BeginOperationDelegate onBeginConvertDelegate;

        private EndOperationDelegate onEndConvertDelegate;

        private System.Threading.SendOrPostCallback onConvertCompletedDelegate;

        private BeginOperationDelegate onBeginGetWorkboxDelegate;

        private EndOperationDelegate onEndGetWorkboxDelegate;

        private System.Threading.SendOrPostCallback onGetWorkboxCompletedDelegate;

        private BeginOperationDelegate onBeginGetImageEditorSettingsDelegate;

        private EndOperationDelegate onEndGetImageEditorSettingsDelegate;

        private System.Threading.SendOrPostCallback onGetImageEditorSettingsCompletedDelegate;

        private BeginOperationDelegate onBeginGetMetaTreeNodeDelegate;

        private EndOperationDelegate onEndGetMetaTreeNodeDelegate;

        private System.Threading.SendOrPostCallback onGetMetaTreeNodeCompletedDelegate;

        private BeginOperationDelegate onBeginItemHasReferencesDelegate;

        private EndOperationDelegate onEndItemHasReferencesDelegate;

        private System.Threading.SendOrPostCallback onItemHasReferencesCompletedDelegate;

        private BeginOperationDelegate onBeginOpenDelegate;

        private EndOperationDelegate onEndOpenDelegate;

        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;

        private BeginOperationDelegate onBeginCloseDelegate;

        private EndOperationDelegate onEndCloseDelegate;

        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        #endregion

        public MediaServiceClient() {
        }

        public MediaServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public MediaServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public MediaServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public MediaServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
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
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an" +
                            " HttpCookieContainerBindingElement.");
                }
            }
        }

        public event System.EventHandler<GetUserLanguageCompletedEventArgs> GetUserLanguageCompleted;

        public event System.EventHandler<GetQualifiedUserNameCompletedEventArgs> GetQualifiedUserNameCompleted;

        public event System.EventHandler<GetFullNameCompletedEventArgs> GetFullNameCompleted;

        public event System.EventHandler<GetWarningMessageCompletedEventArgs> GetWarningMessageCompleted;

        public event System.EventHandler<GetMediaProcessingJobByIDCompletedEventArgs> GetMediaProcessingJobByIDCompleted;

        public event System.EventHandler<AddConvertedImageCompletedEventArgs> AddConvertedImageCompleted;

        public event System.EventHandler<GetImageTreeCompletedEventArgs> GetImageTreeCompleted;

        public event System.EventHandler<GetChildNodesCompletedEventArgs> GetChildNodesCompleted;

        public event System.EventHandler<SearchCompletedEventArgs> SearchCompleted;

        public event System.EventHandler<CopyImageToCompletedEventArgs> CopyImageToCompleted;

        public event System.EventHandler<EnsureItemVersionCompletedEventArgs> EnsureItemVersionCompleted;

        public event System.EventHandler<CopyImageForWebCompletedEventArgs> CopyImageForWebCompleted;

        public event System.EventHandler<MoveImageToCompletedEventArgs> MoveImageToCompleted;

        public event System.EventHandler<MoveItemCompletedEventArgs> MoveItemCompleted;

        public event System.EventHandler<RenameItemCompletedEventArgs> RenameItemCompleted;

        public event System.EventHandler<DeleteItemCompletedEventArgs> DeleteItemCompleted;

        public event System.EventHandler<CreateMetaFieldsCompletedEventArgs> CreateMetaFieldsCompleted;

        public event System.EventHandler<CreateFolderCompletedEventArgs> CreateFolderCompleted;

        public event System.EventHandler<MoveFolderToCompletedEventArgs> MoveFolderToCompleted;

        public event System.EventHandler<CopyFolderToCompletedEventArgs> CopyFolderToCompleted;

        public event System.EventHandler<GetEmptyMetaItemsListCompletedEventArgs> GetEmptyMetaItemsListCompleted;

        public event System.EventHandler<CreateSoapMessageCompletedEventArgs> CreateSoapMessageCompleted;

        public event System.EventHandler<GetMediaProcessingJobsCompletedEventArgs> GetMediaProcessingJobsCompleted;

        public event System.EventHandler<ConvertCompletedEventArgs> ConvertCompleted;

        public event System.EventHandler<GetWorkboxCompletedEventArgs> GetWorkboxCompleted;

        public event System.EventHandler<GetImageEditorSettingsCompletedEventArgs> GetImageEditorSettingsCompleted;

        public event System.EventHandler<GetMetaTreeNodeCompletedEventArgs> GetMetaTreeNodeCompleted;

        public event System.EventHandler<ItemHasReferencesCompletedEventArgs> ItemHasReferencesCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        #region Asynchronous Methods
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginGetUserLanguage(string userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserLanguage(userID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndGetUserLanguage(System.IAsyncResult result) {
            return base.Channel.EndGetUserLanguage(result);
        }
        
        private System.IAsyncResult OnBeginGetUserLanguage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userID = ((string)(inValues[0]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginGetUserLanguage(userID, callback, asyncState);
        }
        
        private object[] OnEndGetUserLanguage(System.IAsyncResult result) {
            string retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndGetUserLanguage(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetUserLanguageCompleted(object state) {
            if ((this.GetUserLanguageCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetUserLanguageCompleted(this, new GetUserLanguageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetUserLanguageAsync(string userID) {
            this.GetUserLanguageAsync(userID, null);
        }
        
        public void GetUserLanguageAsync(string userID, object userState) {
            if ((this.onBeginGetUserLanguageDelegate == null)) {
                this.onBeginGetUserLanguageDelegate = new BeginOperationDelegate(this.OnBeginGetUserLanguage);
            }
            if ((this.onEndGetUserLanguageDelegate == null)) {
                this.onEndGetUserLanguageDelegate = new EndOperationDelegate(this.OnEndGetUserLanguage);
            }
            if ((this.onGetUserLanguageCompletedDelegate == null)) {
                this.onGetUserLanguageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserLanguageCompleted);
            }
            base.InvokeAsync(this.onBeginGetUserLanguageDelegate, new object[] {
                        userID}, this.onEndGetUserLanguageDelegate, this.onGetUserLanguageCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginGetQualifiedUserName(string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetQualifiedUserName(userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndGetQualifiedUserName(System.IAsyncResult result) {
            return base.Channel.EndGetQualifiedUserName(result);
        }
        
        private System.IAsyncResult OnBeginGetQualifiedUserName(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userId = ((string)(inValues[0]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginGetQualifiedUserName(userId, callback, asyncState);
        }
        
        private object[] OnEndGetQualifiedUserName(System.IAsyncResult result) {
            string retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndGetQualifiedUserName(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetQualifiedUserNameCompleted(object state) {
            if ((this.GetQualifiedUserNameCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetQualifiedUserNameCompleted(this, new GetQualifiedUserNameCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetQualifiedUserNameAsync(string userId) {
            this.GetQualifiedUserNameAsync(userId, null);
        }
        
        public void GetQualifiedUserNameAsync(string userId, object userState) {
            if ((this.onBeginGetQualifiedUserNameDelegate == null)) {
                this.onBeginGetQualifiedUserNameDelegate = new BeginOperationDelegate(this.OnBeginGetQualifiedUserName);
            }
            if ((this.onEndGetQualifiedUserNameDelegate == null)) {
                this.onEndGetQualifiedUserNameDelegate = new EndOperationDelegate(this.OnEndGetQualifiedUserName);
            }
            if ((this.onGetQualifiedUserNameCompletedDelegate == null)) {
                this.onGetQualifiedUserNameCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetQualifiedUserNameCompleted);
            }
            base.InvokeAsync(this.onBeginGetQualifiedUserNameDelegate, new object[] {
                        userId}, this.onEndGetQualifiedUserNameDelegate, this.onGetQualifiedUserNameCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginGetFullName(string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetFullName(userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndGetFullName(System.IAsyncResult result) {
            return base.Channel.EndGetFullName(result);
        }
        
        private System.IAsyncResult OnBeginGetFullName(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userId = ((string)(inValues[0]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginGetFullName(userId, callback, asyncState);
        }
        
        private object[] OnEndGetFullName(System.IAsyncResult result) {
            string retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndGetFullName(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetFullNameCompleted(object state) {
            if ((this.GetFullNameCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetFullNameCompleted(this, new GetFullNameCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetFullNameAsync(string userId) {
            this.GetFullNameAsync(userId, null);
        }
        
        public void GetFullNameAsync(string userId, object userState) {
            if ((this.onBeginGetFullNameDelegate == null)) {
                this.onBeginGetFullNameDelegate = new BeginOperationDelegate(this.OnBeginGetFullName);
            }
            if ((this.onEndGetFullNameDelegate == null)) {
                this.onEndGetFullNameDelegate = new EndOperationDelegate(this.OnEndGetFullName);
            }
            if ((this.onGetFullNameCompletedDelegate == null)) {
                this.onGetFullNameCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFullNameCompleted);
            }
            base.InvokeAsync(this.onBeginGetFullNameDelegate, new object[] {
                        userId}, this.onEndGetFullNameDelegate, this.onGetFullNameCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginGetWarningMessage(string path, string userName, string clientLanguage, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetWarningMessage(path, userName, clientLanguage, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndGetWarningMessage(System.IAsyncResult result) {
            return base.Channel.EndGetWarningMessage(result);
        }
        
        private System.IAsyncResult OnBeginGetWarningMessage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string path = ((string)(inValues[0]));
            string userName = ((string)(inValues[1]));
            string clientLanguage = ((string)(inValues[2]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginGetWarningMessage(path, userName, clientLanguage, callback, asyncState);
        }
        
        private object[] OnEndGetWarningMessage(System.IAsyncResult result) {
            string retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndGetWarningMessage(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetWarningMessageCompleted(object state) {
            if ((this.GetWarningMessageCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetWarningMessageCompleted(this, new GetWarningMessageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetWarningMessageAsync(string path, string userName, string clientLanguage) {
            this.GetWarningMessageAsync(path, userName, clientLanguage, null);
        }
        
        public void GetWarningMessageAsync(string path, string userName, string clientLanguage, object userState) {
            if ((this.onBeginGetWarningMessageDelegate == null)) {
                this.onBeginGetWarningMessageDelegate = new BeginOperationDelegate(this.OnBeginGetWarningMessage);
            }
            if ((this.onEndGetWarningMessageDelegate == null)) {
                this.onEndGetWarningMessageDelegate = new EndOperationDelegate(this.OnEndGetWarningMessage);
            }
            if ((this.onGetWarningMessageCompletedDelegate == null)) {
                this.onGetWarningMessageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWarningMessageCompleted);
            }
            base.InvokeAsync(this.onBeginGetWarningMessageDelegate, new object[] {
                        path,
                        userName,
                        clientLanguage}, this.onEndGetWarningMessageDelegate, this.onGetWarningMessageCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginGetMediaProcessingJobByID(string jobId, string language, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMediaProcessingJobByID(jobId, language, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJob Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndGetMediaProcessingJobByID(System.IAsyncResult result) {
            return base.Channel.EndGetMediaProcessingJobByID(result);
        }
        
        private System.IAsyncResult OnBeginGetMediaProcessingJobByID(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string jobId = ((string)(inValues[0]));
            string language = ((string)(inValues[1]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginGetMediaProcessingJobByID(jobId, language, callback, asyncState);
        }
        
        private object[] OnEndGetMediaProcessingJobByID(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJob retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndGetMediaProcessingJobByID(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMediaProcessingJobByIDCompleted(object state) {
            if ((this.GetMediaProcessingJobByIDCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetMediaProcessingJobByIDCompleted(this, new GetMediaProcessingJobByIDCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMediaProcessingJobByIDAsync(string jobId, string language) {
            this.GetMediaProcessingJobByIDAsync(jobId, language, null);
        }
        
        public void GetMediaProcessingJobByIDAsync(string jobId, string language, object userState) {
            if ((this.onBeginGetMediaProcessingJobByIDDelegate == null)) {
                this.onBeginGetMediaProcessingJobByIDDelegate = new BeginOperationDelegate(this.OnBeginGetMediaProcessingJobByID);
            }
            if ((this.onEndGetMediaProcessingJobByIDDelegate == null)) {
                this.onEndGetMediaProcessingJobByIDDelegate = new EndOperationDelegate(this.OnEndGetMediaProcessingJobByID);
            }
            if ((this.onGetMediaProcessingJobByIDCompletedDelegate == null)) {
                this.onGetMediaProcessingJobByIDCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMediaProcessingJobByIDCompleted);
            }
            base.InvokeAsync(this.onBeginGetMediaProcessingJobByIDDelegate, new object[] {
                        jobId,
                        language}, this.onEndGetMediaProcessingJobByIDDelegate, this.onGetMediaProcessingJobByIDCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginAddConvertedImage(byte[] bytesArray, string fileName, string parentItemPath, string clientLanguage, string contentLanguage, string originalFilePath, string processID, string processStatus, string metaFields, string iccImageName, string userID, bool deleteFiles, string previewExt, byte[] highResBytesArray, string referencedItemID, bool noReplace, string highResExtension, int originalWidth, int originalHeight, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddConvertedImage(bytesArray, fileName, parentItemPath, clientLanguage, contentLanguage, originalFilePath, processID, processStatus, metaFields, iccImageName, userID, deleteFiles, previewExt, highResBytesArray, referencedItemID, noReplace, highResExtension, originalWidth, originalHeight, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndAddConvertedImage(System.IAsyncResult result) {
            return base.Channel.EndAddConvertedImage(result);
        }
        
        private System.IAsyncResult OnBeginAddConvertedImage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] bytesArray = ((byte[])(inValues[0]));
            string fileName = ((string)(inValues[1]));
            string parentItemPath = ((string)(inValues[2]));
            string clientLanguage = ((string)(inValues[3]));
            string contentLanguage = ((string)(inValues[4]));
            string originalFilePath = ((string)(inValues[5]));
            string processID = ((string)(inValues[6]));
            string processStatus = ((string)(inValues[7]));
            string metaFields = ((string)(inValues[8]));
            string iccImageName = ((string)(inValues[9]));
            string userID = ((string)(inValues[10]));
            bool deleteFiles = ((bool)(inValues[11]));
            string previewExt = ((string)(inValues[12]));
            byte[] highResBytesArray = ((byte[])(inValues[13]));
            string referencedItemID = ((string)(inValues[14]));
            bool noReplace = ((bool)(inValues[15]));
            string highResExtension = ((string)(inValues[16]));
            int originalWidth = ((int)(inValues[17]));
            int originalHeight = ((int)(inValues[18]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginAddConvertedImage(bytesArray, fileName, parentItemPath, clientLanguage, contentLanguage, originalFilePath, processID, processStatus, metaFields, iccImageName, userID, deleteFiles, previewExt, highResBytesArray, referencedItemID, noReplace, highResExtension, originalWidth, originalHeight, callback, asyncState);
        }
        
        private object[] OnEndAddConvertedImage(System.IAsyncResult result) {
            string retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndAddConvertedImage(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddConvertedImageCompleted(object state) {
            if ((this.AddConvertedImageCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddConvertedImageCompleted(this, new AddConvertedImageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddConvertedImageAsync(byte[] bytesArray, string fileName, string parentItemPath, string clientLanguage, string contentLanguage, string originalFilePath, string processID, string processStatus, string metaFields, string iccImageName, string userID, bool deleteFiles, string previewExt, byte[] highResBytesArray, string referencedItemID, bool noReplace, string highResExtension, int originalWidth, int originalHeight) {
            this.AddConvertedImageAsync(bytesArray, fileName, parentItemPath, clientLanguage, contentLanguage, originalFilePath, processID, processStatus, metaFields, iccImageName, userID, deleteFiles, previewExt, highResBytesArray, referencedItemID, noReplace, highResExtension, originalWidth, originalHeight, null);
        }
        
        public void AddConvertedImageAsync(byte[] bytesArray, string fileName, string parentItemPath, string clientLanguage, string contentLanguage, string originalFilePath, string processID, string processStatus, string metaFields, string iccImageName, string userID, bool deleteFiles, string previewExt, byte[] highResBytesArray, string referencedItemID, bool noReplace, string highResExtension, int originalWidth, int originalHeight, object userState) {
            if ((this.onBeginAddConvertedImageDelegate == null)) {
                this.onBeginAddConvertedImageDelegate = new BeginOperationDelegate(this.OnBeginAddConvertedImage);
            }
            if ((this.onEndAddConvertedImageDelegate == null)) {
                this.onEndAddConvertedImageDelegate = new EndOperationDelegate(this.OnEndAddConvertedImage);
            }
            if ((this.onAddConvertedImageCompletedDelegate == null)) {
                this.onAddConvertedImageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddConvertedImageCompleted);
            }
            base.InvokeAsync(this.onBeginAddConvertedImageDelegate, new object[] {
                        bytesArray,
                        fileName,
                        parentItemPath,
                        clientLanguage,
                        contentLanguage,
                        originalFilePath,
                        processID,
                        processStatus,
                        metaFields,
                        iccImageName,
                        userID,
                        deleteFiles,
                        previewExt,
                        highResBytesArray,
                        referencedItemID,
                        noReplace,
                        highResExtension,
                        originalWidth,
                        originalHeight}, this.onEndAddConvertedImageDelegate, this.onAddConvertedImageCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginGetImageTree(string userName, System.Guid nodeToExpandID, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetImageTree(userName, nodeToExpandID, userId, contentLanguage, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Sitecore.PriveVo.Models.UI.PrintTree Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndGetImageTree(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetImageTree(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetImageTree(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            System.Guid nodeToExpandID = ((System.Guid)(inValues[1]));
            string userId = ((string)(inValues[2]));
            string contentLanguage = ((string)(inValues[3]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginGetImageTree(userName, nodeToExpandID, userId, contentLanguage, callback, asyncState);
        }
        
        private object[] OnEndGetImageTree(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            Sitecore.PriveVo.Models.UI.PrintTree retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndGetImageTree(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnGetImageTreeCompleted(object state) {
            if ((this.GetImageTreeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetImageTreeCompleted(this, new GetImageTreeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetImageTreeAsync(string userName, System.Guid nodeToExpandID, string userId, string contentLanguage) {
            this.GetImageTreeAsync(userName, nodeToExpandID, userId, contentLanguage, null);
        }
        
        public void GetImageTreeAsync(string userName, System.Guid nodeToExpandID, string userId, string contentLanguage, object userState) {
            if ((this.onBeginGetImageTreeDelegate == null)) {
                this.onBeginGetImageTreeDelegate = new BeginOperationDelegate(this.OnBeginGetImageTree);
            }
            if ((this.onEndGetImageTreeDelegate == null)) {
                this.onEndGetImageTreeDelegate = new EndOperationDelegate(this.OnEndGetImageTree);
            }
            if ((this.onGetImageTreeCompletedDelegate == null)) {
                this.onGetImageTreeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetImageTreeCompleted);
            }
            base.InvokeAsync(this.onBeginGetImageTreeDelegate, new object[] {
                        userName,
                        nodeToExpandID,
                        userId,
                        contentLanguage}, this.onEndGetImageTreeDelegate, this.onGetImageTreeCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginGetChildNodes(System.Guid nodeID, string userName, string contentLanguage, Sitecore.PriveVo.Models.Enums.MediaTreeType treeType, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetChildNodes(nodeID, userName, contentLanguage, treeType, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndGetChildNodes(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetChildNodes(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetChildNodes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid nodeID = ((System.Guid)(inValues[0]));
            string userName = ((string)(inValues[1]));
            string contentLanguage = ((string)(inValues[2]));
            Sitecore.PriveVo.Models.Enums.MediaTreeType treeType = ((Sitecore.PriveVo.Models.Enums.MediaTreeType)(inValues[3]));
            string userId = ((string)(inValues[4]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginGetChildNodes(nodeID, userName, contentLanguage, treeType, userId, callback, asyncState);
        }
        
        private object[] OnEndGetChildNodes(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndGetChildNodes(out userStatusMessage, result);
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
        
        public void GetChildNodesAsync(System.Guid nodeID, string userName, string contentLanguage, Sitecore.PriveVo.Models.Enums.MediaTreeType treeType, string userId) {
            this.GetChildNodesAsync(nodeID, userName, contentLanguage, treeType, userId, null);
        }
        
        public void GetChildNodesAsync(System.Guid nodeID, string userName, string contentLanguage, Sitecore.PriveVo.Models.Enums.MediaTreeType treeType, string userId, object userState) {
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
                        treeType,
                        userId}, this.onEndGetChildNodesDelegate, this.onGetChildNodesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginSearch(System.Guid rootItemID, string userName, string contentLanguage, System.Collections.Generic.Dictionary<string, bool> templates, System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.SearchTerm> searchTerms, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSearch(rootItemID, userName, contentLanguage, templates, searchTerms, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndSearch(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndSearch(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginSearch(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid rootItemID = ((System.Guid)(inValues[0]));
            string userName = ((string)(inValues[1]));
            string contentLanguage = ((string)(inValues[2]));
            System.Collections.Generic.Dictionary<string, bool> templates = ((System.Collections.Generic.Dictionary<string, bool>)(inValues[3]));
            System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.SearchTerm> searchTerms = ((System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.SearchTerm>)(inValues[4]));
            string userId = ((string)(inValues[5]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginSearch(rootItemID, userName, contentLanguage, templates, searchTerms, userId, callback, asyncState);
        }
        
        private object[] OnEndSearch(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndSearch(out userStatusMessage, result);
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
        
        public void SearchAsync(System.Guid rootItemID, string userName, string contentLanguage, System.Collections.Generic.Dictionary<string, bool> templates, System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.SearchTerm> searchTerms, string userId) {
            this.SearchAsync(rootItemID, userName, contentLanguage, templates, searchTerms, userId, null);
        }
        
        public void SearchAsync(System.Guid rootItemID, string userName, string contentLanguage, System.Collections.Generic.Dictionary<string, bool> templates, System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.SearchTerm> searchTerms, string userId, object userState) {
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
                        rootItemID,
                        userName,
                        contentLanguage,
                        templates,
                        searchTerms,
                        userId}, this.onEndSearchDelegate, this.onSearchCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginCopyImageTo(System.Guid itemID, System.Guid destinationItemID, string copyName, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCopyImageTo(itemID, destinationItemID, copyName, userName, userId, contentLanguage, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndCopyImageTo(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndCopyImageTo(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginCopyImageTo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid itemID = ((System.Guid)(inValues[0]));
            System.Guid destinationItemID = ((System.Guid)(inValues[1]));
            string copyName = ((string)(inValues[2]));
            string userName = ((string)(inValues[3]));
            string userId = ((string)(inValues[4]));
            string contentLanguage = ((string)(inValues[5]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginCopyImageTo(itemID, destinationItemID, copyName, userName, userId, contentLanguage, callback, asyncState);
        }
        
        private object[] OnEndCopyImageTo(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            string retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndCopyImageTo(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnCopyImageToCompleted(object state) {
            if ((this.CopyImageToCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CopyImageToCompleted(this, new CopyImageToCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CopyImageToAsync(System.Guid itemID, System.Guid destinationItemID, string copyName, string userName, string userId, string contentLanguage) {
            this.CopyImageToAsync(itemID, destinationItemID, copyName, userName, userId, contentLanguage, null);
        }
        
        public void CopyImageToAsync(System.Guid itemID, System.Guid destinationItemID, string copyName, string userName, string userId, string contentLanguage, object userState) {
            if ((this.onBeginCopyImageToDelegate == null)) {
                this.onBeginCopyImageToDelegate = new BeginOperationDelegate(this.OnBeginCopyImageTo);
            }
            if ((this.onEndCopyImageToDelegate == null)) {
                this.onEndCopyImageToDelegate = new EndOperationDelegate(this.OnEndCopyImageTo);
            }
            if ((this.onCopyImageToCompletedDelegate == null)) {
                this.onCopyImageToCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCopyImageToCompleted);
            }
            base.InvokeAsync(this.onBeginCopyImageToDelegate, new object[] {
                        itemID,
                        destinationItemID,
                        copyName,
                        userName,
                        userId,
                        contentLanguage}, this.onEndCopyImageToDelegate, this.onCopyImageToCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginEnsureItemVersion(System.Guid itemID, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEnsureItemVersion(itemID, userName, userId, contentLanguage, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndEnsureItemVersion(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndEnsureItemVersion(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginEnsureItemVersion(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid itemID = ((System.Guid)(inValues[0]));
            string userName = ((string)(inValues[1]));
            string userId = ((string)(inValues[2]));
            string contentLanguage = ((string)(inValues[3]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginEnsureItemVersion(itemID, userName, userId, contentLanguage, callback, asyncState);
        }
        
        private object[] OnEndEnsureItemVersion(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            string retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndEnsureItemVersion(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnEnsureItemVersionCompleted(object state) {
            if ((this.EnsureItemVersionCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.EnsureItemVersionCompleted(this, new EnsureItemVersionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EnsureItemVersionAsync(System.Guid itemID, string userName, string userId, string contentLanguage) {
            this.EnsureItemVersionAsync(itemID, userName, userId, contentLanguage, null);
        }
        
        public void EnsureItemVersionAsync(System.Guid itemID, string userName, string userId, string contentLanguage, object userState) {
            if ((this.onBeginEnsureItemVersionDelegate == null)) {
                this.onBeginEnsureItemVersionDelegate = new BeginOperationDelegate(this.OnBeginEnsureItemVersion);
            }
            if ((this.onEndEnsureItemVersionDelegate == null)) {
                this.onEndEnsureItemVersionDelegate = new EndOperationDelegate(this.OnEndEnsureItemVersion);
            }
            if ((this.onEnsureItemVersionCompletedDelegate == null)) {
                this.onEnsureItemVersionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEnsureItemVersionCompleted);
            }
            base.InvokeAsync(this.onBeginEnsureItemVersionDelegate, new object[] {
                        itemID,
                        userName,
                        userId,
                        contentLanguage}, this.onEndEnsureItemVersionDelegate, this.onEnsureItemVersionCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginCopyImageForWeb(System.Guid itemID, System.Guid destinationItemID, string copyName, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCopyImageForWeb(itemID, destinationItemID, copyName, userName, userId, contentLanguage, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndCopyImageForWeb(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndCopyImageForWeb(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginCopyImageForWeb(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid itemID = ((System.Guid)(inValues[0]));
            System.Guid destinationItemID = ((System.Guid)(inValues[1]));
            string copyName = ((string)(inValues[2]));
            string userName = ((string)(inValues[3]));
            string userId = ((string)(inValues[4]));
            string contentLanguage = ((string)(inValues[5]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginCopyImageForWeb(itemID, destinationItemID, copyName, userName, userId, contentLanguage, callback, asyncState);
        }
        
        private object[] OnEndCopyImageForWeb(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            string retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndCopyImageForWeb(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnCopyImageForWebCompleted(object state) {
            if ((this.CopyImageForWebCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CopyImageForWebCompleted(this, new CopyImageForWebCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CopyImageForWebAsync(System.Guid itemID, System.Guid destinationItemID, string copyName, string userName, string userId, string contentLanguage) {
            this.CopyImageForWebAsync(itemID, destinationItemID, copyName, userName, userId, contentLanguage, null);
        }
        
        public void CopyImageForWebAsync(System.Guid itemID, System.Guid destinationItemID, string copyName, string userName, string userId, string contentLanguage, object userState) {
            if ((this.onBeginCopyImageForWebDelegate == null)) {
                this.onBeginCopyImageForWebDelegate = new BeginOperationDelegate(this.OnBeginCopyImageForWeb);
            }
            if ((this.onEndCopyImageForWebDelegate == null)) {
                this.onEndCopyImageForWebDelegate = new EndOperationDelegate(this.OnEndCopyImageForWeb);
            }
            if ((this.onCopyImageForWebCompletedDelegate == null)) {
                this.onCopyImageForWebCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCopyImageForWebCompleted);
            }
            base.InvokeAsync(this.onBeginCopyImageForWebDelegate, new object[] {
                        itemID,
                        destinationItemID,
                        copyName,
                        userName,
                        userId,
                        contentLanguage}, this.onEndCopyImageForWebDelegate, this.onCopyImageForWebCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginMoveImageTo(System.Guid itemID, System.Guid destinationItemID, string copyName, string contentLanguage, string userName, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMoveImageTo(itemID, destinationItemID, copyName, contentLanguage, userName, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndMoveImageTo(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndMoveImageTo(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginMoveImageTo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid itemID = ((System.Guid)(inValues[0]));
            System.Guid destinationItemID = ((System.Guid)(inValues[1]));
            string copyName = ((string)(inValues[2]));
            string contentLanguage = ((string)(inValues[3]));
            string userName = ((string)(inValues[4]));
            string userId = ((string)(inValues[5]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginMoveImageTo(itemID, destinationItemID, copyName, contentLanguage, userName, userId, callback, asyncState);
        }
        
        private object[] OnEndMoveImageTo(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            string retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndMoveImageTo(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnMoveImageToCompleted(object state) {
            if ((this.MoveImageToCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.MoveImageToCompleted(this, new MoveImageToCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void MoveImageToAsync(System.Guid itemID, System.Guid destinationItemID, string copyName, string contentLanguage, string userName, string userId) {
            this.MoveImageToAsync(itemID, destinationItemID, copyName, contentLanguage, userName, userId, null);
        }
        
        public void MoveImageToAsync(System.Guid itemID, System.Guid destinationItemID, string copyName, string contentLanguage, string userName, string userId, object userState) {
            if ((this.onBeginMoveImageToDelegate == null)) {
                this.onBeginMoveImageToDelegate = new BeginOperationDelegate(this.OnBeginMoveImageTo);
            }
            if ((this.onEndMoveImageToDelegate == null)) {
                this.onEndMoveImageToDelegate = new EndOperationDelegate(this.OnEndMoveImageTo);
            }
            if ((this.onMoveImageToCompletedDelegate == null)) {
                this.onMoveImageToCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMoveImageToCompleted);
            }
            base.InvokeAsync(this.onBeginMoveImageToDelegate, new object[] {
                        itemID,
                        destinationItemID,
                        copyName,
                        contentLanguage,
                        userName,
                        userId}, this.onEndMoveImageToDelegate, this.onMoveImageToCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginMoveItem(System.Guid itemID, Sitecore.PriveVo.Models.Enums.ItemMovementType movement, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMoveItem(itemID, movement, userName, userId, contentLanguage, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndMoveItem(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndMoveItem(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginMoveItem(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid itemID = ((System.Guid)(inValues[0]));
            Sitecore.PriveVo.Models.Enums.ItemMovementType movement = ((Sitecore.PriveVo.Models.Enums.ItemMovementType)(inValues[1]));
            string userName = ((string)(inValues[2]));
            string userId = ((string)(inValues[3]));
            string contentLanguage = ((string)(inValues[4]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginMoveItem(itemID, movement, userName, userId, contentLanguage, callback, asyncState);
        }
        
        private object[] OnEndMoveItem(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            string retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndMoveItem(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnMoveItemCompleted(object state) {
            if ((this.MoveItemCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.MoveItemCompleted(this, new MoveItemCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void MoveItemAsync(System.Guid itemID, Sitecore.PriveVo.Models.Enums.ItemMovementType movement, string userName, string userId, string contentLanguage) {
            this.MoveItemAsync(itemID, movement, userName, userId, contentLanguage, null);
        }
        
        public void MoveItemAsync(System.Guid itemID, Sitecore.PriveVo.Models.Enums.ItemMovementType movement, string userName, string userId, string contentLanguage, object userState) {
            if ((this.onBeginMoveItemDelegate == null)) {
                this.onBeginMoveItemDelegate = new BeginOperationDelegate(this.OnBeginMoveItem);
            }
            if ((this.onEndMoveItemDelegate == null)) {
                this.onEndMoveItemDelegate = new EndOperationDelegate(this.OnEndMoveItem);
            }
            if ((this.onMoveItemCompletedDelegate == null)) {
                this.onMoveItemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMoveItemCompleted);
            }
            base.InvokeAsync(this.onBeginMoveItemDelegate, new object[] {
                        itemID,
                        movement,
                        userName,
                        userId,
                        contentLanguage}, this.onEndMoveItemDelegate, this.onMoveItemCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginRenameItem(System.Guid itemID, string newfilename, string displayName, string contentLanguage, string userName, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRenameItem(itemID, newfilename, displayName, contentLanguage, userName, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndRenameItem(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndRenameItem(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginRenameItem(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid itemID = ((System.Guid)(inValues[0]));
            string newfilename = ((string)(inValues[1]));
            string displayName = ((string)(inValues[2]));
            string contentLanguage = ((string)(inValues[3]));
            string userName = ((string)(inValues[4]));
            string userId = ((string)(inValues[5]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginRenameItem(itemID, newfilename, displayName, contentLanguage, userName, userId, callback, asyncState);
        }
        
        private object[] OnEndRenameItem(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            string retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndRenameItem(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnRenameItemCompleted(object state) {
            if ((this.RenameItemCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RenameItemCompleted(this, new RenameItemCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RenameItemAsync(System.Guid itemID, string newfilename, string displayName, string contentLanguage, string userName, string userId) {
            this.RenameItemAsync(itemID, newfilename, displayName, contentLanguage, userName, userId, null);
        }
        
        public void RenameItemAsync(System.Guid itemID, string newfilename, string displayName, string contentLanguage, string userName, string userId, object userState) {
            if ((this.onBeginRenameItemDelegate == null)) {
                this.onBeginRenameItemDelegate = new BeginOperationDelegate(this.OnBeginRenameItem);
            }
            if ((this.onEndRenameItemDelegate == null)) {
                this.onEndRenameItemDelegate = new EndOperationDelegate(this.OnEndRenameItem);
            }
            if ((this.onRenameItemCompletedDelegate == null)) {
                this.onRenameItemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRenameItemCompleted);
            }
            base.InvokeAsync(this.onBeginRenameItemDelegate, new object[] {
                        itemID,
                        newfilename,
                        displayName,
                        contentLanguage,
                        userName,
                        userId}, this.onEndRenameItemDelegate, this.onRenameItemCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginDeleteItem(System.Guid itemID, string userName, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteItem(itemID, userName, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndDeleteItem(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndDeleteItem(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginDeleteItem(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid itemID = ((System.Guid)(inValues[0]));
            string userName = ((string)(inValues[1]));
            string userId = ((string)(inValues[2]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginDeleteItem(itemID, userName, userId, callback, asyncState);
        }
        
        private object[] OnEndDeleteItem(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            string retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndDeleteItem(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnDeleteItemCompleted(object state) {
            if ((this.DeleteItemCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DeleteItemCompleted(this, new DeleteItemCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteItemAsync(System.Guid itemID, string userName, string userId) {
            this.DeleteItemAsync(itemID, userName, userId, null);
        }
        
        public void DeleteItemAsync(System.Guid itemID, string userName, string userId, object userState) {
            if ((this.onBeginDeleteItemDelegate == null)) {
                this.onBeginDeleteItemDelegate = new BeginOperationDelegate(this.OnBeginDeleteItem);
            }
            if ((this.onEndDeleteItemDelegate == null)) {
                this.onEndDeleteItemDelegate = new EndOperationDelegate(this.OnEndDeleteItem);
            }
            if ((this.onDeleteItemCompletedDelegate == null)) {
                this.onDeleteItemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteItemCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteItemDelegate, new object[] {
                        itemID,
                        userName,
                        userId}, this.onEndDeleteItemDelegate, this.onDeleteItemCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginCreateMetaFields(System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem> metaFields, System.Guid itemID, string userName, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateMetaFields(metaFields, itemID, userName, contentLanguage, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndCreateMetaFields(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndCreateMetaFields(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginCreateMetaFields(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem> metaFields = ((System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem>)(inValues[0]));
            System.Guid itemID = ((System.Guid)(inValues[1]));
            string userName = ((string)(inValues[2]));
            string contentLanguage = ((string)(inValues[3]));
            string userId = ((string)(inValues[4]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginCreateMetaFields(metaFields, itemID, userName, contentLanguage, userId, callback, asyncState);
        }
        
        private object[] OnEndCreateMetaFields(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            string retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndCreateMetaFields(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnCreateMetaFieldsCompleted(object state) {
            if ((this.CreateMetaFieldsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CreateMetaFieldsCompleted(this, new CreateMetaFieldsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CreateMetaFieldsAsync(System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem> metaFields, System.Guid itemID, string userName, string contentLanguage, string userId) {
            this.CreateMetaFieldsAsync(metaFields, itemID, userName, contentLanguage, userId, null);
        }
        
        public void CreateMetaFieldsAsync(System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem> metaFields, System.Guid itemID, string userName, string contentLanguage, string userId, object userState) {
            if ((this.onBeginCreateMetaFieldsDelegate == null)) {
                this.onBeginCreateMetaFieldsDelegate = new BeginOperationDelegate(this.OnBeginCreateMetaFields);
            }
            if ((this.onEndCreateMetaFieldsDelegate == null)) {
                this.onEndCreateMetaFieldsDelegate = new EndOperationDelegate(this.OnEndCreateMetaFields);
            }
            if ((this.onCreateMetaFieldsCompletedDelegate == null)) {
                this.onCreateMetaFieldsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateMetaFieldsCompleted);
            }
            base.InvokeAsync(this.onBeginCreateMetaFieldsDelegate, new object[] {
                        metaFields,
                        itemID,
                        userName,
                        contentLanguage,
                        userId}, this.onEndCreateMetaFieldsDelegate, this.onCreateMetaFieldsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginCreateFolder(System.Guid parentID, string newFolderName, string folderDisplayName, string contentLanguage, string roleID, string userName, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateFolder(parentID, newFolderName, folderDisplayName, contentLanguage, roleID, userName, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndCreateFolder(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndCreateFolder(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginCreateFolder(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid parentID = ((System.Guid)(inValues[0]));
            string newFolderName = ((string)(inValues[1]));
            string folderDisplayName = ((string)(inValues[2]));
            string contentLanguage = ((string)(inValues[3]));
            string roleID = ((string)(inValues[4]));
            string userName = ((string)(inValues[5]));
            string userId = ((string)(inValues[6]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginCreateFolder(parentID, newFolderName, folderDisplayName, contentLanguage, roleID, userName, userId, callback, asyncState);
        }
        
        private object[] OnEndCreateFolder(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            string retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndCreateFolder(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnCreateFolderCompleted(object state) {
            if ((this.CreateFolderCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CreateFolderCompleted(this, new CreateFolderCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CreateFolderAsync(System.Guid parentID, string newFolderName, string folderDisplayName, string contentLanguage, string roleID, string userName, string userId) {
            this.CreateFolderAsync(parentID, newFolderName, folderDisplayName, contentLanguage, roleID, userName, userId, null);
        }
        
        public void CreateFolderAsync(System.Guid parentID, string newFolderName, string folderDisplayName, string contentLanguage, string roleID, string userName, string userId, object userState) {
            if ((this.onBeginCreateFolderDelegate == null)) {
                this.onBeginCreateFolderDelegate = new BeginOperationDelegate(this.OnBeginCreateFolder);
            }
            if ((this.onEndCreateFolderDelegate == null)) {
                this.onEndCreateFolderDelegate = new EndOperationDelegate(this.OnEndCreateFolder);
            }
            if ((this.onCreateFolderCompletedDelegate == null)) {
                this.onCreateFolderCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateFolderCompleted);
            }
            base.InvokeAsync(this.onBeginCreateFolderDelegate, new object[] {
                        parentID,
                        newFolderName,
                        folderDisplayName,
                        contentLanguage,
                        roleID,
                        userName,
                        userId}, this.onEndCreateFolderDelegate, this.onCreateFolderCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginMoveFolderTo(System.Guid folderID, System.Guid destinationFolderID, string contentLanguage, string userName, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMoveFolderTo(folderID, destinationFolderID, contentLanguage, userName, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndMoveFolderTo(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndMoveFolderTo(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginMoveFolderTo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid folderID = ((System.Guid)(inValues[0]));
            System.Guid destinationFolderID = ((System.Guid)(inValues[1]));
            string contentLanguage = ((string)(inValues[2]));
            string userName = ((string)(inValues[3]));
            string userId = ((string)(inValues[4]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginMoveFolderTo(folderID, destinationFolderID, contentLanguage, userName, userId, callback, asyncState);
        }
        
        private object[] OnEndMoveFolderTo(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            string retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndMoveFolderTo(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnMoveFolderToCompleted(object state) {
            if ((this.MoveFolderToCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.MoveFolderToCompleted(this, new MoveFolderToCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void MoveFolderToAsync(System.Guid folderID, System.Guid destinationFolderID, string contentLanguage, string userName, string userId) {
            this.MoveFolderToAsync(folderID, destinationFolderID, contentLanguage, userName, userId, null);
        }
        
        public void MoveFolderToAsync(System.Guid folderID, System.Guid destinationFolderID, string contentLanguage, string userName, string userId, object userState) {
            if ((this.onBeginMoveFolderToDelegate == null)) {
                this.onBeginMoveFolderToDelegate = new BeginOperationDelegate(this.OnBeginMoveFolderTo);
            }
            if ((this.onEndMoveFolderToDelegate == null)) {
                this.onEndMoveFolderToDelegate = new EndOperationDelegate(this.OnEndMoveFolderTo);
            }
            if ((this.onMoveFolderToCompletedDelegate == null)) {
                this.onMoveFolderToCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMoveFolderToCompleted);
            }
            base.InvokeAsync(this.onBeginMoveFolderToDelegate, new object[] {
                        folderID,
                        destinationFolderID,
                        contentLanguage,
                        userName,
                        userId}, this.onEndMoveFolderToDelegate, this.onMoveFolderToCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginCopyFolderTo(System.Guid folderID, System.Guid destinationFolderID, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCopyFolderTo(folderID, destinationFolderID, userName, userId, contentLanguage, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndCopyFolderTo(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndCopyFolderTo(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginCopyFolderTo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid folderID = ((System.Guid)(inValues[0]));
            System.Guid destinationFolderID = ((System.Guid)(inValues[1]));
            string userName = ((string)(inValues[2]));
            string userId = ((string)(inValues[3]));
            string contentLanguage = ((string)(inValues[4]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginCopyFolderTo(folderID, destinationFolderID, userName, userId, contentLanguage, callback, asyncState);
        }
        
        private object[] OnEndCopyFolderTo(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            string retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndCopyFolderTo(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnCopyFolderToCompleted(object state) {
            if ((this.CopyFolderToCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CopyFolderToCompleted(this, new CopyFolderToCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CopyFolderToAsync(System.Guid folderID, System.Guid destinationFolderID, string userName, string userId, string contentLanguage) {
            this.CopyFolderToAsync(folderID, destinationFolderID, userName, userId, contentLanguage, null);
        }
        
        public void CopyFolderToAsync(System.Guid folderID, System.Guid destinationFolderID, string userName, string userId, string contentLanguage, object userState) {
            if ((this.onBeginCopyFolderToDelegate == null)) {
                this.onBeginCopyFolderToDelegate = new BeginOperationDelegate(this.OnBeginCopyFolderTo);
            }
            if ((this.onEndCopyFolderToDelegate == null)) {
                this.onEndCopyFolderToDelegate = new EndOperationDelegate(this.OnEndCopyFolderTo);
            }
            if ((this.onCopyFolderToCompletedDelegate == null)) {
                this.onCopyFolderToCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCopyFolderToCompleted);
            }
            base.InvokeAsync(this.onBeginCopyFolderToDelegate, new object[] {
                        folderID,
                        destinationFolderID,
                        userName,
                        userId,
                        contentLanguage}, this.onEndCopyFolderToDelegate, this.onCopyFolderToCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginGetEmptyMetaItemsList(string userName, string clientLanguage, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetEmptyMetaItemsList(userName, clientLanguage, contentLanguage, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem> Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndGetEmptyMetaItemsList(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetEmptyMetaItemsList(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetEmptyMetaItemsList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            string clientLanguage = ((string)(inValues[1]));
            string contentLanguage = ((string)(inValues[2]));
            string userId = ((string)(inValues[3]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginGetEmptyMetaItemsList(userName, clientLanguage, contentLanguage, userId, callback, asyncState);
        }
        
        private object[] OnEndGetEmptyMetaItemsList(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem> retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndGetEmptyMetaItemsList(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnGetEmptyMetaItemsListCompleted(object state) {
            if ((this.GetEmptyMetaItemsListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetEmptyMetaItemsListCompleted(this, new GetEmptyMetaItemsListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetEmptyMetaItemsListAsync(string userName, string clientLanguage, string contentLanguage, string userId) {
            this.GetEmptyMetaItemsListAsync(userName, clientLanguage, contentLanguage, userId, null);
        }
        
        public void GetEmptyMetaItemsListAsync(string userName, string clientLanguage, string contentLanguage, string userId, object userState) {
            if ((this.onBeginGetEmptyMetaItemsListDelegate == null)) {
                this.onBeginGetEmptyMetaItemsListDelegate = new BeginOperationDelegate(this.OnBeginGetEmptyMetaItemsList);
            }
            if ((this.onEndGetEmptyMetaItemsListDelegate == null)) {
                this.onEndGetEmptyMetaItemsListDelegate = new EndOperationDelegate(this.OnEndGetEmptyMetaItemsList);
            }
            if ((this.onGetEmptyMetaItemsListCompletedDelegate == null)) {
                this.onGetEmptyMetaItemsListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEmptyMetaItemsListCompleted);
            }
            base.InvokeAsync(this.onBeginGetEmptyMetaItemsListDelegate, new object[] {
                        userName,
                        clientLanguage,
                        contentLanguage,
                        userId}, this.onEndGetEmptyMetaItemsListDelegate, this.onGetEmptyMetaItemsListCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginCreateSoapMessage(string userName, string clientLanguage, string sessionId, string nodesDoc, bool upload, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateSoapMessage(userName, clientLanguage, sessionId, nodesDoc, upload, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndCreateSoapMessage(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndCreateSoapMessage(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginCreateSoapMessage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            string clientLanguage = ((string)(inValues[1]));
            string sessionId = ((string)(inValues[2]));
            string nodesDoc = ((string)(inValues[3]));
            bool upload = ((bool)(inValues[4]));
            string userId = ((string)(inValues[5]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginCreateSoapMessage(userName, clientLanguage, sessionId, nodesDoc, upload, userId, callback, asyncState);
        }
        
        private object[] OnEndCreateSoapMessage(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            string retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndCreateSoapMessage(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnCreateSoapMessageCompleted(object state) {
            if ((this.CreateSoapMessageCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CreateSoapMessageCompleted(this, new CreateSoapMessageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CreateSoapMessageAsync(string userName, string clientLanguage, string sessionId, string nodesDoc, bool upload, string userId) {
            this.CreateSoapMessageAsync(userName, clientLanguage, sessionId, nodesDoc, upload, userId, null);
        }
        
        public void CreateSoapMessageAsync(string userName, string clientLanguage, string sessionId, string nodesDoc, bool upload, string userId, object userState) {
            if ((this.onBeginCreateSoapMessageDelegate == null)) {
                this.onBeginCreateSoapMessageDelegate = new BeginOperationDelegate(this.OnBeginCreateSoapMessage);
            }
            if ((this.onEndCreateSoapMessageDelegate == null)) {
                this.onEndCreateSoapMessageDelegate = new EndOperationDelegate(this.OnEndCreateSoapMessage);
            }
            if ((this.onCreateSoapMessageCompletedDelegate == null)) {
                this.onCreateSoapMessageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateSoapMessageCompleted);
            }
            base.InvokeAsync(this.onBeginCreateSoapMessageDelegate, new object[] {
                        userName,
                        clientLanguage,
                        sessionId,
                        nodesDoc,
                        upload,
                        userId}, this.onEndCreateSoapMessageDelegate, this.onCreateSoapMessageCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginGetMediaProcessingJobs(string language, Sitecore.PriveVo.Models.ProcessingJobs.ProcessingJobType type, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMediaProcessingJobs(language, type, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJob> Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndGetMediaProcessingJobs(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetMediaProcessingJobs(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetMediaProcessingJobs(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string language = ((string)(inValues[0]));
            Sitecore.PriveVo.Models.ProcessingJobs.ProcessingJobType type = ((Sitecore.PriveVo.Models.ProcessingJobs.ProcessingJobType)(inValues[1]));
            string userId = ((string)(inValues[2]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginGetMediaProcessingJobs(language, type, userId, callback, asyncState);
        }
        
        private object[] OnEndGetMediaProcessingJobs(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            System.Collections.Generic.List<Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJob> retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndGetMediaProcessingJobs(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnGetMediaProcessingJobsCompleted(object state) {
            if ((this.GetMediaProcessingJobsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetMediaProcessingJobsCompleted(this, new GetMediaProcessingJobsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMediaProcessingJobsAsync(string language, Sitecore.PriveVo.Models.ProcessingJobs.ProcessingJobType type, string userId) {
            this.GetMediaProcessingJobsAsync(language, type, userId, null);
        }
        
        public void GetMediaProcessingJobsAsync(string language, Sitecore.PriveVo.Models.ProcessingJobs.ProcessingJobType type, string userId, object userState) {
            if ((this.onBeginGetMediaProcessingJobsDelegate == null)) {
                this.onBeginGetMediaProcessingJobsDelegate = new BeginOperationDelegate(this.OnBeginGetMediaProcessingJobs);
            }
            if ((this.onEndGetMediaProcessingJobsDelegate == null)) {
                this.onEndGetMediaProcessingJobsDelegate = new EndOperationDelegate(this.OnEndGetMediaProcessingJobs);
            }
            if ((this.onGetMediaProcessingJobsCompletedDelegate == null)) {
                this.onGetMediaProcessingJobsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMediaProcessingJobsCompleted);
            }
            base.InvokeAsync(this.onBeginGetMediaProcessingJobsDelegate, new object[] {
                        language,
                        type,
                        userId}, this.onEndGetMediaProcessingJobsDelegate, this.onGetMediaProcessingJobsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginConvert(System.Guid sourceID, System.Collections.Generic.List<Sitecore.PriveVo.Models.ImageOperations.Operation> imageOperations, string userID, string language, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginConvert(sourceID, imageOperations, userID, language, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndConvert(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndConvert(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginConvert(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid sourceID = ((System.Guid)(inValues[0]));
            System.Collections.Generic.List<Sitecore.PriveVo.Models.ImageOperations.Operation> imageOperations = ((System.Collections.Generic.List<Sitecore.PriveVo.Models.ImageOperations.Operation>)(inValues[1]));
            string userID = ((string)(inValues[2]));
            string language = ((string)(inValues[3]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginConvert(sourceID, imageOperations, userID, language, callback, asyncState);
        }
        
        private object[] OnEndConvert(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            bool retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndConvert(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnConvertCompleted(object state) {
            if ((this.ConvertCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ConvertCompleted(this, new ConvertCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ConvertAsync(System.Guid sourceID, System.Collections.Generic.List<Sitecore.PriveVo.Models.ImageOperations.Operation> imageOperations, string userID, string language) {
            this.ConvertAsync(sourceID, imageOperations, userID, language, null);
        }
        
        public void ConvertAsync(System.Guid sourceID, System.Collections.Generic.List<Sitecore.PriveVo.Models.ImageOperations.Operation> imageOperations, string userID, string language, object userState) {
            if ((this.onBeginConvertDelegate == null)) {
                this.onBeginConvertDelegate = new BeginOperationDelegate(this.OnBeginConvert);
            }
            if ((this.onEndConvertDelegate == null)) {
                this.onEndConvertDelegate = new EndOperationDelegate(this.OnEndConvert);
            }
            if ((this.onConvertCompletedDelegate == null)) {
                this.onConvertCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnConvertCompleted);
            }
            base.InvokeAsync(this.onBeginConvertDelegate, new object[] {
                        sourceID,
                        imageOperations,
                        userID,
                        language}, this.onEndConvertDelegate, this.onConvertCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginGetWorkbox(string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetWorkbox(userName, userId, contentLanguage, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndGetWorkbox(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetWorkbox(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetWorkbox(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            string userId = ((string)(inValues[1]));
            string contentLanguage = ((string)(inValues[2]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginGetWorkbox(userName, userId, contentLanguage, callback, asyncState);
        }
        
        private object[] OnEndGetWorkbox(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndGetWorkbox(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnGetWorkboxCompleted(object state) {
            if ((this.GetWorkboxCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetWorkboxCompleted(this, new GetWorkboxCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetWorkboxAsync(string userName, string userId, string contentLanguage) {
            this.GetWorkboxAsync(userName, userId, contentLanguage, null);
        }
        
        public void GetWorkboxAsync(string userName, string userId, string contentLanguage, object userState) {
            if ((this.onBeginGetWorkboxDelegate == null)) {
                this.onBeginGetWorkboxDelegate = new BeginOperationDelegate(this.OnBeginGetWorkbox);
            }
            if ((this.onEndGetWorkboxDelegate == null)) {
                this.onEndGetWorkboxDelegate = new EndOperationDelegate(this.OnEndGetWorkbox);
            }
            if ((this.onGetWorkboxCompletedDelegate == null)) {
                this.onGetWorkboxCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWorkboxCompleted);
            }
            base.InvokeAsync(this.onBeginGetWorkboxDelegate, new object[] {
                        userName,
                        userId,
                        contentLanguage}, this.onEndGetWorkboxDelegate, this.onGetWorkboxCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginGetImageEditorSettings(string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetImageEditorSettings(userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.Dictionary<string, string> Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndGetImageEditorSettings(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetImageEditorSettings(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetImageEditorSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userId = ((string)(inValues[0]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginGetImageEditorSettings(userId, callback, asyncState);
        }
        
        private object[] OnEndGetImageEditorSettings(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            System.Collections.Generic.Dictionary<string, string> retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndGetImageEditorSettings(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnGetImageEditorSettingsCompleted(object state) {
            if ((this.GetImageEditorSettingsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetImageEditorSettingsCompleted(this, new GetImageEditorSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetImageEditorSettingsAsync(string userId) {
            this.GetImageEditorSettingsAsync(userId, null);
        }
        
        public void GetImageEditorSettingsAsync(string userId, object userState) {
            if ((this.onBeginGetImageEditorSettingsDelegate == null)) {
                this.onBeginGetImageEditorSettingsDelegate = new BeginOperationDelegate(this.OnBeginGetImageEditorSettings);
            }
            if ((this.onEndGetImageEditorSettingsDelegate == null)) {
                this.onEndGetImageEditorSettingsDelegate = new EndOperationDelegate(this.OnEndGetImageEditorSettings);
            }
            if ((this.onGetImageEditorSettingsCompletedDelegate == null)) {
                this.onGetImageEditorSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetImageEditorSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginGetImageEditorSettingsDelegate, new object[] {
                        userId}, this.onEndGetImageEditorSettingsDelegate, this.onGetImageEditorSettingsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginGetMetaTreeNode(System.Guid nodeId, string userName, string clientLanguage, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMetaTreeNode(nodeId, userName, clientLanguage, contentLanguage, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Sitecore.PriveVo.Models.UI.PrintTreeNode Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndGetMetaTreeNode(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetMetaTreeNode(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginGetMetaTreeNode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid nodeId = ((System.Guid)(inValues[0]));
            string userName = ((string)(inValues[1]));
            string clientLanguage = ((string)(inValues[2]));
            string contentLanguage = ((string)(inValues[3]));
            string userId = ((string)(inValues[4]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginGetMetaTreeNode(nodeId, userName, clientLanguage, contentLanguage, userId, callback, asyncState);
        }
        
        private object[] OnEndGetMetaTreeNode(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            Sitecore.PriveVo.Models.UI.PrintTreeNode retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndGetMetaTreeNode(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnGetMetaTreeNodeCompleted(object state) {
            if ((this.GetMetaTreeNodeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetMetaTreeNodeCompleted(this, new GetMetaTreeNodeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMetaTreeNodeAsync(System.Guid nodeId, string userName, string clientLanguage, string contentLanguage, string userId) {
            this.GetMetaTreeNodeAsync(nodeId, userName, clientLanguage, contentLanguage, userId, null);
        }
        
        public void GetMetaTreeNodeAsync(System.Guid nodeId, string userName, string clientLanguage, string contentLanguage, string userId, object userState) {
            if ((this.onBeginGetMetaTreeNodeDelegate == null)) {
                this.onBeginGetMetaTreeNodeDelegate = new BeginOperationDelegate(this.OnBeginGetMetaTreeNode);
            }
            if ((this.onEndGetMetaTreeNodeDelegate == null)) {
                this.onEndGetMetaTreeNodeDelegate = new EndOperationDelegate(this.OnEndGetMetaTreeNode);
            }
            if ((this.onGetMetaTreeNodeCompletedDelegate == null)) {
                this.onGetMetaTreeNodeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMetaTreeNodeCompleted);
            }
            base.InvokeAsync(this.onBeginGetMetaTreeNodeDelegate, new object[] {
                        nodeId,
                        userName,
                        clientLanguage,
                        contentLanguage,
                        userId}, this.onEndGetMetaTreeNodeDelegate, this.onGetMetaTreeNodeCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.BeginItemHasReferences(System.Guid itemId, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginItemHasReferences(itemId, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService.EndItemHasReferences(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndItemHasReferences(out userStatusMessage, result);
        }
        
        private System.IAsyncResult OnBeginItemHasReferences(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid itemId = ((System.Guid)(inValues[0]));
            string userId = ((string)(inValues[1]));
            return ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).BeginItemHasReferences(itemId, userId, callback, asyncState);
        }
        
        private object[] OnEndItemHasReferences(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            bool retVal = ((Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService)(this)).EndItemHasReferences(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        private void OnItemHasReferencesCompleted(object state) {
            if ((this.ItemHasReferencesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ItemHasReferencesCompleted(this, new ItemHasReferencesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ItemHasReferencesAsync(System.Guid itemId, string userId) {
            this.ItemHasReferencesAsync(itemId, userId, null);
        }
        
        public void ItemHasReferencesAsync(System.Guid itemId, string userId, object userState) {
            if ((this.onBeginItemHasReferencesDelegate == null)) {
                this.onBeginItemHasReferencesDelegate = new BeginOperationDelegate(this.OnBeginItemHasReferences);
            }
            if ((this.onEndItemHasReferencesDelegate == null)) {
                this.onEndItemHasReferencesDelegate = new EndOperationDelegate(this.OnEndItemHasReferences);
            }
            if ((this.onItemHasReferencesCompletedDelegate == null)) {
                this.onItemHasReferencesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnItemHasReferencesCompleted);
            }
            base.InvokeAsync(this.onBeginItemHasReferencesDelegate, new object[] {
                        itemId,
                        userId}, this.onEndItemHasReferencesDelegate, this.onItemHasReferencesCompletedDelegate, userState);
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
        #endregion
        
        protected override Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService CreateChannel() {
            return new MediaServiceClientChannel(this);
        }
        
        private class MediaServiceClientChannel : ChannelBase<Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService>, Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService {
            
            public MediaServiceClientChannel(System.ServiceModel.ClientBase<Sitecore.PriveVo.WebServices.Proxy.MediaService.MediaService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginGetUserLanguage(string userID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = userID;
                System.IAsyncResult _result = base.BeginInvoke("GetUserLanguage", _args, callback, asyncState);
                return _result;
            }
            
            public string EndGetUserLanguage(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("GetUserLanguage", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetQualifiedUserName(string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = userId;
                System.IAsyncResult _result = base.BeginInvoke("GetQualifiedUserName", _args, callback, asyncState);
                return _result;
            }
            
            public string EndGetQualifiedUserName(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("GetQualifiedUserName", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetFullName(string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = userId;
                System.IAsyncResult _result = base.BeginInvoke("GetFullName", _args, callback, asyncState);
                return _result;
            }
            
            public string EndGetFullName(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("GetFullName", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetWarningMessage(string path, string userName, string clientLanguage, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = path;
                _args[1] = userName;
                _args[2] = clientLanguage;
                System.IAsyncResult _result = base.BeginInvoke("GetWarningMessage", _args, callback, asyncState);
                return _result;
            }
            
            public string EndGetWarningMessage(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("GetWarningMessage", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetMediaProcessingJobByID(string jobId, string language, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = jobId;
                _args[1] = language;
                System.IAsyncResult _result = base.BeginInvoke("GetMediaProcessingJobByID", _args, callback, asyncState);
                return _result;
            }
            
            public Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJob EndGetMediaProcessingJobByID(System.IAsyncResult result) {
                object[] _args = new object[0];
                Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJob _result = ((Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJob)(base.EndInvoke("GetMediaProcessingJobByID", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddConvertedImage(byte[] bytesArray, string fileName, string parentItemPath, string clientLanguage, string contentLanguage, string originalFilePath, string processID, string processStatus, string metaFields, string iccImageName, string userID, bool deleteFiles, string previewExt, byte[] highResBytesArray, string referencedItemID, bool noReplace, string highResExtension, int originalWidth, int originalHeight, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[19];
                _args[0] = bytesArray;
                _args[1] = fileName;
                _args[2] = parentItemPath;
                _args[3] = clientLanguage;
                _args[4] = contentLanguage;
                _args[5] = originalFilePath;
                _args[6] = processID;
                _args[7] = processStatus;
                _args[8] = metaFields;
                _args[9] = iccImageName;
                _args[10] = userID;
                _args[11] = deleteFiles;
                _args[12] = previewExt;
                _args[13] = highResBytesArray;
                _args[14] = referencedItemID;
                _args[15] = noReplace;
                _args[16] = highResExtension;
                _args[17] = originalWidth;
                _args[18] = originalHeight;
                System.IAsyncResult _result = base.BeginInvoke("AddConvertedImage", _args, callback, asyncState);
                return _result;
            }
            
            public string EndAddConvertedImage(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("AddConvertedImage", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetImageTree(string userName, System.Guid nodeToExpandID, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = userName;
                _args[1] = nodeToExpandID;
                _args[2] = userId;
                _args[3] = contentLanguage;
                System.IAsyncResult _result = base.BeginInvoke("GetImageTree", _args, callback, asyncState);
                return _result;
            }
            
            public Sitecore.PriveVo.Models.UI.PrintTree EndGetImageTree(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                Sitecore.PriveVo.Models.UI.PrintTree _result = ((Sitecore.PriveVo.Models.UI.PrintTree)(base.EndInvoke("GetImageTree", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetChildNodes(System.Guid nodeID, string userName, string contentLanguage, Sitecore.PriveVo.Models.Enums.MediaTreeType treeType, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = nodeID;
                _args[1] = userName;
                _args[2] = contentLanguage;
                _args[3] = treeType;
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
            
            public System.IAsyncResult BeginSearch(System.Guid rootItemID, string userName, string contentLanguage, System.Collections.Generic.Dictionary<string, bool> templates, System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.SearchTerm> searchTerms, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[6];
                _args[0] = rootItemID;
                _args[1] = userName;
                _args[2] = contentLanguage;
                _args[3] = templates;
                _args[4] = searchTerms;
                _args[5] = userId;
                System.IAsyncResult _result = base.BeginInvoke("Search", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> EndSearch(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> _result = ((System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode>)(base.EndInvoke("Search", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginCopyImageTo(System.Guid itemID, System.Guid destinationItemID, string copyName, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[6];
                _args[0] = itemID;
                _args[1] = destinationItemID;
                _args[2] = copyName;
                _args[3] = userName;
                _args[4] = userId;
                _args[5] = contentLanguage;
                System.IAsyncResult _result = base.BeginInvoke("CopyImageTo", _args, callback, asyncState);
                return _result;
            }
            
            public string EndCopyImageTo(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                string _result = ((string)(base.EndInvoke("CopyImageTo", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginEnsureItemVersion(System.Guid itemID, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = itemID;
                _args[1] = userName;
                _args[2] = userId;
                _args[3] = contentLanguage;
                System.IAsyncResult _result = base.BeginInvoke("EnsureItemVersion", _args, callback, asyncState);
                return _result;
            }
            
            public string EndEnsureItemVersion(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                string _result = ((string)(base.EndInvoke("EnsureItemVersion", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginCopyImageForWeb(System.Guid itemID, System.Guid destinationItemID, string copyName, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[6];
                _args[0] = itemID;
                _args[1] = destinationItemID;
                _args[2] = copyName;
                _args[3] = userName;
                _args[4] = userId;
                _args[5] = contentLanguage;
                System.IAsyncResult _result = base.BeginInvoke("CopyImageForWeb", _args, callback, asyncState);
                return _result;
            }
            
            public string EndCopyImageForWeb(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                string _result = ((string)(base.EndInvoke("CopyImageForWeb", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginMoveImageTo(System.Guid itemID, System.Guid destinationItemID, string copyName, string contentLanguage, string userName, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[6];
                _args[0] = itemID;
                _args[1] = destinationItemID;
                _args[2] = copyName;
                _args[3] = contentLanguage;
                _args[4] = userName;
                _args[5] = userId;
                System.IAsyncResult _result = base.BeginInvoke("MoveImageTo", _args, callback, asyncState);
                return _result;
            }
            
            public string EndMoveImageTo(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                string _result = ((string)(base.EndInvoke("MoveImageTo", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginMoveItem(System.Guid itemID, Sitecore.PriveVo.Models.Enums.ItemMovementType movement, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = itemID;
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
            
            public System.IAsyncResult BeginRenameItem(System.Guid itemID, string newfilename, string displayName, string contentLanguage, string userName, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[6];
                _args[0] = itemID;
                _args[1] = newfilename;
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
            
            public System.IAsyncResult BeginDeleteItem(System.Guid itemID, string userName, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = itemID;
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
            
            public System.IAsyncResult BeginCreateMetaFields(System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem> metaFields, System.Guid itemID, string userName, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = metaFields;
                _args[1] = itemID;
                _args[2] = userName;
                _args[3] = contentLanguage;
                _args[4] = userId;
                System.IAsyncResult _result = base.BeginInvoke("CreateMetaFields", _args, callback, asyncState);
                return _result;
            }
            
            public string EndCreateMetaFields(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                string _result = ((string)(base.EndInvoke("CreateMetaFields", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginCreateFolder(System.Guid parentID, string newFolderName, string folderDisplayName, string contentLanguage, string roleID, string userName, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[7];
                _args[0] = parentID;
                _args[1] = newFolderName;
                _args[2] = folderDisplayName;
                _args[3] = contentLanguage;
                _args[4] = roleID;
                _args[5] = userName;
                _args[6] = userId;
                System.IAsyncResult _result = base.BeginInvoke("CreateFolder", _args, callback, asyncState);
                return _result;
            }
            
            public string EndCreateFolder(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                string _result = ((string)(base.EndInvoke("CreateFolder", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginMoveFolderTo(System.Guid folderID, System.Guid destinationFolderID, string contentLanguage, string userName, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = folderID;
                _args[1] = destinationFolderID;
                _args[2] = contentLanguage;
                _args[3] = userName;
                _args[4] = userId;
                System.IAsyncResult _result = base.BeginInvoke("MoveFolderTo", _args, callback, asyncState);
                return _result;
            }
            
            public string EndMoveFolderTo(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                string _result = ((string)(base.EndInvoke("MoveFolderTo", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginCopyFolderTo(System.Guid folderID, System.Guid destinationFolderID, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = folderID;
                _args[1] = destinationFolderID;
                _args[2] = userName;
                _args[3] = userId;
                _args[4] = contentLanguage;
                System.IAsyncResult _result = base.BeginInvoke("CopyFolderTo", _args, callback, asyncState);
                return _result;
            }
            
            public string EndCopyFolderTo(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                string _result = ((string)(base.EndInvoke("CopyFolderTo", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetEmptyMetaItemsList(string userName, string clientLanguage, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = userName;
                _args[1] = clientLanguage;
                _args[2] = contentLanguage;
                _args[3] = userId;
                System.IAsyncResult _result = base.BeginInvoke("GetEmptyMetaItemsList", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem> EndGetEmptyMetaItemsList(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem> _result = ((System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem>)(base.EndInvoke("GetEmptyMetaItemsList", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginCreateSoapMessage(string userName, string clientLanguage, string sessionId, string nodesDoc, bool upload, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[6];
                _args[0] = userName;
                _args[1] = clientLanguage;
                _args[2] = sessionId;
                _args[3] = nodesDoc;
                _args[4] = upload;
                _args[5] = userId;
                System.IAsyncResult _result = base.BeginInvoke("CreateSoapMessage", _args, callback, asyncState);
                return _result;
            }
            
            public string EndCreateSoapMessage(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                string _result = ((string)(base.EndInvoke("CreateSoapMessage", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetMediaProcessingJobs(string language, Sitecore.PriveVo.Models.ProcessingJobs.ProcessingJobType type, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = language;
                _args[1] = type;
                _args[2] = userId;
                System.IAsyncResult _result = base.BeginInvoke("GetMediaProcessingJobs", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJob> EndGetMediaProcessingJobs(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                System.Collections.Generic.List<Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJob> _result = ((System.Collections.Generic.List<Sitecore.PriveVo.Models.ProcessingJobs.MediaProcessingJob>)(base.EndInvoke("GetMediaProcessingJobs", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginConvert(System.Guid sourceID, System.Collections.Generic.List<Sitecore.PriveVo.Models.ImageOperations.Operation> imageOperations, string userID, string language, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = sourceID;
                _args[1] = imageOperations;
                _args[2] = userID;
                _args[3] = language;
                System.IAsyncResult _result = base.BeginInvoke("Convert", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndConvert(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                bool _result = ((bool)(base.EndInvoke("Convert", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetWorkbox(string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = userName;
                _args[1] = userId;
                _args[2] = contentLanguage;
                System.IAsyncResult _result = base.BeginInvoke("GetWorkbox", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> EndGetWorkbox(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> _result = ((System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode>)(base.EndInvoke("GetWorkbox", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetImageEditorSettings(string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = userId;
                System.IAsyncResult _result = base.BeginInvoke("GetImageEditorSettings", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.Dictionary<string, string> EndGetImageEditorSettings(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                System.Collections.Generic.Dictionary<string, string> _result = ((System.Collections.Generic.Dictionary<string, string>)(base.EndInvoke("GetImageEditorSettings", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginGetMetaTreeNode(System.Guid nodeId, string userName, string clientLanguage, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = nodeId;
                _args[1] = userName;
                _args[2] = clientLanguage;
                _args[3] = contentLanguage;
                _args[4] = userId;
                System.IAsyncResult _result = base.BeginInvoke("GetMetaTreeNode", _args, callback, asyncState);
                return _result;
            }
            
            public Sitecore.PriveVo.Models.UI.PrintTreeNode EndGetMetaTreeNode(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                Sitecore.PriveVo.Models.UI.PrintTreeNode _result = ((Sitecore.PriveVo.Models.UI.PrintTreeNode)(base.EndInvoke("GetMetaTreeNode", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
            
            public System.IAsyncResult BeginItemHasReferences(System.Guid itemId, string userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = itemId;
                _args[1] = userId;
                System.IAsyncResult _result = base.BeginInvoke("ItemHasReferences", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndItemHasReferences(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
                object[] _args = new object[1];
                bool _result = ((bool)(base.EndInvoke("ItemHasReferences", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
        }
    }
}
