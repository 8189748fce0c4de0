/*
 * Serializable enum of three upload kinds, PrintImage, File and Pdf, numbered 0 to 2.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.ProcessingJobs
{
    [DataContract]
    public enum MediaUploadType
    {
        [EnumMember]
        PrintImage,
        [EnumMember]
        File,
        [EnumMember]
        Pdf
    }
}
