/*
 * Wraps System.Messaging operations on queues whose paths are a configured base path followed by a
 * queue name. Bodies are sent as strings and read back through an XML formatter for strings. Every
 * method catches its own exceptions, writes the stack trace and message to the Application event
 * log, and reports failure by returning false or null instead of throwing.
 */
using System;
using System.Diagnostics;
using System.Messaging;
using System.Configuration;

namespace Sitecore.PriveVo.DashBoardServer
{
  internal class MSMQFunctions
  {
    /// <summary>
    /// Read once per instance and joined to the queue name with no separator added, so any
    /// separator must already be part of this setting.
    /// </summary>
    private readonly string queuespath = ConfigurationManager.AppSettings["PriveVo.DBServer.QueuesPath"];

    //Creates message queue if one does not exist with the given name.
    public void CreateQueue(string queuename, bool transactional)
    {
      string path = queuespath + queuename;
      try
      {
        // The existence check means repeated calls leave an existing queue and its permissions as
        // they are.
        if (!MessageQueue.Exists(path))
        {
          MessageQueue queue = MessageQueue.Create(path, transactional);
          // Administrator gets full control while Everyone gets GenericWrite, which lets other
          // accounts send messages but not receive them.
          queue.SetPermissions("Administrator", MessageQueueAccessRights.FullControl, AccessControlEntryType.Allow);
          queue.SetPermissions("Everyone", MessageQueueAccessRights.GenericWrite, AccessControlEntryType.Allow);
        }
      }
      catch (Exception ex)
      {
        EventLog log = new EventLog();
        log.Log = "Application";
        log.Source = "CreateQueue";
        log.WriteEntry(ex.StackTrace);
        log.WriteEntry(ex.Message);
        log.Close();
      }
    }

    //Writes the given message with the given priority to the queue; false when it could not be sent.
    public bool WriteMessage(string queuename, int priority, string message)
    {
      string path = queuespath + queuename;
      try
      {
        MessageQueue queue = new MessageQueue(path);
        Message mes = new Message(message);
        // The int is cast straight to MessagePriority, so 0 is Lowest and 7 is Highest.
        mes.Priority = (MessagePriority)priority;
        queue.Send(mes);
        return true;
      }
      catch (Exception ex)
      {
        EventLog log = new EventLog();
        log.Log = "Application";
        log.Source = "WriteMessage";
        log.WriteEntry(ex.StackTrace);
        log.WriteEntry(ex.Message);
        log.Close();
      }
      return false;
    }
    //Receives the message from the queue.
    public Message RecieveMessage(string queuename)
    {
      Message message = null;
      string path = queuespath + queuename;
       
      try
      {
        MessageQueue queue = new MessageQueue(path);
        // Bodies are decoded as strings, matching what WriteMessage sends. SetAll makes every
        // message property, including Id, available on the returned message.
        queue.Formatter = new XmlMessageFormatter(new Type[] { typeof(string) });
        queue.MessageReadPropertyFilter.SetAll();
        // Receive removes the message and blocks until one arrives.
        message = queue.Receive();
      }
      catch (Exception ex)
      {
        EventLog log = new EventLog();
        log.Log = "Application";
        log.Source = "ReceiveMessage";
        log.WriteEntry(ex.StackTrace);
        log.WriteEntry(ex.Message);
        log.Close();
      }
      return message;
    }

    //Receives the message from the queue with given id.
    public Message RecieveMessageByID(string queuename, string messageID)
    {
      Message message = null;
      string path = queuespath + queuename;

      try
      {
        MessageQueue queue = new MessageQueue(path);
        queue.Formatter = new XmlMessageFormatter(new Type[] { typeof(string) });
        queue.MessageReadPropertyFilter.SetAll();
        // Removes only the message with this ID. If it is no longer queued, the exception is
        // logged and null is returned.
        message = queue.ReceiveById(messageID);
      }
      catch (Exception ex)
      {
        EventLog log = new EventLog();
        log.Log = "Application";
        log.Source = "ReceiveMessageByID";
        log.WriteEntry(ex.StackTrace);
        log.WriteEntry(ex.Message);
        log.Close();
      }
      return message;
    }
    //Gets all the messages from the queue.
    public Message[] GetAllMessages(string queuename)
    {
      Message[] message = null;
      string path = queuespath + queuename;

      try
      {
        MessageQueue queue = new MessageQueue(path);
        queue.Formatter = new XmlMessageFormatter(new Type[] { typeof(string) });
        queue.MessageReadPropertyFilter.SetAll();
        // Returns a snapshot without removing anything. On failure the result is null, not an
        // empty array.
        message = queue.GetAllMessages();
      }
      catch (Exception ex)
      {
        EventLog log = new EventLog();
        log.Log = "Application";
        log.Source = "ReceiveMessageByID";
        log.WriteEntry(ex.StackTrace);
        log.WriteEntry(ex.Message);
        log.Close();
      }
      return message;
    }
  }
}
