/*
 * Serializable enum of seven license status values, numbered 0 to 6 in declaration order.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    [DataContract]
    public enum LicenseStatusMessage
    {
        /// <summary>
        /// Each member is serialized by its name, so renaming any member here changes what readers
        /// of the data receive.
        /// </summary>
        [EnumMember]
        UserAutentecatedAndLogged,
        [EnumMember]
        UserSessionExpired,
        [EnumMember]
        MaxLicensesReached,
        [EnumMember]
        InvalidUser,
        [EnumMember]
        NoAccess,
        [EnumMember]
        InvalidLicense,
        [EnumMember]
        LicenseExpired,
    }
}
