/*
 * Serializable enum of two rotate directions, with Left at 0 and Right at 1.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    [DataContract]
    public enum RotateDirection
    {
        [EnumMember]
        Left,
        [EnumMember]
        Right,
    }
}
