/*
 * Serializable identifiers of the print applications, with None last; ILocalizableRoot uses these
 * as keys for per-application localization tables.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    [DataContractAttribute]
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
        ProfileManager,
        
        [EnumMember]
        None
    }
}
