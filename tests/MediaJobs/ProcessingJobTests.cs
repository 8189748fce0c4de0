/*
 * Checks the processing-job model that the provider reads from the site's content, and the groups
 * it sends to the dashboard when images are handed in for conversion or download. Each test runs
 * inside SiteFolder.Run and Library.AsEditor, so the provider works on the site's items as the
 * editor. Dashboard implements the dashboard's SOAP service in process: Open hosts it once on a
 * loopback port and points SoapHelper's client at it, Send keeps every group it receives keyed by
 * session, and the tests read those groups back through Group. The CreateSoapMessage tests call
 * Open first so that the message has a listener to reach.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Xml;
using Sitecore.PriveVo.DashBoardClient;
using Sitecore.PriveVo.Models.ProcessingJobs;
using Sitecore.PriveVo.WebServices.Helpers;
using Xunit;

namespace Sitecore.PriveVo.Tests.MediaJobs
{
    // The processing jobs under Files Processing, and the convert and download jobs MediaService hands to the dashboard.
    public class ProcessingJobTests
    {
        /// <summary>
        /// ID of the Web Image job; the convert test also sends it as the file's WorkFlowID.
        /// </summary>
        private const string WebImage = "{3A5D449B-0A14-4B17-AF4A-77BC78A1BA49}";

        [Fact]
        public void UploadJobsAreTheJobsUnderUploadWithTheirStepsInOrder()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                // Assert.Single fails unless exactly one job sits under Upload.
                var job = Assert.Single(Library.Provider.GetMediaProcessingJobs("en", ProcessingJobType.Upload));

                Assert.Equal("Print Image", job.Name);
                Assert.Equal(MediaUploadType.PrintImage, job.UploadType);
                Assert.Equal(new Guid("{7993CE67-193E-410E-AB02-BA9F989BAB75}"), job.WorkflowID);
                Assert.Equal(new[] { "App_Data/Media/HighRes", "App_Data/Media/LowRes" }, new[] { job.HighResFilePath, job.LowResFilePath });
                // Each step is shown as its type plus the one check it has among the four keys
                // picked; Single fails if a step has none or several of them, and the array order
                // is the steps' order.
                Assert.Equal(new[] { "FileSize upper limit file size=10 mb", "FileType png=1", "Convert format=jpg", "ProportionalResize width=800" },
                    job.Items.Select(i => i.Type + " " + i.Checks.Where(c => c.Key == "upper limit file size" || c.Key == "png" || c.Key == "format" || c.Key == "width").Select(c => c.Key + "=" + c.Value).Single()));
                // Only the last line of the description is compared.
                Assert.Equal("JPEG preview", job.Description.Split('\n').Last());
            }));
        }

        [Fact]
        public void MediaProcessingJobByIDIsTheJobWithItsSettings()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                var job = Library.Provider.MediaProcessingJobByID(WebImage, "en");

                // Compared as one object array because the settings mix strings and booleans.
                Assert.Equal(new object[] { "Web Image", true, "Web", false, "converted" }, new object[] { job.Name, job.IsForWeb, job.UploadFolder, job.StoreHighRes, job.ProcessingSuccess });
            }));
        }

        [Fact]
        public void CreateSoapMessageHandsAConvertJobWithTheImagesFileToTheDashboard()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                // {0} is filled below with the Brochures folder's ID in B format, which has
                // braces.
                var files = "<Files><File><Name>Cover.jpg</Name><ItemId>{C4BB42F1-BCD9-4FFC-9988-452BFDFB2C05}</ItemId><SitecorePath>{0}</SitecorePath><WorkFlowID>" + WebImage
                    + "</WorkFlowID><ClientLanguage>fr</ClientLanguage><ContentLanguage>en</ContentLanguage></File></Files>";

                Dashboard.Open();

                // true asks for an upload, which yields a Convert job; "Success" is the reply Send
                // returns.
                Assert.Equal("Success", Library.Provider.CreateSoapMessage("editor", "en", "s1", files.Replace("{0}", Library.Id(Library.Images + "Brochures").ToString("B")), true));

                var group = Dashboard.Group("s1");
                // The address and subject are not in the Files XML; the provider adds them.
                Assert.Equal(new[] { "editor@localhost", "PriveVo image conversion" }, new[] { group.SelectSingleNode("//Logging/Email/Address").InnerText, group.SelectSingleNode("//Logging/Email/Subject").InnerText });
                Assert.Equal("ImageProcessingService", group.SelectSingleNode("//Job/Params/Param[@Type='ServiceType']/@Value").Value);
                var job = group.SelectSingleNode("//Job/Params/Param[@Type='XmlSource']/Files");
                // ClientLanguage comes back en although the file sent fr.
                Assert.Equal(new[] { "Convert", "sitecore\\editor", "s1", "en" }, new[] { "OperationType", "UserId", "SessionId", "File/ClientLanguage" }.Select(n => job.SelectSingleNode(n).InnerText));
                var file = job.SelectSingleNode("File/ServerLocalPath").InnerText;
                // The provider adds the server's local path of the image; it must be absolute and
                // must exist, and the path is shown if the check fails.
                Assert.True(Path.IsPathRooted(file) && File.Exists(file), file);
            }));
        }

        [Fact]
        public void CreateSoapMessageMakesADownloadJobWhenNotToUpload()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                Dashboard.Open();

                Library.Provider.CreateSoapMessage("editor", "en", "s2", "<Files><File><Name>Logo.png</Name><ItemId>{9F1DCC5E-359C-48F5-9922-F82F99546166}</ItemId><WorkFlowID>{F3B6240C-556D-480C-AC3A-D3A5A582B184}</WorkFlowID></File></Files>", false);

                // With upload false the operation type is Download.
                Assert.Equal("Download", Dashboard.Group("s2").SelectSingleNode("//Files/OperationType").InnerText);
            }));
        }

        // The dashboard's web service, at a free port on this machine, as the site's dashboard client reaches it
        // (opened once: the client keeps its first address); the groups it was sent, by the session of their job.
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
        public class Dashboard : IDashBoardWebService
        {
            /// <summary>
            /// Static, so Group can reach the groups without an instance; keyed by SessionId, so a
            /// later send for the same session replaces the earlier one.
            /// </summary>
            private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, XmlDocument> Groups = new System.Collections.Concurrent.ConcurrentDictionary<string, XmlDocument>();

            /// <summary>
            /// Null until the first Open; once it is set, later calls to Open do nothing.
            /// </summary>
            private static ServiceHost host;

            public static void Open()
            {
                // The lock makes concurrent calls to Open create a single host.
                lock (Groups)
                {
                    if (host == null)
                    {
                        // Port 0 lets the system pick a free port; the listener is stopped
                        // straight away so that the ServiceHost can bind that port.
                        var listener = new TcpListener(IPAddress.Loopback, 0);
                        listener.Start();
                        var address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/DashBoardWebService";
                        listener.Stop();
                        // Groups carry the Files XML as a string, so both the message size and the
                        // string content limit are raised to 1 MB.
                        var binding = new BasicHttpBinding { MaxReceivedMessageSize = 1 << 20 };
                        binding.ReaderQuotas.MaxStringContentLength = 1 << 20;
                        host = new ServiceHost(new Dashboard());
                        host.AddServiceEndpoint(typeof(IDashBoardWebService), binding, address);
                        host.Open();
                        SoapHelper.DashBoardWebService.Endpoint.Address = new EndpointAddress(address);
                    }
                }
            }

            public static XmlDocument Group(string session)
            {
                // Throws KeyNotFoundException if no group was sent for the session.
                return Groups[session];
            }

            public string Send(string xmlString)
            {
                var group = new XmlDocument();
                group.LoadXml(xmlString);
                // The first SessionId under Files keys the group.
                Groups[group.SelectSingleNode("//Files/SessionId").InnerText] = group;
                return "Success";
            }

            public bool HasJob(string serviceType)
            {
                // Not used by these tests; it reports that no job is waiting.
                return false;
            }

            public string ReceiveJob(string serviceType)
            {
                return string.Empty;
            }

            public string HandleResult(string jobID, string xmlResultString)
            {
                return string.Empty;
            }
        }
    }
}
