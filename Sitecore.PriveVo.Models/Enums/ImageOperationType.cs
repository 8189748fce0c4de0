/*
 * Serializable kinds of image edit operation, from Flip at 0 to Resize at 3.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    [DataContractAttribute]
    public enum ImageOperationType
    {
        [EnumMember]
        Flip,
        
        [EnumMember]
        Rotate,
       
        [EnumMember]
        Crop,
      
        [EnumMember]
        Resize
    }
}
