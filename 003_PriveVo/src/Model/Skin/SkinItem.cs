/*
 * A skin, inheriting BasePrintItem's identity and permission members, plus raw Stream bytes, an
 * embedded-icons flag and background image bytes.
 */
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;

namespace Sitecore.PriveVo.Models.Skin
{
    [DataContract]
    public class SkinItem : BasePrintItem
    {        
        [DataMember]
        public byte[] Stream { get; set; }

        [DataMember]
        public bool EmbeddedIcons { get; set; }

        [DataMember]
        public byte[] BackGroundImage { get; set; }
    }
}
