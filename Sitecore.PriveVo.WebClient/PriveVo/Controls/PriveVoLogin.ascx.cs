/*
 * Renders and drives the login form for the center page. At init it looks for a user who is
 * already logged in with a valid license and, if one exists, builds the session's DesktopUser
 * string. Otherwise the embedded Login control's events qualify the user name, check application
 * access, log in and choose a client language. The statusMessage field carries each result from
 * those handlers into pre-render, which turns it into an error message and also draws the title,
 * partner logo, remembered user name and language list. The hosting page reads IsAuthenticated and
 * IsLoggingIn to decide what to show.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using Sitecore.Collections;
using Sitecore.Configuration;
using Sitecore.Data.Items;
using Sitecore.Diagnostics;
using Sitecore.Globalization;
using Sitecore.Resources;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.SecurityModel.Cryptography;
using static Sitecore.PriveVo.WebServices.Configuration.SilverlightConfigHandler;
using Sitecore.PriveVo.WebServices.Helpers;
using Sitecore.Text;
using Sitecore.Security.Authentication;
using Sitecore.Security.Domains;
using WebUtil = Sitecore.Web.WebUtil;
using Sitecore.PriveVo.WebServices.Helpers.UI;
using Sitecore.SecurityModel;

namespace Sitecore.PriveVo.WebClient.PriveVo.Controls
{
  /// <summary>
  /// Also acts as the comparer that RenderLanguages uses to sort languages by culture display name.
  /// </summary>
  public class LoginControl : UserControl, IComparer
  {
    private const string WelcomeTitle = "Welcome to Adaptive PriveVo";
    private const string InvalidLicenseText = "Invalid License";
    private const string LicenseExpiredText = "License Expired";
    private const string MaxLicensesReachedText = "Maximum number of licensed users reached.";
    private const string NoAccessText = "You do not have access to the PriveVo Center.";
    /// <summary>
    /// Holds the name exactly as typed, so a failed attempt can restore it after HandleDomain has
    /// replaced lgnAdmin.UserName with the qualified name.
    /// </summary>
    private string originalUserName;
    /// <summary>
    /// Filled by SetDesktopUser and empty until then, so TranslateText returns keys unchanged
    /// before that call.
    /// </summary>
    private Dictionary<string, string> localization = new Dictionary<string, string>();
    /// <summary>
    /// The initial UserSessionExpired falls to the default case in SetLicenseStatusError; CheckUser
    /// and the login handlers overwrite it before pre-render reads it.
    /// </summary>
    private LicenseStatusMessage statusMessage = LicenseStatusMessage.UserSessionExpired;
    protected HtmlInputHidden ActiveTab;
    protected PlaceHolder PartnerLogo;
    protected PlaceHolder LoginTitleText;
    protected Login lgnAdmin;
    protected Literal FailureText2;
    protected HtmlAnchor ForgotYourPassword;
    protected HtmlAnchor ChangePassword;
    protected HtmlGenericControl OptionBox;
    protected HtmlSelect Language;

    public bool IsAuthenticated { get; private set; }

    public bool IsLoggingIn { get; private set; }

    /// <summary>
    /// Clears the session string that the host page copies into initParams and resets the status,
    /// so the next render shows the login form with no license error.
    /// </summary>
    public void LogOut()
    {
      UserHelper.LogOutUser();
      Session["DesktopUser"] = null;
      IsAuthenticated = false;
      statusMessage = LicenseStatusMessage.UserSessionExpired;
    }

    /// <summary>
    /// Both arguments must be Language instances or this throws; ordering uses string.Compare on
    /// CultureInfo.DisplayName.
    /// </summary>
    int IComparer.Compare(object x, object y)
    {
      Assert.ArgumentNotNull(x, "x");
      Assert.ArgumentNotNull(y, "y");

      Language language1 = x as Language;
      Assert.IsNotNull(language1, typeof(Language));
      if (language1 == null)
        throw new InvalidOperationException("Language 1 not specified.");
      Language language2 = y as Language;
      Assert.IsNotNull(language2, typeof(Language));
      if (language2 == null)
        throw new InvalidOperationException("Language 2 not specified.");
      return string.Compare(language1.CultureInfo.DisplayName, language2.CultureInfo.DisplayName);
    }

    protected override void OnInit(EventArgs e)
    {
      base.OnInit(e);

      lgnAdmin.LoggingIn += LgnAdminLoggingIn;
      lgnAdmin.LoggedIn += LgnAdminLoggedIn;
      lgnAdmin.LoginError += LgnAdminLoginError;

      // Runs at init, which comes before the host page's OnLoad, so IsAuthenticated is already set
      // when the page calls SetPage.
      CheckUser();
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      if (Settings.Login.DisableChangePassword)
        ChangePassword.Visible = false;
      if (Settings.Login.DisablePasswordRecovery)
        ForgotYourPassword.Visible = false;
    }

    protected override void OnPreRender(EventArgs e)
    {
      base.OnPreRender(e);

      // An authenticated user gets no login UI, so the logo lookup and all rendering are skipped.
      if (IsAuthenticated)
        return;

      var partherLogo = string.Empty;
      // The item is read with security disabled so that an anonymous request can still read the
      // Partner Logo field; a missing item leaves the logo empty, which RenderPartnerLogo treats
      // as no logo.
      using (new SecurityDisabler())
      {
        Item loginAppItem = Client.CoreDatabase.GetItem("/sitecore/content/Applications/System/Login");
        if (loginAppItem != null)
        {
          partherLogo = loginAppItem["Partner Logo"];
        }
      }

      SetLicenseStatusError();

      RenderLoginTitle();

      RenderPartnerLogo(partherLogo);

      RenderLoginControls();

      RenderLanguages();
    }

    /// <summary>
    /// Runs before authentication: it qualifies the typed name, stores the raw name in the remember
    /// cookie, and cancels the login when application access fails, leaving NoAccess for
    /// SetLicenseStatusError.
    /// </summary>
    protected void LgnAdminLoggingIn(object sender, LoginCancelEventArgs e)
    {
      IsLoggingIn = true;

      HandleDomain();

      if (Settings.Login.RememberLastLoggedInUserName)
      {
        // Writes the typed name, not the qualified one; WriteCookie encodes it because this is the
        // login cookie name.
        WriteCookie(WebUtil.GetLoginCookieName(), originalUserName);
      }

      if (!UserHelper.CheckApplicationAccess(lgnAdmin.UserName, lgnAdmin.Password, true))
      {
        statusMessage = LicenseStatusMessage.NoAccess;
        IsAuthenticated = false;
        e.Cancel = true;
      }
    }

    protected void LgnAdminLoggedIn(object sender, EventArgs e)
    {
      var chkRemember = this.lgnAdmin.FindControl("Remember") as CheckBox;
      var remember = chkRemember != null && chkRemember.Checked;

      // The out argument writes statusMessage directly, so pre-render sees the result of this
      // attempt.
      var user = UserHelper.LogIn(lgnAdmin.UserName, lgnAdmin.Password, remember, out this.statusMessage);
      IsAuthenticated = statusMessage == LicenseStatusMessage.UserAutentecatedAndLogged && user != null;

      if (IsAuthenticated)
      {
        // Takes the first non-empty value from the dropdown, the profile's client language and the
        // global setting; the Default entry has an empty value and falls through.
        var language = StringUtil.GetString(Language.Value, Sitecore.Context.User.Profile.ClientLanguage, Settings.ClientLanguage);
        WebUtil.SetCookieValue("shell#lang", language);
        this.FailureText2.Text = string.Empty;
      }

      // Only MaxLicensesReached changes the destination: the login goes to the users page and
      // carries the current raw URL in the su parameter.
      if (statusMessage != LicenseStatusMessage.MaxLicensesReached)
        return;

      var url = new UrlString(WebUtil.GetRawUrl());
      var str = new UrlString("/sitecore/shell/Applications/Login/Users/Users.aspx");
      str.Add("su", url.ToString());
      this.lgnAdmin.DestinationPageUrl = str.ToString();
    }

    /// <summary>
    /// Performs the same login as LgnAdminLoggedIn, also checks the existing shell#lang cookie, and
    /// reports through e.Authenticated; MaxLicensesReached sets Authenticated to true so the
    /// control moves on to the users page.
    /// </summary>
    protected void LgnAdminAuthenticate(object sender, AuthenticateEventArgs e)
    {
      var chkRemember = this.lgnAdmin.FindControl("Remember") as CheckBox;
      var remember = chkRemember != null && chkRemember.Checked;

      var user = UserHelper.LogIn(lgnAdmin.UserName, lgnAdmin.Password, remember, out this.statusMessage);
      IsAuthenticated = statusMessage == LicenseStatusMessage.UserAutentecatedAndLogged && user != null;
      
      if (IsAuthenticated)
      {
        var language = StringUtil.GetString(Language.Value, WebUtil.GetCookieValue("shell#lang"), Sitecore.Context.User.Profile.ClientLanguage, Settings.ClientLanguage);
        WebUtil.SetCookieValue("shell#lang", language);
        this.FailureText2.Text = string.Empty;
      }

      if (statusMessage != LicenseStatusMessage.MaxLicensesReached)
      {
        e.Authenticated = IsAuthenticated;
        return;
      }

      var url = new UrlString(WebUtil.GetRawUrl());
      var str = new UrlString("/sitecore/shell/Applications/Login/Users/Users.aspx");
      str.Add("su", url.ToString());
      this.lgnAdmin.DestinationPageUrl = str.ToString();
      e.Authenticated = true;
    }

    /// <summary>
    /// Restores the typed name, which HandleDomain may have qualified, and moves the message from
    /// the control's own failure text into FailureText2.
    /// </summary>
    protected void LgnAdminLoginError(object sender, EventArgs e)
    {
      lgnAdmin.UserName = originalUserName;
      this.lgnAdmin.FailureText = string.Empty;
      FailureText2.Text = "Your login attempt was not successful. Please try again.";
    }

    private static void WriteCookie(string name, string value)
    {
      Assert.ArgumentNotNull(name, "name");
      Assert.ArgumentNotNull(value, "value");
      // Only the login cookie is encoded with the machine key; RenderLoginControls decodes it.
      if (name == WebUtil.GetLoginCookieName())
      {
        value = MachineKeyEncryption.Encode(value);
      }
      string cookieName = "privevo";
      // The cookie lasts three months and is scoped to the /privevo path.
      var httpCookie = new HttpCookie(name, value)
      {
        Expires = DateTime.Now.AddMonths(3), 
        Path = "/" + cookieName
      };
      HttpContext.Current.Response.AppendCookie(httpCookie);
      // Updating the request's copy as well makes the new value visible to reads later in the same
      // request.
      var cookie = HttpContext.Current.Request.Cookies[name];
      if (cookie == null)
        return;
      cookie.Value = value;
    }

    private void HandleDomain()
    {
      // The Login template must contain a TextBox with ID UserName, or reading Text fails. Names
      // for which UserExist returns false stay as typed.
      var textBox = (TextBox)lgnAdmin.FindControl("UserName");
      originalUserName = textBox.Text;

      if (UserHelper.UserExist(originalUserName))
      {
        lgnAdmin.UserName = UserHelper.UserNameQualified(originalUserName);
      }
    }

    /// <summary>
    /// Clears the control's own failure literal so the message appears once, in FailureText2, with
    /// tags stripped.
    /// </summary>
    private void RenderError(string errorText)
    {
      Assert.ArgumentNotNull(errorText, "errorText");
      var literal = lgnAdmin.FindControl("FailureText") as Literal;
      if (literal != null)
      {
        literal.Text = string.Empty;
      }
      FailureText2.Text = StringUtil.RemoveTags(errorText);
    }

    private void RenderLanguages()
    {
      // Returns early when the list already has items, so entries are not added twice.
      if (Language.Items.Count > 0)
        return;
      using (new SecurityDisabler())
      {
        // The Default entry's empty value lets the language fallbacks in the login handlers skip
        // it.
        var item = new ListItem();
        Language.Items.Add(item);
        item.Text = "Default";
        item.Value = string.Empty;

        LanguageCollection languages = Sitecore.Data.Managers.LanguageManager.GetLanguages(Client.CoreDatabase);
        var list = new ArrayList(languages);
        // Sorts through this control's IComparer.Compare, which orders by display name.
        list.Sort(this);
        foreach (Language language in list)
        {
           item = new ListItem();
           Language.Items.Add(item);
           item.Text = language.CultureInfo.DisplayName;
           item.Value = language.ToString();
        }
      }
    }

    private void RenderLoginControls()
    {
      if (!Settings.Login.RememberLastLoggedInUserName)
        return;
      var str = WebUtil.GetCookieValue(WebUtil.GetLoginCookieName());
      if (!string.IsNullOrEmpty(str))
      {
        // Reverses the machine-key encoding that WriteCookie applied to the login cookie.
        MachineKeyEncryption.TryDecode(str, out str);
      }
      lgnAdmin.UserName = str;
    }

    private void RenderLoginTitle()
    {
      LoginTitleText.Controls.Add(new LiteralControl(WelcomeTitle));
    }

    private void RenderPartnerLogo(string logo)
    {
      // An empty string is allowed and means no logo; null fails the assert.
      Assert.ArgumentNotNull(logo, "logo");
      if (string.IsNullOrEmpty(logo))
        return;
      // The source is theme-mapped, and the alt text is the file name without its extension; for
      // example, logos/partner.png gives partner.
      var imageBuilder = new ImageBuilder
      {
        Src = Themes.MapTheme(logo),
        Alt = Path.GetFileNameWithoutExtension(logo)
      };
      PartnerLogo.Controls.Add(new LiteralControl(imageBuilder.ToString()));
    }

    private void SetActiveTab()
    {
      // Shows the option box and marks the advanced tab only when the privevo_starttab cookie
      // equals advanced; otherwise it clears the tab value and leaves the box style as it is.
      if (WebUtil.GetCookieValue("privevo_starttab", string.Empty) == "advanced")
      {
        OptionBox.Style["display"] = string.Empty;
        ActiveTab.Value = "advanced";
      }
      else
      {
        ActiveTab.Value = string.Empty;
      }
    }

    #region DesktopUser

    private string TranslateText(string key)
    {
      // Falls back to the key itself when the key is empty or has no translation.
      if (!string.IsNullOrEmpty(key) && localization.ContainsKey(key))
        return localization[key];

      return key;
    }

    private void SetDesktopUser(PrintUser user)
    {
      string language = StringUtil.GetString(WebUtil.GetCookieValue("shell#lang"), Sitecore.Context.User.Profile.ClientLanguage, Settings.ClientLanguage);
      // Translations for the chosen language are loaded first, because the application names and
      // loading texts below are translated from them.
      localization = LocalizationManager.GetLocalizationMessages(PrintApplicationType.PrintCenter, language);

      // Builds comma-separated Name=Value pairs that start with the user's string form; the host
      // page copies this into initParams. Only ItemNameValidation is URL-encoded.
      Session["DesktopUser"] = user +
         ",ClientLanguage=" + language +
         ",DesktopService=" + CommonSettings.DesktopService +
         ",MediaService=" + CommonSettings.MediaService + 
         ",PrintService=" + CommonSettings.PrintService + 
         ",FileService=" + CommonSettings.FileService +
          
         ",WcfServiceOpenCloseTimeout=" + CommonSettings.WcfServiceOpenCloseTimeout +
         ",WcfServiceSendReceiveTimeout=" + CommonSettings.WcfServiceSendReceiveTimeout +
          
         ",MaxUploadsCount=" + MediaSettings.MaxUploadsCount +
         ",MaxVisibleUploadsCount=" + MediaSettings.MaxVisibleUploadsCount +
         ",ValidateReferredItemsDelete=" + MediaSettings.ValidateReferredItemDelete +
         
         ",IconHandler=" + CommonSettings.IconHandler +
         ",DownloadHandler=" + CommonSettings.DownloadHandler +
         ",QrCodeHandler=" + CommonSettings.QrCodeHandler +
          
         ",PriveVoCenterAppName=" + this.TranslateText("/Login/PriveVo Center") +
         ",MediaManagerAppName=" + this.TranslateText("/Login/Media Manager") +
         ",PriveVoExplorerAppName=" + this.TranslateText("/Login/PriveVo Explorer") +
         ",PriveVoEditorAppName=" + this.TranslateText("/Login/PriveVo Editor") +
         ",ProfileAppName=" + this.TranslateText("/Login/Profile Manager") +
         ",LoadingText=" + this.TranslateText("/Login/Loading") +
         ",LoadingListViewText=" + this.TranslateText("/Login/Loading Listview") +
         ",LoadingTreeViewText=" + this.TranslateText("/Login/Loading Treeview") +
         ",LoadingToolbarText=" + this.TranslateText("/Login/Loading Toolbar") +
         ",DoneText=" + this.TranslateText("/Login/Done") +

         ",ItemNameValidation=" + HttpUtility.UrlEncode(Settings.ItemNameValidation) +
         
         ",ImageJobStorePath=" + FileServiceSettings.StorePath +
         ",ImageJobStoreUrl=" + FileServiceSettings.VirtualDirectoryUrl;
        
    }

    private void SetLicenseStatusError()
    {
      // Maps each license status to a fixed text. Any other status, including the initial
      // UserSessionExpired, shows the failure text the Login control set, if there is any.
      switch (statusMessage)
      {
        case LicenseStatusMessage.InvalidLicense:
          this.RenderError(InvalidLicenseText);
          break;
        case LicenseStatusMessage.LicenseExpired:
          RenderError(LicenseExpiredText);
          break;
        case LicenseStatusMessage.MaxLicensesReached:
          RenderError(MaxLicensesReachedText);
          break;
        case LicenseStatusMessage.NoAccess:
          RenderError(NoAccessText);
          break;
        default:
          // Requires a Literal named FailureText in the Login template; without it, reading Text
          // fails.
          var failureText = ((Literal)this.lgnAdmin.FindControl("FailureText")).Text;
          if (!string.IsNullOrEmpty(failureText))
            RenderError(failureText);
          break;
      }
    }

    private void CheckUser()
    {
      // Resets state first. A missing user short-circuits the check, so the status stays
      // UserSessionExpired. ValidateLicense writes the status, so an invalid license shows its
      // reason on the form.
      statusMessage = LicenseStatusMessage.UserSessionExpired;
      IsAuthenticated = false;

      PrintUser user = UserHelper.GetLoggedInPrintUser();
      if (user != null && UserHelper.ValidateLicense(user.UserId, out statusMessage))
      {
        IsAuthenticated = true;
        SetDesktopUser(user);
      }
    }

    #endregion
  }
}
