/*
 * Serializable enum of four grid column kinds, Text, Date, Image and Bool, numbered 0 to 3.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    [DataContract]
    public enum GridColumnType
    {
        [EnumMember]
        Text,
        [EnumMember]
        Date,
        [EnumMember]
        Image,
        [EnumMember]
        Bool
    }
}
