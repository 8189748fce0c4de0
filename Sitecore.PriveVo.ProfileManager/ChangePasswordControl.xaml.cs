/*
 * Shows a change-password form made of three password boxes, their labels and an update button,
 * styled from the user skin and labelled from the root visual's localization dictionary. Clicking
 * update checks that every box is filled and that the new and repeated passwords match, and shows
 * an error box if not. It then starts an asynchronous password change for GlobalValues.CurrentUser
 * and opens a refresh popup. MainPage handles the completion of that call: it reports a failure
 * and closes the popup.
 */
namespace Sitecore.PriveVo.ProfileManager
{
  using System.Collections.Generic;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Media;
  using Sitecore.PriveVo.Models.Enums;
  using Sitecore.PriveVo.Models.Interfaces;
  using Sitecore.PriveVo.ProfileManager.Classes;
  using Sitecore.PriveVo.Silverlight.Controls;
  using Sitecore.PriveVo.Silverlight.Controls.Common;
  using Sitecore.PriveVo.SkinManagement;
  using Sitecore.PriveVo.WebServices.Proxy;

  public partial class ChangePasswordControl : UserControl, ILocalizable
  {
    /// <summary>
    /// Width shared by all three password boxes so they line up; their height is fixed at 25 in
    /// InitStyles.
    /// </summary>
    private const double ControlWidth = 300d;

    public ChangePasswordControl()
    {
      // InitializeComponent must run first, because the named elements used by InitStyles and
      // InitLanguage are null until the XAML is loaded.
      this.InitializeComponent();
      this.InitStyles();
      this.InitLanguage();
    }

    /// <summary>
    /// Key under which this control's strings are looked up; it is PrintCenter, not ProfileManager.
    /// </summary>
    public PrintApplicationType AppType
    {
      get { return PrintApplicationType.PrintCenter; }
    }

    public Dictionary<string, string> Localization
    {
      get
      {
        // The root visual must implement ILocalizableRoot or the cast throws; when no dictionary
        // is stored for AppType the property returns null.
        if (((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(this.AppType))
        {
          return ((ILocalizableRoot)Application.Current.RootVisual).Localizations[this.AppType];
        }

        return null;
      }
    }

    private void InitLanguage()
    {
      // Each label is replaced only if its key exists, so a missing key keeps the text from the
      // XAML, and with no dictionary nothing changes.
      if (this.Localization == null)
      {
        return;
      }

      if (this.Localization.ContainsKey("/Change Password/Old Password"))
      {
        this.txtOldPass.Text = this.Localization["/Change Password/Old Password"];
      }

      if (this.Localization.ContainsKey("/Change Password/New Password"))
      {
        this.txtNewPass.Text = this.Localization["/Change Password/New Password"];
      }

      if (this.Localization.ContainsKey("/Change Password/Repeat Password"))
      {
        this.txtRepeatPass.Text = this.Localization["/Change Password/Repeat Password"];
      }

      if (this.Localization.ContainsKey("/Change Password/Button Update"))
      {
        this.btnUpdate.Content = this.Localization["/Change Password/Button Update"];
      }

      if (this.Localization.ContainsKey("/Change Password/Header Text"))
      {
        this.headerText.Text = this.Localization["/Change Password/Header Text"];
      }
    }

    private void InitStyles()
    {
      // Skin lookups use as, so a missing resource, or one of another type, yields null and the
      // element keeps its default look.
      this.btnUpdate.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
      this.headerBorder.BorderBrush = SkinManager.UserSkin["SeparatorSecondBorderBrush"] as SolidColorBrush;
      this.headerText.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;

      this.psbOld.Height = 25d;
      this.psbOld.Width = ControlWidth;
      this.psbNew.Height = 25d;
      this.psbNew.Width = ControlWidth;
      this.psbRepeat.Height = 25d;
      this.psbRepeat.Width = ControlWidth;

      this.txtOldPass.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
      this.txtOldPass.HorizontalAlignment = HorizontalAlignment.Right;
      this.txtNewPass.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
      this.txtNewPass.HorizontalAlignment = HorizontalAlignment.Right;
      this.txtRepeatPass.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
      this.txtRepeatPass.HorizontalAlignment = HorizontalAlignment.Right;

      this.psbOld.Style = SkinManager.UserSkin["PasswordBoxStyle"] as Style;
      this.psbNew.Style = SkinManager.UserSkin["PasswordBoxStyle"] as Style;
      this.psbRepeat.Style = SkinManager.UserSkin["PasswordBoxStyle"] as Style;
    }

    private void BtnUpdateClick(object sender, RoutedEventArgs e)
    {
      // Checks run in order: any empty box stops with a fill-all-fields error, then a mismatch
      // between the new and repeated password stops with a mismatch error. The old password is not
      // compared here; only the service can reject it.
      if (string.IsNullOrEmpty(this.psbOld.Password) || string.IsNullOrEmpty(this.psbNew.Password) || string.IsNullOrEmpty(this.psbRepeat.Password))
      {
        MessageBoxControl.Show(
          this.Localization["/Captions/Error"],
          this.Localization["/Messages/Fill All Fields"],
          GlobalValues.MasterParent,
          MessageBoxType.Error,
          PrintApplicationType.PrintCenter);
        return;
      }

      if (this.psbNew.Password != this.psbRepeat.Password)
      {
        MessageBoxControl.Show(
          this.Localization["/Captions/Error"],
          this.Localization["/Messages/Passwords Do Not Match"],
          GlobalValues.MasterParent,
          MessageBoxType.Error,
          PrintApplicationType.PrintCenter);
        return;
      }

      // The call returns at once; MainPage's ChangePasswordCompleted handler later shows an error
      // on a false result and closes the refresh popup opened next.
      ServiceHelper.DesktopService.ChangePasswordAsync(GlobalValues.CurrentUser.UserName, this.psbOld.Password, this.psbNew.Password, GlobalValues.CurrentUser.UserId);
      this.Refresh();
    }

    private void Refresh()
    {
      // The literal Refreshing is used when no localization dictionary is found.
      string refreshText = "Refreshing";
      if (this.Localization != null)
      {
        refreshText = this.Localization["/Dialogs/Refresh/Title"];
      }

      PopupManager.InitiateRefresh(GlobalValues.MasterParent, refreshText, true);
    }
  }
}
