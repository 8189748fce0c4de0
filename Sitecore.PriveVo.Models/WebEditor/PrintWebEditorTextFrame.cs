/*
 * A framed item holding text, with a paragraph style name, a format tag, a creation date and a
 * creator; the sticky note extends it.
 */
using System;
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.WebEditor.Enums;

namespace Sitecore.PriveVo.Models.WebEditor
{
    [DataContract]
    public class PrintWebEditorTextFrame : PrintWebEditorFramedItem
    {
        public PrintWebEditorTextFrame()
            : base()
        {
            this.Type = PrintWebEditorItemType.TextFrame;
            // Text gets a new PrintWebEditorText, so it is never null on a fresh frame.
            // ParagraphStyle, FormatTag and Creator are left null, and CreatedDate stays
            // DateTime.MinValue.
            this.Text = new PrintWebEditorText();
        }
        #region Properties

        [DataMember]
        public PrintWebEditorText Text { get; set; }
        [DataMember]
        public string ParagraphStyle { get; set; }
        [DataMember]
        public string FormatTag { get; set; }
        [DataMember]
        public DateTime CreatedDate { get; set; }
        [DataMember]
        public string Creator { get; set; }

        #endregion
    }
}
