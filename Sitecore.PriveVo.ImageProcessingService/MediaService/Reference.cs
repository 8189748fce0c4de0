namespace Sitecore.PriveVo.ImageProcessing.MediaService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseProcessingJob", Namespace="http://schemas.datacontract.org/2004/07/Sitecore.PriveVo.Models.Proces" +
        "singJobs")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Sitecore.PriveVo.ImageProcessing.MediaService.MediaProcessingJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Sitecore.PriveVo.ImageProcessing.MediaService.PrintProcessingJob))]
    public partial class BaseProcessingJob : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid IDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string JobFailureField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string JobSuccessField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MailFooterField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MailHeaderField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MailSubjectField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid PathSettingIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool StoreHighResField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool StoreLowResField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ID {
            get {
                return this.IDField;
            }
            set {
                if ((this.IDField.Equals(value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string JobFailure {
            get {
                return this.JobFailureField;
            }
            set {
                if ((object.ReferenceEquals(this.JobFailureField, value) != true)) {
                    this.JobFailureField = value;
                    this.RaisePropertyChanged("JobFailure");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string JobSuccess {
            get {
                return this.JobSuccessField;
            }
            set {
                if ((object.ReferenceEquals(this.JobSuccessField, value) != true)) {
                    this.JobSuccessField = value;
                    this.RaisePropertyChanged("JobSuccess");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MailFooter {
            get {
                return this.MailFooterField;
            }
            set {
                if ((object.ReferenceEquals(this.MailFooterField, value) != true)) {
                    this.MailFooterField = value;
                    this.RaisePropertyChanged("MailFooter");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MailHeader {
            get {
                return this.MailHeaderField;
            }
            set {
                if ((object.ReferenceEquals(this.MailHeaderField, value) != true)) {
                    this.MailHeaderField = value;
                    this.RaisePropertyChanged("MailHeader");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MailSubject {
            get {
                return this.MailSubjectField;
            }
            set {
                if ((object.ReferenceEquals(this.MailSubjectField, value) != true)) {
                    this.MailSubjectField = value;
                    this.RaisePropertyChanged("MailSubject");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid PathSettingID {
            get {
                return this.PathSettingIDField;
            }
            set {
                if ((this.PathSettingIDField.Equals(value) != true)) {
                    this.PathSettingIDField = value;
                    this.RaisePropertyChanged("PathSettingID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool StoreHighRes {
            get {
                return this.StoreHighResField;
            }
            set {
                if ((this.StoreHighResField.Equals(value) != true)) {
                    this.StoreHighResField = value;
                    this.RaisePropertyChanged("StoreHighRes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool StoreLowRes {
            get {
                return this.StoreLowResField;
            }
            set {
                if ((this.StoreLowResField.Equals(value) != true)) {
                    this.StoreLowResField = value;
                    this.RaisePropertyChanged("StoreLowRes");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MediaProcessingJob", Namespace="http://schemas.datacontract.org/2004/07/Sitecore.PriveVo.Models.Proces" +
        "singJobs")]
    [System.SerializableAttribute()]
    public partial class MediaProcessingJob : Sitecore.PriveVo.ImageProcessing.MediaService.BaseProcessingJob {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool FileBasedField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HighResFilePathField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HighResIsReferenceField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HighResUrlField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsForWebField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<Sitecore.PriveVo.ImageProcessing.MediaService.MediaProcessingJobItem> ItemsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LowResFilePathField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool LowResIsReferenceField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LowResUrlField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProcessingFailureField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProcessingSuccessField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool StoreInMediaLibraryField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<Sitecore.PriveVo.ImageProcessing.MediaService.MediaProcessingJob> SubProcessListsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UploadFolderField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Sitecore.PriveVo.ImageProcessing.MediaService.MediaUploadType UploadTypeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid WorkflowIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool FileBased {
            get {
                return this.FileBasedField;
            }
            set {
                if ((this.FileBasedField.Equals(value) != true)) {
                    this.FileBasedField = value;
                    this.RaisePropertyChanged("FileBased");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HighResFilePath {
            get {
                return this.HighResFilePathField;
            }
            set {
                if ((object.ReferenceEquals(this.HighResFilePathField, value) != true)) {
                    this.HighResFilePathField = value;
                    this.RaisePropertyChanged("HighResFilePath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool HighResIsReference {
            get {
                return this.HighResIsReferenceField;
            }
            set {
                if ((this.HighResIsReferenceField.Equals(value) != true)) {
                    this.HighResIsReferenceField = value;
                    this.RaisePropertyChanged("HighResIsReference");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HighResUrl {
            get {
                return this.HighResUrlField;
            }
            set {
                if ((object.ReferenceEquals(this.HighResUrlField, value) != true)) {
                    this.HighResUrlField = value;
                    this.RaisePropertyChanged("HighResUrl");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsForWeb {
            get {
                return this.IsForWebField;
            }
            set {
                if ((this.IsForWebField.Equals(value) != true)) {
                    this.IsForWebField = value;
                    this.RaisePropertyChanged("IsForWeb");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Sitecore.PriveVo.ImageProcessing.MediaService.MediaProcessingJobItem> Items {
            get {
                return this.ItemsField;
            }
            set {
                if ((object.ReferenceEquals(this.ItemsField, value) != true)) {
                    this.ItemsField = value;
                    this.RaisePropertyChanged("Items");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LowResFilePath {
            get {
                return this.LowResFilePathField;
            }
            set {
                if ((object.ReferenceEquals(this.LowResFilePathField, value) != true)) {
                    this.LowResFilePathField = value;
                    this.RaisePropertyChanged("LowResFilePath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool LowResIsReference {
            get {
                return this.LowResIsReferenceField;
            }
            set {
                if ((this.LowResIsReferenceField.Equals(value) != true)) {
                    this.LowResIsReferenceField = value;
                    this.RaisePropertyChanged("LowResIsReference");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LowResUrl {
            get {
                return this.LowResUrlField;
            }
            set {
                if ((object.ReferenceEquals(this.LowResUrlField, value) != true)) {
                    this.LowResUrlField = value;
                    this.RaisePropertyChanged("LowResUrl");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProcessingFailure {
            get {
                return this.ProcessingFailureField;
            }
            set {
                if ((object.ReferenceEquals(this.ProcessingFailureField, value) != true)) {
                    this.ProcessingFailureField = value;
                    this.RaisePropertyChanged("ProcessingFailure");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProcessingSuccess {
            get {
                return this.ProcessingSuccessField;
            }
            set {
                if ((object.ReferenceEquals(this.ProcessingSuccessField, value) != true)) {
                    this.ProcessingSuccessField = value;
                    this.RaisePropertyChanged("ProcessingSuccess");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool StoreInMediaLibrary {
            get {
                return this.StoreInMediaLibraryField;
            }
            set {
                if ((this.StoreInMediaLibraryField.Equals(value) != true)) {
                    this.StoreInMediaLibraryField = value;
                    this.RaisePropertyChanged("StoreInMediaLibrary");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Sitecore.PriveVo.ImageProcessing.MediaService.MediaProcessingJob> SubProcessLists {
            get {
                return this.SubProcessListsField;
            }
            set {
                if ((object.ReferenceEquals(this.SubProcessListsField, value) != true)) {
                    this.SubProcessListsField = value;
                    this.RaisePropertyChanged("SubProcessLists");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UploadFolder {
            get {
                return this.UploadFolderField;
            }
            set {
                if ((object.ReferenceEquals(this.UploadFolderField, value) != true)) {
                    this.UploadFolderField = value;
                    this.RaisePropertyChanged("UploadFolder");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Sitecore.PriveVo.ImageProcessing.MediaService.MediaUploadType UploadType {
            get {
                return this.UploadTypeField;
            }
            set {
                if ((this.UploadTypeField.Equals(value) != true)) {
                    this.UploadTypeField = value;
                    this.RaisePropertyChanged("UploadType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid WorkflowID {
            get {
                return this.WorkflowIDField;
            }
            set {
                if ((this.WorkflowIDField.Equals(value) != true)) {
                    this.WorkflowIDField = value;
                    this.RaisePropertyChanged("WorkflowID");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PrintProcessingJob", Namespace="http://schemas.datacontract.org/2004/07/Sitecore.PriveVo.Models.Proces" +
        "singJobs")]
    [System.SerializableAttribute()]
    public partial class PrintProcessingJob : Sitecore.PriveVo.ImageProcessing.MediaService.BaseProcessingJob {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AbsoluteFileNamePathField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DownloadFileField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Sitecore.PriveVo.ImageProcessing.MediaService.PrintProcessingJobExportType ExportTypeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PdfExportSettingField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RelativeFileNamePathField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UseHighResField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AbsoluteFileNamePath {
            get {
                return this.AbsoluteFileNamePathField;
            }
            set {
                if ((object.ReferenceEquals(this.AbsoluteFileNamePathField, value) != true)) {
                    this.AbsoluteFileNamePathField = value;
                    this.RaisePropertyChanged("AbsoluteFileNamePath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DownloadFile {
            get {
                return this.DownloadFileField;
            }
            set {
                if ((this.DownloadFileField.Equals(value) != true)) {
                    this.DownloadFileField = value;
                    this.RaisePropertyChanged("DownloadFile");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Sitecore.PriveVo.ImageProcessing.MediaService.PrintProcessingJobExportType ExportType {
            get {
                return this.ExportTypeField;
            }
            set {
                if ((this.ExportTypeField.Equals(value) != true)) {
                    this.ExportTypeField = value;
                    this.RaisePropertyChanged("ExportType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PdfExportSetting {
            get {
                return this.PdfExportSettingField;
            }
            set {
                if ((object.ReferenceEquals(this.PdfExportSettingField, value) != true)) {
                    this.PdfExportSettingField = value;
                    this.RaisePropertyChanged("PdfExportSetting");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RelativeFileNamePath {
            get {
                return this.RelativeFileNamePathField;
            }
            set {
                if ((object.ReferenceEquals(this.RelativeFileNamePathField, value) != true)) {
                    this.RelativeFileNamePathField = value;
                    this.RaisePropertyChanged("RelativeFileNamePath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseHighRes {
            get {
                return this.UseHighResField;
            }
            set {
                if ((this.UseHighResField.Equals(value) != true)) {
                    this.UseHighResField = value;
                    this.RaisePropertyChanged("UseHighRes");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MediaProcessingJobItem", Namespace="http://schemas.datacontract.org/2004/07/Sitecore.PriveVo.Models.Proces" +
        "singJobs")]
    [System.SerializableAttribute()]
    public partial class MediaProcessingJobItem : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Sitecore.PriveVo.ImageProcessing.MediaService.MediaProcessingJobActionType ActionTypeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<string, string> ChecksField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KeyField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PriorityField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReadyMessageField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RejectedMessageField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Sitecore.PriveVo.ImageProcessing.MediaService.MediaProcessingJobItemType TypeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Sitecore.PriveVo.ImageProcessing.MediaService.MediaProcessingJobActionType ActionType {
            get {
                return this.ActionTypeField;
            }
            set {
                if ((this.ActionTypeField.Equals(value) != true)) {
                    this.ActionTypeField = value;
                    this.RaisePropertyChanged("ActionType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<string, string> Checks {
            get {
                return this.ChecksField;
            }
            set {
                if ((object.ReferenceEquals(this.ChecksField, value) != true)) {
                    this.ChecksField = value;
                    this.RaisePropertyChanged("Checks");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Key {
            get {
                return this.KeyField;
            }
            set {
                if ((object.ReferenceEquals(this.KeyField, value) != true)) {
                    this.KeyField = value;
                    this.RaisePropertyChanged("Key");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Priority {
            get {
                return this.PriorityField;
            }
            set {
                if ((this.PriorityField.Equals(value) != true)) {
                    this.PriorityField = value;
                    this.RaisePropertyChanged("Priority");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReadyMessage {
            get {
                return this.ReadyMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.ReadyMessageField, value) != true)) {
                    this.ReadyMessageField = value;
                    this.RaisePropertyChanged("ReadyMessage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RejectedMessage {
            get {
                return this.RejectedMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.RejectedMessageField, value) != true)) {
                    this.RejectedMessageField = value;
                    this.RaisePropertyChanged("RejectedMessage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Sitecore.PriveVo.ImageProcessing.MediaService.MediaProcessingJobItemType Type {
            get {
                return this.TypeField;
            }
            set {
                if ((this.TypeField.Equals(value) != true)) {
                    this.TypeField = value;
                    this.RaisePropertyChanged("Type");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
