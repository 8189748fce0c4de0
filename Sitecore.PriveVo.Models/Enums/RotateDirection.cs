/*
 * Serializable direction, left or right, for a rotation.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    [DataContractAttribute]
    public enum RotateDirection
    {
        [EnumMember]
        Left,
        
        [EnumMember]
        Right
    }
}
