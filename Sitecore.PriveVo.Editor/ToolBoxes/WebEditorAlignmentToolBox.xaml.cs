using System.Windows;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;
using Sitecore.PriveVo.Models.UI;
using System.Windows.Controls;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Silverlight.Controls.Converters;
using System.Windows.Automation.Provider;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Editor.ToolBoxes
{
  public partial class WebEditorAlignmentToolBox : UserControl, IToolBox
  {
    #region Ctor

    /// <summary>
    /// Initializes a new instance of the <see cref="WebEditorAlignmentToolBox"/> class.
    /// </summary>
    public WebEditorAlignmentToolBox()
    {
      // Builds no buttons and leaves Core unset, so nothing here can handle a click.
      this.InitializeComponent();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="WebEditorAlignmentToolBox"/> class.
    /// </summary>
    /// <param name="core">The core.</param>
    public WebEditorAlignmentToolBox(PrintToolBarItem parentItem, ICore core)
    {
      // Added before InitializeComponent so the key already exists while the XAML is loaded.
      this.Resources.Add("CButtonStyle", SkinManager.UserSkin["ColorsButton"]);
      this.Core = core;
      this.InitializeComponent();
      // Must follow InitializeComponent, which creates scrMainScroll.
      this.scrMainScroll.Style = SkinManager.UserSkin["ScrollViewerStyle"] as Style;
      foreach (var child in parentItem.ChildItems)
      {
        // Tag carries the command name that CommandClick later parses into an Alignment value.
        var btnAlignmnet = new Button
        {
          Style = SkinManager.UserSkin["ColorsButton"] as Style,
          Tag = child.Command,
          Margin = new Thickness(5, 0, 0, 0),
          Width = 35,
          Height = 35,
          HorizontalContentAlignment = HorizontalAlignment.Center,
          VerticalContentAlignment = VerticalAlignment.Center
        };
        ToolTipService.SetToolTip(btnAlignmnet, child.ToolTip);
        btnAlignmnet.Click += this.CommandClick;
        var image = new Image
        {
          Height = 30,
          Width = 30,
          Stretch = System.Windows.Media.Stretch.Fill
        };
        // The converter receives the whole child item as its source rather than one of its
        // properties.
        image.SetBinding(Image.SourceProperty, new System.Windows.Data.Binding
        {
          Converter = new IconConverter(),
          Source = child
        });
        btnAlignmnet.Content = image;
        // Sizing commands go down column 0 in rows 0-2. Alignment commands fill columns 1-3: row 0
        // holds Horizontal, Top and Vertical; row 1 holds Left, Center and Right; row 2 holds
        // Bottom in column 2. Any other command keeps the default cell, row 0, column 0.
        switch (child.Command)
        {
          case "ProportionalAdjust":
            btnAlignmnet.SetValue(Grid.RowProperty, 0);
            btnAlignmnet.SetValue(Grid.ColumnProperty, 0);
            break;
          case "ProportionalFill":
            btnAlignmnet.SetValue(Grid.RowProperty, 1);
            btnAlignmnet.SetValue(Grid.ColumnProperty, 0);
            break;
          case "OriginalSize":
            btnAlignmnet.SetValue(Grid.RowProperty, 2);
            btnAlignmnet.SetValue(Grid.ColumnProperty, 0);
            break;
          case "HorizontalAlignment":
            btnAlignmnet.SetValue(Grid.RowProperty, 0);
            btnAlignmnet.SetValue(Grid.ColumnProperty, 1);
            break;
          case "VerticalAlignment":
            btnAlignmnet.SetValue(Grid.RowProperty, 0);
            btnAlignmnet.SetValue(Grid.ColumnProperty, 3);
            break;
          case "BottomAlignment":
            btnAlignmnet.SetValue(Grid.RowProperty, 2);
            btnAlignmnet.SetValue(Grid.ColumnProperty, 2);
            break;
          case "LeftAlignment":
            btnAlignmnet.SetValue(Grid.RowProperty, 1);
            btnAlignmnet.SetValue(Grid.ColumnProperty, 1);
            break;
          case "CenterAlignment":
            btnAlignmnet.SetValue(Grid.RowProperty, 1);
            btnAlignmnet.SetValue(Grid.ColumnProperty, 2);
            break;
          case "RightAlignment":
            btnAlignmnet.SetValue(Grid.RowProperty, 1);
            btnAlignmnet.SetValue(Grid.ColumnProperty, 3);
            break;
          case "TopAlignment":
            btnAlignmnet.SetValue(Grid.RowProperty, 0);
            btnAlignmnet.SetValue(Grid.ColumnProperty, 2);
            break;
        }
        this.grdMain.Children.Add(btnAlignmnet);
      }
    }

    #endregion

    #region Public Props

    /// <summary>
    /// Gets or sets the type of the app.
    /// </summary>
    /// <value>The type of the app.</value>
    public PrintApplicationType AppType { get; set; }

    /// <summary>
    /// Gets or sets the tool box container.
    /// </summary>
    /// <value>The tool box container.</value>
    public ToolBoxContainer ToolBoxContainer { get; set; }

    /// <summary>
    /// Gets or sets the toolbar button.
    /// </summary>
    /// <value>The toolbar button.</value>
    public System.Windows.Controls.Primitives.ToggleButton ToolbarButton { get; set; }

    /// <summary>
    /// Gets or sets the core.
    /// </summary>
    /// <value>The core.</value>
    public ICore Core { get; set; }

    #region width and height props

    /// <summary>
    /// Display sizes map straight onto the control's own Height and Width.
    /// </summary>
    public double DisplayHeight
    {
      get
      {
        return this.Height;
      }
      set
      {
        this.Height = value;
      }
    }

    public double DisplayWidth
    {
      get
      {
        return this.Width;
      }
      set
      {
        this.Width = value;
      }
    }

    /// <summary>
    /// Read-only; the minimums come from the control's MinWidth and MinHeight.
    /// </summary>
    public double DisplayMinWidth
    {
      get
      {
        return this.MinWidth;
      }
    }

    public double DisplayMinHeight
    {
      get
      {
        return this.MinHeight;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [minimized] was clicked.
    /// </summary>
    /// <value><c>true</c> if [minimized]; otherwise, <c>false</c>.</value>
    public bool Minimized { get; set; }
   
    #endregion

    #endregion

    #region Interface implementation

    /// <summary>
    /// Reconstructs the specified core.
    /// </summary>
    /// <param name="core">The core.</param>
    public void Reconstruct(ICore core)
    {
      // Only swaps Core. Buttons built in the constructor stay, and their clicks go to the new
      // core.
      this.Core = core;
    }

    /// <summary>
    /// Builds the toolbar.
    /// </summary>
    /// <param name="toolbar">The toolbar.</param>
    public void BuildToolbar(PrintToolBarItem toolbar)
    {
    }
    #endregion
    #region Events Handler

    #region Commands

    /// <summary>
    /// Commands the click.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
    private void CommandClick(object sender, RoutedEventArgs e)
    {
      // Tag must hold an Alignment member name, matched ignoring case, or Enum.Parse throws here.
      // A null Core also throws, as after the parameterless constructor.
      Core.ChangeAlignement((Silverlight.Controls.Common.Alignment)System.Enum.Parse(typeof(Silverlight.Controls.Common.Alignment), ((Button)sender).Tag.ToString(), true));
    }

    #endregion
    #endregion
  }
}
