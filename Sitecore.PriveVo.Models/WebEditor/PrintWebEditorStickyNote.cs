/*
 * A sticky note built on the text frame. Its constructor runs the text frame constructor, then
 * sets Type to StickyNote and replaces Text with a fresh instance.
 */
using System;
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.WebEditor.Enums;

namespace Sitecore.PriveVo.Models.WebEditor
{
    [DataContract]
    public class PrintWebEditorStickyNote : PrintWebEditorTextFrame
    {
        public PrintWebEditorStickyNote()
            : base()
        {
            this.Type = PrintWebEditorItemType.StickyNote;
            this.Text = new PrintWebEditorText();
        }
    }
}
