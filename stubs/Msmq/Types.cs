// Stand-ins for the System.Messaging (MSMQ) types that go with MessageQueue: the priority, the read
// filter, the formatter and the access-rights names DashBoardServer passes.
namespace System.Messaging
{
    // 0 (Lowest) to 7 (Highest); queues hand out higher priorities first.
    public enum MessagePriority
    {
        Lowest = 0
    }

    public enum MessageQueueAccessRights
    {
        FullControl,
        GenericWrite
    }

    public enum AccessControlEntryType
    {
        Allow
    }

    // Messages in this process always carry all their properties.
    public class MessagePropertyFilter
    {
        public void SetAll()
        {
        }
    }

    // Bodies are kept as the objects that were sent, so they are read as they are.
    public class XmlMessageFormatter
    {
        public XmlMessageFormatter(Type[] targetTypes)
        {
        }
    }
}
