/*
 * Serializable filter choosing whether a tree loads images, other files, or both.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    [DataContractAttribute]
    public enum ImageTreeLoadType
    {
        [EnumMember]
        Images,
        [EnumMember]
        Files,
        [EnumMember]
        ImagesAndFiles
    }
}
