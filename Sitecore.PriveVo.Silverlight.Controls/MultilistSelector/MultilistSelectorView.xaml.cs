/*
 * Code-behind for a two-list selector view. It loads skin icons and styles into its resources,
 * builds its markup, and exposes its view model through the root element's DataContext. When
 * stretched, it resizes itself from its parent control's size each time the parent raises
 * SizeChanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls.MultilistSelector
{
  public partial class MultilistSelectorView
  {
    #region Declarations

    private bool isStretched;
    private UserControl parentControl;

    #endregion

    public MultilistSelectorView(UserControl parent, bool isStretched, bool search)
    {
      // Resources are added before InitializeComponent, so the keys already exist when the markup
      // is loaded.
      this.AddStylesToResources();
      InitializeComponent();

      this.grdSearch.Visibility = search ? Visibility.Visible : Visibility.Collapsed;

      // ParentControl is set while the isStretched field is still false, so it only stores the
      // parent. The IsStretched assignment on the next line then subscribes the handler and does
      // the first resize.
      ParentControl = parent;
      IsStretched = isStretched;
    }

    #region Getters & Setters

    public MultilistSelectorViewModel ViewModel
    {
      get
      { return LayoutRoot.DataContext as MultilistSelectorViewModel; }
      set
      { LayoutRoot.DataContext = value; }
    }

    public bool IsStretched
    {
      get
      {
        return isStretched;
      }
      set
      {
        isStretched = value;
        if (parentControl != null)
        {
          // The handler is detached first, so setting the property repeatedly never attaches it
          // twice, and setting it to false leaves it detached.
          parentControl.SizeChanged -= this.ParentControlSizeChanged;
          if (value)
          {
            parentControl.SizeChanged += this.ParentControlSizeChanged;
            this.UpdateSize();
          }
        }
      }
    }

    public UserControl ParentControl
    {
      get
      { return parentControl; }
      set
      {
        parentControl = value;
        if (parentControl != null && isStretched)
        {
          parentControl.SizeChanged -= this.ParentControlSizeChanged;
          parentControl.SizeChanged += this.ParentControlSizeChanged;
          this.UpdateSize();
        }
      }
    }

    #endregion

    #region Private Methods

    private void AddStylesToResources()
    {
      this.Resources.Add("iconAdd", SkinManager.Icons["MoveRight"]);
      this.Resources.Add("iconRemove", SkinManager.Icons["MoveLeft"]);
      this.Resources.Add("iconMoveUp", SkinManager.Icons["MoveUp"]);
      this.Resources.Add("iconMoveDown", SkinManager.Icons["MoveDown"]);
      this.Resources.Add("ButtonStyle", SkinManager.UserSkin["ButtonStyle"]);
      this.Resources.Add("TextBoxStyle", SkinManager.UserSkin["TextBoxStyle"]);
      this.Resources.Add("ListBoxStyle", SkinManager.UserSkin["DefaultListBoxStyle"]);
      this.Resources.Add("TextFieldBrush", SkinManager.UserSkin["TextFieldBrush"]);
    }

    private void UpdateSize()
    {
      if (this.parentControl != null)
      {
        // Leaves a 200 by 40 margin but never goes below 400 by 270: a 900 by 500 parent gives 700
        // by 460, and a 500 by 250 parent gives 400 by 270.
        Width = Math.Max(this.parentControl.ActualWidth - 200, 400);
        Height = Math.Max(this.parentControl.ActualHeight - 40, 270);
      }
    }

    private void ParentControlSizeChanged(object sender, SizeChangedEventArgs e)
    {
      this.UpdateSize();
    }

    private void TextBlockLoaded(object sender, RoutedEventArgs e)
    {
      // A text block with an empty Tag has its tooltip removed.
      if (string.IsNullOrEmpty(((TextBlock)sender).Tag.ToString()))
      {
        ToolTipService.SetToolTip((TextBlock)sender, null);
      }
    }

    #endregion
  }
}
