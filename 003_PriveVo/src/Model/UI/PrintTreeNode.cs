/*
 * Describes one node of a print tree: its parent link, display hints, dates, node and tree types,
 * folder path, preview image, meta fields and an untyped Tag. KnownType lists six node subclasses
 * so they can travel as PrintTreeNode. Children is only an unserialized alias over the public
 * ChildNodes field, which is the member that actually serializes.
 */
using System;
using System.Collections.Generic;
using Sitecore.PriveVo.Models.Enums;
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.Meta;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.UI.TreeView;

namespace Sitecore.PriveVo.Models.UI
{
    [DataContract]
    [KnownType(typeof(ProjectTreeNode))]
    [KnownType(typeof(SavedDocumentTreeNode))]
    [KnownType(typeof(MediaTreeNode))]
    [KnownType(typeof(PdfTreeNode))]
    [KnownType(typeof(ImageTreeNode))]
    [KnownType(typeof(DocumentTreeNode))]
    public class PrintTreeNode : BasePrintItem
    {
        /// <summary>
        /// Has no DataMember attribute, so it is never serialized. Reads return the same list
        /// object as ChildNodes, and setting it replaces that field.
        /// </summary>
        public List<PrintTreeNode> Children { get { return this.ChildNodes; } set { this.ChildNodes = value; } }

        /// <summary>
        /// Stored separately and never derived from ChildNodes, so it can say true while ChildNodes
        /// is still empty.
        /// </summary>
        [DataMember]
        public bool HasChildren { get; set; }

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
        /// This initializer runs on normal construction but not on data contract deserialization.
        /// If the payload lacks ChildNodes, the field is null and AddChildNode throws.
        /// </summary>
        [DataMember]
        public List<PrintTreeNode> ChildNodes = new List<PrintTreeNode>();

        /// <summary>
        /// Appends without any duplicate check and does not set the child's ParentID or ParentName.
        /// </summary>
        public void AddChildNode(PrintTreeNode itemToAdd)
        {
            this.ChildNodes.Add(itemToAdd);
        }
    }
}
