using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.WebEditor.Enums
{
    /// <summary>
    /// Serializable edit states of a web editor item: new, deleted, default, changed, or the
    /// CompleteTemplate and Places states.
    /// </summary>
    [DataContractAttribute]
    public enum PrintWebEditorItemState
    {
        [EnumMember]
        New,

        [EnumMember]
        Deleted,

        [EnumMember]
        Default,

        [EnumMember]
        Changed,

        [EnumMember]
        CompleteTemplate,

        [EnumMember]
        Places
    }
}
