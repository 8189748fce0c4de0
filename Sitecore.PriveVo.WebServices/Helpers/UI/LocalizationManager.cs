/*
 * Loads user-interface text for the client applications from message items stored under
 * per-application folders in the core database. GetLocalizationMessages walks the whole folder
 * tree for one application through the recursive AppendLocalizationNode and returns every message
 * keyed by its path relative to the folder. GetMessage reads a single message by relative path for
 * a known user. Both pick the folder from the application type the same way and read items in the
 * client's language with security disabled. Failures inside their lookups are logged or swallowed,
 * leaving an empty or partial result.
 */
using System;
using System.Collections.Generic;

using Sitecore.Collections;
using Sitecore.Configuration;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Globalization;
using Sitecore.PriveVo.PublishingEngine;
using Sitecore.PriveVo.WebServices.Configuration;
using Sitecore.PriveVo.WebServices.Logging;
using Sitecore.SecurityModel;

using Sitecore.PriveVo.Models.Enums;

namespace Sitecore.PriveVo.WebServices.Helpers.UI
{
    /// <summary>
    /// The localization manager.
    /// </summary>
    public class LocalizationManager
    {
        #region Public methods

        /// <summary>
        /// Gets the localization messages.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <param name="clientLanguage">The client language.</param>
        /// <returns>
        /// The get localization messages.
        /// </returns>
        public static Dictionary<string, string> GetLocalizationMessages(PrintApplicationType application, string clientLanguage)
        {
            // Returned even after a failure, so the caller receives whatever messages were
            // collected before the exception, possibly none.
            var messages = new Dictionary<string, string>();

            try
            {
                string localizationPath = string.Empty;

                // PrintCenter and ProfileManager share the common folder, and PrintExplorer and
                // PrintEditor share the print folder.
                switch (application)
                {
                    case PrintApplicationType.MediaManager:
                        localizationPath = SilverlightConfigHandler.MediaSettings.Localization;
                        break;
                    case PrintApplicationType.PrintCenter:
                    case PrintApplicationType.ProfileManager:
                        localizationPath = SilverlightConfigHandler.CommonSettings.Localization;
                        break;
                    case PrintApplicationType.PrintExplorer:
                    case PrintApplicationType.PrintEditor:
                        localizationPath = SilverlightConfigHandler.PrintSettings.Localization;
                        break;
                }

				// Thrown only to reach the catch below, which logs it and returns the empty
				// dictionary.
				if (string.IsNullOrEmpty(localizationPath))
				{
					throw new EntryPointNotFoundException(application.ToString() + " localization path is null");
				}

                Database myBase = Factory.GetDatabase(SilverlightConfigHandler.CommonSettings.CoreDatabase);

                using (new SecurityDisabler())
                {
                    Language lang = LanguageHelper.GetLanguage(clientLanguage, true);

                    var parentItem = myBase.GetItem(localizationPath, lang);

                    if (parentItem != null)
                    {
                        AppendLocalizationNode(parentItem, messages, lang, localizationPath);
                    }
                    else
                    {
                        // A configured path that resolves to no item ends up in the same logging
                        // catch block.
                        throw new Exception(string.Format("Localization path: \"{0}\" is wrong", localizationPath));
                    }
                }
            }
            catch (Exception ex)
            {
                // Caught errors include a duplicate key raised in AppendLocalizationNode; messages
                // added before it stay in the result.
                LoggingManager.DesktopLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
            }

            return messages;
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="application">The application.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="clientLanguage">The client language.</param>
        /// <returns>
        /// The get message.
        /// </returns>
        public static string GetMessage(string path, PrintApplicationType application, string userName, string clientLanguage)
        {
            // An unknown user name yields an empty string before any database access.
            var user = UserHelper.GetUser(userName);
            if (user == null)
            {
                return string.Empty;
            }

            string result = string.Empty;
            string localizationPath = string.Empty;

            // Same folder mapping as GetLocalizationMessages. An unmapped application leaves the
            // folder empty, so the lookup below becomes "/" + path.
            switch (application)
            {
                case PrintApplicationType.MediaManager:
                    localizationPath = SilverlightConfigHandler.MediaSettings.Localization;
                    break;
                case PrintApplicationType.PrintExplorer:
                case PrintApplicationType.PrintEditor:
                    localizationPath = SilverlightConfigHandler.PrintSettings.Localization;
                    break;
                case PrintApplicationType.PrintCenter:
                case PrintApplicationType.ProfileManager:
                    localizationPath = SilverlightConfigHandler.CommonSettings.Localization;
                    break;
            }

            try
            {
                var myBase = Factory.GetDatabase(SilverlightConfigHandler.CommonSettings.CoreDatabase);

                using (new SecurityDisabler())
                {
                    Language lang = LanguageHelper.GetLanguage(clientLanguage, true);

                    // path is relative to the folder, so folder "/Loc" with path "Buttons/Save"
                    // reads "/Loc/Buttons/Save". This matches a key from GetLocalizationMessages
                    // with its leading slash removed.
                    var messageItem = myBase.GetItem(localizationPath + "/" + path, lang);

                    if (messageItem != null)
                    {
                        bool langOk = true;
                        Item langVersion = SitecoreHelper.GetExistingLanguageVersion(messageItem, lang, ref langOk);

                        if (langVersion != null)
                        {
                            // An item without a Message field makes this line throw, and the empty
                            // catch below turns that into an empty result.
                            result = langVersion.Fields["Message"].Value;
                        }
                    }
                }
            }
            catch
            {
            }

            return result;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Appends the localization node.
        /// </summary>
        /// <param name="sitecoreItem">The sitecore item.</param>
        /// <param name="resultDictionary">The result dictionary.</param>
        /// <param name="language">The language.</param>
        /// <param name="messagesPath">The messages path.</param>
        private static void AppendLocalizationNode(Item sitecoreItem, Dictionary<string, string> resultDictionary, Language language, string messagesPath)
        {
			// Depth-first walk that visits the starting item first, then each child in tree order.
			// It adds every item whose template name is "message" in any case. Other items act
			// only as folders, and their children are still visited.
			if (sitecoreItem != null)
			{
				if (sitecoreItem.TemplateName.ToLower() == "message")
				{
					bool langOk = true;
					// Stays empty when no language version or no Message field is found, so the
					// key is still added, with empty text.
					string resultMessage = string.Empty;
					Item langVersion = SitecoreHelper.GetExistingLanguageVersion(sitecoreItem, language, ref langOk);

					if (langVersion != null && langVersion.Fields["Message"] != null)
					{
						resultMessage = langVersion.Fields["Message"].Value;
					}

					// The key is the full path minus the folder prefix. For example, folder
					// "/sitecore/system/Loc" and item "/sitecore/system/Loc/Buttons/Ok" give
					// "/Buttons/Ok". A message item at the folder itself would get the key "".
					string key = sitecoreItem.Paths.FullPath.Remove(0, messagesPath.Length);

					// Dictionary.Add throws on a repeated key, which ends the walk;
					// GetLocalizationMessages catches and logs that exception.
					resultDictionary.Add(key, resultMessage);
				}

				if (sitecoreItem.HasChildren)
				{
					foreach (Item child in sitecoreItem.Children)
					{
						AppendLocalizationNode(child, resultDictionary, language, messagesPath);
					}
				}
			}
        }

        #endregion
    }
}
