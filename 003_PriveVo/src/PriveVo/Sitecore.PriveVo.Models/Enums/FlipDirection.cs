/*
 * Serializable enum of two flip directions, with Vertical at 0 and Horizontal at 1.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    [DataContract]
    public enum FlipDirection
    {
        [EnumMember]
        Vertical,
        [EnumMember]
        Horizontal,
    }
}
