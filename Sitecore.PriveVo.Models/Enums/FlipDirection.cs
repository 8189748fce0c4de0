/*
 * Serializable choice of axis, vertical or horizontal, for a flip.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    [DataContractAttribute]
    public enum FlipDirection
    {
        [EnumMember]
        Vertical,

        [EnumMember]
        Horizontal
    }
}
