/*
 * Serializable enum of eleven metadata field kinds, from Text at 0 to Checklist at 10.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    [DataContract]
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
        /// <summary>
        /// Add new kinds after Checklist and mark them [EnumMember], or the serializer rejects
        /// their values.
        /// </summary>
        [EnumMember]
        Checklist
    }
}
