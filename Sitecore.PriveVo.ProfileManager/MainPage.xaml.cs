/*
 * Hosts the profile manager page. On construction it becomes the shared master parent if none is
 * set, applies skin styles, subscribes to the shared DesktopService completion events and requests
 * the language and skin lists. A loading popup opened on the first Loaded event stays until
 * LoadingFinished has counted both lists in; after that, the profile control is filled with the
 * current user. The other completion handlers, including the one for ChangePasswordControl's
 * request, check the session, report errors and close the refresh popup. An expired session shows
 * a warning, and closing it reloads the page.
 */
namespace Sitecore.PriveVo.ProfileManager
{
  using System.Collections.Generic;
  using System.Windows;
  using System.Windows.Automation.Peers;
  using System.Windows.Automation.Provider;
  using System.Windows.Browser;
  using System.Windows.Controls;
  using System.Windows.Input;
  using System.Windows.Media;
  using Sitecore.PriveVo.Models;
  using Sitecore.PriveVo.Models.Common;
  using Sitecore.PriveVo.Models.Enums;
  using Sitecore.PriveVo.Models.Interfaces;
  using Sitecore.PriveVo.ProfileManager.Classes;
  using Sitecore.PriveVo.Silverlight.Controls;
  using Sitecore.PriveVo.Silverlight.Controls.Common;
  using Sitecore.PriveVo.SkinManagement;
  using Sitecore.PriveVo.WebServices.Proxy;
  using DesktopService = Sitecore.PriveVo.WebServices.Proxy.DesktopService;

  public partial class MainPage : UserControl, ILocalizable
  {
    /// <summary>
    /// Loaded can fire again when the page is re-added to the visual tree; this flag keeps the
    /// loading popup from opening twice.
    /// </summary>
    private bool mainPageLoaded;
    private readonly object loadingLock = new object();
    /// <summary>
    /// Startup requests still pending, languages and skins; each completion with a non-null result
    /// decrements it once.
    /// </summary>
    private int loadingCount = 2;
    private IScrollProvider scrollGeneralProvider;

    public MainPage()
    {
      this.InitializeComponent();
      this.Loaded += this.MainPageLoaded;
      GlobalValues.MainGrid = this.mainContainer;
      // An existing MasterParent is kept and the browser background left alone; otherwise this
      // page owns message boxes and popups and colours the page.
      if (GlobalValues.MasterParent == null)
      {
        GlobalValues.MasterParent = this;
        this.SetMasterColor();
      }

      this.SetStyles();
      // Handlers are attached before the requests go out; the proxy is shared, so the completion
      // of ChangePasswordControl's request also arrives here.
      ServiceHelper.DesktopService.GetAllLanguagesCompleted += this.DesktopServiceGetAllLanguagesCompleted;
      ServiceHelper.DesktopService.GetAllSkinsCompleted += this.DesktopServiceGetAllSkinsCompleted;
      ServiceHelper.DesktopService.SaveUserCompleted += this.DesktopServiceSaveUserCompleted;
      ServiceHelper.DesktopService.ChangePasswordCompleted += this.DesktopServiceChangePasswordCompleted;
      ServiceHelper.DesktopService.ResetAndSendPasswordCompleted += this.DesktopService_ResetAndSendPasswordCompleted;

      // CurrentUser must already be set when this page is built, since its UserId is read here.
      ServiceHelper.DesktopService.GetAllLanguagesAsync(GlobalValues.CurrentUser.UserId, PrintApplicationType.ProfileManager);
      ServiceHelper.DesktopService.GetAllSkinsAsync(GlobalValues.CurrentUser.UserId);
    }

    public PrintApplicationType AppType
    {
      get { return PrintApplicationType.PrintCenter; }
    }

