/*
 * Runs a polling loop that merges finished job results into their group records. Each pass reads
 * the Results queue, finds the Scheduled message whose General/Groupname equals the job's
 * Groupname, stamps the job's ServiceInfo/End with the current UTC time, and appends a copy of the
 * job to the group with a succeeded or failed counter raised. The group is resent as a new message
 * before the old one is received by ID. The result is removed only after that succeeds, so a
 * result that cannot be merged stays queued for the next pass.
 */
using System;
using System.Diagnostics;
using System.Messaging;
using System.Xml;
using System.Threading;

namespace Sitecore.PriveVo.DashBoardServer
{
  internal class ResultHandler
  {
    private readonly MSMQFunctions msmqFunctions = new MSMQFunctions();
    private bool running = true;

    public void StartLogging()
    {
      try
      {
        msmqFunctions.CreateQueue(QueueNames.Results, false);
        msmqFunctions.CreateQueue(QueueNames.Scheduled, false);
        while (running)
        {
          SetResultsToGroup();
          // Polls every 10 ms, and StartLogging does not return until StopRunning clears the flag.
          Thread.Sleep(10);
        }
      }
      catch (Exception ex)
      {
        EventLog log = new EventLog();
        log.Log = "Application";
        log.Source = "StartLogging";
        log.WriteEntry(ex.StackTrace);
        log.WriteEntry(ex.Message);
        log.Close();
      }
    }

    public void StopRunning()
    {
      running = false;
    }

    private void SetResultsToGroup()
    {
      try
      {
        Message[] allMessages = msmqFunctions.GetAllMessages(QueueNames.Results);
          
        // A null array from GetAllMessages, or a result without Groupname, throws here and ends
        // the whole pass in the catch rather than skipping one message.
        foreach (Message message in allMessages)
        {
          XmlDocument jobXml = new XmlDocument();
          jobXml.LoadXml((string)message.Body);

          XmlNode jobNode = jobXml.SelectSingleNode("//Job");
          XmlNode groupNameNode = jobNode.SelectSingleNode("Groupname");
          string groupName = groupNameNode.InnerText;
          Message groupMessage = FindGroupMessage(groupName);
          // If no group matches yet, the result stays queued for a later pass.
          if (groupMessage == null) continue;

          XmlNode serviceInfoNode = jobNode.SelectSingleNode("ServiceInfo");
          if (serviceInfoNode == null) continue;

          XmlNode endNode = serviceInfoNode.SelectSingleNode("End");
          if (endNode == null) continue;

          // The change is made in jobXml, so the copy appended to the group carries this End time.
          endNode.InnerText = string.Format("{0}", DateTime.Now.ToUniversalTime());

          if (AddJobToMessage(groupMessage, jobNode)) 
            msmqFunctions.RecieveMessageByID(QueueNames.Results, message.Id);
        }
      }
      catch (Exception ex)
      {
        EventLog log = new EventLog();
        log.Log = "Application";
        log.Source = "SetResultsToGroup";
        log.WriteEntry(ex.StackTrace);
        log.WriteEntry(ex.Message);
        log.Close();
      }
    }
      
    
    private bool AddJobToMessage(Message groupMessage, XmlNode jobNode)
    {
      bool success = false;
      try
      {
        string messageID = groupMessage.Id;
        XmlDocument groupMessageXml = new XmlDocument();
        groupMessageXml.LoadXml((string)groupMessage.Body);
        XmlNode jobsNode = groupMessageXml.SelectSingleNode("//Jobs");
        // A new element with the job's name and inner XML is built in the group document, so
        // attributes on the Job element itself are not copied.
        XmlNode newJobNode = groupMessageXml.CreateElement(jobNode.Name);
        newJobNode.InnerXml = jobNode.InnerXml;

        jobsNode.AppendChild(newJobNode);

        IncreaseCounters(groupMessageXml.DocumentElement.FirstChild, newJobNode);

        // The write comes first and the old group is removed by its saved ID afterwards, so a
        // failed send leaves the original group in place.
        if (msmqFunctions.WriteMessage(QueueNames.Scheduled, 0, groupMessageXml.OuterXml))
        {
          msmqFunctions.RecieveMessageByID(QueueNames.Scheduled, messageID);
          success = true;
        }
      }
      catch (Exception ex)
      {
        EventLog log = new EventLog();
        log.Log = "Application";
        log.Source = "AddJobToMessage";
        log.WriteEntry(ex.StackTrace);
        log.WriteEntry(ex.Message);
        log.Close();
      }
      return success;
    }
      
    private void IncreaseCounters(XmlNode documentNode, XmlNode jobNode)
    {
      try
      {           
          TaskLogger.WriteCatchToFile(@"<TraceMarker/> IncreaseCounters: 141", null);
          // Because the path starts with //, it searches the whole group document rather than only
          // the new job. The result is only traced.
          XmlNode serviceTypeNode = jobNode.SelectSingleNode("//Params/Param[@Type='ServiceType']/@Value");
          if (serviceTypeNode != null)
          {
              TaskLogger.WriteCatchToFile(@"serviceType: " + serviceTypeNode.InnerText, null);
          }

          bool isDbPublishSucceeded = false;
          XmlNode statusNode = jobNode.SelectSingleNode(".//Result/DBPublishResult/Message");
          if (statusNode != null)
          {
              // Case-insensitive, so "Success" counts. A missing Message node counts the job as
              // failed.
              isDbPublishSucceeded = string.Compare(statusNode.InnerText, @"success", true) == 0;
          }

          XmlNode msgCounterNode;
          if (isDbPublishSucceeded) msgCounterNode = documentNode.SelectSingleNode("//SucceededMsgs");
          else msgCounterNode = documentNode.SelectSingleNode("//FailedMsgs");

          if (msgCounterNode != null)
          {
              // For example, "4" becomes "5". Non-numeric text throws and leaves the counter
              // unchanged, and AddJobToMessage still sends the group because the exception is
              // caught here.
              int numberOfMessages = Convert.ToInt32(msgCounterNode.InnerText, 10) + 1;
              msgCounterNode.InnerText = string.Format("{0}", numberOfMessages);
          }

      }
      catch (Exception ex)
      {
        EventLog log = new EventLog();
        log.Log = "Application";
        log.Source = "SetResultsToGroup";
        log.WriteEntry(ex.StackTrace);
        log.WriteEntry(ex.Message);
        log.Close();
      }
    }
        
      
    private Message FindGroupMessage(string groupname)
    {
      Message returnmessage = null;
      try
      {
        Message[] allMessages = msmqFunctions.GetAllMessages(QueueNames.Scheduled);
        foreach (Message message in allMessages)
        {
          XmlDocument messageXml = new XmlDocument();
          messageXml.LoadXml((string)message.Body);
          XmlNode groupNameNode = messageXml.SelectSingleNode("//General/Groupname");
          string groupName = groupNameNode.InnerText;
          // The first group whose name matches case-sensitively wins. A message without
          // General/Groupname throws, so null is returned.
          if (groupName.CompareTo(groupname) == 0)
          {
            returnmessage = message;
            break;
          }
        }
      }
      catch (Exception ex)
      {
        EventLog log = new EventLog();
        log.Log = "Application";
        log.Source = "SetResultsToGroup";
        log.WriteEntry(ex.StackTrace);
        log.WriteEntry(ex.Message);
        log.Close();
      }
      return returnmessage;
    }
  }
}
