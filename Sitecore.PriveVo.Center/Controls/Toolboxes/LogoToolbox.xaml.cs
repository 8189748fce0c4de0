/*
 * Shows a logo image and a title taken from the first item of a list, then on load shrinks the
 * title's font so it fits its column. The icon comes from the item's skin icon through an image
 * source converter, or from the skin's default logo when that is empty. Any failure while building
 * the icon hides the image. Nothing is set unless the first item is a PrintToolBarItem.
 * Localization and the IHomeToolBox sizing members work as in the other home toolboxes: they read
 * the root's print-center dictionary and map onto the control's own size.
 */
namespace Sitecore.PriveVo.Center.Controls.Toolboxes
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics.CodeAnalysis;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Controls.Primitives;
  using System.Windows.Media;
  using System.Windows.Media.Imaging;

  using Sitecore.PriveVo.Models.Enums;
  using Sitecore.PriveVo.Models.Interfaces;
  using Sitecore.PriveVo.Models.UI;
  using Sitecore.PriveVo.Silverlight.Controls.Common;
  using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;
  using Sitecore.PriveVo.SkinManagement;
  using Sitecore.PriveVo.Silverlight.Controls.Converters;
  using ImageSourceConverter = Sitecore.PriveVo.Silverlight.Controls.Converters.ImageSourceConverter;

  [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1121:UseBuiltInTypeAlias", Justification = "Reviewed. Suppression is OK here.")]
  public partial class LogoToolbox : UserControl, IHomeToolBox, ILocalizable
  {
    #region Constructors

    public LogoToolbox(List<LocalizationItem> items)
    {
      this.InitializeComponent();

      // Font fitting waits for Loaded because it needs the measured ActualWidth of both the title
      // and its column.
      this.Loaded += this.LogoToolboxLoaded;

      this.txtTitle.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;

      // Only the first item is used; an empty list, or a first item of another type, leaves the
      // icon and title as the markup defines them.
      if (items.Count > 0 && items[0] is PrintToolBarItem)
      {
        var converter = new ImageSourceConverter();

        try
        {
          // The converter's result is turned into a string and then into a URI, so both branches
          // end as a BitmapImage built from a relative or absolute URI.
          this.imgIcon.Source = !string.IsNullOrEmpty(((PrintToolBarItem)items[0]).SkinIcon) ?
            new BitmapImage(new Uri(converter.Convert(((PrintToolBarItem)items[0]).SkinIcon, null, 53, System.Globalization.CultureInfo.InvariantCulture).ToString(), UriKind.RelativeOrAbsolute)) :
            new BitmapImage(new Uri(SkinManager.Icons["SitecoreLogo"].ToString(), UriKind.RelativeOrAbsolute));
        }
        catch
        {
          // Any exception while converting or building the URI leaves no image and collapses the
          // icon so it takes no layout space.
          this.imgIcon.Source = null;
          this.imgIcon.Visibility = Visibility.Collapsed;
        }

        this.txtTitle.Text = items[0].Title;
      }
    }

    #endregion

    #region ILocalizable Members
    public Dictionary<string, string> Localization
    {
      get
      {
        if (((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(PrintApplicationType.PrintCenter))
        {
          return ((ILocalizableRoot)Application.Current.RootVisual).Localizations[PrintApplicationType.PrintCenter];
        }
        else
        {
          return null;
        }
      }
    }
    #endregion

    #region IHomeToolBox Members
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

    #endregion

    #region Methods

    public void Reconstruct(ICore core)
    {
      // Not need
    }

    public void BuildToolbar(PrintToolBarItem toolbar)
    {
      // Not need
    }

    private void LogoToolboxLoaded(object sender, RoutedEventArgs e)
    {
      // Scales the font by how much of the column's width, less 25, the title currently fills: at
      // size 20 with a 225-wide column and a 400-wide title this gives 20 * 200 / 400 = 10.
      int textSize = (int)(this.txtTitle.FontSize * (this.LayoutRoot.ColumnDefinitions[1].ActualWidth - 25) / (this.txtTitle.ActualWidth));
      // The result is clamped between 12 and the current size, so the example above ends at 12;
      // the font never grows, and a title that already fits keeps its size.
      this.txtTitle.FontSize = Math.Max(12, Math.Min(this.txtTitle.FontSize, textSize));
    }

    #endregion
  }
}
