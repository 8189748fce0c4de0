// Stand-in for Sitecore's pipelines (Sitecore.Pipelines): a pipeline is the list of processors in
// <sitecore><pipelines><NAME>, each <processor type="..."/> an object whose Process(args) is called in order.
using System;
using System.Xml;
using Sitecore.Configuration;
using Sitecore.Web.Authentication;

namespace Sitecore.Pipelines
{
  public class PipelineArgs
  {
  }

  public static class Pipeline
  {
    public static void Start(string pipelineName, PipelineArgs args)
    {
      var pipeline = Factory.GetConfigNode("pipelines/" + pipelineName);
      if (pipeline == null)
        throw new InvalidOperationException("Could not find pipeline: " + pipelineName);
      foreach (XmlElement processor in pipeline.SelectNodes("processor"))
      {
        var instance = Factory.CreateObject<object>(processor);
        instance.GetType().GetMethod("Process").Invoke(instance, new object[] { args });
      }
    }
  }
}

namespace Sitecore.Pipelines.LoggedIn
{
  public class LoggedInArgs : PipelineArgs
  {
    public bool Persist { get; set; }

    public string Username { get; set; }

    public string StartUrl { get; set; }
  }

  // Gives the logged-in user a login ticket.
  public class CreateTicket
  {
    public void Process(LoggedInArgs args)
    {
      TicketManager.CreateTicket(args.Username, args.Persist);
    }
  }
}
