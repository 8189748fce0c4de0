using System.Windows.Controls.Primitives;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;

namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
  /// <summary>
  /// Declares interface for the toolbox.
  /// </summary>
  public interface IToolBox
  {
    /// <summary>
    /// Gets or sets the tool box container.
    /// </summary>
    /// <value>The tool box container.</value>
    ToolBoxContainer ToolBoxContainer { get; set; }

    /// <summary>
    /// Gets or sets the toolbar button.
    /// </summary>
    /// <value>The toolbar button.</value>
    ToggleButton ToolbarButton { get; set; }

    /// <summary>
    /// Gets or sets the core editor object.
    /// </summary>
    ICore Core { get; set; }

    /// <summary>
    /// Gets or sets the height of the display.
    /// </summary>
    /// <value>The height of the display.</value>
    double DisplayHeight { get; set; }

    /// <summary>
    /// Gets or sets the width of the display.
    /// </summary>
    /// <value>The width of the display.</value>
    double DisplayWidth { get; set; }

    /// <summary>
    /// Gets the min width of the display.
    /// </summary>
    /// <value>The min width of the display.</value>
    double DisplayMinWidth { get; }

    /// <summary>
    /// Gets the min height of the display.
    /// </summary>
    /// <value>The min height of the display.</value>
    double DisplayMinHeight { get; }

    /// <summary>
    /// Reconstructs the specified core.
    /// </summary>
    /// <param name="core">The core.</param>
    void Reconstruct(ICore core);

    /// <summary>
    /// Builds the toolbar.
    /// </summary>
    /// <param name="toolbar">The toolbar.</param>
    void BuildToolbar(PrintToolBarItem toolbar);
  }
}
