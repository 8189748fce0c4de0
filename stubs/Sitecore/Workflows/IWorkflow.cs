// Stand-in for Sitecore's workflows (Sitecore.Workflows). Its members come with the code that calls them.
namespace Sitecore.Workflows
{
  public interface IWorkflow
  {
  }
}
