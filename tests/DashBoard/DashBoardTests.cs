/*
 * Tests the dashboard's path for a job group over its message queues. A group sent through the web
 * service lands in Schedule. The scheduler loop splits it into one message per job in the
 * service's queue and a group message in Scheduled. A worker takes a job with ReceiveJob and
 * returns it with HandleResult, the result handler merges each result back into its group, and the
 * task logger mails, logs and counts finished groups. Each test starts from empty queues, builds
 * its XML with Group, Job and Result, runs one server loop through RunUntil and then reads the
 * queues back.
 */
namespace Sitecore.PriveVo.Tests.DashBoard
{
    using System;
    using System.Configuration;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Messaging;
    using System.Threading;
    using System.Xml;
    using Sitecore.PriveVo.DashBoardClient;
    using Sitecore.PriveVo.DashBoardServer;
    using Xunit;

    /// <summary>
    /// The dashboard's jobs, through its web service (hosted as the server hosts it, called through
    /// the client) and its scheduler, result handler and task logger threads.
    /// </summary>
    [Collection("DashBoard")]
    public class DashBoardTests : IClassFixture<DashBoardTests.Host>
    {
        /// <summary>
        /// Short name for the queue the scheduler sends the test jobs to; EmptyQueues clears it
        /// along with the dashboard's own queues.
        /// </summary>
        private const string ImageProcessingService = QueueNames.ImageProcessingService;

        /// <summary>
        /// The folder where the task logger tests look for the group log and Statistics.Xml; it is
        /// read from the tests' config, like the server's setting.
        /// </summary>
        private static readonly string LogFolder = ConfigurationManager.AppSettings["PriveVo.DBServer.LogFolder"];

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with the log folder
        /// present and all queues empty.
        /// </summary>
        public DashBoardTests()
        {
            Directory.CreateDirectory(LogFolder);
            EmptyQueues();
        }

        /// <summary>
        /// Empties the dashboard's queues, which the tests of the DashBoard collection share.
        /// </summary>
        internal static void EmptyQueues()
        {
            // CreateQueue comes before reading each queue, so a queue that does not exist yet can
            // still be read and emptied.
            var msmq = new MSMQFunctions();
            foreach (var name in new[] { QueueNames.Schedule, QueueNames.Scheduled, QueueNames.SendJobs, QueueNames.Results, QueueNames.FailedJobs, ImageProcessingService })
            {
                msmq.CreateQueue(name, false);
                // Queue takes a snapshot of the messages, and each one is then received by its ID,
                // which takes it off the queue.
                foreach (var message in Queue(name))
                {
                    msmq.RecieveMessageByID(name, message.Id);
                }
            }
        }

        [Fact]
        public void SendPutsTheGroupIntoSchedule()
        {
            // A start of now in the sortable "s" format, no interval, zero counts and one job that
            // has no group name and an empty ServiceInfo, as a client sends it.
            var group = Group(DateTime.Now.ToString("s", DateTimeFormatInfo.InvariantInfo), string.Empty, 0, 0, 0, Job(string.Empty, string.Empty));

            using (var client = new DashBoardWebServiceClient())
            {
                Assert.Equal("Success", client.Send(group));
            }

            // Exactly one message, with the sent string as its body, at the lowest priority.
            var scheduled = Assert.Single(Queue(QueueNames.Schedule));
            Assert.Equal(group, scheduled.Body);
            Assert.Equal(MessagePriority.Lowest, scheduled.Priority);
        }

