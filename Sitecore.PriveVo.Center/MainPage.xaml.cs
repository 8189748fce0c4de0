/*
 * Code-behind for the center's main page. The constructor applies skin resources and styles, sets
 * the icon handler URL, registers this page as MasterParent in several GlobalValues holders, and
 * asks only for localization messages. When the PrintCenter localization reply arrives, it
 * requests home panels and languages. Each of the three replies calls LoadingFinished, and the
 * loading popup is reported finished after the third one. Every reply first goes through
 * CheckLicense, which blocks all further handling once a session is no longer logged in.
 */
using System.Windows.Browser;
using Sitecore.PriveVo.Center.Classes;
using Sitecore.PriveVo.Center.Controls;
using Sitecore.PriveVo.Models;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Silverlight.Controls;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.Converters;
using Sitecore.PriveVo.SkinManagement;
using Sitecore.PriveVo.WebServices.Proxy;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
using DesktopService = Sitecore.PriveVo.WebServices.Proxy.DesktopService;
using ImageSourceConverter = Sitecore.PriveVo.Silverlight.Controls.Converters.ImageSourceConverter;
using Sitecore.PriveVo.Models.Interfaces;

namespace Sitecore.PriveVo.Center
{
  public partial class MainPage : ILocalizableRoot
  {
    /// <summary>
    /// Guards MainPageLoaded so the loading popup opens only once, even if Loaded is raised again.
    /// </summary>
    private bool mainPageLoaded;
    /// <summary>
    /// Set by CheckLicense on the first non-logged status. After that, CheckLicense returns false
    /// and shows no further message.
    /// </summary>
    private bool sessionExpired;

    public MainPage()
    {
      StartedApplications = new Dictionary<PrintApplicationType, KeyValuePair<UIElement, bool>>();

      // Added before InitializeComponent so the XAML can resolve the TabControlS and TabItemS keys
      // while it loads.
      Resources.Add("TabControlS", SkinManager.UserSkin["TabControlStyle"]);
      Resources.Add("TabItemS", SkinManager.UserSkin["PriveVoCenterTabItemStyle"]);

      InitializeComponent();
      Loaded += MainPageLoaded;
      MouseRightButtonDown += MainPageMouseRightButtonDown;
      chooseLanguage.SelectedLanguageChanged += ChooseLanguageSelectedLanguageChanged;

      // Without a desktop service proxy the constructor stops here. No globals, styles or requests
      // are set up, so the loading counter never reaches zero.
      if (ServiceHelper.DesktopService == null) return;

      if (GlobalValues.AppSettings.ContainsKey("IconHandler") && !string.IsNullOrEmpty(GlobalValues.AppSettings["IconHandler"]))
        ImageSourceConverter.HandlerUrl = GlobalValues.AppSettings["IconHandler"];
      else
        if (Application.Current.Host.Source != null)
        {
          ImageSourceConverter.HandlerUrl = Application.Current.Host.Source.Scheme
                            + "://"
                            + Application.Current.Host.Source.Host
                            + ":"
                            + Application.Current.Host.Source.Port + "/PriveVo/Handlers/IconHandler.ashx" + "?url=";
        }

      ImageBrowserSourceConverter.HandlerUrl = ImageSourceConverter.HandlerUrl;

      // The same page object is stored as MasterParent in four separate GlobalValues holders.
      // CheckLicense shows its message boxes over the Center one.
      GlobalValues.MainGrid = mainContainer;
      GlobalValues.MasterParent = this;
      MediaManagement.Classes.GlobalValues.MasterParent = this;
      Explorer.Classes.GlobalValues.MasterParent = this;
      ProfileManager.Classes.GlobalValues.MasterParent = this;

      // A full name "Admin User" with user name "admin" shows "Admin User (admin)". An empty full
      // name shows just "admin".
      string userName = "{1}";
      if (!string.IsNullOrEmpty(GlobalValues.CurrentUser.FullName))
      {
        userName = "{0} ({1})";
      }
      tbUserName.Text = String.Format(userName, GlobalValues.CurrentUser.FullName, GlobalValues.CurrentUser.UserName);

      SetMasterColor();
      SetStyles();
      // All three handlers are attached before the first request. Home panels and languages are
      // requested later, from the localization reply.
      ServiceHelper.DesktopService.GetHomePanelsCompleted += DesktopServiceGetHomePanelsCompleted;
      ServiceHelper.DesktopService.GetLocalizationMessagesCompleted += DesktopServiceGetLocalizationMessagesCompleted;
      ServiceHelper.DesktopService.GetAllLanguagesCompleted += DesktopServiceGetAllLanguagesCompleted;

      ServiceHelper.DesktopService.GetLocalizationMessagesAsync(PrintApplicationType.PrintCenter, GlobalVariables.ClientLanguage, GlobalValues.CurrentUser.UserId, PrintApplicationType.PrintCenter);
    }

