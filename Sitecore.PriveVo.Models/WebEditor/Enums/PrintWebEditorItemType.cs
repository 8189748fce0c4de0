/*
 * Serializable kinds of web editor item, from documents, pages and snippets through images, text
 * frames, shapes and paths to QR codes, headers, footers, paragraphs, markers, barcodes and scaled
 * images.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.WebEditor.Enums
{
    [DataContractAttribute]
    public enum PrintWebEditorItemType
    {
        [EnumMember]
        Document,
        
        [EnumMember]
        Page,
        
        [EnumMember]
        Snippet,
        
        [EnumMember]
        Image,
        
        [EnumMember]
        ImageFrame,
        
        /// <summary>
        /// Text is value 5 and is the type PrintWebEditorText assigns itself in its constructor.
        /// </summary>
        [EnumMember]
        Text,
        
        [EnumMember]
        TextFrame,
        
        [EnumMember]
        StickyNote,
        
        [EnumMember]
        Rectangle,
        
        [EnumMember]
        Ellipse,
        
        [EnumMember]
        Polygon,
        
        [EnumMember]
        Line,
        
        [EnumMember]
        Path,

        [EnumMember]
        QRCode,
        
        [EnumMember]
        Header,
        
        [EnumMember]
        Footer,
        
        [EnumMember]
        ParagraphPlain,
        
        [EnumMember]
        ParagraphRich,
        
        [EnumMember]
        Marker,
        
        [EnumMember]
        BarcodeText,
        
        [EnumMember]
        BarcodeFont,
        
        /// <summary>
        /// Values are implicit, so ScaleImage, the last member, is 21.
        /// </summary>
        [EnumMember]
        ScaleImage
    }
}
