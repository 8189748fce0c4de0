/*
 * Shows a list of desktop items in a scrolling, skinned items control and raises ItemClick with
 * the item behind any button the user presses. The constructor sets the layout from the
 * orientation passed in. It first picks which scroll direction is enabled, then SetStyles picks
 * the matching items style, so the Orientation property must already be set when SetStyles runs.
 * Items are held in a dependency property and reached through bindings, because the items
 * control's data context is the toolbox itself. The IHomeToolBox sizing members map straight onto
 * the control's own Height, Width and minimum sizes.
 */
namespace Sitecore.PriveVo.Center.Controls.Toolboxes
{
  using System.Collections.Generic;
  using System.Diagnostics.CodeAnalysis;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Controls.Primitives;

  using Sitecore.PriveVo.Models.UI;
  using Sitecore.PriveVo.SkinManagement;
  using Sitecore.PriveVo.Silverlight.Controls;
  using Sitecore.PriveVo.Silverlight.Controls.Common;
  using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;

  [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1121:UseBuiltInTypeAlias", Justification = "Reviewed. Suppression is OK here.")]
  public partial class DesktopToolbox : UserControl, IHomeToolBox
  {
    #region Events

    /// <summary>
    /// Handler shape for ItemClick; the item may be null when a clicked button's Tag is not a
    /// DesktopItem.
    /// </summary>
    public delegate void ItemClickDelegate(DesktopItem item);

    public event ItemClickDelegate ItemClick;

    /// <summary>
    /// Defaults to Vertical and registers no change callback, so setting Orientation after
    /// construction neither restyles the items nor changes the scroll bars.
    /// </summary>
    public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(DesktopToolbox), new PropertyMetadata(Orientation.Vertical, null));

    #endregion

    public static readonly DependencyProperty DesktopItemsProperty = DependencyProperty.Register("DesktopItems", typeof(List<DesktopItem>), typeof(DesktopToolbox), null);


    public DesktopToolbox(List<DesktopItem> desktopItems, Orientation orientation)
    {
      // Skin styles are registered before InitializeComponent so that the markup it loads can
      // already find them under these keys.
      this.Resources.Add("ButtonStyle", SkinManager.UserSkin["ToolBarButtonStyle"]);
      this.Resources.Add("TextBlockStyle", SkinManager.UserSkin["TextBlockStyle"]);

      this.InitializeComponent();

      this.Orientation = orientation;
      if (orientation == Orientation.Horizontal)
      {
        // A horizontal toolbox scrolls only up and down, and a vertical one only sideways.
        this.scrMainScroll.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
        this.scrMainScroll.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
      }
      else
      {
        this.scrMainScroll.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
        this.scrMainScroll.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
      }

      this.SetStyles();

      this.DesktopItems = desktopItems;

      // Points the items control's bindings at this instance, so values such as DesktopItems are
      // read from here.
      this.itcContainer.DataContext = this;
    }

    #region Public properties
    public ToolBoxContainer ToolBoxContainer { get; set; }
    public ToggleButton ToolbarButton { get; set; }
    public ICore Core { get; set; }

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

    public double DisplayMinWidth
    {
      get { return this.MinWidth; }
    }

    public double DisplayMinHeight
    {
      get { return this.MinHeight; }
    }

    public int Column { get; set; }
    public int Row { get; set; }
    public string Title { get; set; }
    public List<DesktopItem> DesktopItems
    {
      get { return (List<DesktopItem>)this.GetValue(DesktopItemsProperty); }
      set { this.SetValue(DesktopItemsProperty, value); }
    }

    public Orientation Orientation
    {
      get { return (Orientation)this.GetValue(OrientationProperty); }
      set { this.SetValue(OrientationProperty, value); }
    }
    #endregion

    #region Methods

    public void Reconstruct(ICore core)
    {
      // not need
    }

    public void BuildToolbar(PrintToolBarItem toolbar)
    {
      // not need
    }

    protected virtual void OnItemClick(DesktopItem item)
    {
      if (this.ItemClick != null)
      {
        this.ItemClick.Invoke(item);
      }
    }

    private void SetStyles()
    {
      // The as cast leaves the style null when the skin entry is not a Style.
      this.scrMainScroll.Style = SkinManager.UserSkin["ScrollViewerStyle"] as Style;

      if (this.Orientation == Orientation.Horizontal)
      {
        this.itcContainer.Style = this.Resources["stlDesktopLargeHorizontalItems"] as Style;
      }
      else
      {
        this.itcContainer.Style = this.Resources["stlDesktopLargeVerticalItems"] as Style;
      }
    }

    private void ButtonClick(object sender, RoutedEventArgs e)
    {
      // The item travels on the button's Tag; the as cast yields null for any other Tag value, and
      // that null is still passed on to OnItemClick.
      this.OnItemClick(((Button)sender).Tag as DesktopItem);
    }

    private void TxtDisplayNameLoaded(object sender, RoutedEventArgs e)
    {
      var tb = (TextBlock)sender;
      // Unhooks itself first so line-break formatting runs only on the first Loaded of each
      // TextBlock, even if it is later unloaded and loaded again.
      tb.Loaded -= this.TxtDisplayNameLoaded;
      ButtonTextHelper.FormatLineBreaks(tb);
    }
    #endregion

  }
}
