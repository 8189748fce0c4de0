using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.ProcessingJobs
{
    /// <summary>
    /// Serializable export format of a print job, PDF or Flash.
    /// </summary>
    [DataContractAttribute]
    public enum PrintProcessingJobExportType
    {
        [EnumMember]
        Pdf,

        [EnumMember]
        Flash
    }
}
