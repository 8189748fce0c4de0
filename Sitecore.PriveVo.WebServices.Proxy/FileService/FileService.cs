namespace Sitecore.PriveVo.WebServices.Proxy.FileService {
    /// <summary>
    /// File service
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://sitecore.net/privevo/", ConfigurationName="FileService.FileService")]
    public interface FileService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://sitecore.net/privevo/FileService/UploadFileChunk", ReplyAction="http://sitecore.net/privevo/FileService/UploadFileChunkResponse")]
        System.IAsyncResult BeginUploadFileChunk(string fileName, byte[] chunkStream, int chunkLength, string userName, string userID, string sessionID, string xml, string subject, string email, bool firstChunk, bool lastChunk, string serviceUrl, System.AsyncCallback callback, object asyncState);
        
        string EndUploadFileChunk(out string filePath, System.IAsyncResult result);
    }
}
