/*
 * Base for titled UI elements. KnownType lets toolbar items and panels serialize through members
 * typed LocalizationItem.
 */
using Sitecore.PriveVo.Models.Enums;
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.UI
{
    [DataContract]
    [KnownType(typeof(PrintToolBarItem))]
    [KnownType(typeof(PrintPanel))]
    public class LocalizationItem
    {
        [DataMember]
        public string Title { get; set; }
    }
}
