/*
 * A workflow adds the ID of its initial state and its list of states to the base fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Workflows
{
    [DataContract]
    public class PrintWorkflow : BaseWorkflow
    {
        [DataMember]
        public string InitialStateID { get; set; }

        [DataMember]
        public List<PrintWorkflowState> States { get; set; }
    }
}
