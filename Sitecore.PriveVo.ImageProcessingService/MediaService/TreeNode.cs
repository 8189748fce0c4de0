namespace Sitecore.PriveVo.ImageProcessing.MediaService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// PriveVo tree node representation
    /// </summary>
    [Serializable]
    [KnownType(typeof(MetaItemType))]
    [KnownType(typeof(PrintWorkflowState))]
    [KnownType(typeof(List<PrintWorkflowCommand>))]
    [KnownType(typeof(PrintUser))]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "PrintTreeNode", Namespace = "http://schemas.datacontract.org/2004/07/Sitecore.PriveVo.Models.UI")]
    [KnownType(typeof(DocumentTreeNode))]
    [KnownType(typeof(SavedDocumentTreeNode))]
    [KnownType(typeof(ProjectTreeNode))]
    [KnownType(typeof(MediaTreeNode))]
    [KnownType(typeof(PdfTreeNode))]
    [KnownType(typeof(ImageTreeNode))]
    [KnownType(typeof(MediaProcessingJob))]
    [KnownType(typeof(Flip))]
    [KnownType(typeof(PrintProcessingJob))]
    [KnownType(typeof(PrintProcessingJobExportType))]
    [KnownType(typeof(List<MediaProcessingJobItem>))]
    [KnownType(typeof(MediaProcessingJobItem))]
    [KnownType(typeof(MediaProcessingJobActionType))]
    [KnownType(typeof(MediaProcessingJobItemType))]
    [KnownType(typeof(List<MediaProcessingJob>))]
    [KnownType(typeof(MediaUploadType))]
    [KnownType(typeof(ProcessingJobType))]
    [KnownType(typeof(Dictionary<string, string>))]
    [KnownType(typeof(List<string>))]
    [KnownType(typeof(Dictionary<string, bool>))]
    [KnownType(typeof(PrintTree))]
    [KnownType(typeof(List<PrintTreeNode>))]
    [KnownType(typeof(BasePrintItem))]
    [KnownType(typeof(List<PrintUser>))]
    [KnownType(typeof(List<SearchTerm>))]
    [KnownType(typeof(SearchTerm))]
    [KnownType(typeof(PrintWorkflow))]
    [KnownType(typeof(BaseWorkflow))]
    [KnownType(typeof(List<PrintWorkflowState>))]
    [KnownType(typeof(BaseProcessingJob))]
    [KnownType(typeof(PrintWorkflowCommand))]
    [KnownType(typeof(SkinItem))]
    [KnownType(typeof(List<MetaItem>))]
    [KnownType(typeof(MetaItem))]
    [KnownType(typeof(List<MetaSourceItem>))]
    [KnownType(typeof(MetaSourceItem))]
    [KnownType(typeof(TreeNodeType))]
    [KnownType(typeof(MediaTreeType))]
    [KnownType(typeof(LicenseStatusMessage))]
    [KnownType(typeof(SearchField))]
    [KnownType(typeof(ItemMovementType))]
    [KnownType(typeof(ImageOperationType))]
    [KnownType(typeof(RotateDirection))]
    [KnownType(typeof(FlipDirection))]
    [KnownType(typeof(List<Operation>))]
    [KnownType(typeof(Operation))]
    [KnownType(typeof(Rotate))]
    [KnownType(typeof(Resize))]
    [KnownType(typeof(Crop))]
    public class PrintTreeNode : BasePrintItem
    {
        [OptionalField]
        private List<PrintTreeNode> ChildNodesField;

        [OptionalField]
        private DateTime CreatedDateField;

        [OptionalField]
        private string FolderPathField;

        [OptionalField]
        private bool HasChildrenField;

        [OptionalField]
        private string IconPathField;

        [OptionalField]
        private bool IsEnabledField;

        [OptionalField]
        private List<MetaItem> MetaField;

        [OptionalField]
        private TreeNodeType NodeTypeField;

        [OptionalField]
        private Guid ParentIDField;

        [OptionalField]
        private string ParentNameField;

        [OptionalField]
        private string PreviewImageField;

        [OptionalField]
        private object TagField;

        [OptionalField]
        private string ToolTipField;

        [OptionalField]
        private MediaTreeType TreeTypeField;

        [OptionalField]
        private string TypeField;

        [OptionalField]
        private DateTime UpdatedDateField;

        /// <summary>
        /// Gets or sets the child nodes.
        /// </summary>
        /// <value>
        /// The child nodes.
        /// </value>
        [DataMember]
        public List<PrintTreeNode> ChildNodes
        {
            get
            {
                return this.ChildNodesField;
            }
            set
            {
                if (!object.ReferenceEquals(this.ChildNodesField, value))
                {
                    this.ChildNodesField = value;
                    this.RaisePropertyChanged("ChildNodes");
                }
            }
        }

        /// <summary>
        /// Gets or sets the created date.
        /// </summary>
        /// <value>
        /// The created date.
        /// </value>
        [DataMember]
        public DateTime CreatedDate
        {
            get
            {
                return this.CreatedDateField;
            }
            set
            {
                if (!this.CreatedDateField.Equals(value))
                {
                    this.CreatedDateField = value;
                    this.RaisePropertyChanged("CreatedDate");
                }
            }
        }

        /// <summary>
        /// Gets or sets the folder path.
        /// </summary>
        /// <value>
        /// The folder path.
        /// </value>
        [DataMember]
        public string FolderPath
        {
            get
            {
                return this.FolderPathField;
            }
            set
            {
                if (!object.ReferenceEquals(this.FolderPathField, value))
                {
                    this.FolderPathField = value;
                    this.RaisePropertyChanged("FolderPath");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has children.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has children; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool HasChildren
        {
            get
            {
                return this.HasChildrenField;
            }
            set
            {
                if (!this.HasChildrenField.Equals(value))
                {
                    this.HasChildrenField = value;
                    this.RaisePropertyChanged("HasChildren");
                }
            }
        }

        /// <summary>
        /// Gets or sets the icon path.
        /// </summary>
        /// <value>
        /// The icon path.
        /// </value>
        [DataMember]
        public string IconPath
        {
            get
            {
                return this.IconPathField;
            }
            set
            {
                if (!object.ReferenceEquals(this.IconPathField, value))
                {
                    this.IconPathField = value;
                    this.RaisePropertyChanged("IconPath");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsEnabled
        {
            get
            {
                return this.IsEnabledField;
            }
            set
            {
                if (!this.IsEnabledField.Equals(value))
                {
                    this.IsEnabledField = value;
                    this.RaisePropertyChanged("IsEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets the meta.
        /// </summary>
        /// <value>
        /// The meta.
        /// </value>
        [DataMember]
        public List<MetaItem> Meta
        {
            get
            {
                return this.MetaField;
            }
            set
            {
                if (!object.ReferenceEquals(this.MetaField, value))
                {
                    this.MetaField = value;
                    this.RaisePropertyChanged("Meta");
                }
            }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        [DataMember]
        public TreeNodeType NodeType
        {
            get
            {
                return this.NodeTypeField;
            }
            set
            {
                if (!this.NodeTypeField.Equals(value))
                {
                    this.NodeTypeField = value;
                    this.RaisePropertyChanged("NodeType");
                }
            }
        }

        /// <summary>
        /// Gets or sets the parent ID.
        /// </summary>
        /// <value>
        /// The parent ID.
        /// </value>
        [DataMember]
        public Guid ParentID
        {
            get
            {
                return this.ParentIDField;
            }
            set
            {
                if (!this.ParentIDField.Equals(value))
                {
                    this.ParentIDField = value;
                    this.RaisePropertyChanged("ParentID");
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the parent.
        /// </summary>
        /// <value>
        /// The name of the parent.
        /// </value>
        [DataMember]
        public string ParentName
        {
            get
            {
                return this.ParentNameField;
            }
            set
            {
                if (!object.ReferenceEquals(this.ParentNameField, value))
                {
                    this.ParentNameField = value;
                    this.RaisePropertyChanged("ParentName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the preview image.
        /// </summary>
        /// <value>
        /// The preview image.
        /// </value>
        [DataMember]
        public string PreviewImage
        {
            get
            {
                return this.PreviewImageField;
            }
            set
            {
                if (!object.ReferenceEquals(this.PreviewImageField, value))
                {
                    this.PreviewImageField = value;
                    this.RaisePropertyChanged("PreviewImage");
                }
            }
        }

        /// <summary>
        /// Gets or sets the tag.
        /// </summary>
        /// <value>
        /// The tag.
        /// </value>
        [DataMember]
        public object Tag
        {
            get
            {
                return this.TagField;
            }
            set
            {
                if (!object.ReferenceEquals(this.TagField, value))
                {
                    this.TagField = value;
                    this.RaisePropertyChanged("Tag");
                }
            }
        }

        /// <summary>
        /// Gets or sets the tool tip.
        /// </summary>
        /// <value>
        /// The tool tip.
        /// </value>
        [DataMember]
        public string ToolTip
        {
            get
            {
                return this.ToolTipField;
            }
            set
            {
                if (!object.ReferenceEquals(this.ToolTipField, value))
                {
                    this.ToolTipField = value;
                    this.RaisePropertyChanged("ToolTip");
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of the tree.
        /// </summary>
        /// <value>
        /// The type of the tree.
        /// </value>
        [DataMember]
        public MediaTreeType TreeType
        {
            get
            {
                return this.TreeTypeField;
            }
            set
            {
                if (!this.TreeTypeField.Equals(value))
                {
                    this.TreeTypeField = value;
                    this.RaisePropertyChanged("TreeType");
                }
            }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        [DataMember]
        public string Type
        {
            get
            {
                return this.TypeField;
            }
            set
            {
                if (!object.ReferenceEquals(this.TypeField, value))
                {
                    this.TypeField = value;
                    this.RaisePropertyChanged("Type");
                }
            }
        }

        /// <summary>
        /// Gets or sets the updated date.
        /// </summary>
        /// <value>
        /// The updated date.
        /// </value>
        [DataMember]
        public DateTime UpdatedDate
        {
            get
            {
                return this.UpdatedDateField;
            }
            set
            {
                if (!this.UpdatedDateField.Equals(value))
                {
                    this.UpdatedDateField = value;
                    this.RaisePropertyChanged("UpdatedDate");
                }
            }
        }
    }
}
