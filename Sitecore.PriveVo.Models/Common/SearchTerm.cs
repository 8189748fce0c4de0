/*
 * One search criterion sent as a data contract: the field to match, plus Value, MinValue and
 * MaxValue, which are typed as object.
 */
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.Enums;

namespace Sitecore.PriveVo.Models.Common
{
    [DataContract]
    public class SearchTerm
    {
        [DataMember]
        public SearchField Field { get; set; } 

        [DataMember]
        public object Value { get; set; }

        [DataMember]
        public object MinValue { get; set; }

        [DataMember]
        public object MaxValue { get; set; }
    }
}
