/*
 * Serializable enum of two export kinds, with Pdf at 0 and Flash at 1.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.ProcessingJobs
{
    [DataContract]
    public enum PrintProcessingJobExportType
    {
        [EnumMember]
        Pdf,
        [EnumMember]
        Flash
    }
}