    private readonly object loadingLock = new object();
    /// <summary>
    /// Number of replies still pending: localization, home panels and languages.
    /// </summary>
    private int loadingCount = 3;

    /// <summary>
    /// Reads the PrintCenter entry of the root visual's Localizations. It is null until that entry
    /// exists, so callers must check for null.
    /// </summary>
    public Dictionary<string, string> Localization
    {
      get
      {
        if (((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(PrintApplicationType.PrintCenter))
        {
          return ((ILocalizableRoot)App.Current.RootVisual).Localizations[PrintApplicationType.PrintCenter];
        }
        return null;
      }
    }

    Dictionary<PrintApplicationType, Dictionary<string, string>> localization = null;
    /// <summary>
    /// Created lazily. Setting null makes the next get create a fresh empty dictionary.
    /// </summary>
    public Dictionary<PrintApplicationType, Dictionary<string, string>> Localizations
    {
      get
      {
        if (localization == null)
          localization = new Dictionary<PrintApplicationType, Dictionary<string, string>>();
        return localization;
      }
      set { localization = value; }
    }

    public Dictionary<PrintApplicationType, KeyValuePair<UIElement, bool>> StartedApplications { get; set; }

    /// <summary>
    /// Returns true while no non-logged status has been seen. The first bad status shows the
    /// localized session-expired warning when the texts are available, and a generic error
    /// otherwise. Either message closes through MessageClose.
    /// </summary>
    public bool CheckLicense(LicenseStatusMessage licenseStatusMessage)
    {
      if (licenseStatusMessage != LicenseStatusMessage.UserAutentecatedAndLogged && !sessionExpired)
      {
        if (Localization != null && Localization["/Captions/Warning"] != null && Localization["/Messages/User Session Expired"] != null)
        {
          PopupManager.CloseRefresh();
          MessageBoxControl.Show(Localization["/Captions/Warning"], Localization["/Messages/User Session Expired"], GlobalValues.MasterParent, MessageBoxType.Info, MessageClose, PrintApplicationType.PrintCenter);
        }
        else
        {
          MessageBoxControl.Show("Error", "Unknown error", GlobalValues.MasterParent, MessageBoxType.Info, MessageClose, PrintApplicationType.PrintCenter);

        }
        sessionExpired = true;
      }
      return !sessionExpired;
    }

    private static void MainPageMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
      e.Handled = true;
    }

    /// <summary>
    /// Close callback for CheckLicense messages: it reloads the whole application.
    /// </summary>
    private static void MessageClose()
    {
      App.Reload();
    }

    private void DesktopServiceGetAllLanguagesCompleted(object sender, DesktopService.GetAllLanguagesCompletedEventArgs e)
    {
      if (CheckLicense(e.userStatusMessage))
      {
        // Counted before the languages are stored, so the counter still drops even if loading the
        // languages into the chooser fails.
        LoadingFinished();
        GlobalVariables.Languages = e.Result;
        chooseLanguage.LoadLanguages(GlobalVariables.Languages);
      }
    }

    /// <summary>
    /// Decrements under the lock, then checks the value. Starting from 3, the third call brings it
    /// to 0 and reports the popup finished.
    /// </summary>
    private void LoadingFinished()
    {
      lock (loadingLock)
      {
        loadingCount--;
      }
      if (loadingCount <= 0)
        loadingPopup.ReportProgressFinished(ComponentType.Default);
    }

    private void DesktopServiceGetHomePanelsCompleted(object sender, DesktopService.GetHomePanelsCompletedEventArgs e)
    {
      if (CheckLicense(e.userStatusMessage))
      {
        // Stored globally before the toolbar is built from the same list.
        GlobalValues.HomePanels = e.Result;
        LoadingFinished();
        homeToolBar.ToolBoxManager = new ToolBoxManager(LayoutHome);
        homeToolBar.TabMaster = tabMaster;
        homeToolBar.BuildToolBar(GlobalValues.HomePanels);
      }
    }

    private void DesktopServiceGetLocalizationMessagesCompleted(object sender, DesktopService.GetLocalizationMessagesCompletedEventArgs e)
    {
      // Only replies whose UserState is PrintCenter (the fourth argument of the request) are
      // handled. Because CheckLicense is last in the condition, replies for other application
      // types never trigger the expiry message.
      if (e.UserState != null && (PrintApplicationType)e.UserState == PrintApplicationType.PrintCenter && CheckLicense(e.userStatusMessage))
      {
        GlobalValues.Localization = e.Result;
        // A null result is stored as an empty dictionary, so the ContainsKey lookups below work. A
        // second PrintCenter reply would make Add throw, because the key already exists.
        Localizations.Add(PrintApplicationType.PrintCenter, e.Result ?? new Dictionary<string, string>());
        // Missing keys leave the button and tab header with empty text.
        btnLogOut.Content = Localization.ContainsKey("/Buttons/Logout") ? Localization["/Buttons/Logout"] : string.Empty;
        tabHome.Header = Localization.ContainsKey("/Tab Home Header") ? Localization["/Tab Home Header"] : string.Empty;
        chooseLanguage.Localize();
        // These two requests start only after the localization reply arrives. Their replies bring
        // the counter down to zero.
        ServiceHelper.DesktopService.GetHomePanelsAsync(GlobalValues.CurrentUser.UserName, GlobalVariables.ClientLanguage, GlobalValues.CurrentUser.UserId);
        ServiceHelper.DesktopService.GetAllLanguagesAsync(GlobalValues.CurrentUser.UserId);
        LoadingFinished();
      }
    }

    /// <summary>
    /// Opens the loading popup for PrintCenter with the app settings; the three replies close it
    /// through LoadingFinished.
    /// </summary>
    private void MainPageLoaded(object sender, RoutedEventArgs e)
    {
      if (!mainPageLoaded)
      {
        mainPageLoaded = true;
        Focus();
        loadingPopup.PrintApplicationType = PrintApplicationType.PrintCenter;
        loadingPopup.Open(GlobalValues.AppSettings);
      }
    }

    /// <summary>
    /// Color.ToString gives "#AARRGGBB". Substring(3) drops "#AA", so #FF336699 sets the HTML body
    /// background to "#336699". If the skin entry is not a SolidColorBrush, the body is left
    /// unchanged.
    /// </summary>
    private void SetMasterColor()
    {
      SolidColorBrush loadingBrush = SkinManager.UserSkin["LoadingBackgroundBrush"] as SolidColorBrush;

      if (loadingBrush != null)
      {
        string backgroundColor = loadingBrush.Color.ToString();
        HtmlPage.Document.Body.SetStyleAttribute("background", "#" + backgroundColor.Substring(3));
      }
    }

    private void SetStyles()
    {
      // Decodes the skin's image bytes into the background brush. A null or empty array clears the
      // image.
      if (GlobalValues.CurrentUser.Skin.BackGroundImage != null && GlobalValues.CurrentUser.Skin.BackGroundImage.Length > 0)
      {
        var newImage = new BitmapImage();
        using (MemoryStream ms = new MemoryStream(GlobalValues.CurrentUser.Skin.BackGroundImage))
        {
          newImage.SetSource(ms);
        }
        BackgroundImageBrush.ImageSource = newImage;
      }
      else
      {
        BackgroundImageBrush.ImageSource = null;
      }

      // Because of the "as" casts, a missing or wrongly typed skin entry sets null instead of
      // throwing.
      tbUserName.Foreground = SkinManager.UserSkin["TabItemTextBrush"] as SolidColorBrush;
      btnFullScreen.Style = SkinManager.UserSkin["FullScreenToggleButtonStyle"] as Style;
      btnLogOut.Style = SkinManager.UserSkin["LogOutButtonStyle"] as Style;
      tabMaster.TabHeaderStyle = SkinManager.UserSkin["PriveVoCenterTabHeaderStyle"] as Style;
      homeScrollViewer.Style = SkinManager.UserSkin["ScrollViewerStyle"] as Style;
    }

    #region UI events
    /// <summary>
    /// Flips full screen and syncs the toggle state. Silverlight allows entering full screen only
    /// from a user-initiated event such as this click.
    /// </summary>
    private void BtnFullScreenClick(object sender, RoutedEventArgs e)
    {
      Application.Current.Host.Content.IsFullScreen = !Application.Current.Host.Content.IsFullScreen;
      btnFullScreen.IsChecked = Application.Current.Host.Content.IsFullScreen;
    }

    private void BtnLogOutClick(object sender, RoutedEventArgs e)
    {
      // The started-application map is cleared before the logout call.
      StartedApplications = null;
      App.LogOut();
    }

    /// <summary>
    /// Marks wheel events as handled so they stop at this page.
    /// </summary>
    private void PriveVoCenterMouseWheel(object sender, MouseWheelEventArgs e)
    {
      e.Handled = true;
    }

    /// <summary>
    /// If the background image fails to decode, the brush falls back to no image.
    /// </summary>
    private void BackgroundImageBrushImageFailed(object sender, ExceptionRoutedEventArgs e)
    {
      ((ImageBrush)sender).ImageSource = null;
    }

    /// <summary>
    /// Changes only the content language. ClientLanguage, which is used for the service requests,
    /// is left as it is.
    /// </summary>
    private void ChooseLanguageSelectedLanguageChanged(string selectedLanguage)
    {
      GlobalVariables.ContentLanguage = selectedLanguage;
    }
    #endregion
  }
}
