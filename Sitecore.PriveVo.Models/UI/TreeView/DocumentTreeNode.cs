/*
 * Adds document data to a tree node: a description, a page width and height kept as strings rather
 * than numbers, and a master ID, all serialized as data members.
 */
using System;
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.UI.TreeView
{
    [DataContract]
    public class DocumentTreeNode : PrintTreeNode
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string PageWidth { get; set; }
        [DataMember]
        public string PageHeight { get; set; }
        [DataMember]
        public Guid MasterID { get; set; }

        public DocumentTreeNode()
            : base()
        {
        }
    }

}
