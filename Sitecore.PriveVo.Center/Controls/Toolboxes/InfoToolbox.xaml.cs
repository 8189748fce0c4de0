/*
 * Builds a list of skinned entries from localization items. Each PrintToolBarItem becomes a button
 * whose Tag holds its command, and any other item becomes a wrapped text block showing its title.
 * Clicking a button treats the command text as a link and opens it through the browser window when
 * it parses as a URI. Localization text is read from the application root's dictionary for the
 * print center.
 */
namespace Sitecore.PriveVo.Center.Controls.Toolboxes
{
  using System.Collections.Generic;
  using System.Windows;
  using System.Windows.Browser;
  using System.Windows.Controls;
  using System.Windows.Controls.Primitives;

  using Sitecore.PriveVo.Models.Enums;
  using Sitecore.PriveVo.Models.Interfaces;
  using Sitecore.PriveVo.Models.UI;
  using Sitecore.PriveVo.SkinManagement;
  using Sitecore.PriveVo.Silverlight.Controls.Common;
  using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;

  public partial class InfoToolbox : UserControl, IHomeToolBox, ILocalizable
  {
    #region Constructors

    public InfoToolbox(IEnumerable<LocalizationItem> localizationItems)
    {
      this.InitializeComponent();

      // One counter runs across all items, so every child gets a distinct name; for items [text,
      // print, text] the children are txt1, btn2 and txt3.
      int i = 1;
      foreach (LocalizationItem item in localizationItems)
      {
        if (item is PrintToolBarItem)
        {
          var pi = (PrintToolBarItem)item;

          // The command is kept in Tag for ButtonClick to read later, and the style becomes null
          // if the skin entry is not a Style.
          var btn = new Button
          {
            HorizontalAlignment = HorizontalAlignment.Left,
            Name = "btn" + i,
            Width = 100,
            Content = pi.Title,
            Tag = pi.Command, 
            Style = SkinManager.UserSkin["ButtonStyle"] as Style
          };

          btn.Click += this.ButtonClick;
          this.stkPanel.Children.Add(btn);
        }
        else
        {
          // Non-button items only show their title, with top and bottom margins of 8 separating
          // them from their neighbours.
          var txt = new TextBlock
          {
            Name = "txt" + i.ToString(),
            Margin = new Thickness(0, 8, 0, 8),
            Text = item.Title,
            TextWrapping = TextWrapping.Wrap,
            Style = SkinManager.UserSkin["TextBlockStyle"] as Style
          };
          this.stkPanel.Children.Add(txt);
        }

        i++;
      }
    }

    #endregion

    #region ILocalizable Members
    public Dictionary<string, string> Localization
    {
      get
      {
        // Returns null instead of throwing when the root holds no print-center entry; the cast
        // requires the root visual to implement ILocalizableRoot and throws otherwise.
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

    public void Reconstruct(ICore core)
    {
      // Not need
    }

    public void BuildToolbar(PrintToolBarItem toolbar)
    {
      // Not need
    }

    private void ButtonClick(object sender, RoutedEventArgs e)
    {
      // Clicks from anything but a Button with a Tag are ignored, as are commands that are empty
      // or not a well-formed relative or absolute URI.
      if (sender is Button && ((Button)sender).Tag != null)
      {
        var link = ((Button)sender).Tag.ToString();
        if (!string.IsNullOrEmpty(link) && System.Uri.IsWellFormedUriString(link, System.UriKind.RelativeOrAbsolute))
        {
          HtmlPage.Window.Navigate(new System.Uri(link, System.UriKind.RelativeOrAbsolute), "blank");
        }
      }
    }
  }
}
