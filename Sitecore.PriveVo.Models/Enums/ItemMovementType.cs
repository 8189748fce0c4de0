/*
 * Serializable moves for an item's position: one step up or down, or to first or last.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    [DataContractAttribute]
    public enum ItemMovementType
    {
        [EnumMember]
        Up,
        
        [EnumMember]
        Down,
        
        [EnumMember]
        First,
        
        [EnumMember]
        Last
    }
}
