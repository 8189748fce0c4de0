/*
 * A serializable description of one content language: its name, its culture display name and an
 * icon reference.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Common
{
    [DataContract]
    public class LanguageItem
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string CultureInfoDisplayName { get; set; }

        [DataMember]
        public string Icon { get; set; }
    }
}
