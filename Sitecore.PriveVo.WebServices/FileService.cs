/*
 * Receives uploads in chunks and appends each chunk to a temporary file in a per-user, per-session
 * folder under the configured store path. After the last chunk, the temporary file replaces the
 * final one. ProcessCompleteFile then sets the XML's ClientLanguage to the user's language,
 * refreshes the subject, and hands off to CreateUploadSoapMessage. That method uses
 * CreateImageProcessingListXml to add each File node's user id, local path and download URL, then
 * sends the result as a SOAP message. GetFileStoreFolder builds and creates the folder for both
 * the upload and the XML.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Web;
using System.Xml;
using log4net.spi;
using Sitecore.Configuration;
using Sitecore.Data;
using Sitecore.Globalization;
using Sitecore.IO;
using Sitecore.PriveVo.Configuration;
using Sitecore.PriveVo.PublishingEngine;
using Sitecore.PriveVo.PublishingEngine.Helpers;
using Sitecore.PriveVo.WebServices.Configuration;
using Sitecore.PriveVo.WebServices.Helpers;
using Sitecore.PriveVo.WebServices.Logging;
using Sitecore.PriveVo.WebServices.Providers.MediaProviderUtils;
using Sitecore.Security.Accounts;
using Sitecore.SecurityModel;
using Thread = System.Threading.Thread;

namespace Sitecore.PriveVo.WebServices
{
  [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
  [ServiceContract(Namespace = "http://sitecore.net/privevo/")]
  public class FileService
  {
    [OperationContract]
    public string UploadFileChunk(string fileName, byte[] chunkStream, int chunkLength, string userName, string userID, string sessionID, string xml, string subject, string email, bool firstChunk, bool lastChunk, string serviceUrl, out string filePath)
    {
      filePath = string.Empty;
      try
      {
        var filesStoreFolder = GetFileStoreFolder(userID, sessionID);
        filePath = Path.Combine(filesStoreFolder, Path.GetFileName(fileName));

        var tempFilePath = filePath + "_temp";
        // A first chunk truncates a leftover temp file. Every other chunk appends, and Append also
        // creates a missing file. So chunks for one name must arrive in order and one at a time.
        using (var fileStream = File.Open(tempFilePath, firstChunk && File.Exists(tempFilePath) ? FileMode.Create : FileMode.Append))
        {
          fileStream.Write(chunkStream, 0, chunkLength);
          fileStream.Close();
        }

        if (!lastChunk)
        {
          return string.Empty;
        }

        // File.Move fails on an existing target, so an earlier upload with the same name is
        // removed first.
        if (File.Exists(filePath))
        {
          File.Delete(filePath);
        }

        File.Move(tempFilePath, filePath);

        // An exception raised here, for example by an empty xml, is returned as the message even
        // though the file is already in place.
        ProcessCompleteFile(userName, userID, sessionID, xml, subject, email, serviceUrl);
        return string.Empty;
      }
      catch (Exception ex)
      {
        LoggingManager.FileServiceLogger.LogMessage(ex.Message, ex, Level.ERROR);
        return ex.Message;
      }
    }

    /// <summary>
    /// Errors are logged and swallowed, so the upload reply never reports them; an XML build that
    /// failed is sent as an empty string.
    /// </summary>
    private static void CreateUploadSoapMessage(string userName, string userID, string sessionId, string xml, string subject, string email, string serviceUrl)
    {
      try
      {
        var listXml = CreateImageProcessingListXml(userID, sessionId, xml);
        SoapHelper.SendSoapMessage(userName, userName, email, listXml, SilverlightConfigHandler.FileServiceSettings.ResponseType, SilverlightConfigHandler.FileServiceSettings.DashboardServiceType, SilverlightConfigHandler.FileServiceSettings.DashboardServiceMethod, subject, string.Empty, string.Empty, string.Empty, serviceUrl);
      }
      catch (Exception ex)
      {
        LoggingManager.FileServiceLogger.LogMessage(ex.Message, ex, Level.ERROR);
      }
    }

    private static string GetFileStoreFolder(string userID, string sessionID)
    {
      var directory = Path.Combine(SilverlightConfigHandler.FileServiceSettings.StorePath, userID.Replace('\\', Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + sessionID + Path.DirectorySeparatorChar);
      var storeRoot = Path.GetFullPath(SilverlightConfigHandler.FileServiceSettings.StorePath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
      // Both sides are full paths, so .. segments are judged by where they really point. The
      // single trailing separator keeps a sibling folder such as D:\store2 from matching.
      if (!Path.GetFullPath(directory).StartsWith(storeRoot, StringComparison.OrdinalIgnoreCase))
      {
        throw new UnauthorizedAccessException("The store folder is outside the store path.");
      }
      // A folder that cannot be created is only logged; the later file write then fails instead.
      try
      {
        var user = new DirectoryInfo(directory);
        if (!user.Exists)
        {
          user.Create();
        }
      }
      catch (Exception ex)
      {
        LoggingManager.FileServiceLogger.LogMessage(ex.Message, ex, Level.ERROR);
      }

      return directory;
    }

    /// <summary>
    /// Adds UserId, ServerLocalPath and DownloadUrl children to each File element, naming them from
    /// its OriginalFileName child. Invalid XML, or a File without OriginalFileName, yields an empty
    /// string.
    /// </summary>
    private static string CreateImageProcessingListXml(string userId, string sessionId, string xml)
    {
      try
      {
        var xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(xml);
        var nodes = xmlDocument.SelectNodes("//File");
        if (nodes != null)
          foreach (XmlNode node in nodes)
          {
            var nameNode = node.SelectSingleNode("OriginalFileName");
            var fileName = nameNode.InnerText;

            var xmlElement2 = xmlDocument.CreateElement("UserId");
            xmlElement2.InnerText = userId;
            node.AppendChild(xmlElement2);

            var xmlElement3 = xmlDocument.CreateElement("ServerLocalPath");
            xmlElement3.InnerText = GetFileStoreFolder(userId, sessionId) + fileName;
            node.AppendChild(xmlElement3);

            var xmlElement4 = xmlDocument.CreateElement("DownloadUrl");
            xmlElement4.InnerText = FileUtil.MakePath(SilverlightConfigHandler.FileServiceSettings.VirtualDirectoryUrl, string.Format("{0}/{1}/{2}", userId.Replace("\\", "/"), sessionId, fileName));
            node.AppendChild(xmlElement4);
          }

        return xmlDocument.DocumentElement.OuterXml;
      }
      catch (Exception ex)
      {
        LoggingManager.FileServiceLogger.LogMessage(ex.Message, ex, Level.ERROR);
        return string.Empty;
      }
    }

    /// <summary>
    /// Throws for a null or empty xml. The language step runs only when a ClientLanguage node and
    /// the user exist; if it fails, the original xml and subject are sent unchanged.
    /// </summary>
    private static void ProcessCompleteFile(string userName, string userID, string sessionID, string xml, string subject, string email, string serviceUrl)
    {
      if (string.IsNullOrEmpty(xml))
      {
        throw new ArgumentNullException("xml");
      }

      Thread.Sleep(200);

      // update client language
      try
      {
        var xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(xml);

        var langNode = xmlDocument.SelectSingleNode("//ClientLanguage");
        if (langNode != null)
        {
          var user = UserHelper.GetUser(userID);
          if (user != null)
          {
            // if an user has an invalid client language, update it in the xml string
            var db = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
            var clientLanguage = SitecoreHelper.GetUserLanguage(user, db);

            // update client language
            langNode.InnerXml = clientLanguage.Name;
            // Re-serialized so the corrected language reaches the SOAP message.
            xml = xmlDocument.InnerXml;

            // refresh subject to client language
            subject = MediaProcessingHelper.GetMailSubject(clientLanguage, db, xmlDocument);
          }
        }
      }
      catch (Exception ex)
      {
        LoggingManager.FileServiceLogger.LogMessage("ProcessCompleteFile " + ex.Message, ex, Level.ERROR);
      }

      CreateUploadSoapMessage(userName, userID, sessionID, xml, subject, email, serviceUrl);
    }
  }
}
