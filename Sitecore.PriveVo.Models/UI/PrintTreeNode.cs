/*
 * A serializable tree node built on BasePrintItem. It adds parent links, display and date details,
 * node and tree types, folder path, preview, metadata and a tag. ChildNodes holds the subtree,
 * Children is an unserialized alias for it, and AddChildNode appends to it. The KnownType list
 * lets the derived node types in the TreeView namespace travel wherever a PrintTreeNode is
 * declared.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Meta;

namespace Sitecore.PriveVo.Models.UI
{
    [DataContract]
    [KnownType(typeof(TreeView.ImageTreeNode))]
    [KnownType(typeof(TreeView.DocumentTreeNode))]
    [KnownType(typeof(TreeView.SavedDocumentTreeNode))]
    [KnownType(typeof(TreeView.ProjectTreeNode))]
    [KnownType(typeof(TreeView.PdfTreeNode))]
    [KnownType(typeof(TreeView.MediaTreeNode))]
    public class PrintTreeNode:BasePrintItem 
    {

        /// <summary>
        /// It is not a DataMember, so it is never serialized separately. It reads and replaces the
        /// same ChildNodes list.
        /// </summary>
        public List<PrintTreeNode> Children
        {
            get
            {
                return ChildNodes;
            }
            set
            {
                ChildNodes = value;
            }
        }

        [DataMember]
        public Boolean HasChildren { get; set; }

        [DataMember]
        public string ParentName { get; set; }

        [DataMember]
        public Guid ParentID { get; set; }

        [DataMember]
        public string ToolTip { get; set; }

        [DataMember]
        public bool IsEnabled { get; set; }

        [DataMember]
        public string IconPath { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public DateTime CreatedDate { get; set; }

        [DataMember]
        public DateTime UpdatedDate { get; set; }

        [DataMember]
        public TreeNodeType NodeType { get; set; }

        [DataMember]
        public MediaTreeType TreeType { get; set; }

        [DataMember]
        public string FolderPath { get; set; }

        [DataMember]
        public string PreviewImage { get; set; }

        [DataMember]
        public List<MetaItem> Meta { get; set; }

        [DataMember]
        public object Tag { get; set; }

        /// <summary>
        /// The initializer runs only for normal construction. After deserialization without
        /// ChildNodes in the payload, the field is null.
        /// </summary>
        [DataMember]
        public List<PrintTreeNode> ChildNodes = new List<PrintTreeNode>();

        /// <summary>
        /// Appends to ChildNodes, so ChildNodes must not be null. Duplicates are allowed.
        /// </summary>
        public void AddChildNode(PrintTreeNode itemToAdd)
        {
            this.ChildNodes.Add(itemToAdd);
        }   
    }
}
