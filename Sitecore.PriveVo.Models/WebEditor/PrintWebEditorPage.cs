/*
 * A page in the web editor. It is built on the general item, so it has position, size and child
 * items, and it adds a description, grid cell size, margins, guides and a snap strength.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.WebEditor.Enums;

namespace Sitecore.PriveVo.Models.WebEditor
{
    [DataContract]
    public class PrintWebEditorPage : PrintWebEditorItem
    {
        public PrintWebEditorPage()
            : base()
        {
            this.Type = PrintWebEditorItemType.Page;
            this.Description = string.Empty;
            this.GridColumnWidth = 0;
            this.GridRowHeight = 0;
            // Margins are named inside and outside rather than left and right, and all four start
            // at zero.
            this.MarginTop = 0;
            this.MarginInside = 0;
            this.MarginOutside = 0;
            this.MarginBottom = 0;
            // Guide lists start empty. Each entry is a single position value, and the lists are
            // neither sorted nor de-duplicated here.
            this.HorizontalGuides = new List<double>();
            this.VerticalGuides = new List<double>();
        }
        #region Properties

        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public double GridColumnWidth { get; set; }
        [DataMember]
        public double GridRowHeight { get; set; }
        [DataMember]
        public List<double> HorizontalGuides { get; set; }
        [DataMember]
        public List<double> VerticalGuides { get; set; }
        [DataMember]
        public double MarginTop { get; set; }
        [DataMember]
        public double MarginBottom { get; set; }
        [DataMember]
        public double MarginInside { get; set; }
        [DataMember]
        public double MarginOutside { get; set; }
        /// <summary>
        /// SnapStrength is not set in the constructor, so it starts at 0.
        /// </summary>
        [DataMember]
        public double SnapStrength { get; set; }
        #endregion
    }
}
