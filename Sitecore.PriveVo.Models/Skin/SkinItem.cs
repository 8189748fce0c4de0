/*
 * A skin as a print item. It adds raw skin bytes, an embedded-icons flag and background image
 * bytes to the base item.
 */
using System;
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.Common;

namespace Sitecore.PriveVo.Models.Skin
{
    [DataContract]
    public class SkinItem : BasePrintItem
    {
        [DataMember]
        public byte[] Stream { get; set; }

        [DataMember]
        public Boolean EmbeddedIcons { get; set; }

        [DataMember]
        public byte[] BackGroundImage { get; set; }
    }
}
