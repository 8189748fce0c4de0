/*
 * Serializable enum of text style kinds, with Paragraph at 0, Character at 1 and Table set
 * explicitly to 3, so no member holds 2.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.WebEditor.Enums
{
    [DataContract]
    public enum PrintWebEditorTextStyleType
    {
        [EnumMember]
        Paragraph,
        [EnumMember]
        Character,
        [EnumMember]
        Table = 3
    }
}
