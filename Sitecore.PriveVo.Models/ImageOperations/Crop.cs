/*
 * An image crop step. The constructor stamps OperationType as Crop, so a reader holding only the
 * base Operation can tell the kind. X, Y, Width and Height give the rectangle as integers.
 */
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.Enums;

namespace Sitecore.PriveVo.Models.ImageOperations
{
    [DataContract]
    public class Crop : Operation
    {
        public Crop()
        {
            OperationType = ImageOperationType.Crop;
        }

        [DataMember]
        public int X { get; set; }

        [DataMember]
        public int Y { get; set; }

        [DataMember]
        public int Width { get; set; }

        [DataMember]
        public int Height { get; set; }
    }
}
