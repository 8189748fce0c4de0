/*
 * Serializable enum of nineteen tree node kinds, numbered 0 to 18 in declaration order because no
 * member sets a value.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    [DataContract]
    public enum TreeNodeType
    {
        [EnumMember]
        Folder,
        [EnumMember]
        Document,
        [EnumMember]
        SavedDocument,
        [EnumMember]
        Image,
        [EnumMember]
        LocalizationMessage,
        [EnumMember]
        Search,
        [EnumMember]
        MediaFile,
        [EnumMember]
        Pdf,
        [EnumMember]
        Workbox,
        [EnumMember]
        Project,
        [EnumMember]
        ProjectDocument,
        [EnumMember]
        Page,
        [EnumMember]
        Grid,
        [EnumMember]
        Snippet,
        [EnumMember]
        Pages,
        [EnumMember]
        ProjectDocuments,
        [EnumMember]
        PageData,
        [EnumMember]
        ImageFrame,
        /// <summary>
        /// NoSelection is last, at 18, so default(TreeNodeType) is Folder, not NoSelection; new
        /// kinds go after it and need [EnumMember].
        /// </summary>
        [EnumMember]
        NoSelection
    }
}
