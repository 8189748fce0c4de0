/*
 * Base for titled UI elements. KnownType lets PrintPanel and PrintToolBarItem travel wherever a
 * LocalizationItem is declared.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.UI
{
    [DataContract]
    [KnownType(typeof(PrintPanel))]
    [KnownType(typeof(PrintToolBarItem))]
    public class LocalizationItem
    {
        [DataMember]
        public string Title { get; set; }
    }
}
