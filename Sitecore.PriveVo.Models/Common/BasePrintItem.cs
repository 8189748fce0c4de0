/*
 * A serializable base record for a content item, carrying its identity, names, the caller's read,
 * write, rename, create and delete rights, its workflow and state, and its language details.
 * Derived types such as SkinItem and PrintTreeNode extend it. UIName is computed from the two
 * names rather than stored.
 */
using System;
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.Workflows;

namespace Sitecore.PriveVo.Models.Common
{
    [DataContract]
    public class BasePrintItem
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public string UIName
        {
            // Falls back to Name only when DisplayName is null or empty. For example, DisplayName
            // "" with Name "Cover" yields "Cover". A whitespace-only DisplayName is not empty, so
            // it is returned as is.
            get
            {
                if (!String.IsNullOrEmpty(this.DisplayName))
                {
                    return this.DisplayName;
                }
                else
                {
                    return this.Name;
                }
            }
            // The setter discards its value. A DataMember property needs a setter for the
            // serializer, and a deserialized UIName is always recomputed from DisplayName and
            // Name.
            set { }
        }

        [DataMember]
        public Guid ID { get; set; }

        [DataMember]
        public bool AllowRead { get; set; }

        [DataMember]
        public bool AllowWrite { get; set; }

        [DataMember]
        public bool AllowRename { get; set; }

        [DataMember]
        public bool AllowCreate { get; set; }

        [DataMember]
        public bool AllowDelete { get; set; }

        #region Workflow Properties

        [DataMember]
        public PrintWorkflow Workflow { get; set; }

        [DataMember]
        public string WorkflowName { get; set; }

        [DataMember]
        public PrintWorkflowState WorkflowState { get; set; }

        [DataMember]
        public string WorkflowStateName { get; set; }

        [DataMember]
        public Boolean Approved { get; set; }

        #endregion Workflow Properties

        [DataMember]
        public string Language { get; set; }

        [DataMember]
        public bool HasLanguageVersion { get; set; }
    }
}
