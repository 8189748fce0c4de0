/*
 * A tree node for a saved document that adds a visibility flag and a size held as a string.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.UI.TreeView
{
    [DataContract]
    public class SavedDocumentTreeNode : PrintTreeNode
    {
        [DataMember]
        public bool IsShown { get; set; }
        [DataMember]
        public string Size { get; set; }

        public SavedDocumentTreeNode()
            : base()
        {
        }
    }
}
