using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.ProcessingJobs
{
    /// <summary>
    /// Serializable output quality of a print job, draft or final.
    /// </summary>
    [DataContractAttribute]
    public enum PrintProcessingJobDraftType
    {
        [EnumMember]
        Draft,

        [EnumMember]
        Final
    }
}
