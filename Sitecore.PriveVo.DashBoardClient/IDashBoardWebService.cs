namespace Sitecore.PriveVo.DashBoardClient
{
    using System.ServiceModel;

    /// <summary>
    /// The dashboard's service: it takes job groups, hands their jobs to the workers of a service
    /// type and takes their results.
    /// </summary>
    [ServiceContract]
    public interface IDashBoardWebService
    {
        [OperationContract]
        string Send(string xmlString);

        [OperationContract]
        bool HasJob(string serviceType);

        [OperationContract]
        string ReceiveJob(string serviceType);

        [OperationContract]
        string HandleResult(string jobID, string xmlResultString);
    }
}
