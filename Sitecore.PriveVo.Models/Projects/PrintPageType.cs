/*
 * A serializable page type: its id, name, branch path and page count.
 */
namespace Sitecore.PriveVo.Models.Projects
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class PrintPageType
    {
        [DataMember]
        public System.Guid ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string BranchPath { get; set; }

        [DataMember]
        public int PagesCount { get; set; }
    }
}
