/*
 * Serializable enum of three item states, with New at 0, Deleted at 1 and Default at 2, so an
 * unset value is New, not Default.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.WebEditor.Enums
{
    [DataContract]
    public enum PrintWebEditorItemState
    {
        [EnumMember]
        New,
        [EnumMember]
        Deleted,
        [EnumMember]
        Default
    }
}
