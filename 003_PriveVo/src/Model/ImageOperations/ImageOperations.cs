/*
 * Describes image edits as serializable objects. Each subclass constructor stamps its own
 * OperationType, so consumers can switch on that enum instead of testing runtime types. Because
 * OperationType is itself a data member, the stamped value also survives a round trip through the
 * serializer.
 */
using Sitecore.PriveVo.Models.Enums;
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.ImageOperations
{
    /// <summary>
    /// The KnownType list lets a member or list declared as Operation carry any of the four
    /// subclasses. A new subclass must be added here, or serializing it through an Operation-typed
    /// member fails.
    /// </summary>
    [DataContract]
    [KnownType(typeof(Crop))]
    [KnownType(typeof(Flip))]
    [KnownType(typeof(Rotate))]
    [KnownType(typeof(Resize))]
    public class Operation
    {
        [DataMember]
        public ImageOperationType OperationType { get; set; }
    }

    [DataContract]
    public class Crop : Operation
    {
        /// <summary>
        /// Crop, like the other three subclasses, fixes OperationType in its constructor, but the
        /// setter stays public, so the value can still be overwritten later.
        /// </summary>
        public Crop()
        {
            this.OperationType = ImageOperationType.Crop;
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

    [DataContract]
    public class Flip : Operation
    {
        public Flip()
        {
            this.OperationType = ImageOperationType.Flip;
        }

        [DataMember]
        public FlipDirection Direction { get; set; }
    }

    [DataContract]
    public class Resize : Operation
    {
        public Resize()
        {
            this.OperationType = ImageOperationType.Resize;
        }
        [DataMember]
        public int Width { get; set; }
        [DataMember]
        public int Height { get; set; }
        /// <summary>
        /// Carried alongside Width and Height, with no logic in this class that relates them.
        /// </summary>
        [DataMember]
        public bool Proportional { get; set; }
    }

    [DataContract]
    public class Rotate : Operation
    {
        public Rotate()
        {
            this.OperationType = ImageOperationType.Rotate;
        }
        [DataMember]
        public int Angle { get; set; }
        [DataMember]
        public RotateDirection Direction { get; set; }
    }
}
