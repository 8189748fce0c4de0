/*
 * A serializable UI panel placed by row and column, with orientation, type name, size as doubles,
 * skin icon and contained items.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.UI
{
    [DataContract]
    public class PrintPanel:LocalizationItem
    {
        [DataMember]
        public bool IsHorizontal { get; set; }

        [DataMember]
        public string PanelType { get; set; }

        [DataMember]
        public int Column { get; set; }

        [DataMember]
        public int Row { get; set; }

        [DataMember]
        public double Width { get; set; }

        [DataMember]
        public double Height { get; set; }

        /// <summary>
        /// Typed as the base class, so through its known types it can hold nested panels and
        /// toolbar items together.
        /// </summary>
        [DataMember]
        public List<LocalizationItem> Items { get; set; }

        [DataMember]
        public string SkinIcon { get; set; }
    }
}
