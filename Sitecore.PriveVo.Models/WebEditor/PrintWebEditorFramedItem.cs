/*
 * Serves as the base for drawn shapes and frames, adding stroke, transparency, opacity, per-corner
 * radii, stacking order, a layer name, scaling and a data string to the general item. The
 * KnownType list lets the data contract serializer read and write the listed subclasses where a
 * PrintWebEditorFramedItem is declared. This constructor does not set Type; each subclass
 * constructor sets its own after these defaults run.
 */
using System;
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.WebEditor.Enums;

namespace Sitecore.PriveVo.Models.WebEditor
{
    [DataContract]
    [KnownType(typeof(PrintWebEditorTextFrame))]
    [KnownType(typeof(PrintWebEditorStickyNote))]
    [KnownType(typeof(PrintWebEditorPath))]
    [KnownType(typeof(PrintWebEditorRectangle))]
    [KnownType(typeof(PrintWebEditorEllipse))]
    [KnownType(typeof(PrintWebEditorPolygon))]
    [KnownType(typeof(PrintWebEditorSnippet))]
    [KnownType(typeof(PrintWebEditorImageFrame))]
    [KnownType(typeof(PrintWebEditorLine))]
    public class PrintWebEditorFramedItem : PrintWebEditorItem
    {
        public PrintWebEditorFramedItem()
            : base()
        {
            this.Transparency = PrintWebEditorTransparencyField.Normal;
            this.Stroke = String.Empty;
            this.StrokeType = String.Empty;
            this.StrokeThickness = 0;
            this.Rotation = 0;
            this.Opacity = 0;
            // Chained assignment zeroes all four corners in one statement, but each corner is a
            // separate double, so they can later differ.
            this.CornerTopLeft = this.CornerTopRight = this.CornerBottomLeft = this.CornerBottomRight = 0;
            this.ZIndex = 0;
            this.LayerName = String.Empty;
            this.Scaling = String.Empty;
            this.Data = String.Empty;
        }

        #region Properties

        [DataMember]
        public PrintWebEditorTransparencyField Transparency { get; set; }
        [DataMember]
        public string Stroke { get; set; }
        [DataMember]
        public string StrokeType { get; set; }
        [DataMember]
        public double StrokeThickness { get; set; }
        [DataMember]
        public double Opacity { get; set; }
        [DataMember]
        public double CornerTopLeft { get; set; }
        [DataMember]
        public double CornerTopRight { get; set; }
        [DataMember]
        public double CornerBottomLeft { get; set; }
        [DataMember]
        public double CornerBottomRight { get; set; }
        /// <summary>
        /// This per-item ZIndex is an int kept apart from the ZIndex on PrintWebEditorLayer, and
        /// nothing here ties the two together.
        /// </summary>
        [DataMember]
        public int ZIndex { get; set; }
        /// <summary>
        /// Holds a layer name as a plain string; no lookup against the document's Layers list
        /// happens here.
        /// </summary>
        [DataMember]
        public string LayerName { get; set; }
        [DataMember]
        public string Scaling { get; set; }
        [DataMember]
        public string Data { get; set; }

        #endregion
    }
}
