using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.WebEditor.Enums
{
    /// <summary>
    /// Serializable color model for web editor output, RGB or CMYK.
    /// </summary>
    [DataContractAttribute]
    public enum PrintWebEditorColorMode
    {
        [EnumMember]
        Rgb,

        [EnumMember]
        Cmyk
    }
}
