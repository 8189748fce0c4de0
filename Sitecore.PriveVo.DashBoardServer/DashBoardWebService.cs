/*
 * Moves XML job messages through MSMQ queues for a dashboard web service. Send drops a message
 * into the Schedule queue. A worker polls its own service queue with HasJob and claims the first
 * message there with ReceiveJob, which stamps a fresh JobID and forwards the message to SendJobs.
 * HandleResult later finds that message by JobID, writes the result XML into it and moves it to
 * Results. Each queue path is the configured prefix plus the queue name.
 */
namespace Sitecore.PriveVo.DashBoardServer
{
    using Sitecore.PriveVo.DashBoardClient;
    using System;
    using System.Configuration;
    using System.Messaging;
    using System.Xml;

    public class DashBoardWebService : IDashBoardWebService
    {
        /// <summary>
        /// Read once per instance; if the setting is absent this is null, and null + "Schedule"
        /// yields just "Schedule", a bare queue name.
        /// </summary>
        private readonly string queuespath = ConfigurationManager.AppSettings["PriveVo.DBServer.QueuesPath"];

        private readonly MSMQFunctions msmqFunctions = new MSMQFunctions();
        
        public string Send(string xmlString)
        {
            // Stays empty unless the send succeeds; failures are logged rather than thrown, so
            // callers must test for "Success".
            string result = string.Empty;
            string queueTarget = this.queuespath + "Schedule";

            try
            {
                this.msmqFunctions.CreateQueue("Schedule", false);
                MessageQueue queue = new MessageQueue(queueTarget);
                // Lowest priority, so these scheduling messages sort behind any higher-priority
                // messages in the queue.
                Message messageSchedule = new Message(xmlString) { Priority = MessagePriority.Lowest };
                queue.Send(messageSchedule);
                result = "Success";
            }
            catch (Exception e)
            {
                LoggingManager.DashBoardWebServiceLogger.LogMessage("Send: ", e);
            }

            return result;
        }

        public bool HasJob(string serviceType)
        {
            string queueTarget = this.queuespath + serviceType;

            try
            {
                this.msmqFunctions.CreateQueue(serviceType, false);
                MessageQueue queue = new MessageQueue(queueTarget);
                // GetAllMessages returns a snapshot without removing anything, so checking leaves
                // the job in place for ReceiveJob; any error is reported as false.
                var messages = queue.GetAllMessages();
                return messages.Length > 0;
            }
            catch (Exception e)
            {
                LoggingManager.DashBoardWebServiceLogger.LogMessage("HasJob: ", e);
            }

            return false;
        }

        public string ReceiveJob(string serviceType)
        {
            try
            {
                // Peek first, then remove by Id: if another caller received the same message in
                // between, ReceiveById fails, RecieveMessageByID returns null, and this caller
                // gets an empty string instead of a duplicate job.
                Message message = this.PeekMessage(serviceType);
                if (message == null)
                {
                    return string.Empty;
                }

                if (this.RecieveMessageByID(serviceType, message.Id) == null)
                {
                    return string.Empty;
                }

                XmlDocument xmlDoc = new XmlDocument();
                // With XmlResolver set to null, parsing the body fetches no external DTDs or
                // entities.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml((string)message.Body);
                // Only the first Job element anywhere in the document gets an id; an existing
                // JobID is overwritten and a missing one is appended, so HandleResult can match on
                // it later. A body with no Job element is forwarded unchanged.
                var jobIdNode = xmlDoc.SelectSingleNode("//Job");
                if (jobIdNode != null)
                {
                    var idNode = jobIdNode.SelectSingleNode("JobID");
                    if (idNode == null)
                    {
                        var newNode = xmlDoc.CreateElement("JobID");
                        idNode = jobIdNode.AppendChild(newNode);
                    }

                    idNode.InnerText = Guid.NewGuid().ToString();
                }

                // The rewritten copy goes to SendJobs, where it waits for HandleResult; if
                // SendMessage rethrows, this ends with an empty return after the message has
                // already left the service queue.
                message.Body = xmlDoc.OuterXml;
                this.SendMessage("SendJobs", message);
                return xmlDoc.OuterXml;
            }
            catch (Exception e)
            {
                LoggingManager.DashBoardWebServiceLogger.LogMessage("ReceiveJob: ", e);
            }

            return string.Empty; 
        }

