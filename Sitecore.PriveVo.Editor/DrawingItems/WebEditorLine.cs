//-----------------------------------------------------------------------
// <summary>Defines the WebEditorLine type.</summary>
//-----------------------------------------------------------------------

namespace Sitecore.PriveVo.Editor.DrawingItems {
  using System.Windows;
  using Sitecore.PriveVo.Models.WebEditor;
  using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;

  /// <summary>
  /// A path web editoritem
  /// </summary>
  public class WebEditorLine : WebEditorPath {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="WebEditorLine"/> class.
    /// </summary>
    /// <param name="offsetX">The offset X.</param>
    /// <param name="offsetY">The offset Y.</param>
    /// <param name="line">The line</param>
    /// <param name="parentContainer">The parent container.</param>
    /// <param name="core">The Core.</param>
    public WebEditorLine(double offsetX, double offsetY, PrintWebEditorLine line, WebEditorItem parentContainer, ICore core) : base(offsetX, offsetY, line, parentContainer, core) {
      
    }

    #endregion
  }
}
