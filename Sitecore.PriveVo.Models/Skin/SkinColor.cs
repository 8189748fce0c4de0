/*
 * A serializable skin color kept entirely as strings: key, R, G and B parts, color id, gradient
 * offset and a XAML text form.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Skin
{
    [DataContract]
    public class SkinColor
    {
        /// <summary>
        /// R, G, B and Offset start as "0" and the rest as empty strings, so nothing is null after
        /// construction. DataContractSerializer does not run constructors, so deserialized objects
        /// depend on the payload instead.
        /// </summary>
        public SkinColor()
        {
            this.Key = string.Empty;
            this.R = "0";
            this.G = "0";
            this.B = "0";
            this.ColorID = string.Empty;
            this.Offset = "0";
            this.ColorXamlString = string.Empty;
        }

        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string R { get; set; }

        [DataMember]
        public string G { get; set; }

        [DataMember]
        public string B { get; set; }

        [DataMember]
        public string ColorID { get; set; }

        [DataMember]
        public string Offset { get; set; }

        [DataMember]
        public string ColorXamlString { get; set; }

    }
}
