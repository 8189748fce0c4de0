/*
 * Builds a row of toggle buttons from a list of PrintToolBarItem, each tagged with its command,
 * and keeps them acting as a single-selection group. A click raises ItemCheck with the command
 * when the button ends up checked. It then reselects that command through SelectedItem, which
 * walks the visual tree with GetChildren, unchecks every toggle button and checks the ones whose
 * Tag matches.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Silverlight.Controls.Converters;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls
{
  public partial class ListViewToolBar : UserControl
  {
    #region Events

    public delegate void OnItemCheck(string command);

    public event OnItemCheck ItemCheck;

    #endregion Events

    #region Members

    /// <summary>
    /// Selected toolbar item
    /// </summary>
    private string selectedItem = string.Empty;

    #endregion Members

    #region Constructors

    public ListViewToolBar()
    {
      InitializeComponent();
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Selected toolbar item
    /// </summary>
    public string SelectedItem
    {
      get
      {
        return this.selectedItem;
      }
      set
      {
        // The comparison ignores case. Setting "Grid" while "grid" is selected skips the checkbox
        // pass but still stores the new string.
        if (string.Compare(this.selectedItem, value, StringComparison.OrdinalIgnoreCase) != 0)
        {
          IEnumerable<ToggleButton> toolbarItems = GetChildren<ToggleButton>(this.stkMainContainer);
          foreach (ToggleButton btn in toolbarItems)
          {
            btn.IsChecked = false;
            // Tags are compared lower-cased, so a button tagged "Print" is checked for the value
            // "print".
            if (btn.Tag.ToString().ToLower() == value.ToLower())
            {
              btn.IsChecked = true;
            }
          }
        }

        this.selectedItem = value;
      }
    }

    #endregion Properties

    #region Methods

    public void BuildToolBar(List<PrintToolBarItem> toolBarItems)
    {
      foreach (PrintToolBarItem item in toolBarItems)
      {
        ToggleButton btn = new ToggleButton();
        if (!string.IsNullOrEmpty(item.ToolTip))
        {
          ToolTipService.SetToolTip(btn, item.ToolTip);
        }

        if (!string.IsNullOrEmpty(item.SkinIcon))
        {
          Image skinIconImg = new Image();
          // The image source is bound to the item itself through IconConverter. The icon is drawn
          // at a fixed 14 by 14.
          skinIconImg.SetBinding(Image.SourceProperty, new Binding { Converter = new IconConverter(), Source = item });
          skinIconImg.Width = 14;
          skinIconImg.Height = 14;
          skinIconImg.VerticalAlignment = VerticalAlignment.Center;
          skinIconImg.HorizontalAlignment = HorizontalAlignment.Center;
          btn.Content = skinIconImg;
        }

        btn.Tag = item.Command;
        // Press mode fires Click on mouse down instead of on release.
        btn.ClickMode = ClickMode.Press;
        btn.Style = SkinManager.UserSkin["ViewToolBarToggleButtonStyle"] as Style;
        btn.Click += BtnItemClick;
        this.stkMainContainer.Children.Add(btn);
      }
    }

    public IEnumerable<T> GetChildren<T>(DependencyObject rootElement) where T : DependencyObject
    {
      List<T> lst = new List<T>();

      // The type test is exact, so subclasses of T are not collected. Results come depth-first,
      // with the root first.
      if (rootElement.GetType() == typeof(T))
      {
        lst.Add((T)rootElement);
      }

      int count = VisualTreeHelper.GetChildrenCount(rootElement);
      for (int i = 0; i < count; i++)
      {
        lst.AddRange(GetChildren<T>(VisualTreeHelper.GetChild(rootElement, i)));
      }

      return lst;
    }
    #endregion Methods

    #region Event Handlers

    private void BtnItemClick(object sender, RoutedEventArgs e)
    {
      ToggleButton btn = sender as ToggleButton;
      if (this.ItemCheck != null && btn != null && btn.Tag != null)
      {
        // Clicking an already checked button unchecks it, so ItemCheck fires only when the click
        // leaves the button checked or indeterminate.
        if (btn.IsChecked == true || btn.IsChecked == null)
        {
          this.ItemCheck(btn.Tag.ToString());
        }

        // Clearing the field forces the setter to run its pass even when the same button is
        // clicked again, which rechecks a button the click just unchecked.
        this.selectedItem = string.Empty;
        this.SelectedItem = btn.Tag.ToString();
      }
    }

    #endregion Event Handlers
  }
}
