/*
 * Web editor text item adding content, a content kind and a data field name, typed as Text on
 * creation.
 */
using System;
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.WebEditor.Enums;

namespace Sitecore.PriveVo.Models.WebEditor
{
    [DataContract]
    public class PrintWebEditorText : PrintWebEditorItem
    {
        [DataMember]
        public string Content { get; set; }

        [DataMember]
        public PrintWebEditorContentType ContentType { get; set; }

        [DataMember]
        public string DataFieldName { get; set; }

        /// <summary>
        /// These defaults hold only for objects built in code, since DataContractSerializer does
        /// not run constructors; ContentType is not set and stays at GreekType, its zero value.
        /// </summary>
        public PrintWebEditorText()
        {
            Type = PrintWebEditorItemType.Text;
            Content = string.Empty;
        }
    }
}
