/*
 * Names the modes the print image editor can be switched between.
 */
namespace Sitecore.PriveVo.Silverlight.Controls.PrintImageEditor.Common
{
    public enum ImageEditorSelectedTool
    {
        ImageOperation,
        CropTool,
        ResizeTool
    }
}
