/*
 * Reads media processing jobs from Sitecore items in the configured database and builds the SOAP
 * request that sends image convert or download work to a dashboard service. The two job readers
 * resolve a client language, falling back to the default language, and turn items into
 * MediaProcessingJob objects through MediaJobHelper with security disabled. CreateSoapMessage
 * loads the caller's XML and sets the user's language on it. It then enriches the XML through
 * CreateImageProcessingListXml, takes a subject from GetMailSubject and passes everything to
 * SoapHelper.SendSoapMessage. No state is kept between calls; each method looks up the database
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using log4net.spi;
using Sitecore.Configuration;
using Sitecore.Data.Items;
using Sitecore.Data.Managers;
using Sitecore.Globalization;
using Sitecore.PriveVo.Configuration;
using Sitecore.Security.Accounts;
using Sitecore.PriveVo.Models.ProcessingJobs;
using Sitecore.PriveVo.PublishingEngine;
using Sitecore.PriveVo.PublishingEngine.Helpers;
using Sitecore.PriveVo.WebServices.Configuration;
using Sitecore.PriveVo.WebServices.Helpers;
using Sitecore.PriveVo.WebServices.Helpers.ProcessingJobs;
using Sitecore.PriveVo.WebServices.Helpers.ImageTree;
using Sitecore.PriveVo.WebServices.Logging;
using Sitecore.SecurityModel;
using Database = Sitecore.Data.Database;

namespace Sitecore.PriveVo.WebServices.Providers.MediaProviderUtils
{   
    /// <summary>
    /// Static helpers only; the class holds no fields.
    /// </summary>
    internal class MediaProcessingHelper
    {
        #region Internal methods
        /// <summary>
        /// Gets the media processing job by ID.
        /// </summary>
        /// <param name="mediaJobId">The media job id.</param>
        /// <param name="language">The current language.</param>
        internal static MediaProcessingJob GetMediaProcessingJobByID(string mediaJobId, string language)
        {
            // The database name comes from configuration on every call rather than being cached.
            var master = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

            // A null, empty or unrecognised language name falls back to
            // LanguageManager.DefaultLanguage instead of failing.
            bool isValideLanguage = !string.IsNullOrEmpty(language) && LanguageManager.IsValidLanguageName(language);

            Language clientLanguage = isValideLanguage ? LanguageManager.GetLanguage(language) : LanguageManager.DefaultLanguage;

            // SecurityDisabler makes the lookup ignore the current user's access rights until the
            // using block ends.
            using (new SecurityDisabler())
            {
                var mediaJobItem = master.GetItem(mediaJobId, clientLanguage);

                // Passed by ref to CreateMediaJob; its value after the call is not read here.
                bool hasPermissions = true;

                // The GetItem result goes on without a null check, so an unknown id is left to
                // CreateMediaJob.
                var mediaProcessingJob = MediaJobHelper.CreateMediaJob(clientLanguage, ref hasPermissions, mediaJobItem);

                return mediaProcessingJob;
            }

        }

        /// <summary>
        /// Gets the media processing jobs.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <param name="type">The type.</param>
        internal static List<MediaProcessingJob> GetMediaProcessingJobs(string language, ProcessingJobType type)
        {
            using (new SecurityDisabler())
            {
                // get upload jobs
                var master = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

                // This general holder path stays in use when the type matches none of the three
                // cases below.
                string image = SilverlightConfigHandler.MediaSettings.ImageProcessing;

                switch (type)
                {
                    case ProcessingJobType.Upload:
                        image = SilverlightConfigHandler.MediaSettings.ImageProcessingUpload;
                        break;
                    case ProcessingJobType.Convert:
                        image = SilverlightConfigHandler.MediaSettings.ImageProcessingConvert;
                        break;
                    case ProcessingJobType.Download:
                        image = SilverlightConfigHandler.MediaSettings.ImageProcessingDownload;
                        break;
                }

                bool isValideLanguage = !string.IsNullOrEmpty(language) && LanguageManager.IsValidLanguageName(language);

                Language clientLanguage = isValideLanguage ? LanguageManager.GetLanguage(language) : LanguageManager.DefaultLanguage;

                // If the holder item is missing, the method returns an empty list rather than
                // null.
                var uploadHolder = master.GetItem(image);

                List<MediaProcessingJob> mediaProcessingJobs = new List<MediaProcessingJob>();

                if (uploadHolder != null)
                {
                    // One flag is shared by the whole loop, so a change made by CreateMediaJob for
                    // one child is seen by the calls for later children.
                    bool hasPermissions = true;

                    // Produces exactly one job per child, in child order.
                    for (int i = 0; i < uploadHolder.Children.Count; i++)
                    {
                        var mediaJobItem = uploadHolder.Children[i];

                        var jobToAdd = MediaJobHelper.CreateMediaJob(clientLanguage, ref hasPermissions, mediaJobItem);

                        mediaProcessingJobs.Add(jobToAdd);
                    }
                }

                return mediaProcessingJobs;
            }
        }

        /// <summary>
        /// Creates the SOAP message.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <param name="clientLanguage">The client language.</param>
        /// <param name="sessionId">The session id.</param>
        /// <param name="nodesDoc">The nodes document.</param>
        /// <param name="upload">if set to <c>true</c> [upload].</param>
        /// <param name="serviceUrl">The service URL.</param>
        internal static string CreateSoapMessage(string userName, string clientLanguage, string sessionId, string nodesDoc, bool upload, string serviceUrl)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while the caller's XML
            // loads; malformed XML makes LoadXml throw, and this method does not catch it.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(nodesDoc);

            string userId = UserHelper.GetUserId(userName);

            User user = UserHelper.GetUser(userName);

            var database = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
            // The language comes from the user's profile in the database and is what goes into the
            // XML and the subject.
            Language language = SitecoreHelper.GetUserLanguage(user, database);

            // Every ClientLanguage element anywhere in the document gets its content replaced by
            // the language name, for example "en".
            XmlNodeList languageNodeList = xmlDoc.SelectNodes("//ClientLanguage");
            if (languageNodeList != null)
            {
                foreach (XmlNode xmlNode in languageNodeList)
                {
                    xmlNode.InnerXml = language.Name;
                }
            }

            // This runs after the language replacement, so the serialized XML already carries the
            // user's language.
            string imageProcessingListXml = CreateImageProcessingListXml(userId, sessionId, xmlDoc, upload);

            string serviceType = SilverlightConfigHandler.MediaSettings.DashboardServiceType;

            string serviceMethod = SilverlightConfigHandler.MediaSettings.DashboardServiceMethod;

            string subject = GetMailSubject(language, database, xmlDoc);

            string userLogin = UserHelper.GetUserLoginName(userId);
            string userEmail = UserHelper.GetUserEmail(userId);

            // The three String.Empty arguments fill unused message fields; the returned string is
            // passed straight back to the caller.
            string soapMessage = SoapHelper.SendSoapMessage(userName, userLogin, userEmail, imageProcessingListXml,
                                                            SilverlightConfigHandler.MediaSettings.ResponseType, serviceType, serviceMethod, subject,
                                                            String.Empty, String.Empty, String.Empty, serviceUrl);

            return soapMessage;
        }

        /// <summary>
        /// Gets the mail subject.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <param name="database">The database.</param>
        /// <param name="jobDocument">Job Document.</param>
        internal static string GetMailSubject(Language language, Database database, XmlDocument jobDocument)
        {
            string subject = string.Empty;

            try
            {
                // Each WorkFlowID node is expected to hold an item id or path in the same
                // database.
                XmlNodeList idNodes = jobDocument.SelectNodes("//WorkFlowID");
                if (idNodes != null)
                {
                    // The counter goes up only for nodes that resolve to an item. With three such
                    // nodes whose items have no subject, it reaches 3 on the last one, which
                    // equals Count, so that item's template standard values are tried. If any node
                    // is empty or unresolved, the counter never reaches Count and that fallback is
                    // skipped.
                    int i = 0;
                    foreach (XmlNode idNode in idNodes)
                    {
                        if (idNode != null && !string.IsNullOrEmpty(idNode.InnerXml))
                        {
                            Item item = database.GetItem(idNode.InnerXml);
                            if (item != null)
                            {
                                subject = SitecoreHelper.GetMessage(item, language, "Mail Subject");

                                if (!string.IsNullOrEmpty(subject))
                                {
                                    // The first non-empty subject wins; later WorkFlowID nodes are
                                    // ignored.
                                    break;
                                }

                                if (++i == idNodes.Count && item.Template.StandardValues != null)
                                {
                                    subject = SitecoreHelper.GetMessage(item.Template.StandardValues, language, "Mail Subject");
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure is logged and not rethrown, so the caller still gets the default
                // subject.
                LoggingManager.MediaLogger.LogMessage(ex.Message, ex, Level.ERROR);
            }


            // An empty result from every step ends in this fixed default subject.
            return string.IsNullOrEmpty(subject) ? "APS message" : subject;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Creates the image processing list XML.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="sessionId">The session id.</param>
        /// <param name="doc">The document.</param>
        /// <param name="upload">if set to <c>true</c> [upload].</param>
        private static string CreateImageProcessingListXml(string userId, string sessionId, XmlDocument doc, bool upload)
        {
            // Only a root element named Files gets the operation, user and session children; any
            // other root is left as it is.
            XmlNode filesNode = doc.SelectSingleNode("/Files");
            if(filesNode != null)
            {
                XmlElement operationTypeNode = doc.CreateElement("OperationType");
                // For example, upload true yields "Convert" and false yields "Download".
                operationTypeNode.InnerText = upload ? "Convert" : "Download";

                filesNode.AppendChild(operationTypeNode);

                XmlElement userIdNode = doc.CreateElement("UserId");
                userIdNode.InnerText = userId;

                filesNode.AppendChild(userIdNode);

                XmlElement sessionIdNode = doc.CreateElement("SessionId");
                sessionIdNode.InnerText = sessionId;

                filesNode.AppendChild(sessionIdNode);
            }


            // Matches File elements at any depth, not only direct children of Files.
            XmlNodeList fileNodes = doc.SelectNodes("//File");

            if (fileNodes != null)
            {
                foreach (XmlNode file in fileNodes)
                {
                    // A File without an ItemId child gets no path elements at all.
                    XmlNode itemIdNode = file.SelectSingleNode("ItemId");

                    if (itemIdNode != null)
                    {
                        string itemId = itemIdNode.InnerText;
                        // Add reqired properties
                        string localPath = String.Empty;
                        string downloadPath = String.Empty;

                        // The database is looked up again for every file.
                        var database = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
                        using (new SecurityDisabler())
                        {
                            var item = database.GetItem(itemId);

                            if (item != null)
                            {
                                // ReadAll loads all fields of the item before the two path values
                                // are read.
                                var temp = item.Fields;
                                temp.ReadAll();
                                localPath = ImageHelper.GetImagePath(item, "High Resolution File Path");
                                downloadPath = ImageHelper.GetImagePath(item, "High Resolution Url");
                            }
                        }

                        // Both path elements are appended even when the item is not found; they
                        // then carry empty text.
                        XmlElement localPathNode = doc.CreateElement("ServerLocalPath");
                        localPathNode.InnerText = localPath;

                        file.AppendChild(localPathNode);

                        XmlElement downloadPathNode = doc.CreateElement("DownloadUrl");
                        downloadPathNode.InnerText = downloadPath;

                        file.AppendChild(downloadPathNode);
                    }
                }
            }

            // The whole modified document is returned as the root's outer XML, or an empty string
            // if there is no root.
            return doc.DocumentElement == null ? String.Empty : doc.DocumentElement.OuterXml;
        }

        #endregion

    }
}
