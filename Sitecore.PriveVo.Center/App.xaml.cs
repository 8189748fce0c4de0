/*
 * Starts the client application: it reads the host page's startup parameters into shared static
 * settings for this module and for the profile, media and explorer modules, and sets the web
 * service addresses and timeouts. It then asks the desktop service for the user's skin. Only when
 * that asynchronous reply arrives does it load a skin and create the main page, or reload the page
 * if the user is not authenticated and logged in. Logout, reload and error reporting all go
 * through script calls on the hosting browser window.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Browser;
using Sitecore.PriveVo.WebServices.Proxy;
using Sitecore.PriveVo.Center.Classes;
using System.Collections.Generic;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Common;
using System;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.SkinManagement;
using DesktopService = Sitecore.PriveVo.WebServices.Proxy.DesktopService;

namespace Sitecore.PriveVo.Center
{
    public partial class App : IPartImportsSatisfiedNotification
    {
        #region Private Fields

        /// <summary>
        /// Guards LogOut so the page's logout script runs only once. It is cleared again only if
        /// that call throws.
        /// </summary>
        private static bool hasLoggedOut;

        #endregion //Private Fields

        #region Constructors

        public App()
        {
            // The handlers are attached before InitializeComponent, so they are in place before
            // any startup or error event can be raised.
            Startup += ApplicationStartup;
            Exit += Application_Exit;
            UnhandledException += ApplicationUnhandledException;

            InitializeComponent();
        }

        #endregion //Constructors

        #region Public Methods

        /// <summary>
        /// Reload this instance.
        /// </summary>
        public static void Reload()
        {
            // Calls the script function named "reload" on the host page window. The page decides
            // what a reload does.
            HtmlPage.Window.Invoke("reload");
        }

        /// <summary>
        /// Logouts this instance.
        /// </summary>
        public static void LogOut()
        {
            try
            {
                // The flag is set before the script call, so a second LogOut made while the first
                // is still running does nothing.
                if (!hasLoggedOut)
                {
                    hasLoggedOut = true;
                    HtmlPage.Window.Invoke("logout");
                }
            }
            catch (Exception)
            {
                // If the script call fails, clearing the flag lets a later LogOut try again.
                hasLoggedOut = false;
            }
        }

        #region IPartImportsSatisfiedNotification Members

        ///<summary>
        /// Called when a part's imports have been satisfied and it is safe to use.
        ///</summary>
        public void OnImportsSatisfied()
        {

        }

        #endregion

        #endregion //Public Methods

        #region Private Methods

        /// <summary>
        /// Copies only the fixed set of loading-screen text keys from the startup parameters into a
        /// new dictionary. Keys not in the list are dropped, and listed keys that are absent stay
        /// absent. An empty input gives an empty dictionary. Each call builds a separate
        /// dictionary.
        /// </summary>
        private Dictionary<string, string> GetLoadingLocalization(Dictionary<string, string> initParams)
        {
            Dictionary<string, string> returnValue = new Dictionary<string, string>();
            List<string> localization = new List<string>
                                     {
                                         "PriveVoCenterAppName",
                                         "MediaManagerAppName", 
                                         "PriveVoExplorerAppName", 
                                         "PriveVoEditorAppName",
                                         "ProfileAppName", 
                                         "LoadingText",
                                         "LoadingListViewText",
                                         "LoadingTreeViewText",
                                         "LoadingToolbarText",
                                         "DoneText"
                                     };
            foreach (var param in initParams)
            {
                if (localization.Contains(param.Key))
                {
                    returnValue.Add(param.Key, param.Value);
                }
            }

            return returnValue;
        }

        private void ApplicationStartup(object sender, StartupEventArgs e)
        {
            // Starts the module list with None and PrintCenter. Each later Add appends another
            // module, so the list ends with six entries in a fixed order.
            GlobalValues.LoadedModules = new List<PrintApplicationType> { PrintApplicationType.None, PrintApplicationType.PrintCenter };
            GlobalValues.CurrentUser = new PrintUser(e.InitParams);
            GlobalValues.AppSettings = (Dictionary<string, string>)e.InitParams;

            // ClientLanguage is set only when the host passes it. The content language always
            // comes from the user built from the same parameters.
            if(GlobalValues.AppSettings.ContainsKey("ClientLanguage"))
                GlobalVariables.ClientLanguage = GlobalValues.AppSettings["ClientLanguage"];
            GlobalVariables.ContentLanguage = GlobalValues.CurrentUser.ContentLanguage;
           

            // The explorer, media and profile modules keep their own static globals. They are
            // given the same user object here, so they must be filled before the main page is
            // created.
            Sitecore.PriveVo.ProfileManager.Classes.GlobalValues.CurrentUser = GlobalValues.CurrentUser;
            Sitecore.PriveVo.ProfileManager.Classes.GlobalValues.LoadingLocalization = GetLoadingLocalization(GlobalValues.AppSettings);
            GlobalValues.LoadedModules.Add(PrintApplicationType.ProfileManager);

            // int.Parse throws on a non-numeric value. That ends this method early, so the skin
            // request below is never sent.
            if (GlobalValues.AppSettings.ContainsKey("WcfServiceOpenCloseTimeout"))
                Settings.OpenCloseTimeout = int.Parse((GlobalValues.AppSettings["WcfServiceOpenCloseTimeout"]));

            if (GlobalValues.AppSettings.ContainsKey("WcfServiceSendReceiveTimeout"))
                Settings.SendReceiveTimeout = int.Parse((GlobalValues.AppSettings["WcfServiceSendReceiveTimeout"]));

            if (GlobalValues.AppSettings.ContainsKey("DesktopService"))
                Settings.DesktopServiceAddress = GlobalValues.AppSettings["DesktopService"];


            Sitecore.PriveVo.MediaManagement.Classes.GlobalValues.CurrentUser = GlobalValues.CurrentUser;
            Sitecore.PriveVo.MediaManagement.Classes.GlobalValues.AppSettings = GlobalValues.AppSettings;

            if (GlobalValues.AppSettings.ContainsKey("MediaService"))
                Settings.MediaServiceAddress = GlobalValues.AppSettings["MediaService"];

            if (GlobalValues.AppSettings.ContainsKey("FileService"))
                Settings.FileServiceAddress = GlobalValues.AppSettings["FileService"];



            GlobalValues.LoadedModules.Add(PrintApplicationType.PrintExplorer);
            Sitecore.PriveVo.Explorer.Classes.GlobalValues.CurrentUser = GlobalValues.CurrentUser;
            Sitecore.PriveVo.Explorer.Classes.GlobalValues.LoadingLocalization = GetLoadingLocalization(GlobalValues.AppSettings);

            if (e.InitParams.ContainsKey("PrintService"))
                Settings.PrintServiceAddress = e.InitParams["PrintService"];

            // An icon handler that is present but empty counts as missing. The fallback joins the
            // scheme, "://", the host, ":" and the port of the application's source address with
            // the handler path. If the source is null, no value is set.
            if (e.InitParams.ContainsKey("IconHandler") && !string.IsNullOrEmpty(e.InitParams["IconHandler"]))
                Sitecore.PriveVo.Explorer.Classes.GlobalValues.IconHandler = e.InitParams["IconHandler"];
            else if (Current.Host.Source != null)
                Sitecore.PriveVo.Explorer.Classes.GlobalValues.IconHandler =
                    string.Format("{0}://{1}:{2}/PriveVo/Handlers/IconHandler.ashx?url=",
                        Current.Host.Source.Scheme, Current.Host.Source.Host, Current.Host.Source.Port);


            if (e.InitParams.ContainsKey("QrCodeHandler") && !string.IsNullOrEmpty(e.InitParams["QrCodeHandler"]))
                GlobalVariables.QrCodeHandler = e.InitParams["QrCodeHandler"];
            else if (Current.Host.Source != null)
                GlobalVariables.QrCodeHandler = string.Format("{0}://{1}:{2}/PriveVo/Handlers/QrCodeGenerator.ashx", Current.Host.Source.Scheme, Current.Host.Source.Host, Current.Host.Source.Port);


            // The expression is URL-decoded, so the host page can pass it encoded. A missing or
            // empty value becomes an empty string.
            if (e.InitParams.ContainsKey("ItemNameValidation") && !string.IsNullOrEmpty(e.InitParams["ItemNameValidation"]))
                GlobalVariables.ItemNameValidationRegularExpression = HttpUtility.UrlDecode(e.InitParams["ItemNameValidation"]);
            else
                GlobalVariables.ItemNameValidationRegularExpression = string.Empty;

            GlobalValues.LoadedModules.Add(PrintApplicationType.PrintEditor);
            GlobalValues.LoadedModules.Add(PrintApplicationType.MediaManager);

            // The handler is attached before the async call starts, so the completion event cannot
            // be missed.
            ServiceHelper.DesktopService.GetSkinCompleted += DesktopServiceGetSkinCompleted;
            ServiceHelper.DesktopService.GetSkinAsync(GlobalValues.CurrentUser.UserName, GlobalValues.CurrentUser.UserId);
        }

        private void DesktopServiceGetSkinCompleted(object sender, DesktopService.GetSkinCompletedEventArgs e)
        {
            // A reply that has no error but a status other than UserAutentecatedAndLogged reloads
            // the page and returns, so no skin is loaded and no main page is shown. When the reply
            // has an error, this check is skipped and the default skin is used.
            if (e.Error == null && e.userStatusMessage != LicenseStatusMessage.UserAutentecatedAndLogged)
            {
                Reload();
                return;
            }
            // A skin is used only from a completed, error-free, non-cancelled reply. A reply with
            // no stream falls back to the default skin, but its background image is still copied
            // to the user.
            if (e.Error == null && e.Result != null && !e.Cancelled)
            {
                if (e.Result.Stream != null)
                    SkinManager.LoadSkin(e.Result.Stream);
                else
                    SkinManager.LoadDefaultSkin();

                GlobalValues.CurrentUser.Skin.BackGroundImage = e.Result.BackGroundImage;
            }
            else
            {
                SkinManager.LoadDefaultSkin();
            }

            // The main page is created only after a skin has been chosen, because controls such as
            // the desktop container read their styles from the loaded skin.
            RootVisual = new MainPage();
            HtmlPage.Plugin.Focus();
        }

        private void Application_Exit(object sender, EventArgs e)
        {
        }

        private void ApplicationUnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // Marking the exception as handled keeps the plugin running. The report is queued on
            // the dispatcher and runs afterwards.
            e.Handled = true;
            Deployment.Current.Dispatcher.BeginInvoke(() => ReportErrorToDOM(e));
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                // Double quotes become single quotes and CRLF becomes a literal backslash-n, so
                // the text fits inside the double-quoted string of the evaluated script. The
                // script throws an Error in the page, which shows the failure to the browser. Any
                // failure while reporting is ignored.
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", @"\n");

                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }

        #endregion //Private Methods
    }
}
