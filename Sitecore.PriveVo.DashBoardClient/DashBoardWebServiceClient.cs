namespace Sitecore.PriveVo.DashBoardClient
{
    using System.ServiceModel;

    /// <summary>
    /// The client of the dashboard's service, at the endpoint the program's config gives for
    /// the contract IDashBoardWebService.
    /// </summary>
    public class DashBoardWebServiceClient : ClientBase<IDashBoardWebService>, IDashBoardWebService
    {
        public string Send(string xmlString)
        {
            return this.Channel.Send(xmlString);
        }

        public bool HasJob(string serviceType)
        {
            return this.Channel.HasJob(serviceType);
        }

        public string ReceiveJob(string serviceType)
        {
            return this.Channel.ReceiveJob(serviceType);
        }

        public string HandleResult(string jobID, string xmlResultString)
        {
            return this.Channel.HandleResult(jobID, xmlResultString);
        }
    }
}
