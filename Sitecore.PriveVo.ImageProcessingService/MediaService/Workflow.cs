namespace Sitecore.PriveVo.ImageProcessing.MediaService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Workflow representation
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerStepThrough]
    [DataContract(Name = "PrintWorkflow", Namespace = "http://schemas.datacontract.org/2004/07/Sitecore.PriveVo.Models.Workflows")]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    public class PrintWorkflow : BaseWorkflow
    {
        [OptionalField]
        private string InitialStateIDField;

        [OptionalField]
        private List<PrintWorkflowState> StatesField;

        /// <summary>
        /// Initial state ID
        /// </summary>
        [DataMember]
        public string InitialStateID
        {
            get
            {
                return this.InitialStateIDField;
            }
            set
            {
                if (!object.ReferenceEquals(this.InitialStateIDField, value))
                {
                    this.InitialStateIDField = value;
                    this.RaisePropertyChanged("InitialStateID");
                }
            }
        }

        /// <summary>
        /// Available states
        /// </summary>
        [DataMember]
        public List<PrintWorkflowState> States
        {
            get
            {
                return this.StatesField;
            }
            set
            {
                if (!object.ReferenceEquals(this.StatesField, value))
                {
                    this.StatesField = value;
                    this.RaisePropertyChanged("States");
                }
            }
        }

    }
}
