/*
 * Abstract base for a popup tool box that sits in a Grid and is driven by ToolBoxManager. It holds
 * the target display size, a minimized flag, the header height it collapses to, and the toggle
 * button that opened it. Derived controls call the On methods to raise move, resize, minimize,
 * select and close requests, and the manager handles them. Each On method copies the event to a
 * local before the null check, so a handler removed between the check and the call cannot cause a
 * null reference.
 */
#region

using System.Windows.Controls;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;

#endregion

namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
  public abstract class ToolBoxContainer : UserControl
  {
    #region Declarations

    #region Delegates

    public delegate void MoveHandler(ToolBoxContainer sender, double horizontalChange, double verticalChange);

    public delegate void ResizeHandler(ToolBoxContainer sender, double horizontalChange, double verticalChange);

    public delegate void MinimizeHandler(ToolBoxContainer sender);

    /// <summary>
    /// Passes the toggle button rather than the container, because ToolBoxManager keys its open
    /// popups by that button.
    /// </summary>
    public delegate void ClosePopupHandler(System.Windows.Controls.Primitives.ToggleButton toolBarSender);

    public delegate void SelectHandler(ToolBoxContainer sender);

    #endregion

    #region Events

    public event ClosePopupHandler ClosePopup;

    public event MoveHandler MovePopup;

    public event MinimizeHandler MinimizePopup;

    public event SelectHandler SelectPopup;

    public event ResizeHandler ResizePopup;

    #endregion

    #endregion

    #region Properties

    public IToolBox Toolbox { get; set; }

    /// <summary>
    /// ToolBoxManager.OpenPopup sets this from the measured desired size, and the opening and
    /// restore animations grow to it.
    /// </summary>
    public double DisplayWidth { get; set; }

    public double DisplayHeight { get; set; }

    public System.Windows.Controls.Primitives.ToggleButton ToolbarButton { get; set; }

    /// <summary>
    /// The height a minimized container collapses to; the minimize and opening animations use it as
    /// their height target.
    /// </summary>
    public abstract double HeaderHeight { get; }

    /// <summary>
    /// Flipped by the manager's minimize handler; AnimateOpening reads it to decide whether a
    /// reopened popup opens collapsed.
    /// </summary>
    public bool Minimized { get; set; }

    #endregion

    #region Methods

    #region Public Methods

    public void OnClosePopup(
      System.Windows.Controls.Primitives.ToggleButton toolBarSender)
    {
      ClosePopupHandler handler = ClosePopup;
      if (handler != null) handler(toolBarSender);
    }

    public void OnMovePopup(ToolBoxContainer sender, double horizontalChange, double verticalChange)
    {
      var handler = MovePopup;
      if (handler != null) handler(sender, horizontalChange, verticalChange);
    }

    public void OnMinimizePopup(ToolBoxContainer sender)
    {
      var handler = MinimizePopup;
      if (handler != null) handler(sender);
    }

    public void OnSelectPopup(ToolBoxContainer sender)
    {
      var handler = SelectPopup;
      if (handler != null) handler(sender);
    }

    public void OnResizePopup(ToolBoxContainer sender, double horizontalChange, double verticalChange)
    {
      var handler = ResizePopup;
      if (handler != null) handler(sender, horizontalChange, verticalChange);
    }

    #endregion

    #endregion
  }
}
