/*
 * Serializable enum of three job action kinds, Check, Convertion and Setting, numbered 0 to 2.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.ProcessingJobs
{
    [DataContract]
    public enum MediaProcessingJobActionType
    {
        [EnumMember]
        Check,
        [EnumMember]
        Convertion,
        [EnumMember]
        Setting
    }
}
