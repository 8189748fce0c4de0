/*
 * Lists the kinds of edit an undo-redo operation can record.
 */
namespace Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor
{
    public enum WebEditorUndoRedoOperationType
    {
        /// <summary>
        /// Values follow declaration order, so inserting a member renumbers those after it.
        /// </summary>
        Resize,
        Move,
        Rotate,
        ChangeText,
        ChangeBackground,
        ChangeImage,
        LayerLock,
        LayerVisibility,
        None,
        AddSnippet,
        DeleteSnippet,
        ChangeDataItem,
        Formatting,
        PageAdd,
        PageRemove,
        UpdateMTF
    }
}
