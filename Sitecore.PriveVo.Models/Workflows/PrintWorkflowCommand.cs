/*
 * A workflow command adds flags for suppressing the comment and for automatic execution, plus an
 * icon, to the base fields.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Workflows
{
    [DataContract]
    public class PrintWorkflowCommand : BaseWorkflow
    {
        [DataMember]
        public bool SuppressComment { get; set; }

        [DataMember]
        public bool Auto { get; set; }
        
        [DataMember]
        public string Icon { get; set; }
    }
}
