/*
 * An image flip step whose constructor sets OperationType to Flip; Direction holds a FlipDirection
 * value.
 */
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.Enums;

namespace Sitecore.PriveVo.Models.ImageOperations
{
    [DataContract]
    public class Flip : Operation
    {
        public Flip()
        {
            OperationType = ImageOperationType.Flip;
        }

        [DataMember]
        public FlipDirection Direction { get; set; }
    }
}
