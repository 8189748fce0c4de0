/*
 * Serializable transparency setting for a web editor field, normal or transparent.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.WebEditor.Enums
{
    [DataContractAttribute]
    public enum PrintWebEditorTransparencyField
    {
        [EnumMember]
        Normal,

        [EnumMember]
        Transparent
    }
}
