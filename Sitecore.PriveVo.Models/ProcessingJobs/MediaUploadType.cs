using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.ProcessingJobs
{
    /// <summary>
    /// Serializable kinds of uploaded media: a print image, a general file, or a PDF.
    /// </summary>
    [DataContractAttribute]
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