        [Fact]
        public void SchedulerSendsEachJobToItsServiceQueueAndTheGroupToScheduled()
        {
            // The service object is called directly, without the hosted endpoint, only to put the
            // group into Schedule.
            new DashBoardWebService().Send(Group(DateTime.Now.ToString("s", DateTimeFormatInfo.InvariantInfo), string.Empty, 0, 0, 0, Job(string.Empty, string.Empty)));

            var scheduled = new Scheduled();
            // Distribute runs until the group message reaches Scheduled.
            RunUntil(scheduled.Distribute, scheduled.StopRunning, () => Queue(QueueNames.Scheduled).Length == 1);

            var job = Assert.Single(Queue(ImageProcessingService));
            // The job message's priority, 5, is the same as the Priority param of the job that Job
            // builds.
            Assert.Equal((MessagePriority)5, job.Priority);
            // The group in Scheduled gets a name starting with "Upload_", a TotalMsgs equal to its
            // one job and no jobs left inside it; the job carries the same name and a start time,
            // and Schedule is empty because this group does not recur.
            var group = Xml(Assert.Single(Queue(QueueNames.Scheduled)));
            var groupName = group.SelectSingleNode("//General/Groupname").InnerText;
            Assert.StartsWith("Upload_", groupName);
            Assert.Equal("1", group.SelectSingleNode("//General/TotalMsgs").InnerText);
            Assert.Null(group.SelectSingleNode("//Jobs/Job"));
            Assert.Equal(groupName, Xml(job).SelectSingleNode("/Job/Groupname").InnerText);
            Assert.NotEmpty(Xml(job).SelectSingleNode("/Job/ServiceInfo/Start").InnerText);
            Assert.Empty(Queue(QueueNames.Schedule));
        }

        [Fact]
        public void SchedulerPutsARecurringGroupBackAtItsNextRun()
        {
            // A start 47 hours in the past with a one-day interval: one step gives 23 hours ago,
            // which is still past, and two steps give one hour ahead, which is the next run.
            var start = DateTime.Now.AddDays(-2).AddHours(1);
            new DashBoardWebService().Send(Group(start.ToString("s", DateTimeFormatInfo.InvariantInfo), "<Interval Year=\"0\" Month=\"0\" Day=\"1\" Hour=\"0\" Minute=\"0\" />", 0, 0, 0, Job(string.Empty, string.Empty)));

            var scheduled = new Scheduled();
            // The loop waits for the job message; by then the group is expected back in Schedule.
            RunUntil(scheduled.Distribute, scheduled.StopRunning, () => Queue(ImageProcessingService).Length == 1);

            var next = Xml(Assert.Single(Queue(QueueNames.Schedule))).SelectSingleNode("//Schedule/Start").InnerText;
            // The next start is the original start plus two days, written in UTC, to within a
            // second.
            Assert.Equal(start.AddDays(2).ToUniversalTime(), DateTime.Parse(next), TimeSpan.FromSeconds(1));
        }

        [Fact]
        public void ConverterReadsADateTheServerWroteWithDayAndMonthInPlace()
        {
            // Day 4 and month 3 differ, so reading the day and month the wrong way round would
            // give a different date.
            var written = new DateTime(2024, 3, 4, 10, 30, 0, DateTimeKind.Local);

            // ToString() uses the current culture's default format, and the converter must give
            // back the same instant in UTC.
            Assert.Equal(written.ToUniversalTime(), new Converter().ConvertToUniversalTime(written.ToString()));
        }

        [Fact]
        public void ReceiveJobHandsTheJobToAWorkerAndHandleResultTakesItsResult()
        {
            // The job goes straight into the service queue at priority 5, as the scheduler would
            // put it there.
            new MSMQFunctions().WriteMessage(ImageProcessingService, 5, Job("Upload_1", string.Empty));

            using (var client = new DashBoardWebServiceClient())
            {
                var job = new XmlDocument();
                // ReceiveJob fills the job's JobID with a GUID, takes the job off the service
                // queue and keeps a copy in SendJobs under that ID.
                job.LoadXml(client.ReceiveJob(ImageProcessingService));
                var jobId = job.SelectSingleNode("//Job/JobID").InnerText;
                Assert.True(Guid.TryParse(jobId, out _));
                Assert.Empty(Queue(ImageProcessingService));
                // Queue leaves messages in place: HandleResult still finds this SendJobs message
                // after it has been read here.
                Assert.Equal(jobId, Xml(Assert.Single(Queue(QueueNames.SendJobs))).SelectSingleNode("//Job/JobID").InnerText);

                // HandleResult finds the waiting job by its JobID, takes it off SendJobs and puts
                // it with its result into Results.
                Assert.Equal("Success", client.HandleResult(jobId, Result("Success")));
            }

            Assert.Empty(Queue(QueueNames.SendJobs));
            var result = Xml(Assert.Single(Queue(QueueNames.Results)));
            Assert.Equal("Success", result.SelectSingleNode("//Job/Result//DBPublishResult/Message").InnerText);
        }

