/*
 * A grid item carrying only a preview image string. Unlike most item subclasses, its constructor
 * does not set Type, so Type keeps the enum's default value.
 */
using System;
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.WebEditor.Enums;

namespace Sitecore.PriveVo.Models.WebEditor
{
    [DataContract]
    public class PrintWebEditorGrid : PrintWebEditorItem
    {
        public PrintWebEditorGrid()
            : base()
        {
            this.PreviewImage = String.Empty;
        }

        #region Properties

        [DataMember]
        public string PreviewImage { get; set; }

        #endregion
    }
}
