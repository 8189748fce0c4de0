/*
 * Serves as the base for every element placed in the web editor: position, size, rotation, skew,
 * scale, colours, style, references and a list of child items, so elements form a tree of nested
 * items. The constructor sets neutral defaults, including a scale of 1 on both axes, and each
 * subclass then sets its own Type. The KnownType list lets the data contract serializer handle
 * text, framed, image and page subclasses in members declared as PrintWebEditorItem, such as
 * Items.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.WebEditor.Enums;

namespace Sitecore.PriveVo.Models.WebEditor
{
    [DataContract]
    [KnownType(typeof(PrintWebEditorText))]
    [KnownType(typeof(PrintWebEditorFramedItem))]
    [KnownType(typeof(PrintWebEditorImage))]
    [KnownType(typeof(PrintWebEditorPage))]
    public class PrintWebEditorItem : BasePrintItem
    {
        public PrintWebEditorItem()
            : base()
        {
            this.X = 0;
            this.Y = 0;
            this.Width = 0;
            this.Height = 0;
            this.Rotation = 0;
            this.Skew = 0;
            // Scale defaults to 1, the neutral factor, while every other number here starts at 0.
            this.HorizontalScale = 1;
            this.VerticalScale = 1;
            this.ObjectStyle = String.Empty;
            this.OriginalWidth = 0;
            this.OriginalHeight = 0;
            this.Background = String.Empty;
            this.Foreground = String.Empty;

            // Items starts empty, so a new item has no children. MasterItemID, DataItemID,
            // ItemState, IconPath and AllowAssignDataItem are left at their type defaults.
            this.Items = new List<PrintWebEditorItem>();
        }

        #region Properties

        [DataMember]
        public string Background { get; set; }

        [DataMember]
        public string Foreground { get; set; }
        [DataMember]
        public double X { get; set; }
        [DataMember]
        public double Y { get; set; }
        [DataMember]
        public double Width { get; set; }
        [DataMember]
        public double Height { get; set; }
        [DataMember]
        public double Rotation { get; set; }
        [DataMember]
        public double Skew { get; set; }
        [DataMember]
        public double HorizontalScale { get; set; }
        [DataMember]
        public double VerticalScale { get; set; }
        [DataMember]
        public string ObjectStyle { get; set; }
        [DataMember]
        public PrintWebEditorItemType Type { get; set; }
        [DataMember]
        public double OriginalWidth { get; set; }
        [DataMember]
        public double OriginalHeight { get; set; }
        [DataMember]
        public Guid MasterItemID { get; set; }

        [DataMember]
        public Guid DataItemID { get; set; }

        [DataMember]
        public List<PrintWebEditorItem> Items { get; set; }

        [DataMember]
        public PrintWebEditorItemState ItemState { get; set; }

        [DataMember]
        public string IconPath { get; set; }
        [DataMember]
        public bool AllowAssignDataItem { get; set; }
        /// <summary>
        /// This property has no DataMember attribute, so the data contract serializer skips it and
        /// its value does not survive a serialize and deserialize round trip.
        /// </summary>
        public Guid AppliedDataSourceId { get; set; }
        #endregion
    }
}
