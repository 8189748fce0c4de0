/*
 * A snippet item derived from the general item, holding a preview image, a reference to another
 * item and an integer cell reference; its constructor sets Type to Snippet.
 */
using System;
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.WebEditor.Enums;

namespace Sitecore.PriveVo.Models.WebEditor
{
    [DataContract]
    public class PrintWebEditorSnippet : PrintWebEditorItem
    {
        public PrintWebEditorSnippet()
            : base()
        {
            this.Type = PrintWebEditorItemType.Snippet;
            this.PreviewImage = string.Empty;
            this.ItemReference = Guid.Empty;
            this.CellReference = 0;
        }
        [DataMember]
        public string PreviewImage { get; set; }
        [DataMember]
        public Guid ItemReference { get; set; }

        /// <summary>
        /// CellReference starts at 0 and is not range-checked here.
        /// </summary>
        [DataMember]
        public int CellReference { get; set; }
    }
}