        [Fact]
        public void HandleResultLeavesAJobWithoutJobID()
        {
            // A waiting job that has no JobID element at all.
            new MSMQFunctions().WriteMessage(QueueNames.SendJobs, 0, Job("Upload_1", string.Empty).Replace("<JobID />", string.Empty));

            // A random ID matches nothing: the answer starts with "Message with JobID", and both
            // queues stay as they were.
            var answer = new DashBoardWebService().HandleResult(Guid.NewGuid().ToString(), Result("Success"));

            Assert.StartsWith("Message with JobID", answer);
            Assert.Single(Queue(QueueNames.SendJobs));
            Assert.Empty(Queue(QueueNames.Results));
        }

        [Fact]
        public void ResultHandlerMergesAResultIntoItsGroup()
        {
            var msmq = new MSMQFunctions();
            // The group in Scheduled is renamed to Upload_1 so that it matches the result's
            // Groupname; it expects one job and holds none yet.
            msmq.WriteMessage(QueueNames.Scheduled, 0, Group(string.Empty, string.Empty, 1, 0, 0).Replace("<Groupname>Upload</Groupname>", "<Groupname>Upload_1</Groupname>"));
            msmq.WriteMessage(QueueNames.Results, 0, Job("Upload_1", Result("Success")));

            var handler = new ResultHandler();
            // The handler runs until it has taken the one result off Results.
            RunUntil(handler.StartLogging, handler.StopRunning, () => Queue(QueueNames.Results).Length == 0);

            var group = Xml(Assert.Single(Queue(QueueNames.Scheduled)));
            // The success is counted, and the merged job gets an end time in its ServiceInfo.
            Assert.Equal("1", group.SelectSingleNode("//General/SucceededMsgs").InnerText);
            Assert.Equal("0", group.SelectSingleNode("//General/FailedMsgs").InnerText);
            Assert.NotEmpty(group.SelectSingleNode("//Jobs/Job/ServiceInfo/End").InnerText);
        }

        [Fact]
        public void ResultHandlerCountsTheNewResultOfAGroupThatHoldsEarlierJobs()
        {
            var msmq = new MSMQFunctions();
            // A group expecting two jobs that already holds one failed job and a failed count of
            // 1.
            msmq.WriteMessage(QueueNames.Scheduled, 0, Group(string.Empty, string.Empty, 2, 0, 1, Job("Upload_1", Result("Failed"))).Replace("<Groupname>Upload</Groupname>", "<Groupname>Upload_1</Groupname>"));
            msmq.WriteMessage(QueueNames.Results, 0, Job("Upload_1", Result("Success")));

            var handler = new ResultHandler();
            RunUntil(handler.StartLogging, handler.StopRunning, () => Queue(QueueNames.Results).Length == 0);

            var group = Xml(Assert.Single(Queue(QueueNames.Scheduled)));
            // After the new success the group shows one success and one failure.
            Assert.Equal("1", group.SelectSingleNode("//General/SucceededMsgs").InnerText);
            Assert.Equal("1", group.SelectSingleNode("//General/FailedMsgs").InnerText);
        }

