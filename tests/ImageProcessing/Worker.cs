/*
 * Runs the image worker through the dashboard against a small MediaService hosted at SiteUrl. The
 * hosted Site returns whatever job the test sets and records every converted image it is sent.
 * Upload and Download build the job XML that the site would send, with files taken from a
 * temporary folder that Image fills. Run empties the dashboard queues, writes the job into the
 * image processing queue and calls PingDashboardService, then reads the single result from
 * Results. Dispose closes the host and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Xml;
using Sitecore.PriveVo.DashBoardServer;
using Sitecore.PriveVo.ImageProcessing;
using Sitecore.PriveVo.Models.ProcessingJobs;

namespace Sitecore.PriveVo.Tests.ImageProcessing
{
    /// <summary>
    /// The worker between the dashboard (hosted by DashBoardTests.Host at the address of the
    /// tests' App.config) and the tests' own site: the dashboard hands it a job from its queue and takes
    /// its result; the site's MediaService, at the job's ServiceUrl, gives the processing job and
    /// stores what the worker converted.
    /// </summary>
    public sealed class Worker : IDisposable
    {
        /// <summary>
        /// The host listens here, and Upload and Download use it as the job's ServiceUrl unless a
        /// test gives another one.
        /// </summary>
        public const string SiteUrl = "http://127.0.0.1:18080/PriveVo/Services/MediaService.svc";

        /// <summary>
        /// One object serves every call, so a test can read Job and Images on this field after a
        /// run.
        /// </summary>
        public readonly Site MediaService = new Site();
        /// <summary>
        /// A new folder for each Worker, so that Dispose can delete it whole.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "PriveVoWorker" + Guid.NewGuid().ToString("N"));
        private readonly ServiceHost siteHost;

        public Worker()
        {
            Directory.CreateDirectory(Folder);
            // 1 << 24 is 16,777,216 bytes, well above WCF's defaults, so that image bytes sent to
            // AddConvertedImage fit in a message and in its arrays.
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = 1 << 24 };
            binding.ReaderQuotas.MaxArrayLength = 1 << 24;
            // Hosting an existing object is only allowed when the service is marked
            // InstanceContextMode.Single, as Site is.
            siteHost = new ServiceHost(MediaService);
            siteHost.AddServiceEndpoint(typeof(Site), binding, SiteUrl);
            siteHost.Open();
        }

        /// <summary>Writes an image made of two colours to a file and returns its path.</summary>
        public string Image(string name, int width, int height, ImageFormat format, Color background)
        {
            var path = Path.Combine(Folder, name);
            using (var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(background);
                    // The red rectangle is half the image's size and centred, so 100 by 80 gives a
                    // 50 by 40 rectangle at (25, 20).
                    graphics.FillRectangle(Brushes.Red, width / 4, height / 4, width / 2, height / 2);
                }

                bitmap.Save(path, format);
            }

            return path;
        }

        public static MediaProcessingJob Job(params MediaProcessingJobItem[] items)
        {
            // Each job gets a new ID; the success and failure texts are format strings.
            return new MediaProcessingJob
            {
                ID = Guid.NewGuid(), UploadType = MediaUploadType.PrintImage, Items = new List<MediaProcessingJobItem>(items),
                SubProcessLists = new List<MediaProcessingJob>(), JobSuccess = "Done for {0}", JobFailure = "Failed for {0}",
                ProcessingSuccess = "processed", ProcessingFailure = "not processed"
            };
        }

        /// <summary>An upload job, as the site's FileService sends it, for the image at the path.</summary>
        public XmlDocument Upload(string path, params MediaProcessingJobItem[] items)
        {
            return Upload(path, Job(items));
        }

        public XmlDocument Upload(string path, MediaProcessingJob job, string serviceUrl = SiteUrl)
        {
            // {0} is the file name, {1} the job's ID written as WorkFlowID, {2} the local path and
            // {3} the path as a file URI.
            var file = "<File><Name>{0}</Name><OriginalFileName>{0}</OriginalFileName><SitecorePath>/sitecore/media library/Images</SitecorePath>" +
                "<WorkFlowID>{1}</WorkFlowID><ClientLanguage>en</ClientLanguage><ContentLanguage>en</ContentLanguage><UserId>sitecore\\editor</UserId>" +
                "<ServerLocalPath>{2}</ServerLocalPath><DownloadUrl>{3}</DownloadUrl></File>";
            return Run("<Files><UserEmail>editor@example.org</UserEmail>" + string.Format(file, Path.GetFileName(path), job.ID, path, new Uri(path)) + "</Files>", job, serviceUrl);
        }

        /// <summary>A download job, as the site's MediaService sends it, for the images at the paths.</summary>
        public XmlDocument Download(string storePath, MediaProcessingJob job, params string[] paths)
        {
            // The file list for a download job: the store path and URL come first, then one File
            // per path, and the operation type and session come last.
            var files = new StringBuilder("<Files><UserEmail>editor@example.org</UserEmail><DownloadHandler>/PriveVo/Handlers/DownloadHandler.ashx</DownloadHandler>");
            files.AppendFormat("<ImageJobStorePath>{0}</ImageJobStorePath><ImageJobStoreUrl>/PriveVo/Files</ImageJobStoreUrl>", storePath);
            foreach (var path in paths)
            {
                // Each file gets a new ItemId and the job's ID as its WorkFlowID.
                files.AppendFormat("<File><Name>{0}</Name><ItemId>{1}</ItemId><WorkFlowID>{2}</WorkFlowID><ClientLanguage>en</ClientLanguage><ContentLanguage>en</ContentLanguage>" +
                    "<ServerLocalPath>{3}</ServerLocalPath><DownloadUrl>{4}</DownloadUrl></File>", Path.GetFileName(path), Guid.NewGuid(), job.ID, path, new Uri(path));
            }

            files.Append("<OperationType>Download</OperationType><UserId>sitecore\\editor</UserId><SessionId>s1</SessionId></Files>");
            return Run(files.ToString(), job, SiteUrl);
        }

        /// <summary>Puts a job into the worker's dashboard queue, as the dashboard's scheduler does, lets the
        /// worker take it, and returns the result it handed back.</summary>
        private XmlDocument Run(string files, MediaProcessingJob job, string serviceUrl)
        {
            // The job is set before the run so that GetMediaProcessingJobByID returns it, and
            // Images is cleared so that only this run's images remain.
            MediaService.Job = job;
            MediaService.Images.Clear();
            // With all queues empty, Results can only hold this run's result, which Single below
            // expects.
            DashBoard.DashBoardTests.EmptyQueues();
            var queues = new MSMQFunctions();
            // Priority 5 and a group named Upload_1, with the file list as the XmlSource param.
            queues.WriteMessage(QueueNames.ImageProcessingService, 5, string.Format(
                "<Job><Groupname>Upload_1</Groupname><ServiceInfo><Name/><Start>2024-01-01T10:00:00</Start><End/></ServiceInfo><JobID/><Service><ServiceUrl>{0}</ServiceUrl></Service>" +
                "<Params><Param Type=\"ServiceType\" Value=\"ImageProcessingService\"/><Param Type=\"XmlSource\">{1}</Param></Params><Result/></Job>", serviceUrl, files));

            // Run reads Results right after this call and expects the one result to be there
            // already.
            Utilities.GetInstance().PingDashboardService(null);

            var result = new XmlDocument();
            result.LoadXml((string)queues.GetAllMessages(QueueNames.Results).Single().Body);
            return result;
        }

        /// <summary>The line the result gives for each file.</summary>
        public static string Status(XmlDocument result)
        {
            // Returns only the text of the first OutputFile/File.
            return result.SelectSingleNode("//OutputFile/File").InnerText;
        }

        public void Dispose()
        {
            siteHost.Close();
            Directory.Delete(Folder, true);
        }

        /// <summary>The part of the site's MediaService the worker calls.</summary>
        [ServiceContract(Namespace = "http://sitecore.net/privevo/", Name = "MediaService")]
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        public class Site
        {
            public MediaProcessingJob Job;
            public readonly List<Stored> Images = new List<Stored>();

            [OperationContract]
            public string GetQualifiedUserName(string userId)
            {
                // For example, "sitecore\editor" becomes "sitecore_editor".
                return userId.Replace('\\', '_');
            }

            [OperationContract]
            public string GetFullName(string userId)
            {
                return "Ed Itor";
            }

            [OperationContract]
            public string GetWarningMessage(string path, string userName, string clientLanguage)
            {
                return "{0}: {1}";
            }

            [OperationContract]
            public MediaProcessingJob GetMediaProcessingJobByID(string jobId, string language)
            {
                // Ignores both arguments and returns the job set by Run.
                return Job;
            }

            [OperationContract]
            public string AddConvertedImage(byte[] bytesArray, string fileName, string parentItemPath, string clientLanguage, string contentLanguage, string originalFilePath, string processID, string processStatus, string metaFields, string iccImageName, string userID, bool deleteFiles, string previewExt, byte[] highResBytesArray, string referencedItemID, bool noReplace, string highResExtension, int originalWidth, int originalHeight)
            {
                // Keeps the arguments the tests check and answers with a new ID for each image.
                Images.Add(new Stored { Bytes = bytesArray, FileName = fileName, ParentItemPath = parentItemPath, MetaFields = metaFields, NoReplace = noReplace, OriginalWidth = originalWidth, OriginalHeight = originalHeight });
                return Guid.NewGuid().ToString();
            }
        }

        public class Stored
        {
            public byte[] Bytes;
            public string FileName;
            public string ParentItemPath;
            public string MetaFields;
            public bool NoReplace;
            public int OriginalWidth;
            public int OriginalHeight;

            public Bitmap Image
            {
                // Each read decodes Bytes into a new Bitmap, which the caller must dispose.
                get { return new Bitmap(new MemoryStream(Bytes)); }
            }
        }
    }
}
