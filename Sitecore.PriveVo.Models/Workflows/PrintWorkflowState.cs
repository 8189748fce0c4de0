/*
 * A workflow state adds final and initial flags and its list of commands to the base fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Workflows
{
    [DataContract]
    public class PrintWorkflowState : BaseWorkflow
    {
        [DataMember]
        public bool Final { get; set; }

        /// <summary>
        /// IsInitial and PrintWorkflow.InitialStateID are stored separately, so code that changes
        /// one must set the other to match.
        /// </summary>
        [DataMember]
        public bool IsInitial { get; set; }

        [DataMember]
        public List<PrintWorkflowCommand> Commands { get; set; }
    }
}
