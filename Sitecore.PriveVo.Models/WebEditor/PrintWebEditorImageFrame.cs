/*
 * A framed item that holds images. Its constructor sets Type to ImageFrame and creates an empty
 * Images list, which is typed as general items rather than images.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.WebEditor.Enums;

namespace Sitecore.PriveVo.Models.WebEditor
{
    [DataContract]
    public class PrintWebEditorImageFrame : PrintWebEditorFramedItem
    {
        public PrintWebEditorImageFrame()
            : base()
        {
            this.Type = PrintWebEditorItemType.ImageFrame;
            this.Images = new List<PrintWebEditorItem>();
        }
        [DataMember]
        public List<PrintWebEditorItem> Images { get; set; }
    }
}
