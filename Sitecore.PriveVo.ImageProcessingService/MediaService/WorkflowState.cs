namespace Sitecore.PriveVo.ImageProcessing.MediaService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Workflow state representation
    /// </summary>
    [Serializable]
    [DataContract(Name = "PrintWorkflowState", Namespace = "http://schemas.datacontract.org/2004/07/Sitecore.PriveVo.Models.Workflows")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    public class PrintWorkflowState : BaseWorkflow
    {
        [OptionalField]
        private List<PrintWorkflowCommand> CommandsField;

        [OptionalField]
        private bool FinalField;

        [OptionalField]
        private bool IsInitialField;

        /// <summary>
        /// Available commands
        /// </summary>
        [DataMember]
        public List<PrintWorkflowCommand> Commands
        {
            get
            {
                return this.CommandsField;
            }
            set
            {
                if (!object.ReferenceEquals(this.CommandsField, value))
                {
                    this.CommandsField = value;
                    this.RaisePropertyChanged("Commands");
                }
            }
        }

        /// <summary>
        /// If this state is final
        /// </summary>
        [DataMember]
        public bool Final
        {
            get
            {
                return this.FinalField;
            }
            set
            {
                if (!this.FinalField.Equals(value))
                {
                    this.FinalField = value;
                    this.RaisePropertyChanged("Final");
                }
            }
        }

        /// <summary>
        /// If this state is initial
        /// </summary>
        [DataMember]
        public bool IsInitial
        {
            get
            {
                return this.IsInitialField;
            }
            set
            {
                if (!this.IsInitialField.Equals(value))
                {
                    this.IsInitialField = value;
                    this.RaisePropertyChanged("IsInitial");
                }
            }
        }
    }
}
