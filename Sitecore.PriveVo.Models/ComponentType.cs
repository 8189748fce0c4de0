/*
 * Serializable enum of component kinds, numbered explicitly from 0 to 3 with Default last.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models
{
    [DataContractAttribute]
    public enum ComponentType
    {
        [EnumMember]
        Treeview=0,
        [EnumMember]
        ListView=1,
        [EnumMember]
        Toolbar=2,
        [EnumMember]
        Default = 3,

    }
}
