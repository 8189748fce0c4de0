/*
 * Serializable tree kinds for media browsing: default, general media, or images only.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    [DataContractAttribute]
    public enum MediaTreeType
    {
        [EnumMember]
        Default,
        [EnumMember]
        Media,
        [EnumMember]
        Image
    }
}
