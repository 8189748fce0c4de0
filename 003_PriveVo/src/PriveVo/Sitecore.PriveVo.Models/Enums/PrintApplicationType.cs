/*
 * Serializable enum of five application kinds, MediaManager at 0 through ProfileManager at 4, so
 * an unset value reads as MediaManager.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    [DataContract]
    public enum PrintApplicationType
    {
        [EnumMember]
        MediaManager,
        [EnumMember]
		PrintCenter,
        [EnumMember]
        PrintExplorer,
        [EnumMember]
        PrintEditor,
        [EnumMember]
        ProfileManager
    }
}
