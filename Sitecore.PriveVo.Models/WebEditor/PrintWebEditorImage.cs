/*
 * An image item holding low- and high-resolution sources and URLs, a preview, media and item
 * references, a bitmap pixel size and a content string; the QR code item extends it.
 */
using System;
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.WebEditor.Enums;

namespace Sitecore.PriveVo.Models.WebEditor
{
    [DataContract]
    public class PrintWebEditorImage : PrintWebEditorItem
    {
        public PrintWebEditorImage()
            : base()
        {
            this.Type = PrintWebEditorItemType.Image;
            this.LowResSrc = string.Empty;
            this.HighResSrc = string.Empty;
            this.LowResUrl = string.Empty;
            this.HighResUrl = string.Empty;
            this.PreviewImage = string.Empty;
            this.MediaReference = Guid.Empty;
            this.ItemReference = Guid.Empty;
            this.BitmatPixelWidth = 0;
            this.BitmatPixelHeight = 0;
        }

        #region Properties

        [DataMember]
        public string LowResSrc { get; set; }
        [DataMember]
        public string HighResSrc { get; set; }
        [DataMember]
        public string LowResUrl { get; set; }
        [DataMember]
        public string HighResUrl { get; set; }
        [DataMember]
        public string PreviewImage { get; set; }
        [DataMember]
        public Guid MediaReference { get; set; }
        /// <summary>
        /// MediaReferenceUpdatedDate and Content are not set in the constructor, so they start as
        /// DateTime.MinValue and null; PrintWebEditorQRCode sets Content to an empty string.
        /// </summary>
        [DataMember]
        public DateTime MediaReferenceUpdatedDate { get; set; }
        [DataMember]
        public Guid ItemReference { get; set; }
        /// <summary>
        /// Pixel sizes are ints, separate from the double Width, Height, OriginalWidth and
        /// OriginalHeight inherited from PrintWebEditorItem.
        /// </summary>
        [DataMember]
        public int BitmatPixelWidth { get; set; }

        [DataMember]
        public int BitmatPixelHeight { get; set; }
        [DataMember]
        public string Content { get; set; }

        #endregion
    }
}
