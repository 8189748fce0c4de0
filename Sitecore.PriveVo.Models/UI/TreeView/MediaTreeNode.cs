/*
 * Serves as the base for media nodes in the tree, adding a size held as text, a last-update time,
 * a download handler string and a flag for database storage; the image and PDF nodes extend it.
 */
using System;
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.UI.TreeView
{
    [DataContract]
    public class MediaTreeNode : PrintTreeNode
    {
        [DataMember]
        public string Size { get; set; }
        [DataMember]
        public DateTime LastUpdateTime { get; set; }
        [DataMember]
        public string DownloadHandler { get; set; }
        [DataMember]
        public bool IsStoredInDb { get; set; }

        public MediaTreeNode()
            : base()
        {
        }
    }
}
