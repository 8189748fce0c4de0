/*
 * Shared serializable base for workflows, states and commands: an ID, a name, three permission
 * flags and a list of PrintUser entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.Common;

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

        /// <summary>
        /// No constructor creates this list, so it is null until assigned or deserialized.
        /// </summary>
        [DataMember]
        public List<PrintUser> ExecUsers { get; set; }
    }
}
