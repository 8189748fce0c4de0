/*
 * Builds a group message with one job the way SoapHelper does, and sends it to
 * DashBoardWebService. Scheduled's distribution runs until the group waits in the Scheduled queue.
 * The test then takes the job from the image processing queue, reports a success result for it,
 * and runs ResultHandler until the Results queue is empty. Finally it checks the group's counts.
 * The queues are emptied first so that only this test's messages are counted, and the DashBoard
 * collection keeps xUnit from running it in parallel with the other dashboard tests.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Messaging;
using System.Xml;
using Sitecore.PriveVo.DashBoardServer;
using Sitecore.PriveVo.PublishingEngine.Helpers;
using Sitecore.PriveVo.Tests.DashBoard;
using Xunit;

namespace Sitecore.PriveVo.Tests.PublishingEngine
{
    // The group message the site's uploads and conversions send (SoapHelper), through the dashboard.
    [Collection("DashBoard")]
    public class SoapXmlHelperTests
    {
        /// <summary>
        /// Carried through the job into its Service/ServiceUrl node.
        /// </summary>
        private const string ServiceUrl = "http://127.0.0.1:8080/PriveVo/Services/MediaService.svc";

        [Fact]
        public void TheDashboardQueuesTheJobWithItsParamsAndCountsItsResultInTheGroup()
        {
            DashBoardTests.EmptyQueues();
            var msmq = new MSMQFunctions();

            // As SoapHelper.SendSoapMessage builds and sends it.
            var document = new XmlDataDocument();
            var group = SoapXmlHelper.CreateGroupNode(document, "editor", "editor", "sitecore\\editor", DateTime.Now.ToString("s", DateTimeFormatInfo.InvariantInfo), "Email", "editor@privevo.local", string.Empty, "Upload finished", string.Empty, string.Empty, string.Empty, "HTML");
            // The "1" argument comes back as the queued message's priority.
            var job = SoapXmlHelper.CreateJobNode(document, "editor", "1", QueueNames.ImageProcessingService, "ProcessImages", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "<Files><File><Name>photo.jpg</Name></File></Files>", string.Empty, ServiceUrl);
            SoapXmlHelper.AddJobNode(document, group, job);
            var dashboard = new DashBoardWebService();
            // The send takes the group as text, with a utf-16 XML declaration prepended to its
            // OuterXml.
            Assert.Equal("Success", dashboard.Send("<?xml version=\"1.0\" encoding=\"utf-16\" ?>" + group.OuterXml));

            var scheduled = new Scheduled();
            // RunUntil is given the worker, its stop method and the condition to wait for.
            DashBoardTests.RunUntil(scheduled.Distribute, scheduled.StopRunning, () => msmq.GetAllMessages(QueueNames.Scheduled).Length == 1);
            var queued = Assert.Single(msmq.GetAllMessages(QueueNames.ImageProcessingService));
            Assert.Equal((MessagePriority)1, queued.Priority);
            var taken = new XmlDocument();
            taken.LoadXml(dashboard.ReceiveJob(QueueNames.ImageProcessingService));
            // The group name read back starts with the user's name followed by an underscore.
            Assert.StartsWith("editor_", taken.SelectSingleNode("/Job/Groupname").InnerText);
            Assert.Equal("ProcessImages", taken.SelectSingleNode("/Job/Params/Param[@Type='Method']/@Value").Value);
            Assert.Equal("photo.jpg", taken.SelectSingleNode("/Job/Params/Param[@Type='XmlSource']/Files/File/Name").InnerText);
            Assert.Equal(ServiceUrl, taken.SelectSingleNode("/Job/Service/ServiceUrl").InnerText);

            // The result is reported under the JobID read from the taken job.
            dashboard.HandleResult(taken.SelectSingleNode("/Job/JobID").InnerText, "<Result><DBPublishResult><Message>Success</Message></DBPublishResult></Result>");
            var handler = new ResultHandler();
            DashBoardTests.RunUntil(handler.StartLogging, handler.StopRunning, () => msmq.GetAllMessages(QueueNames.Results).Length == 0);
            var counted = new XmlDocument();
            counted.LoadXml((string)msmq.GetAllMessages(QueueNames.Scheduled).Single().Body);
            // The one successful result is counted in the group kept in the Scheduled queue, with
            // no failures.
            Assert.Equal("1", counted.SelectSingleNode("//General/SucceededMsgs").InnerText);
            Assert.Equal("0", counted.SelectSingleNode("//General/FailedMsgs").InnerText);
        }
    }
}
