/*
 * A serializable skin gradient: a key, start and end points as strings, its color stops and a XAML
 * text form.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Skin
{
    [DataContract]
    public class SkinGradient
    {
        /// <summary>
        /// Sets non-null defaults, including an empty Colors list. As with SkinColor,
        /// deserialization bypasses this constructor.
        /// </summary>
        public SkinGradient()
        {
            this.Key = string.Empty;
            this.StartPoint = "0";
            this.EndPoint = "0";
            this.Colors = new List<SkinColor>();
            this.GradientXamlString = string.Empty;
        }

        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string StartPoint { get; set; }

        [DataMember]
        public string EndPoint { get; set; }

        [DataMember]
        public List<SkinColor> Colors { get; set; }

        [DataMember]
        public string GradientXamlString { get; set; }
    }
}
