/*
 * Names the web editor tools that ICore.SwitchTool and SelectedTool take.
 */
namespace Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor
{
    public enum WebEditorSelectedTool
    {
        SelectTool,
        SelectImageTool,
        TextTool,
        Pan
    }
}
