/*
 * Serializable definitions of processing jobs. The base class carries identity, mail header,
 * footer and subject texts, success and failure texts, a path setting id, and flags for storing
 * high- and low-resolution output. The KnownType attributes let a member declared as
 * BaseProcessingJob carry either derived job.
 */
using System;
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.ProcessingJobs
{
    [DataContract]
    [KnownType(typeof(MediaProcessingJob))]
    [KnownType(typeof(PrintProcessingJob))]
    public class BaseProcessingJob
    {
        [DataMember]
        public Guid ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string MailHeader { get; set; }

        [DataMember]
        public string MailFooter { get; set; }

        [DataMember]
        public string MailSubject { get; set; }

        [DataMember]
        public string JobSuccess { get; set; }

        [DataMember]
        public string JobFailure { get; set; }

        [DataMember]
        public Guid PathSettingID { get; set; }

        [DataMember]
        public bool StoreHighRes { get; set; }

        [DataMember]
        public bool StoreLowRes { get; set; }
    }

    /// <summary>
    /// The print job variant adds absolute and relative file paths, a download flag, a
    /// high-resolution choice, a PDF export setting name and an export type.
    /// </summary>
    [DataContract]
    public class PrintProcessingJob : BaseProcessingJob
    {
        [DataMember]
        public string AbsoluteFileNamePath { get; set; }

        [DataMember]
        public string RelativeFileNamePath { get; set; }

        [DataMember]
        public bool DownloadFile { get; set; }

        [DataMember]
        public bool UseHighRes { get; set; }

        [DataMember]
        public string PdfExportSetting { get; set; }

        [DataMember]
        public PrintProcessingJobExportType ExportType { get; set; }
    }


}