    public Dictionary<string, string> Localization
    {
      get
      {
        if (((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(this.AppType))
        {
          return ((ILocalizableRoot)Application.Current.RootVisual).Localizations[this.AppType];
        }

        return null;
      }
    }

    public void UserSessionExpired()
    {
      // Shows the localized warning only when both keys exist, and otherwise a generic English
      // error; in both cases closing the box calls MessageClose.
      if (this.Localization != null && this.Localization.ContainsKey("/Captions/Warning") && this.Localization.ContainsKey("/Messages/User Session Expired"))
      {
        PopupManager.CloseRefresh();
        MessageBoxControl.Show(
          this.Localization["/Captions/Warning"],
          this.Localization["/Messages/User Session Expired"],
          GlobalValues.MasterParent,
          MessageBoxType.Warning,
          this.MessageClose,
          PrintApplicationType.PrintCenter);
      }
      else
      {
        MessageBoxControl.Show("Error", "Unknown error", GlobalValues.MasterParent, MessageBoxType.Error, this.MessageClose, PrintApplicationType.PrintCenter);
      }
    }

    /// <summary>
    /// Example: languages arrive first and the count drops from 2 to 1; skins then bring it to 0,
    /// which fills the profile control and finishes the loading popup. A null result never calls
    /// this, so the count then stays above zero.
    /// </summary>
    private void LoadingFinished()
    {
      lock (this.loadingLock)
      {
        this.loadingCount--;
      }

      if (this.loadingCount <= 0)
      {
        this.profileControl.FillUserData(GlobalValues.CurrentUser);
        this.loadingPopup.ReportProgressFinished(ComponentType.Default);
      }
    }

    private void SetMasterColor()
    {
      var brush = SkinManager.UserSkin["LoadingBackgroundBrush"] as SolidColorBrush;
      if (brush != null)
      {
        // Color.ToString gives #AARRGGBB, and Substring(3) drops the hash and alpha, so #FF336699
        // becomes the background #336699.
        HtmlPage.Document.Body.SetStyleAttribute("background", "#" + brush.Color.ToString().Substring(3));
      }
    }

    private void SetStyles()
    {
      this.MainBorder.Style = SkinManager.UserSkin["RoundedContainerBorderStyle"] as Style;
      this.MainHeaderBorder.Style = SkinManager.UserSkin["RoundedHeaderBorderStyle"] as Style;
      this.MainHeaderBorderSecondColor.Style = SkinManager.UserSkin["RoundedHeaderSecondBorderStyle"] as Style;
      this.MainHeader.Style = SkinManager.UserSkin["HeaderTextBlockStyle"] as Style;
      this.MainScrollBorder.BorderBrush = SkinManager.UserSkin["SeparatorSecondBorderBrush"] as SolidColorBrush;
      this.MainScroller.Style = SkinManager.UserSkin["ScrollViewerStyle"] as Style;
      this.btnResetPassword.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
      this.MainFooterBorder.Style = SkinManager.UserSkin["RoundedFooterBorderStyle"] as Style;
      this.MainFooterBorderSecondColor.Style = SkinManager.UserSkin["RoundedFooterSecondBorderStyle"] as Style;
    }

    private void MainPageLoaded(object sender, RoutedEventArgs e)
    {
      if (!this.mainPageLoaded)
      {
        this.mainPageLoaded = true;
        this.Focus();
        this.loadingPopup.PrintApplicationType = PrintApplicationType.ProfileManager;
        this.loadingPopup.Open(GlobalValues.LoadingLocalization);
      }
    }

    private void TabScrollGeneralMouseWheel(object sender, MouseWheelEventArgs e)
    {
      // The provider is built from the sender once and reused; if no peer is created it stays null
      // and is tried again on the next wheel event.
      if (this.scrollGeneralProvider == null)
      {
        var scrollViewerAutomation = (ScrollViewerAutomationPeer)FrameworkElementAutomationPeer.CreatePeerForElement((UIElement)sender);
        if (scrollViewerAutomation != null)
        {
          this.scrollGeneralProvider = (IScrollProvider)scrollViewerAutomation.GetPattern(PatternInterface.Scroll);
        }
      }

      ScrollHelper.ScrollElement(this.scrollGeneralProvider, e);
      // Marking the event handled stops it from bubbling up to UserControlMouseWheel and other
      // ancestors.
      e.Handled = true;
    }

    private void UserControlMouseWheel(object sender, MouseWheelEventArgs e)
    {
      e.Handled = true;
    }

    private void MessageClose()
    {
      // Invokes the script function named reload on the host page's window.
      HtmlPage.Window.Invoke("reload");
    }

    private void DesktopServiceGetAllLanguagesCompleted(object sender, DesktopService.GetAllLanguagesCompletedEventArgs e)
    {
      // Only completions whose UserState is ProfileManager are handled, so language requests sent
      // by other callers on the same proxy are ignored here.
      if (e.UserState != null && (PrintApplicationType)e.UserState == PrintApplicationType.ProfileManager)
      {
        // An expired session shows the warning but does not return, so a non-null result is still
        // stored and counted.
        if (e.userStatusMessage != LicenseStatusMessage.UserAutentecatedAndLogged)
        {
          this.UserSessionExpired();
        }

        if (e.Result != null)
        {
          GlobalValues.AllLanguages = e.Result;
          this.LoadingFinished();
        }
      }
    }

    private void DesktopServiceGetAllSkinsCompleted(object sender, DesktopService.GetAllSkinsCompletedEventArgs e)
    {
      if (e.userStatusMessage != LicenseStatusMessage.UserAutentecatedAndLogged)
      {
        this.UserSessionExpired();
      }

      if (e.Result != null)
      {
        GlobalValues.AllSkins = e.Result;
        this.LoadingFinished();
      }
    }

    private void DesktopServiceChangePasswordCompleted(object sender, DesktopService.ChangePasswordCompletedEventArgs e)
    {
      if (e.userStatusMessage != LicenseStatusMessage.UserAutentecatedAndLogged)
      {
        this.UserSessionExpired();
      }

      // A false result shows a localized error; the refresh popup is closed either way.
      if (!e.Result)
      {
        MessageBoxControl.Show(
          this.Localization["/Captions/Error"],
          this.Localization["/Messages/Error In Password Change"],
          GlobalValues.MasterParent,
          MessageBoxType.Error,
          PrintApplicationType.PrintCenter);
      }

      PopupManager.CloseRefresh();
    }

    private void DesktopServiceSaveUserCompleted(object sender, DesktopService.SaveUserCompletedEventArgs e)
    {
      if (e.userStatusMessage != LicenseStatusMessage.UserAutentecatedAndLogged)
      {
        // This handler alone returns on an expired session, leaving CurrentUser unchanged.
        this.UserSessionExpired();
        return;
      }
      
      if (e.Result != null)
      {
        GlobalValues.CurrentUser = e.Result;
      }

      // With a null result the profile control is refilled from the existing CurrentUser.
      this.profileControl.FillUserData(GlobalValues.CurrentUser);
      PopupManager.CloseRefresh();
    }

    private void DesktopService_ResetAndSendPasswordCompleted(object sender, DesktopService.ResetAndSendPasswordCompletedEventArgs e)
    {
      // The result is not inspected; this completion only closes the refresh popup that
      // BtnResetPasswordClick opened.
      PopupManager.CloseRefresh();
    }

    private void Refresh()
    {
      string refreshText = "Refreshing";
      if (this.Localization != null)
      {
        refreshText = this.Localization["/Dialogs/Refresh/Title"];
      }

      PopupManager.InitiateRefresh(GlobalValues.MasterParent, refreshText, true);
    }

    private void BtnResetPasswordClick(object sender, RoutedEventArgs e)
    {
      // Sends the current user's name and email; the refresh popup opened next stays until the
      // ResetAndSendPassword completion closes it.
      ServiceHelper.DesktopService.ResetAndSendPasswordAsync(GlobalValues.CurrentUser.UserName, GlobalValues.CurrentUser.Email);
      this.Refresh();
    }
  }
}
