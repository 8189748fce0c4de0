/*
 * Serializable enum of four search fields, Name, CreatedDate, UpdatedDate and IDNumber, numbered 0
 * to 3.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    [DataContract]
    public enum SearchField
    {
        [EnumMember]
        Name,
        [EnumMember]
        CreatedDate,
        [EnumMember]
        UpdatedDate,
        [EnumMember]
        IDNumber
    }
}
