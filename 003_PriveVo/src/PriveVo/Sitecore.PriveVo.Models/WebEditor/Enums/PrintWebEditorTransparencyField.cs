/*
 * Serializable enum with two values, Normal at 0 and Transparent at 1.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.WebEditor.Enums
{
    [DataContract]
    public enum PrintWebEditorTransparencyField
    {
        [EnumMember]
        Normal,
        [EnumMember]
        Transparent
    }
}
