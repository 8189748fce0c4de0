/*
 * Builds an XML job request and sends it as a string through one shared dashboard web service
 * client. SendSoapMessage has SoapXmlHelper create a group node and a single job node and attach
 * the job to the group. It can append caller-supplied markup to the job as a ResultMail element,
 * then adds an XML declaration and passes the result to the client's Send.
 * CreateSoapMessageDetails separately builds Header, Footer, Success and Failed elements as a
 * concatenated string.
 */
#region

using Sitecore.PriveVo.DashBoardClient;

#endregion

namespace Sitecore.PriveVo.WebServices.Helpers
{
    using System;
    using System.Globalization;
    using System.Xml;

    using Sitecore.Configuration;
    using System.Web;
    using Sitecore.PriveVo.Models.ProcessingJobs;
    using Sitecore.PriveVo.PublishingEngine.Helpers;
    using Sitecore.Security.Accounts;
    using System.Text;

    public class SoapHelper
    {
        /// <summary>
        /// Lock object that makes the lazy creation below run once even when several threads reach
        /// the getter together.
        /// </summary>
        private static readonly object Padlock = new object();

        private static DashBoardWebServiceClient dashBoardWebService;

        /// <summary>
        /// Gets the dash board web service.
        /// </summary>
        /// <value>The dash board web service.</value>
        public static DashBoardWebServiceClient DashBoardWebService
        {
            get
            {
                lock (Padlock)
                {
                    // The client is created on first access only, so every later call to either
                    // SendSoapMessage overload reuses the same instance.
                    if (dashBoardWebService == null)
                    {
                        dashBoardWebService = new DashBoardWebServiceClient();
                    }

                    return dashBoardWebService;
                }                
            }
        }

        public static string SendSoapMessage(string userName, string loginName, string email, string jobXml, string responseType, string serviceType, string serviceMethod, string subject, string body, string relativePath, string absolutePath, string serviceUrl)
        {
            // This shorter overload passes empty messageBrands and fileName, so no ResultMail
            // element is ever added on this path.
            return SendSoapMessage(userName, loginName, email, jobXml, responseType, serviceType, serviceMethod, subject, body, string.Empty, relativePath, absolutePath, string.Empty, serviceUrl);
        }

        public static string SendSoapMessage(string userName, string loginName, string email, string jobXml, string responseType, string serviceType, string serviceMethod, string subject, string body, string messageBrands, string relativePath, string absolutePath, string fileName, string serviceUrl)
        {
            // The "s" pattern with invariant culture gives a local timestamp in
            // yyyy-MM-ddTHH:mm:ss form that does not depend on the thread culture.
            string time = DateTime.Now.ToString("s", DateTimeFormatInfo.InvariantInfo);
            var document = new XmlDataDocument();
            var groupNode = SoapXmlHelper.CreateGroupNode(document, userName, userName, loginName, time, responseType, email, body, subject, string.Empty, string.Empty, string.Empty, "HTML");
            var jobNode = SoapXmlHelper.CreateJobNode(document, userName, "1", serviceType, serviceMethod, string.Empty, fileName, relativePath, absolutePath, string.Empty, string.Empty, jobXml, string.Empty, serviceUrl);
            SoapXmlHelper.AddJobNode(document, groupNode, jobNode);
            // A null or empty messageBrands skips the ResultMail step entirely.
            if (!string.IsNullOrEmpty(messageBrands))
            {
                // The absolute path returns only the first Job element found; if none is found,
                // nothing is appended.
                var jobNodeBrands = groupNode.SelectSingleNode("//Jobs/Job");
                if (jobNodeBrands != null && groupNode.OwnerDocument != null)
                {
                    var messageBrandsNode = groupNode.OwnerDocument.CreateElement("ResultMail");
                    // Assigning InnerXml parses messageBrands as markup, so it must be a
                    // well-formed fragment or an XmlException is thrown.
                    messageBrandsNode.InnerXml = messageBrands;
                    jobNodeBrands.AppendChild(messageBrandsNode);
                }
            }

            // An element's OuterXml carries no declaration, so one is prepended by hand; utf-16
            // matches how .NET holds the string.
            var xml = @"<?xml version=""1.0"" encoding=""utf-16"" ?>" + groupNode.OuterXml;            
            return DashBoardWebService.Send(xml);
        }

        /// <summary>
        /// resultDocument only serves to create nodes, which are never attached to it. The CDATA
        /// sections keep header and footer markup unescaped. JobSuccess and JobFailure act as
        /// format strings where {0} becomes the user's full name, so a {1} placeholder would throw
        /// FormatException.
        /// </summary>
        public static StringBuilder CreateSoapMessageDetails(User sitecoreUser, PrintProcessingJob printProcessingJob, XmlDocument resultDocument)
        {
            var resultMail = new StringBuilder();

            var header = resultDocument.CreateElement("Header");
            header.AppendChild(resultDocument.CreateCDataSection(printProcessingJob.MailHeader));
            resultMail.Append(header.OuterXml);

            var footer = resultDocument.CreateElement("Footer");
            footer.AppendChild(resultDocument.CreateCDataSection(printProcessingJob.MailFooter));
            resultMail.Append(footer.OuterXml);

            var success = resultDocument.CreateElement("Success");
            success.AppendChild(resultDocument.CreateCDataSection(string.Format(printProcessingJob.JobSuccess, sitecoreUser.Profile.FullName)));
            resultMail.Append(success.OuterXml);

            var fail = resultDocument.CreateElement("Failed");
            fail.AppendChild(resultDocument.CreateCDataSection(string.Format(printProcessingJob.JobFailure, sitecoreUser.Profile.FullName)));
            resultMail.Append(fail.OuterXml);

            return resultMail;
        }
    }
}
