using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.ProcessingJobs
{
    /// <summary>
    /// Serializable kinds of media job action: checking, converting, or applying a setting.
    /// </summary>
    [DataContractAttribute]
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
