/*
 * Runs recurring job groups. Once a second it peeks every message in the Schedule queue. For each
 * one whose Start has passed, it first advances or removes the schedule entry (SetNextRuntime) and
 * then dispatches one run of it (ScheduleGroup). A run gets a group name suffixed with the current
 * UTC time and sends each job to a queue named by the job's ServiceType parameter. It leaves an
 * empty group with a job count in the Scheduled queue, which ResultHandler fills as results
 * arrive.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Messaging;
using System.Xml;
using System.Threading;

namespace Sitecore.PriveVo.DashBoardServer
{
  internal class Scheduled
  {
    private readonly MSMQFunctions msmqFunctions = new MSMQFunctions();
    /// <summary>
    /// Cleared by StopRunning; the loop stops after its current pass and sleep.
    /// </summary>
    private bool running = true;

    public void Distribute()
    {
      try
      {
        msmqFunctions.CreateQueue(QueueNames.Schedule, false);
        msmqFunctions.CreateQueue(QueueNames.Scheduled, false);
        msmqFunctions.CreateQueue(QueueNames.SendJobs, false);

        while (running)
        {
          HandleMessages();
          Thread.Sleep(TimeSpan.FromSeconds(1));
        }
      }
      catch (Exception ex)
      {
        EventLog log = new EventLog();
        log.Log = "Application";
        log.Source = "Distribute";
        log.WriteEntry(ex.StackTrace);
        log.WriteEntry(ex.Message);
        log.Close();
      }
    }

    public void StopRunning()
    {
      running = false;
    }

    private void HandleMessages()
    {
      try
      {
        Message[] allMessages = msmqFunctions.GetAllMessages(QueueNames.Schedule);

        foreach (Message mes in allMessages)
        {
          // Each message has its own try, so one malformed schedule doesn't stop the others in the
          // same pass.
          try
          {
            XmlDocument scheduleXml = new XmlDocument();
            scheduleXml.LoadXml((string)mes.Body);
            XmlNode startNode = scheduleXml.SelectSingleNode("//Schedule/Start");
            
            DateTime startTime = DateTime.Now.ToUniversalTime();
            Converter converter = new Converter();
            // No Start node means the message is due now; an unreadable Start converts to a time
            // in year 3000, so the message is skipped on every pass.
            if ( startNode != null ) startTime = converter.ConvertToUniversalTime(startNode.InnerText);
            
            if (startTime.CompareTo(DateTime.Now.ToUniversalTime()) > 0) continue;

            // The entry is advanced before dispatch, so the next pass sees the new Start and
            // doesn't dispatch this run again; ScheduleGroup still reads the original body.
            SetNextRuntime(mes);
            ScheduleGroup(mes);
          }
          catch (Exception ex)
          {
            EventLog log = new EventLog();
            log.Log = "Application";
            log.Source = "HandleMessage";
            log.WriteEntry(ex.StackTrace);
            log.WriteEntry(ex.Message);
            log.Close();
          }
        }
      }
      catch (Exception ex)
      {
        EventLog log = new EventLog();
        log.Log = "Application";
        log.Source = "HandleMessage";
        log.WriteEntry(ex.StackTrace);
        log.WriteEntry(ex.Message);
        log.Close();
      }
    }
    
    private void ScheduleGroup(Message message)
    {
      try
      {
        XmlDocument groupXml = new XmlDocument();
        groupXml.LoadXml((string)message.Body);
        XmlNode groupNameNode = groupXml.SelectSingleNode("//General/Groupname");
        // The suffix is "_" plus the current UTC time in the current culture's format, so every
        // run gets its own group name for its jobs and ResultHandler to match on.
        groupNameNode.InnerText += "_" + DateTime.Now.ToUniversalTime();
        XmlNodeList jobsNode = groupXml.SelectNodes("//Jobs/Job");
        int counter = 0;
        // The nodes are copied to a list first, so removing each job from its parent doesn't
        // disturb the enumeration.
        foreach (XmlNode jobNode in jobsNode.Cast<XmlNode>().ToList())
        {
          ScheduleJob(jobNode, groupNameNode.InnerText);

          XmlNode parent = jobNode.ParentNode;
          if (parent == null) continue;
            
          parent.RemoveChild(jobNode);
          // A job is counted even if ScheduleJob failed, since that method logs and swallows its
          // own errors.
          counter++;
        }
        XmlNode totalMsgsNode = groupXml.SelectSingleNode("//General/TotalMsgs");
        // The group stored in Scheduled thus has an empty Jobs list and TotalMsgs equal to the
        // number of jobs handed out; ResultHandler appends jobs back and raises SucceededMsgs or
        // FailedMsgs.
        totalMsgsNode.InnerText = String.Empty + counter;

        msmqFunctions.WriteMessage(QueueNames.Scheduled, 0, groupXml.OuterXml);
      }
      catch (Exception ex)
      {
        EventLog log = new EventLog();
        log.Log = "Application";
        log.Source = "ScheduleGroup";
        log.WriteEntry(ex.StackTrace);
        log.WriteEntry(ex.Message);
        log.Close();
      }
    }

    private void SetNextRuntime(Message message)
    {
      try
      {
        XmlDocument scheduleXml = new XmlDocument();
        scheduleXml.LoadXml((string)message.Body);

        XmlNode scheduleNode = scheduleXml.SelectSingleNode("//Schedule/Start");
        Converter converter = new Converter();
        bool success = false;
        DateTime nextRun;
        if (scheduleNode != null)
        {
          DateTime startDate = converter.ConvertToUniversalTime(scheduleNode.InnerText);
          XmlNode intervalNode = scheduleXml.SelectSingleNode("//Schedule/Interval");
          if (intervalNode != null)
          {
            if (CalculateNextRuntime(startDate, intervalNode, out nextRun))
            {
              // Start is rewritten in the current culture's format, which is what Converter tries
              // first when it reads the value back.
              scheduleNode.InnerXml = nextRun.ToString();
              bool afterEnd = false;
              XmlNode endDateNode = scheduleXml.SelectSingleNode("//Schedule/End");
              if (endDateNode != null)
              {
                DateTime endDate = converter.ConvertToUniversalTime(endDateNode.InnerText);
                // An End that converts to DateTime.MinValue counts as no end.
                if (endDate.CompareTo(DateTime.MinValue) != 0)
                {
                  // End is compared with the next run, not with now: if the next run would fall
                  // after End, the entry is dropped, though the current run is still dispatched.
                  if (endDate.CompareTo(nextRun) < 0)
                  {
                    afterEnd = true;
                  }
                }
              }
              if (!afterEnd) success = true;
            }
          }
        }

        // The message is always removed and rewritten only on success. A schedule without Start or
        // Interval, with an interval that gives no next run, or past its End, therefore runs once
        // and is gone.
        msmqFunctions.RecieveMessageByID(QueueNames.Schedule, message.Id);
        if (success) msmqFunctions.WriteMessage(QueueNames.Schedule, 0, scheduleXml.DocumentElement.OuterXml);
      }
      catch (Exception ex)
      {
        EventLog log = new EventLog();
        log.Log = "Application";
        log.Source = "SetNextRuntime";
        log.WriteEntry(ex.StackTrace);
        log.WriteEntry(ex.Message);
        log.Close();
      }
    }

    private void ScheduleJob(XmlNode jobNode, string groupname)
    {
      try
      {
        XmlNode groupnameNode = jobNode.SelectSingleNode("Groupname");
        // Jobs take the suffixed run name so ResultHandler can match their results to this run's
        // group.
        groupnameNode.InnerText = groupname;
        string serviceType = GetServiceType(jobNode);
        int priority = GetPriority(jobNode);
        XmlNode serviceInfoNode = jobNode.SelectSingleNode("ServiceInfo");
        // Resets the service info to an empty Name and End, with the dispatch time as Start;
        // ResultHandler later fills End.
        serviceInfoNode.InnerXml = string.Format("<Name></Name><Start>{0}</Start><End></End>", DateTime.Now.ToUniversalTime());
          
        // The per-service queue is created on first use, named by the job's ServiceType value.
        msmqFunctions.CreateQueue(serviceType, false);
        msmqFunctions.WriteMessage(serviceType, priority, jobNode.OuterXml);
      }
      catch (Exception ex)
      {
        EventLog log = new EventLog();
        log.Log = "Application";
        log.Source = "ScheduleGroup";
        log.WriteEntry(ex.StackTrace);
        log.WriteEntry(ex.Message);
        log.Close();
      }
    }

    private string GetServiceType(XmlNode jobNode)
    {
      string serviceType = String.Empty;
      try
      {
        XmlNode serviceTypeNode = jobNode.SelectSingleNode("Params/Param[@Type='ServiceType']/@Value");
        if (serviceTypeNode != null) serviceType = serviceTypeNode.InnerText;
      }
      catch (Exception ex)
      {
        EventLog log = new EventLog();
        log.Log = "Application";
        log.Source = "GetServiceType";
        log.WriteEntry(ex.StackTrace);
        log.WriteEntry(ex.Message);
        log.Close();
      }
      return serviceType;
    }

    private int GetPriority(XmlNode jobNode)
    {
      int priority = 0;
      try
      {
        XmlNode priorityNode = jobNode.SelectSingleNode("Params/Param[@Type='Priority']/@Value");
        // The attribute's FirstChild is its text; an absent or unreadable priority gives 0, which
        // is MessagePriority.Lowest.
        if (priorityNode != null) priority = Convert.ToInt32(priorityNode.FirstChild.Value);
      }
      catch (Exception ex)
      {
        EventLog log = new EventLog();
        log.Log = "Application";
        log.Source = "GetPriority";
        log.WriteEntry(ex.StackTrace);
        log.WriteEntry(ex.Message);
        log.Close();
      }
      return priority;
    }

    private bool CalculateNextRuntime(DateTime startDate, XmlNode intervalNode, out DateTime nextRun)
    {
      bool success = false;
      nextRun = DateTime.MinValue;
      //Set next run.
      try
      {
        int years;
        int months;
        int days;
        int hours;
        int minutes;
        DateTime now;
        
        // Steps forward one interval at a time until the result is strictly later than now in UTC.
        // Example: start 10:00, Hour=1, others 0, now 12:30; 11:00 and 12:00 are not later, 13:00
        // is, so nextRun is 13:00.
        do
        {
          // All five attributes are required; a missing one throws, is logged below, and the
          // method returns false.
          years = Convert.ToInt32(intervalNode.Attributes["Year"].Value);
          months = Convert.ToInt32(intervalNode.Attributes["Month"].Value);
          days = Convert.ToInt32(intervalNode.Attributes["Day"].Value);
          hours = Convert.ToInt32(intervalNode.Attributes["Hour"].Value);
          minutes = Convert.ToInt32(intervalNode.Attributes["Minute"].Value);

          // A zero or net-negative sum returns false, which keeps the loop from never ending;
          // single parts may be negative while the sum stays positive, such as Day=1 with Hour=-2.
          if ((years + months + days + hours + minutes) <= 0) return false;

          startDate = startDate.AddYears(years);
          startDate = startDate.AddMonths(months);
          startDate = startDate.AddDays(days);
          startDate = startDate.AddHours(hours);
          startDate = startDate.AddMinutes(minutes);

          now = DateTime.Now;
        }
        while (startDate.CompareTo(now.ToUniversalTime()) <= 0);
          
        success = true;
        nextRun = startDate;
      }  
      catch (Exception ex)
      {
        EventLog log = new EventLog();
        log.Log = "Application";
        log.Source = "CalculateNextRuntime";
        log.WriteEntry(ex.StackTrace);
        log.WriteEntry(ex.Message);
        log.Close();
      }
      return success;
    }   
  }
}
