using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.ProcessingJobs
{
    /// <summary>
    /// Serializable kinds of processing job: upload, convert, download or publish.
    /// </summary>
    [DataContractAttribute]
    public enum ProcessingJobType
    {
        [EnumMember]
        Upload,

        [EnumMember]
        Convert,

        [EnumMember]
        Download,
          
        [EnumMember]
        Publish
    }
}
