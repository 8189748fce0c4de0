/*
 * Serializable web editor text style: a named style with its scope type, font, size, color, line
 * height, alignment, case, position, spacing, decorations, bullets, indents and an embedded fonts
 * reference.
 */
using System;
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.WebEditor.Enums;

namespace Sitecore.PriveVo.Models.WebEditor
{
    [DataContract]
    public class PrintWebEditorTextStyle
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public PrintWebEditorTextStyleType Type { get; set; }

        [DataMember]
        public string FontFamily { get; set; }

        [DataMember]
        public string FontStyle { get; set; }

        /// <summary>
        /// FontSize and LineHeight are nullable so null can mean no value set; the constructor
        /// leaves both null, while LetterSpacing and the indents are plain doubles that start at 0.
        /// </summary>
        [DataMember]
        public double? FontSize { get; set; }

        [DataMember]
        public string FontColor { get; set; }

        [DataMember]
        public double? LineHeight { get; set; }

        [DataMember]
        public string HorizontalAlignment { get; set; }

        [DataMember]
        public string Case { get; set; }

        [DataMember]
        public string Position { get; set; }

        [DataMember]
        public double LetterSpacing { get; set; }

        [DataMember]
        public bool Strikethrough { get; set; }

        [DataMember]
        public bool Underline { get; set; }

        [DataMember]
        public bool Bullets { get; set; }

        [DataMember]
        public double LeftIndent { get; set; }

        [DataMember]
        public double RightIndent { get; set; }

        [DataMember]
        public string EmbeddedFontsReference { get; set; }

        /// <summary>
        /// Strings start empty rather than null and Type starts as Paragraph, but only for objects
        /// built in code; DataContractSerializer does not call this constructor, so members missing
        /// from a payload stay null or zero.
        /// </summary>
        public PrintWebEditorTextStyle()
        {
            Name = string.Empty;
            Type = PrintWebEditorTextStyleType.Paragraph;
            FontFamily = string.Empty;
            FontStyle = string.Empty;
            FontColor = string.Empty;
            HorizontalAlignment = string.Empty;
            Case = string.Empty;
            Position = string.Empty;
            LetterSpacing = 0;
            Strikethrough = false;
            Underline = false;
            Bullets = false;
            LeftIndent = 0;
            RightIndent = 0;
            EmbeddedFontsReference = string.Empty;
        }
    }
}
