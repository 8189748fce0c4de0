/*
 * Describes a media processing job and its per-check items. On top of the base job it records
 * storage options, upload type and folder, high- and low-resolution paths and URLs, result texts,
 * and a workflow id. Items lists the checks to run, and SubProcessLists nests further jobs of the
 * same type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.ProcessingJobs
{
    [DataContract]
    public class MediaProcessingJob : BaseProcessingJob
    {
        
        /// <summary>
        /// It is still a DataMember, so it keeps being serialized even though it is marked
        /// Obsolete.
        /// </summary>
        [DataMember]
        [Obsolete]
        public bool StoreInMediaLibrary { get; set; }

        [DataMember]
        public bool HighResIsReference { get; set; }
        
        [DataMember]
        public bool LowResIsReference { get; set; }

        [DataMember]
        public bool FileBased { get; set; }

        [DataMember]
        public bool IsForWeb { get; set; }

        [DataMember]
        public MediaUploadType UploadType { get; set; }

        [DataMember]
        public string UploadFolder { get; set; }

        [DataMember]
        public string HighResFilePath { get; set; }

        [DataMember]
        public string HighResUrl { get; set; }

        [DataMember]
        public string LowResFilePath { get; set; }

        [DataMember]
        public string LowResUrl { get; set; }

        [DataMember]
        public string ProcessingSuccess { get; set; }

        [DataMember]
        public string ProcessingFailure { get; set; }

        [DataMember]
        public Guid WorkflowID { get; set; }

        [DataMember]
        public List<MediaProcessingJobItem> Items { get; set; }

        /// <summary>
        /// The same type nests here, so one job can hold a tree of sub-jobs.
        /// </summary>
        [DataMember]
        public List<MediaProcessingJob> SubProcessLists {get; set;}
    }

    /// <summary>
    /// One check within a media job: a key, named check values, ready and rejected messages, item
    /// and action types, and an integer priority.
    /// </summary>
    [DataContract]
    public class MediaProcessingJobItem
    {
        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public Dictionary<string, string> Checks { get; set; }

        [DataMember]
        public string ReadyMessage { get; set; }

        [DataMember]
        public string RejectedMessage { get; set; }

        [DataMember]
        public MediaProcessingJobItemType Type { get; set; }

        [DataMember]
        public MediaProcessingJobActionType ActionType { get; set; }

        [DataMember]
        public int Priority { get; set; }
    }
}
