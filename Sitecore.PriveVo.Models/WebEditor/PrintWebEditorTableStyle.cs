/*
 * Describes a named table style for the document's TableStyles list: border weight, colour, tint
 * and overprint for the border and for its gap, plus spacing before and after.
 */
using System;
using System.Runtime.Serialization;

using Sitecore.PriveVo.Models.WebEditor.Enums;

namespace Sitecore.PriveVo.Models.WebEditor
{
    [DataContract]
    public class PrintWebEditorTableStyle
    {
        public PrintWebEditorTableStyle()
        {
            this.Name = string.Empty;
            // Type takes Table from the text style enum, marking this as a table style within that
            // shared set of style types.
            this.Type = PrintWebEditorTextStyleType.Table;
            // BorderWeight starts at 1, the only non-zero numeric default here; the tints and
            // spacing start at 0 and both overprint flags start off.
            this.BorderWeight = 1;
            this.BorderColor = string.Empty;
            this.BorderTint = 0;
            this.BorderOverprint = false;
            this.BorderGapTint = 0;
            this.BorderGapOverprint = false;
            this.SpaceBefore = 0;
            this.SpaceAfter = 0;
        }

        #region Properties

        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public PrintWebEditorTextStyleType Type { get; set; }
        [DataMember]
        public double BorderWeight { get; set; }
        [DataMember]
        public string BorderColor { get; set; }
        [DataMember]
        public double BorderTint { get; set; }
        [DataMember]
        public bool BorderOverprint { get; set; }
        [DataMember]
        public double BorderGapTint { get; set; }
        [DataMember]
        public bool BorderGapOverprint { get; set; }
        [DataMember]
        public double SpaceBefore { get; set; }
        [DataMember]
        public double SpaceAfter { get; set; }

        #endregion
    }
}
