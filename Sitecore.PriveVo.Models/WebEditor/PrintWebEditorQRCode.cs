/*
 * A QR code item built on the image item. It sets Type to QRCode and starts Content as an empty
 * string rather than null.
 */
using System;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.WebEditor.Enums;

namespace Sitecore.PriveVo.Models.WebEditor
{
    public class PrintWebEditorQRCode : PrintWebEditorImage
    {

        public PrintWebEditorQRCode() : base()
        {
            this.Type = PrintWebEditorItemType.QRCode;
            this.Content = string.Empty;
        }

    }
}
