/*
 * A line shape built on the path item; its constructor runs the path constructor first and then
 * replaces the Path type with Line.
 */
using System;
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.WebEditor.Enums;

namespace Sitecore.PriveVo.Models.WebEditor
{
    [DataContract]
    public class PrintWebEditorLine : PrintWebEditorPath
    {
        public PrintWebEditorLine()
            : base()
        {
            Type = PrintWebEditorItemType.Line;
        }

    }
}
