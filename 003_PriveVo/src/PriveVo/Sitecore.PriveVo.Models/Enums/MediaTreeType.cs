/*
 * Serializable enum of three tree kinds, with Default at 0, so an unset field reads as Default.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    [DataContract]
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
