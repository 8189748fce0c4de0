/*
 * Holds the image editor's currently selected tool and tells subscribers when it changes, so other
 * parts of the editor can react to a tool switch through the ToolChanged event.
 */
using Sitecore.PriveVo.Silverlight.Controls.PrintImageEditor.Common;

namespace Sitecore.PriveVo.Silverlight.Controls.PrintImageEditor
{
  public class Core
  {
    #region Delegates

    public delegate void OnToolChange(ImageEditorSelectedTool tool);

    #endregion

    #region Private Properties

    private readonly ImageEditor imageEditorHost;

    private ImageEditorSelectedTool selectedTool;

    #endregion

    #region Events

    public event OnToolChange ToolChanged;

    #endregion

    #region Public Properties

    public ImageEditorSelectedTool SelectedTool
    {
      get
      {
        return selectedTool;
      }

      // Every assignment raises ToolChanged, even when the new value equals the old one, and the
      // field is updated first so handlers read the new tool.
      set
      {
        selectedTool = value;
        if (ToolChanged != null)
          ToolChanged(value);
      }
    }

    #endregion

    #region Constructors

    public Core(ImageEditor imageEditorHost)
    {
      this.imageEditorHost = imageEditorHost;
    }

    #endregion
  }
}
