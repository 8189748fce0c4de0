/*
 * Defines a named colour swatch carrying both RGB and CMYK components plus the colour mode in use.
 * A new swatch defaults to RGB with every component at 0.
 */
using System.Runtime.Serialization;

using Sitecore.PriveVo.Models.WebEditor.Enums;

namespace Sitecore.PriveVo.Models.WebEditor
{
    [DataContract]
    public class PrintWebEditorSwatch
    {
        public PrintWebEditorSwatch()
        {
            this.Name = string.Empty;
            this.Red = 0;
            this.Green = 0;
            this.Blue = 0;
            this.Cyan = 0;
            this.Magenta = 0;
            this.Yellow = 0;
            this.Key = 0;
            this.ColorMode = PrintWebEditorColorMode.Rgb;
        }
        #region Properties

        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// Each component is a byte, so values range from 0 to 255; the CMYK parts share that scale
        /// rather than using percentages.
        /// </summary>
        [DataMember]
        public byte Red { get; set; }
        [DataMember]
        public byte Green { get; set; }
        [DataMember]
        public byte Blue { get; set; }
        [DataMember]
        public byte Cyan { get; set; }
        [DataMember]
        public byte Magenta { get; set; }
        [DataMember]
        public byte Yellow { get; set; }
        [DataMember]
        public byte Key { get; set; }
        [DataMember]
        public PrintWebEditorColorMode ColorMode { get; set; }

        #endregion
    }
}
