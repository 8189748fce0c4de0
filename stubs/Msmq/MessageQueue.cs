// Stand-in for System.Messaging.MessageQueue (MSMQ): private queues held in this process, keyed by
// path, each kept in priority order (highest first, first in first out within a priority).
namespace System.Messaging
{
    using System.Collections.Generic;
    using System.Threading;

    public class MessageQueue
    {
        private static readonly Dictionary<string, List<Message>> Queues = new Dictionary<string, List<Message>>(StringComparer.OrdinalIgnoreCase);

        private readonly string path;

        public MessageQueue(string path)
        {
            this.path = path;
            this.MessageReadPropertyFilter = new MessagePropertyFilter();
        }

        public XmlMessageFormatter Formatter { get; set; }

        public MessagePropertyFilter MessageReadPropertyFilter { get; private set; }

        public static bool Exists(string path)
        {
            lock (Queues)
            {
                return Queues.ContainsKey(path);
            }
        }

        public static MessageQueue Create(string path, bool transactional)
        {
            lock (Queues)
            {
                if (Queues.ContainsKey(path))
                {
                    throw new InvalidOperationException("A queue with the path " + path + " already exists.");
                }

                // The transactional flag is ignored, and sends and receives here take no
                // MessageQueueTransaction; MSMQ creates a transactional queue when the flag is
                // true.
                Queues.Add(path, new List<Message>());
            }

            return new MessageQueue(path);
        }

        // Everyone in this process may use every queue: there is nothing to grant.
        public void SetPermissions(string user, MessageQueueAccessRights rights, AccessControlEntryType entryType)
        {
        }

        public void Send(object obj)
        {
            var sent = obj as Message ?? new Message(obj);
            sent.Id = Guid.NewGuid() + "\\" + Interlocked.Increment(ref Message.Sequence);
            var stored = sent.Copy();
            lock (Queues)
            {
                var messages = this.Messages();
                var index = messages.FindIndex(m => m.Priority < stored.Priority);
                messages.Insert(index < 0 ? messages.Count : index, stored);
                Monitor.PulseAll(Queues);
            }
        }

        public Message[] GetAllMessages()
        {
            lock (Queues)
            {
                return this.Messages().ConvertAll(m => m.Copy()).ToArray();
            }
        }

        public Message Receive()
        {
            lock (Queues)
            {
                var messages = this.Messages();
                while (messages.Count == 0)
                {
                    Monitor.Wait(Queues);
                }

                var message = messages[0];
                messages.RemoveAt(0);
                return message;
            }
        }

        public Message ReceiveById(string id)
        {
            lock (Queues)
            {
                var messages = this.Messages();
                var index = messages.FindIndex(m => m.Id == id);
                if (index < 0)
                {
                    throw new InvalidOperationException("Message requested was not found in the queue specified.");
                }

                var message = messages[index];
                messages.RemoveAt(index);
                return message;
            }
        }

        private List<Message> Messages()
        {
            List<Message> messages;
            if (!Queues.TryGetValue(this.path, out messages))
            {
                // A queue that was never created here gives InvalidOperationException, where MSMQ
                // throws MessageQueueException for a queue that does not exist.
                throw new InvalidOperationException("The queue " + this.path + " does not exist.");
            }

            return messages;
        }
    }
}
