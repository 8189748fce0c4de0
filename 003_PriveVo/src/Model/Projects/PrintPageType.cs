/*
 * Serializable description of a page type: its ID, name, branch path and page count, with no
 * behaviour.
 */
using System;
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.Common;

namespace Sitecore.PriveVo.Models.Projects
{
    [DataContract]
    public class PrintPageType
    {
        [DataMember]
        public Guid ID { get; set; }
        
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string BranchPath { get; set; }

        [DataMember]
        public int PagesCount { get; set; }
    }
}
