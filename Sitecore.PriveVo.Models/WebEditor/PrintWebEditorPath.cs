/*
 * A path shape with flags for whether it is closed and whether its bounds come from the path data;
 * the line and polygon items derive from it.
 */
using System;
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.WebEditor.Enums;

namespace Sitecore.PriveVo.Models.WebEditor
{
    [DataContract]
    public class PrintWebEditorPath : PrintWebEditorFramedItem
    {
        public PrintWebEditorPath()
            : base()
        {
            Type = PrintWebEditorItemType.Path;
            // UsePathDataBounds is not set here, so it starts false.
            this.Closed = false;
        }

        #region Properties

        [DataMember]
        public bool Closed { get; set; }
        [DataMember]
        public bool UsePathDataBounds { get; set; }
        #endregion
    }
}