        [Fact]
        public void TaskLoggerMailsLogsCountsAndKeepsACompleteFailedGroup()
        {
            // Deleting Statistics.Xml makes each count below start from zero.
            var statistics = Path.Combine(LogFolder, "Statistics.Xml");
            File.Delete(statistics);
            var job = Job("Upload_1", Result("Failed"));
            // A complete group: its one expected job has arrived and failed.
            new MSMQFunctions().WriteMessage(QueueNames.Scheduled, 0, Group(string.Empty, string.Empty, 1, 0, 1, job).Replace("<Groupname>Upload</Groupname>", "<Groupname>Upload_1</Groupname>"));

            string mail;
            // SmtpSink collects every mail sent to port 2526 while the logger runs.
            using (var smtp = new SmtpSink(2526))
            {
                var logger = new TaskLogger();
                // The logger runs until the finished group has been taken off Scheduled.
                RunUntil(logger.StartLogging, logger.StopRunning, () => Queue(QueueNames.Scheduled).Length == 0);
                mail = Assert.Single(smtp.Mails);
            }

            // The mail goes to the group's Logging address with its subject and carries the job's
            // output link.
            Assert.Contains("RCPT TO:<editor@privevo.local>", mail);
            Assert.Contains("Subject: Upload finished", mail);
            Assert.Contains("http://127.0.0.1/media/photo.jpg", mail);
            // The group log is named after the group, and the statistics count the job by plug-in
            // method, by company and user, and by queue.
            Assert.True(File.Exists(Path.Combine(LogFolder, "Upload_1.xml")));
            var counts = new XmlDocument();
            counts.Load(statistics);
            Assert.Equal("1", counts.SelectSingleNode("/Statistics/Plug-Ins/Plug-In[@Method='ProcessImages']/NrFailed").InnerText);
            Assert.Equal("1", counts.SelectSingleNode("/Statistics/Companys/Company[@Name='PriveVo']/Users/User[@Name='editor']/JobCount").InnerText);
            Assert.Equal("1", counts.SelectSingleNode("/Statistics/Queues/Queue[@Name='ImageProcessingService']/JobCount").InnerText);
            // The failed group is also put into FailedJobs.
            Assert.Single(Queue(QueueNames.FailedJobs));
        }

        [Fact]
        public void TaskLoggerTakesEachJobsOwnLinksServiceAndResult()
        {
            var statistics = Path.Combine(LogFolder, "Statistics.Xml");
            File.Delete(statistics);
            // Two jobs of one group, each with its own worker name and result; the succeeded one
            // also uses logo.png in place of photo.jpg, both as file name and as output link.
            var failed = Job("Upload_1", Result("Failed")).Replace("<Name />", "<Name>Worker1</Name>");
            var succeeded = Job("Upload_1", Result("Success")).Replace("<Name />", "<Name>Worker2</Name>").Replace("photo.jpg", "logo.png");
            // Both jobs are present, and the counts say one succeeded and one failed, so the group
            // is complete.
            new MSMQFunctions().WriteMessage(QueueNames.Scheduled, 0, Group(string.Empty, string.Empty, 2, 1, 1, failed, succeeded).Replace("<Groupname>Upload</Groupname>", "<Groupname>Upload_1</Groupname>"));

            string mail;
            using (var smtp = new SmtpSink(2526))
            {
                var logger = new TaskLogger();
                RunUntil(logger.StartLogging, logger.StopRunning, () => Queue(QueueNames.Scheduled).Length == 0);
                mail = Assert.Single(smtp.Mails);
            }

            // Both links in the mail show that each job's own output is used, not only the first
            // job's.
            Assert.Contains("http://127.0.0.1/media/photo.jpg", mail);
            Assert.Contains("http://127.0.0.1/media/logo.png", mail);
            var counts = new XmlDocument();
            counts.Load(statistics);
            // The success is counted for its method, for its own worker (Worker2) and for its
            // queue.
            Assert.Equal("1", counts.SelectSingleNode("/Statistics/Plug-Ins/Plug-In[@Method='ProcessImages']/NrSucceeded").InnerText);
            Assert.Equal("1", counts.SelectSingleNode("/Statistics/Services/Service[@Name='Worker2']/JobCount").InnerText);
            Assert.Equal("1", counts.SelectSingleNode("/Statistics/Queues/Queue[@Name='ImageProcessingService']/NrSucceeded").InnerText);
        }

