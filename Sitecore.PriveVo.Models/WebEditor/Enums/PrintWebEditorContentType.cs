using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.WebEditor.Enums
{
    /// <summary>
    /// Serializable kinds of content a web editor text item holds, from GreekType and static
    /// content through rich text, single or multiline text and print text, with None last at value
    /// 6.
    /// </summary>
    [DataContractAttribute]
    public enum PrintWebEditorContentType
    {
        [EnumMember]
        GreekType,
        
        [EnumMember]
        StaticContent,
        
        [EnumMember]
        HasChildItemsAssigned,
        
        [EnumMember]
        RichText,
        
        [EnumMember]
        SingleMultiline,
        
        [EnumMember]
        PrintText,
        
        [EnumMember]
        None
    }
}
