//-----------------------------------------------------------------------
// <summary>Defines the WebEditorPolygon type.</summary>
//-----------------------------------------------------------------------

namespace Sitecore.PriveVo.Editor.DrawingItems {
  using System.Windows;
  using Sitecore.PriveVo.Models.WebEditor;
  using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;

  /// <summary>
  /// A path web editoritem
  /// </summary>
  public class WebEditorPolygon : WebEditorPath {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="WebEditorPolygon"/> class.
    /// </summary>
    /// <param name="offsetX">The offset X.</param>
    /// <param name="offsetY">The offset Y.</param>
    /// <param name="polygon">The polygon.</param>
    /// <param name="parentContainer">The parent container.</param>
    /// <param name="core">The Core.</param>
    public WebEditorPolygon(double offsetX, double offsetY, PrintWebEditorPolygon polygon, WebEditorItem parentContainer, ICore core) : base(offsetX, offsetY, polygon, parentContainer, core) {
      
    }

    #endregion
  }
}
