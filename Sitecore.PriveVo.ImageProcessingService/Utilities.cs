/*
 * Polls a dashboard queue for image-processing jobs and runs each job on a thread-pool work item.
 * For every file in the job, the file is downloaded, run through a configured media processing
 * workflow, and then either saved through a media service or packed into a zip for download. An
 * XML result is sent back to the dashboard at the end. The scheduler thread started by
 * StartService queues PingDashboardService, which parses the job and calls ProcessImages.
 * ProcessImages drives DownloadImage, CheckImageWorkflow and the check and convert helpers, which
 * delegate to an IImageOperations provider. The shared state is the single instance, a static
 * counter of outstanding work items, a lock-guarded cache of media service clients keyed by URL,
 * and a failure message field that each processed file overwrites.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Xml;

using Ionic.Zip;

using Sitecore.PriveVo.DashBoardClient;
using Sitecore.PriveVo.ImageProcessing.Diagnostics;
using Sitecore.PriveVo.ImageProcessing.MediaService;
using Sitecore.PriveVo.Logger;
using Sitecore.PriveVo.Logger.Diagnostics;
using Sitecore.PriveVo.Models.ProcessingJobs;

namespace Sitecore.PriveVo.ImageProcessing
{
  /// <summary>
  /// Callers obtain the shared object through GetInstance. The protected constructor creates the
  /// dashboard client, the image operations provider and the client cache once for that object.
  /// </summary>
  public class Utilities
  {
    private static Utilities instance;
    /// <summary>
    /// Counts ping work items that are queued or running. The scheduler loop increments it before
    /// queuing, and PingDashboardService decrements it as its last step, so at most ActiveThreads
    /// polls are outstanding at once.
    /// </summary>
    private static int activeThreads;

    private readonly DashBoardWebServiceClient dashBoardService;
    private readonly IImageOperations imageProcessing;

    /// <summary>
    /// Holds the ProcessingFailure text of the most recent file whose workflow was found. Workflow
    /// exception paths read it, and so does the branch for a file whose workflow lookup returns
    /// null. In that case it still carries whatever an earlier file left, or null if none did.
    /// </summary>
    private string failedMessage;
    /// <summary>
    /// Caches media service clients by lowercased endpoint address, so jobs that name the same
    /// service share one client. CreateService reads and writes it under a lock.
    /// </summary>
    private readonly Dictionary<string, MediaServiceClient> serviceInstances;

    protected Utilities()
    {
      dashBoardService = new DashBoardWebServiceClient();
      imageProcessing = CreateImageOperationsObject();
      serviceInstances = new Dictionary<string, MediaServiceClient>();

      var service = new MediaServiceClient();
      // The key is lowercased so that CreateService, which also lowercases, finds this
      // default-configured client when a job names the same address.
      serviceInstances.Add(service.Endpoint.Address.ToString().ToLower(), service);
    }

    /// <summary>
    /// Returns the shared object and creates it on the first call. Every later call gets that same
    /// object.
    /// </summary>
    public static Utilities GetInstance()
    {
      if (instance == null)
      {
        instance = new Utilities();
      }

      return instance;
    }

    /// <summary>
    /// Starts a thread that loops forever. Because IsBackground is left at its default, it is a
    /// foreground thread and keeps the process alive.
    /// </summary>
    public void StartService()
    {
      var t = new Thread(() =>
        {
          FileLogger.Logger.Info("ImageProcessingService started.");
          while (true)
          {
            // The loop sleeps before checking, so the first poll is queued one PingInterval after
            // start.
            Thread.Sleep(Properties.Settings.Default.PingInterval);
            // Work is queued only while fewer than ActiveThreads polls are outstanding. For
            // example, with a limit of 3 and 3 outstanding, the loop just sleeps again. The
            // counter is raised here rather than inside the work item, so items still waiting in
            // the pool are counted.
            if (activeThreads < Properties.Settings.Default.ActiveThreads)
            {
              Interlocked.Increment(ref activeThreads);
              ThreadPool.QueueUserWorkItem(PingDashboardService);
            }
          }
        });
      t.Start();
    }

    /// <summary>
    /// Performs one poll. It receives a job from the configured queue, and an empty or null reply
    /// means there is no work. The object parameter fits the WaitCallback signature used by
    /// QueueUserWorkItem.
    /// </summary>
    public void PingDashboardService(object obj)
    {
      if (dashBoardService != null)
      {
        try
        {
          var jobResult = dashBoardService.ReceiveJob(Properties.Settings.Default.DashboardQueueName);
          if (!string.IsNullOrEmpty(jobResult))
          {
            // A null XmlResolver stops LoadXml from resolving external entities or DTDs in the
            // received text.
            var jobInfo = new XmlDocument { XmlResolver = null };
            jobInfo.LoadXml(jobResult);

            // JobID is read outside the inner try. If it is missing, the exception reaches the
            // outer catch, which only logs it, and no result is sent for the job.
            var node = jobInfo.SelectSingleNode("//Job/JobID");

            var jobId = node.InnerXml;
            var startDate = string.Empty;
            var executed = DateTime.Now;
            try
            {
              var serviceUrl = string.Empty;
              node = jobInfo.SelectSingleNode("//Job/Service/ServiceUrl");
              if (node != null)
              {
                serviceUrl = node.InnerXml;
              }

              FileLogger.Logger.Info(string.Format("JobId: {0} ServiceUrl: {1}", jobId, serviceUrl));

              // Returns the cached client for this URL or creates and caches a new one.
              var imageService = CreateService(serviceUrl);

              node = jobInfo.SelectSingleNode("//Job/ServiceInfo/Start");
              startDate = node.InnerXml;

              // The child markup of the Param element whose Type is XmlSource is reparsed as a
              // standalone document. ProcessImages expects that document's root to be Files.
              node = jobInfo.SelectSingleNode("//Job/Params/Param[@Type='XmlSource']");

              var doc = new XmlDocument { XmlResolver = null };
              doc.LoadXml(node.InnerXml);

              ProcessImages(doc, jobId, startDate, imageService);
            }
            catch (Exception ex)
            {
              // Any failure after JobID is known, including an exception escaping ProcessImages,
              // produces a minimal failure result. It has the same Result, DBPublishResult,
              // Message and PluginInfo shape, so the dashboard still gets an answer for this job.
              // PluginName here is the queue name, while a normal result uses a fixed name.
              FileLogger.Logger.Error(ex);

              var resultdoc = new XmlDocument();
              var root = resultdoc.CreateElement("Result");

              var publishElement = resultdoc.CreateElement("DBPublishResult");

              var outputElement = resultdoc.CreateElement("OutputFile");
              var titleElement = resultdoc.CreateElement("Title");
              outputElement.AppendChild(titleElement);
              titleElement.InnerXml = "Converting images failed!";

              var messageElement = resultdoc.CreateElement("Message");
              messageElement.InnerXml = "Failed";
              publishElement.AppendChild(messageElement);

              var pluginInfoElement = resultdoc.CreateElement("PluginInfo");
              pluginInfoElement.AppendChild(outputElement);

              var pluginNameElement = resultdoc.CreateElement("PluginName");
              pluginNameElement.InnerXml = Properties.Settings.Default.DashboardQueueName;
              pluginInfoElement.AppendChild(pluginNameElement);

              var pluginVersionElement = resultdoc.CreateElement("PluginVersion");
              pluginInfoElement.AppendChild(pluginVersionElement);

              var pluginStartElement = resultdoc.CreateElement("PluginStart");
              // startDate is still empty when the failure happened before ServiceInfo/Start was
              // read. The current UTC time in the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss) fills
              // it in.
              if (string.IsNullOrEmpty(startDate))
              {
                startDate = DateTime.UtcNow.ToString("s", DateTimeFormatInfo.InvariantInfo);
              }
              pluginStartElement.InnerXml = startDate;
              pluginInfoElement.AppendChild(pluginStartElement);

              var pluginEndElement = resultdoc.CreateElement("PluginEnd");
              pluginEndElement.InnerXml = DateTime.UtcNow.ToString("s", DateTimeFormatInfo.InvariantInfo);
              pluginInfoElement.AppendChild(pluginEndElement);

              publishElement.AppendChild(pluginInfoElement);

              root.AppendChild(publishElement);

              resultdoc.AppendChild(root);

              // If this call throws, the outer catch only logs it.
              dashBoardService.HandleResult(jobId, resultdoc.InnerXml);
            }
            finally
            {
              // Runs for every received job, whether it succeeded or failed. executed was captured
              // before processing began, so the execution time measures from that point.
              JobCounters.SetExecutionTime(executed);
              JobCounters.JobsExecuted.Increment();
            }
          }
        }
        catch (Exception ex)
        {
          FileLogger.Logger.Error(ex);
        }
      }

      // Reached on every path, including no job, a null dashboard client and logged exceptions. It
      // balances the increment made by the scheduler loop.
      Interlocked.Decrement(ref activeThreads);
    }

    /// <summary>
    /// Returns the full path of a folder and can optionally create it. A failed creation is only
    /// logged, and the path is still returned, so the caller sees a non-empty string either way.
    /// </summary>
    private static string GetFolder(string folderPath, bool createIfNotExist)
    {
      DirectoryInfo directory = null;
      if (!string.IsNullOrEmpty(folderPath))
      {
        directory = new DirectoryInfo(folderPath);
      }

      if (!directory.Exists)
      {
        if (createIfNotExist)
        {
          try
          {
            directory.Create();
          }
          catch (Exception ex)
          {
            FileLogger.Logger.Error("FAILED Workflow error creating folder: " + ex.Message, ex);
          }
        }
      }

      return directory.FullName;
    }

    /// <summary>
    /// Both DownloadUrl and ServerLocalPath must exist under the file node, otherwise the result is
    /// empty. Upload jobs fetch from DownloadUrl, and Convert and Download jobs fetch from
    /// ServerLocalPath. An empty result makes every download attempt throw, so the file ends up
    /// flagged as a download error.
    /// </summary>
    private static string GetDownloadUrl(string operationType, XmlNode fileNode)
    {
      var outputFileNode = fileNode.SelectSingleNode("DownloadUrl");
      if (outputFileNode != null)
      {
        var serverLocalPathNode = fileNode.SelectSingleNode("ServerLocalPath");
        if (serverLocalPathNode != null)
        {
          return operationType == "Upload" ? outputFileNode.InnerXml : serverLocalPathNode.InnerXml;
        }
      }

      return string.Empty;
    }

    /// <summary>
    /// Builds a client from the default configuration with its endpoint address replaced by url.
    /// </summary>
    private static MediaServiceClient InitService(string url)
    {
      return new MediaServiceClient { Endpoint = { Address = new EndpointAddress(url) } };
    }

    /// <summary>
    /// Takes only the first FillField item whose "append to file name" check is "1". If that item
    /// lacks "field name" or "field value", the result is empty even when a later item qualifies.
    /// The caller uses only whether the result is empty.
    /// </summary>
    private static string GetNameExtension(MediaProcessingJob process)
    {
      var result = string.Empty;
      var item = process.Items.FirstOrDefault(p => p.Type == MediaProcessingJobItemType.FillField && p.Checks.ContainsKey("append to file name") && p.Checks["append to file name"] == "1");
      if ((item != null) && (item.Type == MediaProcessingJobItemType.FillField) &&
        item.Checks.ContainsKey("field name") && item.Checks.ContainsKey("field value") &&
        item.Checks.ContainsKey("append to file name") && (item.Checks["append to file name"] == "1"))
      {
        result = item.Checks["field value"];
      }

      return result;
    }

    /// <summary>
    /// Returns the SHA-256 digest of the UTF-8 bytes, Base64-encoded and then URI-escaped so that
    /// characters such as "+", "/" and "=" survive as a query value. The digest is one-way, so the
    /// input cannot be recovered from it.
    /// </summary>
    private static string Encrypt(string input)
    {
      var binaryData = Encoding.UTF8.GetBytes(input);

      var crptoTransformSHA256 = new SHA256CryptoServiceProvider();
      var hash = crptoTransformSHA256.TransformFinalBlock(binaryData, 0, binaryData.Length);

      crptoTransformSHA256.Clear();

      return Uri.EscapeDataString(Convert.ToBase64String(hash, 0, hash.Length));
    }

    /// <summary>
    /// Called from concurrent work items, so the lookup and insert happen under one lock. URLs that
    /// differ only in letter case share one client. A URL seen for the first time gets a new client
    /// that stays cached for the life of the process.
    /// </summary>
    private MediaServiceClient CreateService(string url)
    {
      MediaServiceClient service;
      lock (serviceInstances)
      {
        if (serviceInstances.ContainsKey(url.ToLower()))
        {
          service = serviceInstances[url.ToLower()];
        }
        else
        {
          service = InitService(url);
          serviceInstances.Add(url.ToLower(), service);
        }
      }

      return service;
    }

    /// <summary>
    /// When the job file carries a MetaCollection, that node is cloned, so the job document itself
    /// is unchanged. Meta elements from the workflow are appended to the clone and its markup is
    /// returned. The clone keeps the same owner document, so elements created from doc can be
    /// appended to it. Exceptions on this path are not caught here.
    /// </summary>
    private string ConstructMeta(XmlNode node, MediaProcessingJob process)
    {
      if (node == null)
      {
        return ConstructMeta(process);
      }

      var doc = node.OwnerDocument;
      var mn = node.Clone();

      ConstructMeta(process, doc, mn);

      return mn.OuterXml;
    }

    /// <summary>
    /// Builds a fresh MetaCollection holding only the workflow's fields. Any exception is logged
    /// and yields an empty string.
    /// </summary>
    private string ConstructMeta(MediaProcessingJob process)
    {
      try
      {
        var doc = new XmlDocument();
        var metaCollection = doc.CreateElement("MetaCollection");
        doc.AppendChild(metaCollection);

        ConstructMeta(process, doc, metaCollection);

        return metaCollection.OuterXml;
      }
      catch (Exception ex)
      {
        FileLogger.Logger.Error("ConstructMeta: ", ex);
        return string.Empty;
      }
    }

    /// <summary>
    /// Appends one Meta element for each FillField item that has both "field name" and "field
    /// value". For example, name "Title" and value "Cover" give &lt;Meta Name="Title" Value="Cover"
    /// /&gt;. Items missing either key are skipped, and duplicate names are all appended.
    /// </summary>
    private void ConstructMeta(MediaProcessingJob process, XmlDocument doc, XmlNode node)
    {
      foreach (var item in process.Items)
      {
        if (item.Type == MediaProcessingJobItemType.FillField &&
            item.Checks.ContainsKey("field name") && item.Checks.ContainsKey("field value"))
        {
          var meta = doc.CreateElement("Meta");

          var nameAttr = doc.CreateAttribute("Name");
          nameAttr.Value = item.Checks["field name"];

          if (meta.Attributes != null)
          {
            meta.Attributes.Append(nameAttr);
          }

          var valueAttr = doc.CreateAttribute("Value");
          valueAttr.Value = item.Checks["field value"];

          if (meta.Attributes != null)
          {
            meta.Attributes.Append(valueAttr);
          }

          node.AppendChild(meta);
        }
      }
    }

    /// <summary>
    /// Loads the named assembly and creates the type given by the ImageOperationsProvider setting.
    /// A load error, an unknown type or a failed cast is logged, and the code falls back to
    /// LeadtoolsOperations. The chosen provider then gets the file logger and a "PDF" folder beside
    /// the executing assembly as its LeadToolsPath.
    /// </summary>
    private IImageOperations CreateImageOperationsObject()
    {
      IImageOperations iop = null;
      try
      {
        var operationsAssembly = Assembly.Load("Sitecore.PriveVo.ImageProcessing");
        if (operationsAssembly != null)
        {
          var obj = operationsAssembly.CreateInstance(Properties.Settings.Default.ImageOperationsProvider);

          if (obj != null)
          {
            iop = (IImageOperations)obj;
          }
        }
      }
      catch (Exception ex)
      {
        FileLogger.Logger.Error(ex.Message, ex);
      }

      if (iop == null)
      {
        FileLogger.Logger.Error("IImageOperations object is null");
        iop = new LeadtoolsOperations();
      }

      FileLogger.Logger.Info(iop.GetType().ToString());
      iop.Logger = FileLogger.Logger;

      iop.LeadToolsPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "PDF");

      return iop;
    }

    private void ProcessImages(XmlDocument doc, string jobId, string startDate, MediaServiceClient imageService)
    {
      var userId = string.Empty;
      var userName = string.Empty;
      // Defaults to "Upload". The other values handled are "Convert" and "Download".
      var operationType = "Upload";

      if (doc.SelectSingleNode("Files/OperationType") != null)
      {
        var operationNode = doc.SelectSingleNode("Files/OperationType");
        if (operationNode != null)
        {
          operationType = operationNode.InnerXml;
        }
      }

      // Convert and Download jobs use one job-level user from Files/UserId. Upload jobs read a
      // UserId per file inside the loop. A missing node leaves the id empty, and GetFullName is
      // still called with it.
      if (operationType != "Upload")
      {
        var user = doc.SelectSingleNode("Files/UserId");
        if (user != null)
        {
          userId = user.InnerXml;
        }

        userName = imageService.GetFullName(userId);
      }

      var downloadHandler = string.Empty;
      var imageJobStorePath = string.Empty;
      var imageJobStoreUrl = string.Empty;

      // These three values are needed only to build the zip. If any is empty and there are items
      // to download, the job is reported as failed.
      if (operationType == "Download")
      {
        var downloadHandlerNode = doc.SelectSingleNode("Files/DownloadHandler");
        downloadHandler = downloadHandlerNode != null ? downloadHandlerNode.InnerXml : string.Empty;

        var imageJobStorePathNode = doc.SelectSingleNode("Files/ImageJobStorePath");
        imageJobStorePath = imageJobStorePathNode != null ? imageJobStorePathNode.InnerXml : string.Empty;

        var imageJobStoreUrlNode = doc.SelectSingleNode("Files/ImageJobStoreUrl");
        imageJobStoreUrl = imageJobStoreUrlNode != null ? imageJobStoreUrlNode.InnerXml : string.Empty;
      }

      var downloadItems = new List<SitecoreItem>();

      // Skeleton of the reply. OutputFile starts with Header and Title, and the remaining parts
      // are appended in the final try, just before sending.
      var result = new XmlDocument();
      var root = result.CreateElement("Result");
      var dbpublishResult = result.CreateElement("DBPublishResult");
      var outputElement = result.CreateElement("OutputFile");
      var headerElement = result.CreateElement("Header");
      outputElement.AppendChild(headerElement);

      // Each file whose workflow is found overwrites these, so the header, footer and title texts
      // come from the last such file's workflow.
      var imageHeader = string.Empty;
      var imageFooter = string.Empty;
      var imageResult = string.Empty;
      var jobFailure = string.Empty;
      // Only the zip step for Download jobs sets this to false. Rejected files in Upload or
      // Convert jobs show up only in their per-file lines.
      var succeeded = true;

      var copyToTitleElement = result.CreateElement("Title");
      outputElement.AppendChild(copyToTitleElement);
      var downloadItemElements = new List<XmlNode>();

      var folder = string.Empty;
      // Takes the Name of the first Folder element anywhere in the document. It becomes the second
      // argument when the title templates are formatted.
      var folderElement = doc.SelectSingleNode("//Folder");
      if (folderElement != null)
      {
        var nameElement = folderElement.SelectSingleNode("Name");
        if (nameElement != null)
        {
          folder = nameElement.InnerXml;
        }
      }

      var dataElement = doc.SelectNodes("//File");
      if (dataElement != null)
      {
        foreach (XmlNode fileElement in dataElement)
        {
          var item = new SitecoreItem { FileNodeToRead = fileElement };
          var sitecorePath = string.Empty;
          var originalFileName = string.Empty;
          XmlNode metaList = null;
          var itemId = string.Empty;
          // Download jobs skip SitecorePath, OriginalFileName and the meta list. Convert jobs also
          // read ItemId. A missing required node throws, and PingDashboardService then sends its
          // failure result for the whole job.
          if (operationType != "Download")
          {
            sitecorePath = fileElement.SelectSingleNode("SitecorePath").InnerXml;
            if (operationType != "Convert")
            {
              userId = fileElement.SelectSingleNode("UserId").InnerXml;
              userName = imageService.GetFullName(userId);
            }

            originalFileName = fileElement.SelectSingleNode("OriginalFileName").InnerXml;
            metaList = fileElement.SelectSingleNode("MetaCollection");
            if (operationType == "Convert")
            {
              itemId = fileElement.SelectSingleNode("ItemId").InnerXml;
            }
          }

          var clientLanguage = fileElement.SelectSingleNode("ClientLanguage").InnerXml;
          var databaseLanguage = fileElement.SelectSingleNode("ContentLanguage").InnerXml;
          // Per-file line template. Its {0} receives the file name and {1} the final status.
          var fileMessage = imageService.GetWarningMessage("Messages/Image Processing/Image Processing Mail Message File", userId, clientLanguage);

          var workflowId = fileElement.SelectSingleNode("WorkFlowID").InnerXml;
          var process = imageService.GetMediaProcessingJobByID(workflowId, clientLanguage);
          if (process != null)
          {
            imageHeader = string.IsNullOrEmpty(process.MailHeader) ? string.Empty : process.MailHeader;
            imageFooter = string.IsNullOrEmpty(process.MailFooter) ? string.Empty : process.MailFooter;
            imageResult = process.JobSuccess;
            jobFailure = process.JobFailure;
            failedMessage = process.ProcessingFailure;
            var filePath = fileElement.SelectSingleNode("ServerLocalPath").InnerXml;

            item.ProcessStatus = string.Empty;
            item.IsRejected = false;
            var downloadUrl = GetDownloadUrl(operationType, fileElement);
            bool error;
            // FileBytes and OriginalFile start as the same downloaded array. Workflow steps work
            // on FileBytes, while sub-workflows below start again from OriginalFile.
            item.FileBytes = item.OriginalFile = DownloadImage(downloadUrl, out error);
            item.FileName = item.OriginalFileName = item.FileNodeToRead.SelectSingleNode("Name").InnerText;

            var resultFileExtension = string.Empty;
            if (!error)
            {
              // resultFileExtension is set only when a ConvertHighRes step runs, and it is passed
              // on to AddConvertedImage.
              CheckImageWorkflow(process, operationType, ref item, out resultFileExtension);
            }
            else
            {
              item.ProcessStatus = process.ProcessingFailure;
              item.IsRejected = true;
            }

            if (!item.IsRejected)
            {
              var itemValid = true;
              FileLogger.Logger.InfoFormat("FINISHED (valid) Workflow check for file {0} - {1} bytes, PATH {2}", item.FileName, item.FileBytes.Length, sitecorePath);
              try
              {
                var savedResult = string.Empty;

                switch (operationType)
                {
                  case "Upload":
                  case "Convert":
                    // For File-type items no bytes are sent, only the path and other arguments.
                    // The argument in the item-id position gets itemId, which is empty unless the
                    // job is Convert. The flag after it is true when the workflow has an
                    // UploadFolder or a file-name extension.
                    var mn = ConstructMeta(metaList, process);
                    savedResult = imageService.AddConvertedImage(item.ItemType == UploadType.File ? null : item.FileBytes, item.FileName,
                                                                sitecorePath, clientLanguage, databaseLanguage,
                                                                filePath, workflowId, item.ProcessStatus, mn, item.IccImageName,
                                                                userId, operationType == "Upload", item.PreviewExt, item.CovertedHighRes,
                                                                itemId, !string.IsNullOrEmpty(process.UploadFolder) || !string.IsNullOrEmpty(GetNameExtension(process)), resultFileExtension,
                                                                item.OriginalWidth, item.OriginalHeight);

                    break;

                  case "Download":
                    // Download items are only collected here, and they are zipped after the loop.
                    downloadItems.Add(item);
                    break;
                }

                // Sub-workflows run only when the main save returned a non-empty value. That value
                // goes in the item-id position of each sub-save. Download jobs never set it, so
                // they never run sub-workflows.
                if (!string.IsNullOrEmpty(savedResult))
                {
                  foreach (var subProcess in process.SubProcessLists)
                  {
                    // Each sub-workflow starts from the original download and name, not from the
                    // main workflow's output. ItemType is copied, but CheckImageWorkflow resets it
                    // from the sub-workflow's upload type for non-Download jobs.
                    var subItem = new SitecoreItem();
                    subItem.ProcessStatus = string.Empty;
                    subItem.IsRejected = false;
                    subItem.FileBytes = item.OriginalFile;
                    subItem.OriginalFile = item.OriginalFile;
                    subItem.FileName = item.OriginalFileName;
                    subItem.OriginalFileName = item.OriginalFileName;
                    subItem.ItemType = item.ItemType;
                    CheckImageWorkflow(subProcess, operationType, ref subItem, out resultFileExtension);
                    if (!subItem.IsRejected)
                    {
                      FileLogger.Logger.InfoFormat("FINISHED (valid) Sub Workflow check {0} for file {1}", subProcess.Name, subItem.FileName);
                      switch (operationType)
                      {
                        case "Upload":
                        case "Convert":

                          var mn = ConstructMeta(metaList, subProcess);
                          imageService.AddConvertedImage(subItem.ItemType == UploadType.File ? null : subItem.FileBytes, subItem.FileName,
                                                         sitecorePath, clientLanguage, databaseLanguage,
                                                         filePath, subProcess.ID.ToString(), subItem.ProcessStatus, mn, subItem.IccImageName,
                                                         userId, false, subItem.PreviewExt, subItem.CovertedHighRes,
                                                         savedResult, true, resultFileExtension,
                                                         subItem.OriginalWidth, subItem.OriginalHeight);

                          break;
                      }
                    }
                    else
                    {
                      // A rejected sub-workflow marks the whole file rejected and appends its
                      // status. The main image and any earlier sub-images are already saved at
                      // this point.
                      FileLogger.Logger.InfoFormat("FINISHED (invalid) Sub Workflow check {0} for file {1}", subProcess.Name, item.FileName);
                      itemValid = false;
                      item.IsRejected = true;
                      item.ProcessStatus += subItem.ProcessStatus;
                    }
                  }
                }
              }
              catch (Exception e)
              {
                FileLogger.Logger.Error("FAILED Workflow check error:", e);
                itemValid = false;
                item.IsRejected = true;
                // An exception while saving replaces any accumulated status with the workflow's
                // ProcessingFailure text.
                item.ProcessStatus = process.ProcessingFailure;
              }

              if (itemValid)
              {
                // A valid file's status becomes ProcessingSuccess, which replaces any appended
                // text. An invalid file keeps its accumulated messages, and gets ProcessingFailure
                // only when there are none.
                item.ProcessStatus = process.ProcessingSuccess;
              }
              else if (item.ProcessStatus == string.Empty)
              {
                item.ProcessStatus = process.ProcessingFailure;
              }
            }
            else
            {
              FileLogger.Logger.InfoFormat("FINISHED (invalid) Workflow check for file {0} - {1} bytes, PATH {2}", item.FileName, item.FileBytes.Length, sitecorePath);
            }
          }
          else
          {
            // No workflow was found, so nothing was downloaded and FileBytes may be null, which is
            // why the log guards its length.
            item.IsRejected = true;
            item.ProcessStatus = failedMessage;
            FileLogger.Logger.InfoFormat("FINISHED (invalid) Workflow check for file {0} - {1} bytes, PATH {2}. Process with ID = {3} is null.", item.FileName, item.FileBytes != null ? item.FileBytes.Length : 0, sitecorePath, workflowId);
          }

          var downloadItemElement = result.CreateElement("File");
          if (operationType == "Download")
          {
            // Download jobs never read OriginalFileName, so the line shows the downloaded item's
            // name instead.
            originalFileName = item.FileName;
          }

          var downloadItemTextElement = result.CreateCDataSection("<li>" + string.Format(fileMessage, originalFileName, item.ProcessStatus) + "</li>");
          downloadItemElement.AppendChild(downloadItemTextElement);

          if (operationType == "Download")
          {
            // Download lines are held back until after the zip link is added, so in OutputFile the
            // link comes before the file list.
            downloadItemElements.Add(downloadItemElement);
          }
          else
          {
            outputElement.AppendChild(downloadItemElement);
          }
        }
      }

      // A zip is made only when at least one Download item passed its workflow.
      if ((operationType == "Download") && (downloadItems.Count > 0))
      {
        if (string.IsNullOrEmpty(downloadHandler) || string.IsNullOrEmpty(imageJobStorePath) || string.IsNullOrEmpty(imageJobStoreUrl))
        {
          succeeded = false;
        }
        else
        {
          var qualifiedName = imageService.GetQualifiedUserName(userId);
          // The zip path is ImageJobStorePath, then the qualified user name, then
          // DownloadStoreFolder, then a local timestamp of day, month, year, hour, minute and
          // second with a .zip extension.
          var date = DateTime.Now.ToString("ddMMyyyyhhmmss");
          var zipFile = date + ".zip";
          var downloadStorePath = Path.Combine(Path.Combine(imageJobStorePath, qualifiedName), Properties.Settings.Default.DownloadStoreFolder);
          var downloadStore = GetFolder(downloadStorePath, true);
          if (!string.IsNullOrEmpty(downloadStore))
          {
            succeeded = PackFilesForDownload(downloadItems, Path.Combine(downloadStore, zipFile));
          }

          if (succeeded)
          {
            var link = result.CreateElement("ZipLink");

            if (operationType == "Download")
            {
              outputElement.AppendChild(link);
            }

            // The query value is the digest of "link=<relative zip path>&fileName=<timestamp>",
            // appended to the handler URL as the "a" parameter.
            var linkData = Encrypt(@"link=" + Path.Combine(qualifiedName, Properties.Settings.Default.DownloadStoreFolder, zipFile) + @"&fileName=" + date);
            var linkTextElement = result.CreateCDataSection(@downloadHandler + @"?a=" + linkData);
            link.AppendChild(linkTextElement);
          }
        }
      }

      try
      {
        var bodyElement = true;
        // A Download job with no downloadable items uses the failure title even though succeeded
        // is still true.
        if (operationType == "Download")
        {
          if (downloadItems.Count == 0)
          {
            bodyElement = false;
          }

          foreach (var downloadItemElement in downloadItemElements)
          {
            outputElement.AppendChild(downloadItemElement);
          }
        }

        headerElement.AppendChild(result.CreateCDataSection(imageHeader));

        var footer = result.CreateElement("Footer");
        footer.AppendChild(result.CreateCDataSection(imageFooter));
        outputElement.AppendChild(footer);

        // {0} receives the user's full name and {1} the folder, when a folder was found. For
        // example, "{0}: {1} ready" with user "Editor" and folder "Spring" gives "Editor: Spring
        // ready". Templates without "{0}" are used unformatted.
        if (!string.IsNullOrEmpty(imageResult) && imageResult.Contains("{0}"))
        {
          imageResult = !string.IsNullOrEmpty(folder) ? string.Format(imageResult, userName, folder) : string.Format(imageResult, userName);
        }

        if (!string.IsNullOrEmpty(jobFailure) && jobFailure.Contains("{0}"))
        {
          jobFailure = !string.IsNullOrEmpty(folder) ? string.Format(jobFailure, userName, folder) : string.Format(jobFailure, userName);
        }

        copyToTitleElement.AppendChild(result.CreateCDataSection(bodyElement && succeeded ? imageResult : jobFailure));

        var messageElement = result.CreateElement("Message");
        messageElement.InnerXml = succeeded ? "Success" : "Failed";
        dbpublishResult.AppendChild(messageElement);

        var pluginInfoElement = result.CreateElement("PluginInfo");
        pluginInfoElement.AppendChild(outputElement);

        var pluginNameElement = result.CreateElement("PluginName");
        // Normal results use this fixed plugin name, while the failure path in
        // PingDashboardService uses the queue name.
        pluginNameElement.InnerXml = "ImageProcessingService";
        pluginInfoElement.AppendChild(pluginNameElement);

        var pluginVersionElement = result.CreateElement("PluginVersion");
        pluginInfoElement.AppendChild(pluginVersionElement);

        var pluginStartElement = result.CreateElement("PluginStart");
        pluginStartElement.InnerXml = startDate;
        pluginInfoElement.AppendChild(pluginStartElement);

        var pluginEndElement = result.CreateElement("PluginEnd");
        pluginEndElement.InnerXml = DateTime.UtcNow.ToString("s", DateTimeFormatInfo.InvariantInfo);
        pluginInfoElement.AppendChild(pluginEndElement);

        dbpublishResult.AppendChild(pluginInfoElement);

        root.AppendChild(dbpublishResult);

        result.AppendChild(root);

        // A failure while building or sending the result is only logged, and the dashboard
        // receives nothing for this job.
        dashBoardService.HandleResult(jobId, result.InnerXml);
      }
      catch (Exception ex)
      {
        FileLogger.Logger.Error("Error handling result ", ex);
      }
    }

    /// <summary>
    /// Adds one entry per item, named by FileName, and skips zero-length content. Any exception is
    /// logged and gives false. File.Create replaces an existing file of the same name.
    /// </summary>
    private bool PackFilesForDownload(List<SitecoreItem> filesToDownload, string zipFileName)
    {
      var zpResult = false;

      try
      {
        using (var zip = new ZipFile())
        {
          foreach (var item in filesToDownload)
          {
            if (item.FileBytes.Length > 0)
            {
              zip.AddEntry(item.FileName, item.FileBytes);
            }
          }

          using (var file = File.Create(zipFileName))
          {
            zip.Save(file);
            IOCounters.PhysicalWrites.Increment();
          }
        }

        zpResult = true;
      }
      catch (Exception ex)
      {
        FileLogger.Logger.Error("FAILED Workflow error creating zip: " + ex.Message, ex);
      }

      return zpResult;
    }

    /// <summary>
    /// Makes up to four attempts with no delay between them. i is raised before each attempt, and a
    /// failure retries while i is at most 3. Trace: failures at i=1, 2 and 3 continue, and a
    /// failure at i=4 stops. An invalid URL also throws inside the try and counts as an attempt.
    /// Empty content, from failure or a zero-byte reply, sets error. The counter is raised in every
    /// case.
    /// </summary>
    private byte[] DownloadImage(string url, out bool error)
    {
      var fileContent = new byte[0];
      error = false;

      using (var webClient = new WebClient())
      {
        var i = 0;
        while (true)
        {
          try
          {
            i++;
            fileContent = webClient.DownloadData(new Uri(url));
            break;
          }
          catch (Exception ex)
          {
            FileLogger.Logger.Error(string.Format("Error when downloading {0}", url), ex);
            if (i <= 3)
            {
              continue;
            }
            break;
          }
        }
      }

      if (fileContent.Length <= 0)
      {
        FileLogger.Logger.Error(string.Format("Image can not be downloaded - {0}", url));
        error = true;
      }

      IOCounters.FilesDownloaded.Increment();

      return fileContent;
    }

    private void CheckImageWorkflow(MediaProcessingJob process, string operationType, ref SitecoreItem siteCoreItem, out string resultFileExtension)
    {
      resultFileExtension = string.Empty;
      try
      {
        if (operationType != "Download")
        {
          // Upload types other than the three listed leave ItemType unchanged.
          switch (process.UploadType)
          {
            case MediaUploadType.File:
              siteCoreItem.ItemType = UploadType.File;
              break;

            case MediaUploadType.Pdf:
              siteCoreItem.ItemType = UploadType.Pdf;
              break;

            case MediaUploadType.PrintImage:
              siteCoreItem.ItemType = UploadType.PrintImage;
              break;
          }
        }

        // The extension is taken once from the name at the start, so later steps that change the
        // name do not affect the ConvertHighRes extension test.
        var ext = Path.GetExtension(siteCoreItem.FileName).ToLower();

        if ((ext == ".pdf") || (ext == ".eps"))
        {
          siteCoreItem.UsePdf = true;
        }

        FileLogger.Logger.InfoFormat("START workflow check {0} for file {1} - {2} bytes", process.Name, siteCoreItem.FileName, siteCoreItem.FileBytes.Length);

        // Replaces the workflow's item list with a copy sorted by Priority. OrderBy is stable, so
        // items with equal priority keep their original order.
        process.Items = process.Items.OrderBy(o => o.Priority).ToList();

        foreach (var processItem in process.Items)
        {
          string errorMessage;
          switch (processItem.Type)
          {
            // The checks (file size, file type, page count and resolution) run even after an
            // earlier rejection and keep appending their messages. The transforms further down are
            // skipped once the item is rejected.
            case MediaProcessingJobItemType.FileSize:
              if (!CheckFileSize(processItem, siteCoreItem))
              {
                siteCoreItem.ProcessStatus += processItem.RejectedMessage;
                siteCoreItem.IsRejected = true;
              }

              break;

            case MediaProcessingJobItemType.FileType:
              if (!CheckInputFile(process.UploadType, processItem, ref siteCoreItem, out errorMessage))
              {
                siteCoreItem.IsRejected = true;
                siteCoreItem.ProcessStatus += processItem.RejectedMessage;
              }

              break;

            case MediaProcessingJobItemType.PagesCount:
              if (!CheckPagesCount(processItem, ref siteCoreItem))
              {
                siteCoreItem.ProcessStatus += processItem.RejectedMessage;
                siteCoreItem.IsRejected = true;
              }

              break;

            case MediaProcessingJobItemType.Resolution:
              if (!CheckInputResolution(processItem, ref siteCoreItem))
              {
                siteCoreItem.ProcessStatus += processItem.RejectedMessage;
                siteCoreItem.IsRejected = true;
              }

              break;

            case MediaProcessingJobItemType.ConvertHighRes:
              if (!siteCoreItem.IsRejected)
              {
                if ((ext.ToLower() == ".jpg") || (ext.ToLower() == ".tif"))
                {
                  ConvertHighRes(processItem, ref siteCoreItem, out resultFileExtension);
                }
              }

              break;

            case MediaProcessingJobItemType.Convert:
              if (!siteCoreItem.IsRejected)
              {
                ConvertTo(ref siteCoreItem, processItem);
              }

              break;

            case MediaProcessingJobItemType.ChangeResolution:
              if (!siteCoreItem.IsRejected)
              {
                if (!ChangeResolutionDpi(processItem, ref siteCoreItem))
                {
                  siteCoreItem.ProcessStatus += processItem.RejectedMessage;
                  siteCoreItem.IsRejected = true;
                }
              }

              break;

            case MediaProcessingJobItemType.ColorConvert:
              if (!siteCoreItem.IsRejected)
              {
                ConvertColors(ref siteCoreItem, processItem);
              }

              break;

            case MediaProcessingJobItemType.ProportionalResize:
              if (!siteCoreItem.IsRejected)
              {
                ProportionalResize(ref siteCoreItem, processItem);
              }

              break;

            case MediaProcessingJobItemType.Crop:
              if (!siteCoreItem.IsRejected)
              {
                Crop(ref siteCoreItem, processItem);
              }

              break;
          }
        }

        // Items that are not File uploads must also have their original size read successfully.
        // Otherwise they are rejected with whatever status is already set.
        if (!siteCoreItem.IsRejected && process.UploadType != MediaUploadType.File && !InitOriginalSize(ref siteCoreItem))
        {
          siteCoreItem.IsRejected = true;
        }
      }
      catch (Exception ex)
      {
        // An exception from any step, including those rethrown by the helpers, replaces the
        // accumulated status with failedMessage.
        siteCoreItem.IsRejected = true;
        siteCoreItem.ProcessStatus = failedMessage;
        FileLogger.Logger.InfoFormat("FAILED Workflow check error - Process check :{0}", ex.Message + string.Empty + ex.StackTrace + " " + (ex.InnerException != null ? ex.InnerException.Message : string.Empty));
      }
    }

    /// <summary>
    /// Delegates to the provider. When the provider returns false, the caller marks the item
    /// rejected. When it throws, the item is rejected here with failedMessage, and the method
    /// returns false.
    /// </summary>
    private bool InitOriginalSize(ref SitecoreItem sitecoreItem)
    {
      try
      {
        if (imageProcessing.InitOriginalSize(ref sitecoreItem))
        {
          return true;
        }
      }
      catch (Exception ex)
      {
        sitecoreItem.IsRejected = true;
        sitecoreItem.ProcessStatus = failedMessage;
        FileLogger.Logger.InfoFormat("FAILED Workflow check error - InitOriginalSize :{0}", ex.Message + string.Empty + ex.StackTrace + " " + (ex.InnerException != null ? ex.InnerException.Message : string.Empty));
      }

      return false;
    }

    /// <summary>
    /// Reads "upper limit file size" and cuts it before " mb". For example, "5 mb" gives IndexOf 1
    /// and the substring "5 ", which parses as 5. The match is ordinal and case-sensitive, so "5
    /// MB" fails to parse. A missing or unparseable value passes 0.
    /// </summary>
    private bool CheckFileSize(MediaProcessingJobItem processItem, SitecoreItem siteCoreItem)
    {
      var mb = string.Empty;

      try
      {
        mb = processItem.Checks.ContainsKey("upper limit file size") ? processItem.Checks["upper limit file size"] : string.Empty;
        double size;

        var mbLength = mb.IndexOf(" mb", StringComparison.Ordinal);
        var fSize = mb;

        if (mbLength > 0)
        {
          fSize = mb.Substring(0, mbLength + 1);
        }

        double.TryParse(fSize, out size);

        return imageProcessing.CheckFileSize(size, siteCoreItem);
      }
      catch
      {
        FileLogger.Logger.InfoFormat("CheckFileSize failed upper limit file size " + mb);
        throw;
      }
    }

    /// <summary>
    /// A PDF under the PrintImage upload type fails when the provider has no PDF support. Other
    /// upload types skip the IsImage test and go straight to the provider's extension check against
    /// the item's Checks. The caller ignores msg and appends the item's RejectedMessage instead.
    /// </summary>
    private bool CheckInputFile(MediaUploadType uploadType, MediaProcessingJobItem checkInputFile, ref SitecoreItem siteCoreItem, out string msg)
    {
      msg = string.Empty;
      var ext = Path.GetExtension(siteCoreItem.FileName).ToLower();

      if ((ext == ".pdf") && (uploadType == MediaUploadType.PrintImage) && !imageProcessing.PdfSupported)
      {
        FileLogger.Logger.Info("PDF Not supported");
        msg += " failed";
        return false;
      }

      if (uploadType != MediaUploadType.PrintImage || imageProcessing.IsImage(ref siteCoreItem))
      {
        msg += @"checked ";
        return imageProcessing.CheckInputFile(checkInputFile.Checks, siteCoreItem.FileName, ref msg);
      }

      msg += " failed";
      return false;
    }

    /// <summary>
    /// Fails at once when the provider lacks PDF support, whatever the file type. TryParse sets
    /// count to 0 when "count" is missing or not an integer, so the initial 1 is never used.
    /// </summary>
    private bool CheckPagesCount(MediaProcessingJobItem processItem, ref SitecoreItem siteCoreItem)
    {
      if (!imageProcessing.PdfSupported)
      {
        FileLogger.Logger.Info("PDF Not supported");
        return false;
      }

      var count = 1;

      try
      {
        int.TryParse(processItem.Checks.ContainsKey("count") ? processItem.Checks["count"] : string.Empty, out count);
      }
      catch
      {
        FileLogger.Logger.InfoFormat("Pages count check failed; count = " + count);
        throw;
      }

      return imageProcessing.CheckPagesCount(count, ref siteCoreItem);
    }

    /// <summary>
    /// A missing or unparseable bound becomes 0 before both bounds are passed to the provider.
    /// </summary>
    private bool CheckInputResolution(MediaProcessingJobItem processItem, ref SitecoreItem siteCoreItem)
    {
      double lowerBoundResolution = 0;
      double upperBoundResolution = 0;

      try
      {
        double.TryParse(processItem.Checks.ContainsKey("lower limit resolution") ? processItem.Checks["lower limit resolution"] : string.Empty, out lowerBoundResolution);
        double.TryParse(processItem.Checks.ContainsKey("upper limit resolution") ? processItem.Checks["upper limit resolution"] : string.Empty, out upperBoundResolution);

        return imageProcessing.CheckForResolution(siteCoreItem, lowerBoundResolution, upperBoundResolution);
      }
      catch
      {
        FileLogger.Logger.InfoFormat(string.Format("CheckInputResolution failed lower limit resolution: {0} upper limit resolution: {1}", lowerBoundResolution, upperBoundResolution));
        throw;
      }
    }

    /// <summary>
    /// Transparency is on only for the exact value "Yes". A false return from the provider appends
    /// the item's rejection message. An exception is logged and rethrown to CheckImageWorkflow.
    /// </summary>
    private void ConvertTo(ref SitecoreItem siteCoreItem, MediaProcessingJobItem processItem)
    {
      var format = string.Empty;
      var transparent = false;
      try
      {
        try
        {
          var transparency = processItem.Checks.ContainsKey("transparency") ? processItem.Checks["transparency"] : string.Empty;
          transparent = transparency == "Yes";
        }
        catch (Exception)
        {
        }

        format = processItem.Checks.ContainsKey("format") ? processItem.Checks["format"] : string.Empty;
        if (!imageProcessing.ConvertToJpgOrGif(transparent, format, ref siteCoreItem))
        {
          siteCoreItem.ProcessStatus += processItem.RejectedMessage;
          siteCoreItem.IsRejected = true;
        }
      }
      catch
      {
        FileLogger.Logger.InfoFormat("ConvertTo failed transparency: " + transparent + " format: " + format);
        throw;
      }
    }

    /// <summary>
    /// A non-integer "resolution dpi" value, or an exception from the provider, gives false. The
    /// caller then appends RejectedMessage instead of using failedMessage.
    /// </summary>
    private bool ChangeResolutionDpi(MediaProcessingJobItem processItem, ref SitecoreItem siteCoreItem)
    {
      var resolutionDpi = string.Empty;

      try
      {
        resolutionDpi = processItem.Checks.ContainsKey("resolution dpi") ? processItem.Checks["resolution dpi"] : string.Empty;
        try
        {
          int resolution;
          if (!int.TryParse(resolutionDpi, out resolution))
          {
            return false;
          }

          return imageProcessing.ChangeResolution(resolution, ref siteCoreItem);
        }
        catch
        {
          return false;
        }
      }
      catch
      {
        FileLogger.Logger.InfoFormat("CheckInputResolutionDpi failed resolution dpi " + resolutionDpi);
        throw;
      }
    }

    /// <summary>
    /// Converts to the "to" target using the ICC profile path, with the high-res flag off, and the
    /// resulting extension is discarded. On an exception it appends RejectedMessage and rethrows,
    /// and the catch in CheckImageWorkflow then replaces the whole status with failedMessage.
    /// </summary>
    private void ConvertColors(ref SitecoreItem siteCoreItem, MediaProcessingJobItem processItem)
    {
      var to = string.Empty;
      string resultFileExtension;

      try
      {
        to = processItem.Checks.ContainsKey("to") ? processItem.Checks["to"] : string.Empty;

        imageProcessing.ColorConverter(to, processItem.RejectedMessage, ref siteCoreItem, false, out resultFileExtension, Properties.Settings.Default.IccProfilePath);
      }
      catch
      {
        siteCoreItem.IsRejected = true;
        siteCoreItem.ProcessStatus += processItem.RejectedMessage;
        FileLogger.Logger.InfoFormat("ConvertColors failed to: " + to);
        throw;
      }
    }

    /// <summary>
    /// Same conversion with the high-res flag on. The extension it returns flows back to the saved
    /// image.
    /// </summary>
    private void ConvertHighRes(MediaProcessingJobItem processItem, ref SitecoreItem siteCoreItem, out string resultFileExtension)
    {
      var to = string.Empty;

      try
      {
        to = processItem.Checks.ContainsKey("to") ? processItem.Checks["to"] : string.Empty;
        imageProcessing.ColorConverter(to, processItem.RejectedMessage, ref siteCoreItem, true, out resultFileExtension, Properties.Settings.Default.IccProfilePath);
      }
      catch
      {
        FileLogger.Logger.InfoFormat("ConvertColors failed to: " + to);
        throw;
      }
    }

    /// <summary>
    /// Width and height are passed to the provider as strings, and "0" replaces a missing or empty
    /// value. "use smallest side" is on only for "1".
    /// </summary>
    private void ProportionalResize(ref SitecoreItem siteCoreItem, MediaProcessingJobItem processItem)
    {
      var width = string.Empty;
      var height = string.Empty;

      try
      {
        width = processItem.Checks.ContainsKey("width") ? processItem.Checks["width"] : string.Empty;
        height = processItem.Checks.ContainsKey("height") ? processItem.Checks["height"] : string.Empty;
        var usesmallestside = processItem.Checks.ContainsKey("use smallest side") && processItem.Checks["use smallest side"] == "1";
        width = !string.IsNullOrEmpty(width) ? width : "0";
        height = !string.IsNullOrEmpty(height) ? height : "0";

        imageProcessing.ResizeImageProportional(width, height, usesmallestside, processItem.RejectedMessage, ref siteCoreItem);
      }
      catch
      {
        FileLogger.Logger.InfoFormat("ProportionalResize failed width: " + width + " height: " + height);
        throw;
      }
    }

    /// <summary>
    /// Uses the same "0" defaults as the resize, with no smallest-side option. The strings reach
    /// the provider unparsed.
    /// </summary>
    private void Crop(ref SitecoreItem siteCoreItem, MediaProcessingJobItem processItem)
    {
      var width = string.Empty;
      var height = string.Empty;

      try
      {
        width = processItem.Checks.ContainsKey("width") ? processItem.Checks["width"] : string.Empty;
        height = processItem.Checks.ContainsKey("height") ? processItem.Checks["height"] : string.Empty;
        width = !string.IsNullOrEmpty(width) ? width : "0";
        height = !string.IsNullOrEmpty(height) ? height : "0";

        imageProcessing.CropImage(width, height, processItem.RejectedMessage, ref siteCoreItem);
      }
      catch
      {
        FileLogger.Logger.InfoFormat("Crop failed width: " + width + " height: " + height);
        throw;
      }
    }
  }
}
