/*
 * A media node for PDF files that adds its own low-resolution URL and file path strings.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.UI.TreeView
{
    [DataContract]
    public class PdfTreeNode : MediaTreeNode
    {
        [DataMember]
        public string LowResUrl { get; set; }
        [DataMember]
        public string LowResFilePath { get; set; }

        public PdfTreeNode()
            : base()
        {
        }
    }
}
