/*
 * Queue names that MSMQFunctions joins to the configured queues path; Scheduled and ResultHandler
 * create and use the Schedule, Scheduled, SendJobs and Results queues.
 */
namespace Sitecore.PriveVo.DashBoardServer
{
  public class QueueNames
  {
    public const string Schedule = "Schedule";
    public const string Scheduled = "Scheduled";
    public const string FailedJobs = "FailedJobs";
    public const string Results = "Results";
    public const string SendJobs = "SendJobs";
    public const string InDesignServer = "InDesignServer";
    public const string ImageProcessingService = "ImageProcessingService";
  }
}
