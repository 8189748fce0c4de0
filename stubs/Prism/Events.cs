// Stands in for Prism's Microsoft.Practices.Prism.Events namespace (Microsoft.Practices.Prism.dll for Silverlight).
// The client imports the namespace and calls nothing in it; this one type makes the namespace exist.
namespace Microsoft.Practices.Prism.Events
{
  public interface IEventAggregator
  {
  }
}
