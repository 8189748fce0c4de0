using System.Windows;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using System.Windows.Controls;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Silverlight.Controls;

namespace Sitecore.PriveVo.Editor.ToolBoxes
{
  public partial class WebEditorExpanderToolBox : UserControl
  {
    #region Events

    /// <summary>
    /// Lets the owner build the content on first expansion and hand it back through InitContent.
    /// </summary>
    public delegate void RowExpanded(WebEditorExpanderToolBox sender, PrintToolBarItem toolbar);

    public event RowExpanded OnExpanded;

    #endregion

    #region Ctors

    public WebEditorExpanderToolBox()
    {
      this.InitializeComponent();
    }

    public WebEditorExpanderToolBox(PrintToolBarItem toolbar)
    {
      this.InitializeComponent();
      this.rowExpander.Header = toolbar.Title;
      this.Tool = toolbar;
    }

    #endregion

    #region Public Props

    /// <summary>
    /// Gets or sets the tool.
    /// </summary>
    /// <value>The tool.</value>
    public PrintToolBarItem Tool { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the toolbox's content is loaded or not.
    /// </summary>
    /// <value><c>true</c> if toolboxs' content has been loaded; otherwise, <c>false</c>.</value>
    public bool IsContentLoaded { get; set; }

    #endregion

    #region Handled Events

    #region Content inititalization

    public void InitContent(ToolBoxContainer controlContainer)
    {
      // Clearing first keeps a single container even if InitContent runs twice.
      this.stkContent.Children.Clear();
      this.stkContent.Children.Add(controlContainer);
      // Once set, later expansions no longer raise OnExpanded.
      this.IsContentLoaded = true;
    }

    private void RowExpanderExpanded(object sender, RoutedEventArgs e)
    {
      // With no subscriber nothing loads, and the next expansion asks again.
      if (!this.IsContentLoaded && this.OnExpanded != null)
      {
        this.OnExpanded(this, Tool);
      }
    }

    #endregion

    #endregion
  }
}
