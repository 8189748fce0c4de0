/*
 * Serializable enum of four movement kinds, Up, Down, First and Last, numbered 0 to 3.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    [DataContract]
    public enum ItemMovementType
    {
        [EnumMember]
        Up,
        [EnumMember]
        Down,
        [EnumMember]
        First,
        [EnumMember]
        Last,
    }
}
