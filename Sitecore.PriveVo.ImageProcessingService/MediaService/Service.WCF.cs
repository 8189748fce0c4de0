#pragma warning disable 1591
#pragma warning restore 1591
namespace Sitecore.PriveVo.ImageProcessing.MediaService
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using System;
    
    
    #if !NET35
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrintTreeNode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ImageTreeNode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SkinItem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SavedDocumentTreeNode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ProjectTreeNode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MediaTreeNode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PdfTreeNode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DocumentTreeNode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrintTree))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    #endif
    [System.Runtime.Serialization.DataContractAttribute(Name="BasePrintItem", Namespace="http://schemas.datacontract.org/2004/07/Sitecore.PriveVo.Models.Common")]
    public class BasePrintItem : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AllowCreateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AllowDeleteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AllowReadField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AllowRenameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AllowWriteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ApprovedField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DisplayNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HasLanguageVersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LanguageField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UINameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PrintWorkflow WorkflowField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WorkflowNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PrintWorkflowState WorkflowStateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WorkflowStateNameField;
        
        #if !NET35
        [global::System.ComponentModel.BrowsableAttribute(false)]
        #endif
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AllowCreate {
            get {
                return this.AllowCreateField;
            }
            set {
                if ((this.AllowCreateField.Equals(value) != true)) {
                    this.AllowCreateField = value;
                    this.RaisePropertyChanged("AllowCreate");
                }
            }
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AllowDelete {
            get {
                return this.AllowDeleteField;
            }
            set {
                if ((this.AllowDeleteField.Equals(value) != true)) {
                    this.AllowDeleteField = value;
                    this.RaisePropertyChanged("AllowDelete");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AllowRead {
            get {
                return this.AllowReadField;
            }
            set {
                if ((this.AllowReadField.Equals(value) != true)) {
                    this.AllowReadField = value;
                    this.RaisePropertyChanged("AllowRead");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AllowRename {
            get {
                return this.AllowRenameField;
            }
            set {
                if ((this.AllowRenameField.Equals(value) != true)) {
                    this.AllowRenameField = value;
                    this.RaisePropertyChanged("AllowRename");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AllowWrite {
            get {
                return this.AllowWriteField;
            }
            set {
                if ((this.AllowWriteField.Equals(value) != true)) {
                    this.AllowWriteField = value;
                    this.RaisePropertyChanged("AllowWrite");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Approved {
            get {
                return this.ApprovedField;
            }
            set {
                if ((this.ApprovedField.Equals(value) != true)) {
                    this.ApprovedField = value;
                    this.RaisePropertyChanged("Approved");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DisplayName {
            get {
                return this.DisplayNameField;
            }
            set {
                if ((object.ReferenceEquals(this.DisplayNameField, value) != true)) {
                    this.DisplayNameField = value;
                    this.RaisePropertyChanged("DisplayName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasLanguageVersion {
            get {
                return this.HasLanguageVersionField;
            }
            set {
                if ((this.HasLanguageVersionField.Equals(value) != true)) {
                    this.HasLanguageVersionField = value;
                    this.RaisePropertyChanged("HasLanguageVersion");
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
        public string Language {
            get {
                return this.LanguageField;
            }
            set {
                if ((object.ReferenceEquals(this.LanguageField, value) != true)) {
                    this.LanguageField = value;
                    this.RaisePropertyChanged("Language");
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
        public string UIName {
            get {
                return this.UINameField;
            }
            set {
                if ((object.ReferenceEquals(this.UINameField, value) != true)) {
                    this.UINameField = value;
                    this.RaisePropertyChanged("UIName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PrintWorkflow Workflow {
            get {
                return this.WorkflowField;
            }
            set {
                if ((object.ReferenceEquals(this.WorkflowField, value) != true)) {
                    this.WorkflowField = value;
                    this.RaisePropertyChanged("Workflow");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WorkflowName {
            get {
                return this.WorkflowNameField;
            }
            set {
                if ((object.ReferenceEquals(this.WorkflowNameField, value) != true)) {
                    this.WorkflowNameField = value;
                    this.RaisePropertyChanged("WorkflowName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PrintWorkflowState WorkflowState {
            get {
                return this.WorkflowStateField;
            }
            set {
                if ((object.ReferenceEquals(this.WorkflowStateField, value) != true)) {
                    this.WorkflowStateField = value;
                    this.RaisePropertyChanged("WorkflowState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WorkflowStateName {
            get {
                return this.WorkflowStateNameField;
            }
            set {
                if ((object.ReferenceEquals(this.WorkflowStateNameField, value) != true)) {
                    this.WorkflowStateNameField = value;
                    this.RaisePropertyChanged("WorkflowStateName");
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

    #if !NET35
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrintWorkflowState))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrintWorkflow))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrintWorkflowCommand))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    #endif
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseWorkflow", Namespace="http://schemas.datacontract.org/2004/07/Sitecore.PriveVo.Models.Workflows" )]
    public class BaseWorkflow : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool CommandExecuteField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<PrintUser> ExecUsersField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool StateDeleteField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool StateWriteField;
        
        #if !NET35
        [global::System.ComponentModel.BrowsableAttribute(false)]
        #endif
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CommandExecute {
            get {
                return this.CommandExecuteField;
            }
            set {
                if ((this.CommandExecuteField.Equals(value) != true)) {
                    this.CommandExecuteField = value;
                    this.RaisePropertyChanged("CommandExecute");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<PrintUser> ExecUsers {
            get {
                return this.ExecUsersField;
            }
            set {
                if ((object.ReferenceEquals(this.ExecUsersField, value) != true)) {
                    this.ExecUsersField = value;
                    this.RaisePropertyChanged("ExecUsers");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ID {
            get {
                return this.IDField;
            }
            set {
                if ((object.ReferenceEquals(this.IDField, value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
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
        public bool StateDelete {
            get {
                return this.StateDeleteField;
            }
            set {
                if ((this.StateDeleteField.Equals(value) != true)) {
                    this.StateDeleteField = value;
                    this.RaisePropertyChanged("StateDelete");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool StateWrite {
            get {
                return this.StateWriteField;
            }
            set {
                if ((this.StateWriteField.Equals(value) != true)) {
                    this.StateWriteField = value;
                    this.RaisePropertyChanged("StateWrite");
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
#pragma warning restore 1591
