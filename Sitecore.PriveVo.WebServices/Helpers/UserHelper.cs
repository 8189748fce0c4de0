/*
 * Wraps Sitecore security, membership and license checks for a web service layer: it signs users
 * into one configured domain, ties their session to a license seat, and turns Sitecore users into
 * PrintUser objects for clients. LogIn authenticates the account and runs ValidateLicense, which
 * calls ValidateUser and, through it, GetCurrentUserID and CheckApplicationAccess. It then builds
 * the result with InitUser and starts the loggedin pipeline. Most lookups go through GetUser and
 * UserNameQualified, which share the static CurrentDomain field; LogIn and GetUser return null
 * when that domain could not be resolved. Profile reads and writes, password change and a
 * reset-and-email flow all run with security disabled. Failures are mostly logged through the
 * desktop logger and reported as null, false or empty strings rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Mail;
using System.Security.Authentication;
using System.Text;
using System.Web;
using System.Web.Security;
using Sitecore.Common;
using Sitecore.Configuration;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Data.Managers;
using Sitecore.Diagnostics;
using Sitecore.Globalization;
using Sitecore.PriveVo.WebServices.Helpers.UI;
using Sitecore.Pipelines.LoggedIn;
using Sitecore.Pipelines;
using Sitecore.Security;
using Sitecore.Security.Accounts;
using Sitecore.Security.Authentication;
using Sitecore.Security.Domains;
using Sitecore.SecurityModel;
using Sitecore.SecurityModel.License;
using Sitecore.Web;
using Sitecore.Workflows;
using Sitecore.Web.Authentication;
using Sitecore.PriveVo.WebServices.Configuration;
using Sitecore.PriveVo.WebServices.Logging;
using log4net.spi;
using Sitecore.PriveVo.WebServices.Helpers;
using Sitecore.PriveVo.Configuration;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.Skin;
using Sitecore.PriveVo.Models.Enums;

namespace Sitecore.PriveVo.WebServices.Helpers
{
    public class UserHelper
    {
        // Methods
        public static PrintUser LogIn(string userName, string password, bool persistent, out LicenseStatusMessage statusMessage)
        {
            // Assigned before any early return, so a null result caused by an unknown user or a
            // rejected password also reports UserSessionExpired.
            statusMessage = LicenseStatusMessage.UserSessionExpired;

            // With no configured domain, UserNameQualified could not build a name, so login is
            // refused at once.
            if (CurrentDomain == null)
            {
                return null;
            }

            try
            {
                // SecurityDisabler lets the existence check and the user load run regardless of
                // the caller's rights; the using block disposes it even when an exception reaches
                // the catch below.
                using (new SecurityDisabler())
                {
                    // Kept so the previous identity can be put back if the license check rejects
                    // the new login.
                    User currentUserInstance = Context.User;
                    User result = null;
                    string qualifiedUserName = UserNameQualified(userName);
                    // Login is attempted only for an account that already exists in the configured
                    // domain; result stays null for an unknown user or a rejected password.
                    if (User.Exists(qualifiedUserName))
                    {
                        if (AuthenticationManager.Login(qualifiedUserName, password, persistent))
                        {
                            result = User.FromName(qualifiedUserName, true);
                        }
                    }
                    if (result == null)
                    {
                        return null;
                    }

                    //verify user license
                    if (!ValidateLicense(result.Name, out statusMessage) && statusMessage != LicenseStatusMessage.MaxLicensesReached)
                    {
                        AuthenticationManager.SetActiveUser(currentUserInstance);
                        return null;
                    }

                    PrintUser printUser = UserHelper.InitUser(result);

                    // StringUtil.GetString takes the first non-empty value, so the profile start
                    // URL wins over the sitecore_starturl cookie, and the fixed shell path is used
                    // only when both are empty.
                    string startUrl = StringUtil.GetString(new string[] { result.Profile.StartUrl, WebUtil.GetCookieValue("sitecore_starturl"), "/sitecore/shell/applications/clientusesoswindows.aspx" });
                    LoggedInArgs loggedInArgs = new LoggedInArgs();
                    loggedInArgs.Persist = persistent;
                    loggedInArgs.Username = result.Name;
                    loggedInArgs.StartUrl = startUrl;
                    // The pipeline runs after the PrintUser is built; an exception thrown here is
                    // caught below and turns the whole call into null.
                    Pipeline.Start("loggedin", loggedInArgs);

                    //successfull user login
                    return printUser;
                }
            }
            catch (Exception ex)
            {
                // An exception from any step is logged and ends in null; statusMessage keeps the
                // value it held when the failure happened.
                LoggingManager.DesktopLogger.LogMessage(ex.Message, ex, Level.ERROR);
            }

            return null;
        }

        /// <summary>
        /// Returns null when no account of the configured domain is signed in; otherwise it
        /// rebuilds the PrintUser from the stored profile, so UserSessionId is left unset.
        /// </summary>
        public static PrintUser GetLoggedInPrintUser()
        {
            var userName = GetCurrentUserID();
            if (!string.IsNullOrEmpty(userName))
            {
                var userItem = GetUser(userName);
                return InitUser(userItem);
            }

            return null;
        }

        /// <summary>
        /// Returns the domain-qualified name of the signed-in user, or an empty string.
        /// </summary>
        public static string GetCurrentUserID()
        {
            if (!Context.User.Identity.IsAuthenticated)
            {
                //user might have logged in with secure post request
                string ticketID = TicketManager.GetCurrentTicketId();
                if (!string.IsNullOrEmpty(ticketID))
                {
                    // Relogin from the ticket can make Context.User authenticated before the check
                    // below.
                    TicketManager.Relogin(ticketID);
                }
            }

            if (Context.User.IsAuthenticated)
            {
                // Users with no domain, or whose domain name matches the configured one ignoring
                // case, pass; users of any other domain yield an empty string.
                if (Context.User.Domain == null || Context.User.Domain.Name.Equals(CurrentDomain.Name, StringComparison.InvariantCultureIgnoreCase))
                {
                    string fullUserName = UserNameQualified(Context.User.Name);
                    if (User.Exists(fullUserName))                  
                        return fullUserName;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Clears up to three independent pieces of session state: the Sitecore authentication, the
        /// license seat held by DomainAccessGuard, and the client ticket. Each is cleared only if
        /// present, and the method always returns UserSessionExpired so callers can pass it
        /// straight to the client.
        /// </summary>
        public static LicenseStatusMessage LogOutUser()
        {
            if (Context.User.IsAuthenticated)
            {
                AuthenticationManager.Logout();
            }

            if (DomainAccessGuard.HasAccess())
            {
                DomainAccessGuard.Logout();
            }

            string ticketId = TicketManager.GetCurrentTicketId();
            if (!string.IsNullOrEmpty(ticketId))
            {
                TicketManager.RemoveTicket(ticketId);
            }
            return LicenseStatusMessage.UserSessionExpired;
        }

        /// <summary>
        /// Confirms that userID is the signed-in user and that this session holds a license seat,
        /// and takes a seat if the session has none.
        /// </summary>
        public static LicenseStatusMessage ValidateUser(string userID)
        {
            string currentUserId = GetCurrentUserID();
            // The comparison ignores case, so "X\\Editor1" matches "x\\editor1"; a null or empty
            // value on either side fails.
            if (string.IsNullOrEmpty(currentUserId) || string.IsNullOrEmpty(userID) || !currentUserId.Equals(userID, StringComparison.InvariantCultureIgnoreCase))
            {
                return LicenseStatusMessage.UserSessionExpired;
            }

            // A session that already holds a seat skips the access and seat-count checks entirely.
            if (!DomainAccessGuard.HasAccess())
            {
                // Passing false checks only that the account exists and can read the application
                // item; no password is needed because the user is already signed in.
                if (!CheckApplicationAccess(userID, "", false))
                {
                    return LicenseStatusMessage.InvalidUser;
                }

                if (!DomainAccessGuard.IsNewUserAllowed())
                {
                    return LicenseStatusMessage.MaxLicensesReached;
                }

                // The seat is registered under the ASP.NET session id, so session state must be
                // available for the request.
                DomainAccessGuard.Login(HttpContext.Current.Session.SessionID, Context.User.Name);
            }
            return LicenseStatusMessage.UserAutentecatedAndLogged;
        }

        /// <summary>
        /// Returns true only for UserAutentecatedAndLogged; the out value tells callers which check
        /// failed.
        /// </summary>
        public static bool ValidateLicense(string userId, out LicenseStatusMessage userStatusMessage)
        {
            if (!License.HasModule("Sitecore.AdaptivePrint"))
            {
                userStatusMessage = LicenseStatusMessage.InvalidLicense;
            }
            else
            {
                // Only an OK license goes on to the per-user check; Expired maps to LicenseExpired
                // and every other status maps to InvalidLicense.
                switch (License.LicenseStatus("Sitecore.AdaptivePrint"))
                {
                    case CheckResult.Expired:
                        userStatusMessage = LicenseStatusMessage.LicenseExpired;
                        break;

                    case CheckResult.OK:
                        userStatusMessage = ValidateUser(userId);
                        break;

                    default:
                        userStatusMessage = LicenseStatusMessage.InvalidLicense;
                        break;
                }
            }
            return userStatusMessage == LicenseStatusMessage.UserAutentecatedAndLogged;
        }

        /// <summary>
        /// Decides whether an account may use the application. It must first exist or, with
        /// validateUserPass, pass a password check. It must then be able to read the application
        /// item in the core database.
        /// </summary>
        public static bool CheckApplicationAccess(string userName, string password, bool validateUserPass)
        {
            string qualifiedUserName = UserNameQualified(userName);
            bool isValidUser;
            if (validateUserPass)
            {
                AuthenticationHelper auth = new AuthenticationHelper(AuthenticationManager.Provider);
                // An empty password fails here without calling the provider.
                isValidUser = !string.IsNullOrEmpty(password) && auth.ValidateUser(qualifiedUserName, password);
            }
            else
            {
                isValidUser = User.Exists(qualifiedUserName);
            }

            if (isValidUser)
            {
                // UserSwitcher makes the read check run with the target account's rights rather
                // than the caller's, and restores the previous user when disposed.
                using (new UserSwitcher(qualifiedUserName, true))
                {
                    Item applicationItem = Client.CoreDatabase.Items["/sitecore/content/Applications/PriveVo"];
                    // A missing application item counts as no access.
                    return (applicationItem != null && applicationItem.Access.CanRead());
                }
                
            }
            
            return validateUserPass;
        }

        /// <summary>
        /// Shared lookup for most methods here; returns null when no domain is configured or the
        /// qualified name is not a known account.
        /// </summary>
        public static User GetUser(string userName)
        {
            using (new Sitecore.SecurityModel.SecurityDisabler())
            {
                if (CurrentDomain != null)
                {
                    var qualifiedUserName = UserNameQualified(userName);
                    if (User.Exists(qualifiedUserName))
                    {
                        return User.FromName(qualifiedUserName, true);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike the other lookups, this uses the domain given by the caller rather than the
        /// configured one. If no user object comes back, the domain's anonymous user is returned
        /// instead.
        /// </summary>
        public static User CreateTemporaryUser(string userName, string domain)
        {
            using (new Sitecore.SecurityModel.SecurityDisabler())
            {
                // An unknown domain name leaves curDomain null, so the next line throws.
                Domain curDomain = Factory.GetDomain(domain);
                string qualifiedUserName = curDomain.Name + "\\" + userName;
                User user = User.FromName(qualifiedUserName, true);

                return (user ?? curDomain.GetAnonymousUser());
            }
        }

        /// <summary>
        /// Adds the configured domain unless the name already starts with it. For a domain "x",
        /// both "editor1" and "x\\editor1" give "x\\editor1", while "y\\editor1" gives
        /// "x\\y\\editor1".
        /// </summary>
        public static string UserNameQualified(string userName)
        {
            if (userName.Contains("\\"))
            {
                int index = userName.IndexOf("\\");
                // Only the text before the first backslash is compared, exactly and
                // case-sensitively. A null userName throws on Contains above.
                if (userName.Substring(0, index) == CurrentDomain.Name)
                {
                    return userName;
                }
            }
            return CurrentDomain.Name + "\\" + userName;
        }

        public static bool UserExist(string username)
        {
            return User.Exists(UserNameQualified(username));
        }

        /// <summary>
        /// Administrators pass without any item security check.
        /// </summary>
        public static bool CanRead(Item item, User user)
        {
            return user.IsAdministrator || item.Security.CanRead(user);
        }

        /// <summary>
        /// Returns the account name without its domain, or an empty string when GetUser finds
        /// nothing.
        /// </summary>
        public static string GetUserName(string userName)
        {
            string result = string.Empty;

            using (new Sitecore.SecurityModel.SecurityDisabler())
            {
                var user = GetUser(userName);

                if (user != null)
                {
                    result = user.LocalName;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the domain-free account name, the same value GetUserName produces, or an empty
        /// string.
        /// </summary>
        public static string GetUserLoginName(string userName)
        {
            string result = string.Empty;

            using (new Sitecore.SecurityModel.SecurityDisabler())
            {
                var user = GetUser(userName);

                if (user != null)
                {
                    result = user.LocalName;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the profile email, or an empty string for an unknown user.
        /// </summary>
        public static string GetUserEmail(string userName)
        {
            using (new Sitecore.SecurityModel.SecurityDisabler())
            {
                var user = GetUser(userName);

                if (user != null)
                {
                    return user.Profile.Email;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the trimmed profile content language, the default language name when it is
        /// blank, or an empty string for an unknown user; ResetAndSendPassword uses it to pick mail
        /// settings.
        /// </summary>
        public static string GetUserLanguage(string userName)
        {
            using (new Sitecore.SecurityModel.SecurityDisabler())
            {
                var user = GetUser(userName);

                if (user != null)
                {
                    return string.IsNullOrEmpty(user.Profile.ContentLanguage.Trim()) ? LanguageManager.DefaultLanguage.Name : user.Profile.ContentLanguage.Trim();
                }
            }
            return string.Empty;
        }

        public static Language GetUserLanguageObject(string userName)
        {
            var userItem = GetUser(userName);

            return GetUserLanguageObject(userItem);
        }

        /// <summary>
        /// Falls back to the default language when the user is null, has no content language, or
        /// names a language that resolves with an empty name.
        /// </summary>
        public static Language GetUserLanguageObject(User userItem)
        {
            if (userItem != null)
            {
                Language userLanguage;
                if (string.IsNullOrEmpty(userItem.Profile.ContentLanguage))
                {
                    userLanguage = LanguageManager.DefaultLanguage;
                }
                else
                {
                    userLanguage = LanguageManager.GetLanguage(userItem.Profile.ContentLanguage);
                    if(string.IsNullOrEmpty(userLanguage.Name))
                    {
                        userLanguage = LanguageManager.DefaultLanguage;
                    }
                }

                return userLanguage;
            }

            return LanguageManager.DefaultLanguage;
        }

        /// <summary>
        /// Returns the profile full name, or an empty string for an unknown user.
        /// </summary>
        public static string GetFullName(string userId)
        {
            using (new Sitecore.SecurityModel.SecurityDisabler())
            {
                var user = GetUser(userId);

                if (user != null)
                {
                    return user.Profile.FullName;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the domain-qualified account name, so "editor1" gives "x\\editor1" for a
        /// configured domain "x"; returns an empty string when the account does not exist.
        /// </summary>
        public static string GetUserId(string userName)
        {
            using (new Sitecore.SecurityModel.SecurityDisabler())
            {
                var user = GetUser(userName);

                if (user != null)
                {
                    return user.Name;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Resolves the configured media library images path in the configured database with
        /// security disabled; Database.GetItem gives null when the path does not exist.
        /// </summary>
        public static Item GetUserImagesStartItem(User userItem)
        {
            using (new Sitecore.SecurityModel.SecurityDisabler())
            {
                var db = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
                return db.GetItem(SilverlightConfigHandler.CommonSettings.MediaLibraryImages);
            }
        }

        /// <summary>
        /// Same lookup for the configured media manager files path.
        /// </summary>
        public static Item GetUserMediaStartItem(User userItem)
        {
            using (new Sitecore.SecurityModel.SecurityDisabler())
            {
                var db = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
                return db.GetItem(SilverlightConfigHandler.CommonSettings.MediaManagerFiles);
            }
        }

        /// <summary>
        /// Same lookup for the configured project manager folder.
        /// </summary>
        public static Item GetUserProjectStartItem(User userItem)
        {
            using (new Sitecore.SecurityModel.SecurityDisabler())
            {
                var db = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
                return db.GetItem(SilverlightConfigHandler.CommonSettings.ProjectManagerFolder);
            }
        }

        /// <summary>
        /// Resolves the same project manager folder setting as GetUserProjectStartItem.
        /// </summary>
        public static Item GetUserPageEditorProjectStartItem(User userItem)
        {
            using (new Sitecore.SecurityModel.SecurityDisabler())
            {
                var db = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
                return db.GetItem(SilverlightConfigHandler.CommonSettings.ProjectManagerFolder);
            }
        }

        [Obsolete]
        public static List<User> GetPriveVoDomainUsers()
        {
            IFilterable<User> users = UserManager.GetUsers();

            // Loads every user and keeps those whose domain name equals the configured domain
            // ignoring case; users without a domain are dropped.
            return users.Where(userItem => userItem.Domain != null
                                      && userItem.Domain.Name.ToLower() == WebConfigHandler.CommonSettings.Domain.ToLower()).ToList();
        }

        /// <summary>
        /// Writes the client's email, full name, content language and skin onto the stored profile
        /// of user.UserName, saves it, and returns a fresh PrintUser. Null means the user was
        /// unknown or an exception was logged.
        /// </summary>
        public static PrintUser SaveUser(PrintUser user)
        {
            using (new SecurityDisabler())
            {
                try
                {
                    User userItem = GetUser(user.UserName);
                    if (userItem == null)
                    {
                        LoggingManager.DesktopLogger.LogMessage(user.UserName + " is null", Level.ERROR);
                        return null;
                    }

                    userItem.Profile.Email = user.Email;
                    userItem.Profile.FullName = user.FullName;
                    userItem.Profile.ContentLanguage = user.ContentLanguage;
                    // The skin Guid is stored as a Sitecore ID string in the custom Skin property;
                    // a null Skin throws here and ends in the catch below.
                    userItem.Profile.SetCustomProperty("Skin", new Sitecore.Data.ID(user.Skin.ID).ToString());
                    userItem.Profile.Save();

                    // Reloading after Save makes the returned object reflect what was stored, not
                    // just what the client sent.
                    var updatedUser = GetUser(user.UserName);

                    var printUser = InitUser(updatedUser);
                    // InitUser does not set UserSessionId, so it is copied from the incoming
                    // object to keep the client's session.
                    printUser.UserSessionId = user.UserSessionId;
                    return printUser;
                }
                catch (Exception e)
                {
                    LoggingManager.DesktopLogger.LogMessage(e.Message, e, Level.ERROR);
                }

                return null;
            }
        }

        /// <summary>
        /// Resets a user's password and mails the new one, but only when the given email matches
        /// the profile email; every failure is logged and reported as false.
        /// </summary>
        public static bool ResetAndSendPassword(string userName, string email)
        {
            try
            {
                string userLanguage = GetUserLanguage(userName);
                User user = GetUser(userName);

                if (user == null)
                {
                    LoggingManager.DesktopLogger.LogMessage("user is null: " + userName, Level.WARN);
                    return false;
                }
                // Both sides are trimmed and lowercased, so case and surrounding spaces do not
                // matter.
                if (user.Profile.Email.Trim().ToLower() != email.Trim().ToLower())
                {
                    LoggingManager.DesktopLogger.LogMessage("Invalid email: " + email, Level.WARN);
                    return false;
                }

                // Mail settings are loaded before the reset, so missing settings leave the
                // password unchanged.
                Item mailItem = ItemHelper.GetResetPasswordMailSetting(userLanguage);

                if (mailItem == null)
                {
                    LoggingManager.DesktopLogger.LogMessage("Empty mail settings", Level.ERROR);
                    return false;
                }

                // The reset runs only after the user, email and settings checks pass; an empty
                // result, for example when no membership user is found, aborts before any mail is
                // built.
                var password = ResetPassword(userName, string.Empty);
                if (string.IsNullOrEmpty(password))
                {
                    return false;
                }

                var mailMessageToUser = new StringBuilder();

                Language language = LanguageManager.GetLanguage(userLanguage );                
                // Falls back to the default language when the user's language cannot be resolved.
                language = language ?? LanguageManager.DefaultLanguage;
                // The Header field points at another item, and that item's Message text opens the
                // body; the mail's own subject comes from the Subject field further down.
                Item mailSubjectItem = PublishingEngine.SitecoreHelper.GetItem(mailItem.Fields["Header"].Value, language);
                string mailSubject = string.Empty;
                if (mailSubjectItem != null)
                {
                    mailSubject = mailSubjectItem.Fields["Message"].Value;
                }

                mailMessageToUser.Append(mailSubject);

                string userFullName = string.IsNullOrEmpty(user.Profile.FullName) ? user.Name : user.Profile.FullName;

                // Message Body is a format string in which {0} receives the full name, or the
                // qualified account name when the profile has none, and {1} receives the new
                // password. A placeholder beyond {1} makes string.Format throw, which is caught
                // and returns false.
                mailMessageToUser.Append(string.Format(mailItem.Fields["Message Body"].Value, userFullName, password));

                // Once we have filed the email message we then construct a
                // new MailMessage object that we can use with the .NET Framework
                // to send the email message to the user.
                MailMessage mailMessageObject = new MailMessage() { IsBodyHtml = true };

                // Add the user as a recipient
                mailMessageObject.To.Add(new MailAddress(user.Profile.Email));
                // Set who the email message should be from
                mailMessageObject.From = new MailAddress(mailItem.Fields["Sender"].Value);
                // Add the subject to the email message
                mailMessageObject.Subject = mailItem.Fields["Subject"].Value;
                // Finally we add all the elements we need to make up the body of the email message
                mailMessageObject.Body = mailMessageToUser.ToString();

                // The Smtp Server field gives the host; errors from Send are caught below and
                // return false.
                SmtpClient smtpClient = new SmtpClient(mailItem.Fields["Smtp Server"].Value);
                smtpClient.Send(mailMessageObject);
            }
            catch (Exception e)
            {
                LoggingManager.DesktopLogger.LogMessage(e.Message, e, Level.ERROR);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the membership provider's result. It returns false when the user is unknown, has
        /// no membership user, or an exception occurs.
        /// </summary>
        public static bool ChangePassword(string userName, string oldPass, string newPass)
        {
            try
            {
                using (new SecurityDisabler())
                {
                    User user = GetUser(userName);
                    if (user == null)
                    {
                        // Thrown only to reach the catch below, which logs it and returns false.
                        throw new AuthenticationException(userName + " does not exist.");
                    }
                    // Looked up by the qualified name that GetUser resolved.
                    MembershipUser membershipUser = Membership.GetUser(user.Name);
                    return (membershipUser != null && membershipUser.ChangePassword(oldPass, newPass));
                }
            }
            catch (Exception e)
            {
                LoggingManager.DesktopLogger.LogMessage(e.Message, e, Level.ERROR);
            }

            return false;
        }

        /// <summary>
        /// Maps a Sitecore user to the PrintUser sent to clients, and returns null for a null user.
        /// </summary>
        private static PrintUser InitUser(User userItem)
        {
            if (userItem == null)
            {
                return null;
            }

            // IsAuthenticated is always set to true whatever the user's state, and UserId repeats
            // the lookup through GetUserId, which yields the qualified name of an existing
            // account.
            var user = new PrintUser
            {
                IsAuthenticated = true,
                Roles = new List<string>(),
                Skin = new SkinItem(),
                IsAdmin = userItem.IsAdministrator,
                FullName = userItem.Profile.FullName,
                UserId = GetUserId(userItem.Name),
                UserName = userItem.LocalName,
                Email = userItem.Profile.Email
            };

            // SkinHelper chooses the user's skin ID, which is converted to a Guid for the client.
            user.Skin.ID = SkinHelper.GetUserSkinID(userItem).ToGuid();

            // Each start path stays unset when its configured item cannot be found.
            var userImageStartItem = GetUserImagesStartItem(userItem);
            if (userImageStartItem != null)
            {
                user.ImagesStartPath = userImageStartItem.Paths.FullPath;
            }

            var userMediaStartItem = GetUserMediaStartItem(userItem);
            if(userMediaStartItem != null)
            {
                user.MediaStartPath = userMediaStartItem.Paths.FullPath;
            }

            var userProjectsStartItem = GetUserProjectStartItem(userItem);
            if (userProjectsStartItem != null)
            {
                user.ProjectsStartPath = userProjectsStartItem.Paths.FullPath;
            }

            foreach (var role in userItem.Roles)
            {
                user.Roles.Add(role.Name);
            }

            // Trimmed before the empty check, so a whitespace-only language also falls back to the
            // default.
            user.ContentLanguage = userItem.Profile.ContentLanguage.Trim();
            if (string.IsNullOrEmpty(user.ContentLanguage))
            {
                user.ContentLanguage = LanguageManager.DefaultLanguage.Name;
            }
            return user;
        }

        /// <summary>
        /// Produces a password according to the membership settings. With retrieval enabled it
        /// returns the current password; otherwise it resets and returns the generated one. The
        /// answer is passed only when the provider requires a question and answer.
        /// </summary>
        private static string ResetPassword(string userName, string answer)
        {
            using (new SecurityDisabler())
            {
                string password = string.Empty;
                User user = GetUser(userName);
                if(user == null)
                {
                    throw new AuthenticationException(userName + " does not exist.");
                }

                // A missing membership user leaves password empty in every branch, and
                // ResetAndSendPassword treats that as failure.
                MembershipUser membershipUser = Membership.GetUser(user.Name);
                if (Membership.EnablePasswordRetrieval)
                {
                    if (Membership.RequiresQuestionAndAnswer)
                    {                       
                        if(membershipUser != null)
                        {
                            password = membershipUser.GetPassword(answer);
                        }
                    }
                    else
                    {
                        if(membershipUser != null)
                        {
                            password = membershipUser.GetPassword();
                        }
                    }
                }
                else
                {
                    if (!Membership.EnablePasswordReset)
                    {
                        // With neither retrieval nor reset enabled no password can be produced, so
                        // a configuration error is thrown and the calling method's catch turns it
                        // into false.
                        throw new ConfigurationErrorsException("Cannot retrieve or reset passwords.");
                    }

                    if (Membership.RequiresQuestionAndAnswer)
                    {
                        if (membershipUser != null) 
                            password = membershipUser.ResetPassword(answer);
                    }
                    else
                    {
                        if(membershipUser != null) password = membershipUser.ResetPassword();
                    }
                }
                return password;
            }
        }

        // Fields
        private static readonly Domain CurrentDomain = Factory.GetDomain(WebConfigHandler.CommonSettings.Domain);
    }
}
