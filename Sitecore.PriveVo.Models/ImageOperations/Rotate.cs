/*
 * An image rotate step whose constructor sets OperationType to Rotate; Angle is an integer and
 * Direction a RotateDirection value.
 */
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.Enums;

namespace Sitecore.PriveVo.Models.ImageOperations
{
    [DataContract]
    public class Rotate : Operation
    {
        public Rotate()
        {
            OperationType = ImageOperationType.Rotate;
        }

        [DataMember]
        public int Angle { get; set; }

        [DataMember]
        public RotateDirection Direction { get; set; }
    }
}
