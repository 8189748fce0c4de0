/*
 * The base of the image operations. The KnownType list lets the serializer carry Rotate, Resize,
 * Crop or Flip wherever an Operation is declared.
 */
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.Enums;

namespace Sitecore.PriveVo.Models.ImageOperations
{
    [DataContract]
    [KnownType(typeof(Rotate))]
    [KnownType(typeof(Resize))]
    [KnownType(typeof(Crop))]
    [KnownType(typeof(Flip))]
    public class Operation
    {
        [DataMember]
        public ImageOperationType OperationType { get; set; }
    }
}
