/*
 * Holds one embedded font as a display name, an internal name and its raw bytes; the document
 * keeps these in its EmbeddedFonts map, keyed by string.
 */
using System;
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.WebEditor
{
    [DataContract]
    public class PrintWebEditorEmbbededFontSource
    {
        public PrintWebEditorEmbbededFontSource()
        {
            this.FontName = String.Empty;
            this.InternalFontName = String.Empty;
            // Starts with an empty array rather than null, so readers can take its Length without
            // a null check.
            this.FontSource = new Byte[] { };
        }

        #region Properties

        [DataMember]
        public string FontName { get; set; }
        [DataMember]
        public string InternalFontName { get; set; }
        [DataMember]
        public byte[] FontSource { get; set; }

        #endregion
    }
}
