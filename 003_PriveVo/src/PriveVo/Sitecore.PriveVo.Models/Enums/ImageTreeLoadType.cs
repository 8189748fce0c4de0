/*
 * Serializable enum with three values, Images, Files and ImagesAndFiles, numbered 0 to 2.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    [DataContract]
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