        /// <summary>
        /// Builds a group whose name is always "Upload"; the tests replace that name when a group
        /// must match Upload_1. The start and interval strings go in unchanged, the interval as an
        /// XML element, and the jobs are joined inside Jobs.
        /// </summary>
        private static string Group(string start, string interval, int total, int succeeded, int failed, params string[] jobs)
        {
            return "<Group><General><Groupname>Upload</Groupname><TotalMsgs>" + total + "</TotalMsgs><SucceededMsgs>" + succeeded + "</SucceededMsgs><FailedMsgs>" + failed + "</FailedMsgs></General>"
                + "<Userinfo><Username>editor</Username><Company>PriveVo</Company></Userinfo>"
                + "<Logging><ResponseType>Email</ResponseType><Email><Address>editor@privevo.local</Address><CC /><BCC /><Subject>Upload finished</Subject><Type>HTML</Type></Email></Logging>"
                + "<Schedule><Start>" + start + "</Start>" + interval + "<End /></Schedule>"
                + "<Jobs>" + string.Concat(jobs) + "</Jobs></Group>";
        }

        private static string Job(string groupName, string result)
        {
            // With no group name the job is as a client sends it, with an empty ServiceInfo.
            // Otherwise it is as after a worker, with fixed start and end times and an empty Name
            // that tests replace.
            var serviceInfo = groupName.Length == 0 ? "<ServiceInfo />" : "<ServiceInfo><Name /><Start>2024-03-04T10:00:00</Start><End>2024-03-04T10:00:05</End></ServiceInfo>";
            // The empty JobID element is what the tests replace or remove.
            return "<Job><Groupname>" + groupName + "</Groupname>" + serviceInfo + "<JobID /><Service><ServiceUrl>http://127.0.0.1/PriveVo/Services/MediaService.svc</ServiceUrl></Service>"
                + "<Params><Param Type=\"ServiceType\" Value=\"ImageProcessingService\" /><Param Type=\"Method\" Value=\"ProcessImages\" /><Param Type=\"Priority\" Value=\"5\" />"
                + "<Param Type=\"XmlSource\"><Files><File><OriginalFileName>photo.jpg</OriginalFileName></File></Files></Param></Params>"
                + "<Result>" + result + "</Result></Job>";
        }

        private static string Result(string message)
        {
            // A fixed result whose only changing part is Message, for example "Success" or
            // "Failed".
            return "<Result><DBPublishResult><Message>" + message + "</Message><PluginInfo><OutputFile><Link>http://127.0.0.1/media/photo.jpg</Link></OutputFile>"
                + "<PluginName>ImageProcessingService</PluginName><PluginStart>2024-03-04T10:00:01</PluginStart><PluginEnd>2024-03-04T10:00:04</PluginEnd></PluginInfo></DBPublishResult></Result>";
        }

        private static Message[] Queue(string name)
        {
            // Reads all messages of a queue; the tests use it to look without taking anything off.
            return new MSMQFunctions().GetAllMessages(name);
        }

        private static XmlDocument Xml(Message message)
        {
            var doc = new XmlDocument();
            // Message bodies are strings of XML, so the cast holds for every queue the tests read.
            doc.LoadXml((string)message.Body);
            return doc;
        }

        /// <summary>
        /// Runs one of the server's loops on a thread of its own until the condition holds (ten seconds at most).
        /// </summary>
        internal static void RunUntil(ThreadStart loop, Action stop, Func<bool> done)
        {
            // If the condition never holds, SpinUntil gives up after ten seconds and the test's
            // assertions then fail. stop() must make the loop return, or Join waits for ever.
            var thread = new Thread(loop);
            thread.Start();
            SpinWait.SpinUntil(done, TimeSpan.FromSeconds(10));
            stop();
            thread.Join();
        }

        /// <summary>
        /// Hosts the dashboard's web service as the server does, at the address of the tests' config.
        /// </summary>
        public class Host : IDisposable
        {
            /// <summary>
            /// Started in the constructor and stopped in Dispose, so the web service is up for
            /// every test of the class.
            /// </summary>
            private readonly DashBoardWebServiceManager manager = new DashBoardWebServiceManager();

            public Host()
            {
                // xUnit creates the fixture once for the class, before its first test runs.
                this.manager.Start();
            }

            public void Dispose()
            {
                this.manager.Stop();
            }
        }
    }
}
