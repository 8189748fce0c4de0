/*
 * Serializable license and session outcomes, numbered explicitly from 0 to 6 so each keeps its
 * value even if members are reordered.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    [DataContractAttribute]
    public enum LicenseStatusMessage
    {
        [EnumMember]
        UserAutentecatedAndLogged = 0,
        
        [EnumMember]
        UserSessionExpired = 1,
        
        [EnumMember]
        MaxLicensesReached = 2,
        
        [EnumMember]
        InvalidUser = 3,

        [EnumMember]
        NoAccess = 4,

        [EnumMember]
        InvalidLicense = 5,

        [EnumMember]
        LicenseExpired = 6, 
    }
}
