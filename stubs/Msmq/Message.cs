// Stand-in for System.Messaging.Message (MSMQ): a body with a priority; a queue gives it an id
// when it is sent. Bodies stay objects within the process, so no formatter converts them.
namespace System.Messaging
{
    public class Message
    {
        internal static long Sequence;

        public Message(object body)
        {
            this.Body = body;
        }

        public object Body { get; set; }

        public MessagePriority Priority { get; set; }

        public string Id { get; internal set; }

        internal Message Copy()
        {
            return new Message(this.Body) { Priority = this.Priority, Id = this.Id };
        }
    }
}
