/*
 * One search criterion: a field plus either a single Value or a MinValue/MaxValue range, all typed
 * as object.
 */
using System;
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
        public Object Value { get; set; }

        [DataMember]
        public Object MinValue { get; set; }

        [DataMember]
        public Object MaxValue { get; set; }
    }
}
