/*
 * Serializable field editor kinds for metadata items, from plain text and memo through lookups,
 * lists and trees to rich text, password and media.
 */
using System.Linq;
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    [DataContractAttribute]
    public enum MetaItemType
    {
        [EnumMember]
        Text,
        
        [EnumMember]
        Memo,
        
        [EnumMember]
        Lookup,
        
        [EnumMember]
        Checkbox,
        
        [EnumMember]
        Datetime,
        
        [EnumMember]
        Multilist,
        
        [EnumMember]
        DropTree,
       
        [EnumMember]
        TreeList,
       
        [EnumMember]
        Number,

        [EnumMember]
        Richtext,

        [EnumMember]
        Checklist,
        
        [EnumMember]
        PrintText,
        
        /// <summary>
        /// Unknown sits among the other members, so it is value 12, not 0 and not the last value.
        /// </summary>
        [EnumMember]
        Unknown,
        
        [EnumMember]
        Password,
        
        [EnumMember]
        Media
    }
}
