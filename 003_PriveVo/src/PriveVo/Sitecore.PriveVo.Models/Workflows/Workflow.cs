using Sitecore.PriveVo.Models.Common;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Workflows
{
    [DataContract]
    public class BaseWorkflow
    {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool CommandExecute { get; set; }

        [DataMember]
        public bool StateWrite { get; set; }

        [DataMember]
        public bool StateDelete { get; set; }

        [DataMember]
        public List<PrintUser> ExecUsers { get; set; }
    }

    [DataContract]
    public class PrintWorkflow : BaseWorkflow
    {
        [DataMember]
        public string InitialStateID { get; set; }

        [DataMember]
        public List<PrintWorkflowState> States { get; set; }
    }
    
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

    [DataContract]
    public class PrintWorkflowState : BaseWorkflow
    {
        [DataMember]
        public bool Final { get; set; }

        [DataMember]
        public bool IsInitial { get; set; }

        [DataMember]
        public List<PrintWorkflowCommand> Commands { get; set; }
    }
}
