/*
 * Serializable enum of two color modes, with Rgb at 0 and Cmyk at 1.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.WebEditor.Enums
{
    [DataContract]
    public enum PrintWebEditorColorMode
    {
        [EnumMember]
        Rgb,
        [EnumMember]
        Cmyk
    }
}
