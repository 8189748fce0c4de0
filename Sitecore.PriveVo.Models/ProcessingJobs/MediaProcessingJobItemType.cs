/*
 * Serializable kinds of media processing job item, covering checks on file size, type, resolution
 * and page count, conversions and resizes, workflow steps, field filling and cropping.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.ProcessingJobs
{
    [DataContractAttribute]
    public enum MediaProcessingJobItemType
    {
        [EnumMember]
        FileSize,
        
        [EnumMember]
        FileType,
        
        [EnumMember]
        Resolution,
        
        [EnumMember]
        Convert,
        
        [EnumMember]
        ChangeResolution,
       
        [EnumMember]
        ColorConvert,
       
        [EnumMember]
        ProportionalResize,
       
        [EnumMember]
        PagesCount,
       
        [EnumMember]
        Workflow,
        
        /// <summary>
        /// ConvertHighRes is value 9, separate from Convert at 3.
        /// </summary>
        [EnumMember]
        ConvertHighRes,

        [EnumMember]
        FillField,

        [EnumMember]
        Crop
    }
}
