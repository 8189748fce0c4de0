/*
 * Serializable enum with two values, Draft at 0 and Final at 1, so an unset value means Draft.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.ProcessingJobs
{
    [DataContract]
    public enum PrintProcessingJobDraftType
    {
        [EnumMember]
        Draft,
        [EnumMember]
        Final
    }
}
