/*
 * A dialog that lets the user enter a new width and height, starting from the original size, and
 * raises Save with the two parsed positive integers. When the proportional box is checked, editing
 * one dimension recomputes the other from the original aspect ratio. Two skip flags stop the two
 * TextChanged handlers from feeding each other. Labels and styles come from the application's
 * localization table for AppType and from the user skin. Both Save and Cancel end by raising
 * OnClosing so the host can remove the dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Sitecore.PriveVo.Models;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls
{
  public partial class ResizeControl : UserControl, ILocalizable, IDialogControl
  {
    public delegate void OnSave(int width, int height);

    public event OnSave Save;
    public event CloseHandler OnClosing;

    #region Properties

    public PrintApplicationType AppType { get; set; }

    public int OriginalWidth { get; set; }

    public int OriginalHeight { get; set; }
    public UserControl ParentControl { get; set; }

    /// <summary>
    /// Looks up the root visual's localization table for AppType and returns null when there is
    /// none.
    /// </summary>
    public Dictionary<string, string> Localization
    {
      get
      {
        if (((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(AppType))
          return ((ILocalizableRoot)Application.Current.RootVisual).Localizations[AppType];
        return null;
      }
    }

    #endregion

    #region Constructors

    public ResizeControl(PrintApplicationType appType, int originalWidth, int originalHeight)
    {
      InitializeComponent();
      // AppType is assigned before InitLanguage because Localization looks up its table by
      // AppType.
      AppType = appType;
      Loaded += ResizeControlLoaded;
      OriginalHeight = originalHeight;
      OriginalWidth = originalWidth;
      txtHeight.Text = OriginalHeight.ToString();
      txtWidth.Text = OriginalWidth.ToString();
      InitLanguage();
      SetStyles();
    }

    #endregion

    #region public methods

    public void Close()
    {
      if (OnClosing != null)
        OnClosing();
    }

    /// <summary>
    /// Sends the Enter key through the same validation and save path as the OK button, with no
    /// sender or event arguments.
    /// </summary>
    public void OnEnter()
    {
      BtnSaveClick(null, null);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Puts focus in the width box with the caret after the existing text, then unsubscribes so
    /// this runs only on the first load.
    /// </summary>
    public void ResizeControlLoaded(object sender, RoutedEventArgs e)
    {
      txtWidth.Focus();
      txtWidth.SelectionStart = txtWidth.Text.Length;
      Loaded -= ResizeControlLoaded;
    }

    private void InitLanguage()
    {
      btnCancel.Content = Localization["/Buttons/Close"];
      btnSave.Content = Localization["/Buttons/OK"];
      lblHeight.Text = Localization["/User Interface/Image Editor/Resize/Height"];
      lblWidth.Text = Localization["/User Interface/Image Editor/Resize/Width"];
      ckbProportional.Content = Localization["/User Interface/Image Editor/Resize/Proportional"];
    }

    /// <summary>
    /// Checks height before width, first for empty text and then for a positive Int32, and shows
    /// one error box for the first failure only.
    /// </summary>
    private bool IsValid()
    {
      if (string.IsNullOrEmpty(txtHeight.Text))
      {
        MessageBoxControl.Show(Localization["/User Interface/Image Editor/Resize/Enter Height"], Localization["/User Interface/Image Editor/Resize/Enter Height Message"], ParentControl, Controls.Common.MessageBoxType.Error, AppType);
        return false;
      }
      if (string.IsNullOrEmpty(txtWidth.Text))
      {
        MessageBoxControl.Show(Localization["/User Interface/Image Editor/Resize/Enter Width"], Localization["/User Interface/Image Editor/Resize/Enter Width Message"], ParentControl, Controls.Common.MessageBoxType.Error, AppType);
        return false;
      }
      int tmpHeight;
      if (!Int32.TryParse(txtHeight.Text, out tmpHeight) || tmpHeight <= 0)
      {
        MessageBoxControl.Show(Localization["/User Interface/Image Editor/Resize/Enter Height"], Localization["/User Interface/Image Editor/Resize/Enter Valid Height"], ParentControl, Controls.Common.MessageBoxType.Error, AppType);
        return false;
      }
      int tmpWidth;
      if (!Int32.TryParse(txtWidth.Text, out tmpWidth) || tmpWidth <= 0)
      {
        MessageBoxControl.Show(Localization["/User Interface/Image Editor/Resize/Enter Width"], Localization["/User Interface/Image Editor/Resize/Enter Valid Width"], ParentControl, Controls.Common.MessageBoxType.Error, AppType);
        return false;
      }

      return true;
    }

    #endregion

    #region Events

    /// <summary>
    /// Close is raised before Save, and the values are parsed again here because IsValid has
    /// already shown that both are positive integers.
    /// </summary>
    private void BtnSaveClick(object sender, RoutedEventArgs e)
    {
      if (!IsValid())
        return;
      Close();
      int height, width;
      Int32.TryParse(txtHeight.Text, out height);
      Int32.TryParse(txtWidth.Text, out width);
      if (Save != null)
        Save(width, height);
    }

    private void BtnCancelClick(object sender, RoutedEventArgs e)
    {
      Close();
    }

    /// <summary>
    /// Set just before one handler writes the other box, so the handler that then fires skips its
    /// recalculation; each handler clears its own flag on exit.
    /// </summary>
    private bool skipWidthTextChanged;
    private bool skipHeightTextChanged;

    private void TxtHeightTextChanged(object sender, TextChangedEventArgs e)
    {
      if (!skipHeightTextChanged)
      {
        if (ckbProportional.IsChecked != null && ckbProportional.IsChecked.Value)
        {
          int height;
          if (Int32.TryParse(txtHeight.Text, out height))
          {
            // Integer arithmetic truncates. For an 800 x 600 original, typing a height of 300
            // gives 800 * 300 / 600 = 400.
            var width = OriginalWidth * height / OriginalHeight;
            skipWidthTextChanged = true;
            txtWidth.Text = width.ToString();
          }
          else
            txtWidth.Text = height.ToString();
        }
      }
      skipHeightTextChanged = false;
    }

    private void TxtWidthTextChanged(object sender, TextChangedEventArgs e)
    {
      if (!skipWidthTextChanged)
        if (ckbProportional.IsChecked != null && ckbProportional.IsChecked.Value)
        {
          int width;
          if (Int32.TryParse(txtWidth.Text, out width))
          {
            // For an 800 x 600 original, typing a width of 500 gives 500 * 600 / 800 = 375,
            // truncated.
            var height = width * OriginalHeight / OriginalWidth;
            skipHeightTextChanged = true;
            txtHeight.Text = height.ToString();
          }
          else
            txtHeight.Text = width.ToString();
        }
      skipWidthTextChanged = false;
    }

    #endregion

    private void SetStyles()
    {
      lblWidth.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
      lblHeight.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
      txtWidth.Style = SkinManager.UserSkin["TextBoxStyle"] as Style;
      txtHeight.Style = SkinManager.UserSkin["TextBoxStyle"] as Style;
      ckbProportional.Style = SkinManager.UserSkin["CheckBoxStyle"] as Style;
      btnSave.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
      btnCancel.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
    }
  }
}
