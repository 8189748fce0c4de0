/*
 * An image resize step. The constructor sets OperationType to Resize, and Width, Height and the
 * Proportional flag describe the requested size.
 */
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.Enums;

namespace Sitecore.PriveVo.Models.ImageOperations
{
    [DataContract]
    public class Resize : Operation
    {
        public Resize()
        {
            OperationType = ImageOperationType.Resize;
        }

        [DataMember]
        public int Width { get; set; }

        [DataMember]
        public int Height { get; set; }

        [DataMember]
        public bool Proportional { get; set; }
    }
}
