/*
 * Serializable scope a web editor text style applies to.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.WebEditor.Enums
{
    [DataContractAttribute]
    public enum PrintWebEditorTextStyleType
    {
        [EnumMember]
        Paragraph,
        
        [EnumMember]
        Character,
        
        /// <summary>
        /// Table is pinned to 3, so value 2 has no member and Document, which follows it, becomes
        /// 4.
        /// </summary>
        [EnumMember]
        Table = 3,
        
        [EnumMember]
        Document
    }
}
