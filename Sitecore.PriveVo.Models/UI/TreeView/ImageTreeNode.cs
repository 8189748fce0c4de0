/*
 * Describes an image in the tree by extending the media node with high- and low-resolution file
 * paths and URLs, alt text, a sync flag and a web flag.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.UI.TreeView
{
    [DataContract]
    public class ImageTreeNode : MediaTreeNode
    {
        [DataMember]
        public string HighResFilePath { get; set; }
        [DataMember]
        public string HightResUrl { get; set; }
        [DataMember]
        public string LowResUrl { get; set; }
        [DataMember]
        public string LowResFilePath { get; set; }
        [DataMember]
        public string Dimensions { get; set; }
        [DataMember]
        public string Alt { get; set; }
        [DataMember]
        public bool IsInSync { get; set; }

        /// <summary>
        /// Width and Height are whole numbers kept apart from OriginalWidth and OriginalHeight, and
        /// Dimensions is a separate free-form string that nothing here keeps in step with them.
        /// </summary>
        [DataMember]
        public int Width { get; set; }
        [DataMember]
        public int Height { get; set; }
        [DataMember]
        public bool IsForWeb { get; set; }
        [DataMember]
        public int OriginalWidth { get; set; }
        [DataMember]
        public int OriginalHeight { get; set; }
        public ImageTreeNode()
            : base()
        {
        }
    }
}
