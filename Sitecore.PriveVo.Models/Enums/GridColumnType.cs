/*
 * Serializable kinds of grid column content: text, date, image or boolean values.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    [DataContractAttribute]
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