        public string HandleResult(string jobID, string xmlResultString)
        {
            string result = string.Empty;

            try
            {
                // Finds the pending job in SendJobs by the JobID that ReceiveJob stamped.
                Message message = this.PeekMessageByJobID("SendJobs", jobID);
                if (message == null)
                {
                    return string.Format("Message with JobID {0} not found in MessageQueue {1}", jobID, @"SendJobs");                    
                }

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml((string)message.Body);
                var ResultNode = xmlDoc.SelectSingleNode("//Result");
                if (ResultNode != null)
                {
                    // InnerXml parses the result string as markup, so it must be a well-formed
                    // fragment or the exception text is returned; without a Result element the
                    // result is dropped and the body is only reserialized.
                    ResultNode.InnerXml = xmlResultString;
                }

                message.Body = xmlDoc.OuterXml;

                // Removing by Id claims the message; if a concurrent call already took it, null
                // comes back and nothing is sent to Results.
                if (this.RecieveMessageByID("SendJobs", message.Id) == null)
                {
                    return string.Format("The message dissapeared probably by another service");
                }

                this.SendMessage("Results", message);

                return "Success";
            }
            catch (Exception e)
            {
                // Unlike the other public methods, this one returns the error text itself to the
                // caller.
                result = e.Message;
                LoggingManager.DashBoardWebServiceLogger.LogMessage("HandleResult: ", e);
            }

            return result;
        }

        private Message RecieveMessageByID(string queuename, string messageID)
        {
            Message receivedMsg = null;
            string queueTarget = this.queuespath + queuename;

            try
            {
                MessageQueue queue = new MessageQueue(queueTarget);
                // A string-typed XmlMessageFormatter lets Body be read and cast to string; SetAll
                // retrieves every message property, including Id.
                queue.Formatter = new XmlMessageFormatter(new Type[] { typeof(string) }); 
                queue.MessageReadPropertyFilter.SetAll();

                // ReceiveById removes the message and throws if no message with that Id is
                // present; that exception is logged and null is returned.
                receivedMsg = queue.ReceiveById(messageID);
            }
            catch (Exception e)
            {
                LoggingManager.DashBoardWebServiceLogger.LogMessage("RecieveMessageByID: ", e);
            }

            return receivedMsg;
        }

        private void SendMessage(string queuename, Message msg)
        {
            string queueTarget = this.queuespath + queuename;
            try
            {
                MessageQueue queue = new MessageQueue(queueTarget);
                queue.Send(msg);
            }
            catch (Exception e)
            {
                LoggingManager.DashBoardWebServiceLogger.LogMessage("SendMessage: ", e);
                // Rethrown so each caller's catch block turns the failure into its own error
                // return.
                throw;
            }
        }

        private Message PeekMessage(string queuename)
        {
            string queueTarget = this.queuespath + queuename;
            Message receivedMsg = null;
            try
            {
                this.msmqFunctions.CreateQueue(queuename, false);
                MessageQueue queue = new MessageQueue(queueTarget);
                queue.Formatter = new XmlMessageFormatter(new Type[] { typeof(string) });
                queue.MessageReadPropertyFilter.SetAll();
                Message[] messages = queue.GetAllMessages();
                // Takes only the first message of the snapshot; an empty queue leaves null.
                foreach (Message message in messages)
                {
                    receivedMsg = message;
                    break;
                }
            }
            catch (Exception e)
            {
                LoggingManager.DashBoardWebServiceLogger.LogMessage("PeekMessage: ", e);
            }

            return receivedMsg;
        }

        private Message PeekMessageByJobID(string queuename, string jobID)
        {
            Message receivedMsg = null;
            string queueTarget = this.queuespath + queuename;

            try
            {
                this.msmqFunctions.CreateQueue(queuename, false);
                MessageQueue queue = new MessageQueue(queueTarget);
                queue.Formatter = new XmlMessageFormatter(new Type[] { typeof(string) });
                queue.MessageReadPropertyFilter.SetAll();

                // Scans the snapshot in order and stops at the first message whose //Job/JobID
                // text equals jobID exactly; a body that is not valid XML throws, which aborts the
                // whole scan and yields null.
                Message[] messages = queue.GetAllMessages();
                foreach (Message message in messages)
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml((string)message.Body);
                    XmlNode jobIDNode = xmlDoc.SelectSingleNode("//Job/JobID");
                    if (jobIDNode == null || jobID != jobIDNode.InnerText)
                    {
                        continue;
                    }

                    receivedMsg = message;
                    break;
                }
            }
            catch (Exception e)
            {
                LoggingManager.DashBoardWebServiceLogger.LogMessage("PeekMessageByJobID: ", e);
            }

            return receivedMsg;
        }
    }
}
