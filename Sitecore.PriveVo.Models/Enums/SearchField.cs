/*
 * Serializable fields a search can target: name, creation date, update date or ID number.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    [DataContractAttribute]
    public enum SearchField
    {
        [EnumMember]
        Name,

        [EnumMember]
        CreatedDate,
        
        [EnumMember]
        UpdatedDate,
         
        [EnumMember]
        IDNumber,
    }
}
