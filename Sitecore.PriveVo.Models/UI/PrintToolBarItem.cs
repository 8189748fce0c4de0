/*
 * A serializable toolbar entry with tooltip, enabled flag, command name, skin icon and nested
 * child entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.UI
{
    [DataContract]
    public class PrintToolBarItem:LocalizationItem
    {
        [DataMember]
        public string ToolTip { get; set; }

        [DataMember]
        public bool IsEnabled { get; set; }

        [DataMember]
        public string Command { get; set; }

        [DataMember]
        public string SkinIcon { get; set; }

        /// <summary>
        /// Entries nest to any depth, forming menus built from the same type.
        /// </summary>
        [DataMember]
        public List<PrintToolBarItem> ChildItems { get; set; }
    }
}
