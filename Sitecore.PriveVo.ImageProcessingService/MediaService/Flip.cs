namespace Sitecore.PriveVo.ImageProcessing.MediaService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Flip", Namespace="http://schemas.datacontract.org/2004/07/Sitecore.PriveVo.Models.ImageOperatio" +
        "ns")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Flip : Sitecore.PriveVo.ImageProcessing.MediaService.Operation
    {
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Sitecore.PriveVo.ImageProcessing.MediaService.FlipDirection DirectionField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Sitecore.PriveVo.ImageProcessing.MediaService.FlipDirection Direction
        {
            get
            {
                return this.DirectionField;
            }
            set
            {
                if ((this.DirectionField.Equals(value) != true))
                {
                    this.DirectionField = value;
                    this.RaisePropertyChanged("Direction");
                }
            }
        }
    }
}
