namespace Sitecore.PriveVo.WebServices.Proxy.FileService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class FileServiceClient : System.ServiceModel.ClientBase<Sitecore.PriveVo.WebServices.Proxy.FileService.FileService>, Sitecore.PriveVo.WebServices.Proxy.FileService.FileService {
        
        private BeginOperationDelegate onBeginUploadFileChunkDelegate;
        
        private EndOperationDelegate onEndUploadFileChunkDelegate;
        
        private System.Threading.SendOrPostCallback onUploadFileChunkCompletedDelegate;
        
        public event System.EventHandler<UploadFileChunkCompletedEventArgs> UploadFileChunkCompleted;
        
        public FileServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Sitecore.PriveVo.WebServices.Proxy.FileService.FileService.BeginUploadFileChunk(string fileName, byte[] chunkStream, int chunkLength, string userName, string userID, string sessionID, string xml, string subject, string email, bool firstChunk, bool lastChunk, string serviceUrl, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadFileChunk(fileName, chunkStream, chunkLength, userName, userID, sessionID, xml, subject, email, firstChunk, lastChunk, serviceUrl, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Sitecore.PriveVo.WebServices.Proxy.FileService.FileService.EndUploadFileChunk(out string filePath, System.IAsyncResult result) {
            return base.Channel.EndUploadFileChunk(out filePath, result);
        }
        
        private System.IAsyncResult OnBeginUploadFileChunk(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string fileName = ((string)(inValues[0]));
            byte[] chunkStream = ((byte[])(inValues[1]));
            int chunkLength = ((int)(inValues[2]));
            string userName = ((string)(inValues[3]));
            string userID = ((string)(inValues[4]));
            string sessionID = ((string)(inValues[5]));
            string xml = ((string)(inValues[6]));
            string subject = ((string)(inValues[7]));
            string email = ((string)(inValues[8]));
            bool firstChunk = ((bool)(inValues[9]));
            bool lastChunk = ((bool)(inValues[10]));
            string serviceUrl = ((string)(inValues[11]));
            return ((Sitecore.PriveVo.WebServices.Proxy.FileService.FileService)(this)).BeginUploadFileChunk(fileName, chunkStream, chunkLength, userName, userID, sessionID, xml, subject, email, firstChunk, lastChunk, serviceUrl, callback, asyncState);
        }
        
        private object[] OnEndUploadFileChunk(System.IAsyncResult result) {
            string filePath = this.GetDefaultValueForInitialization<string>();
            string retVal = ((Sitecore.PriveVo.WebServices.Proxy.FileService.FileService)(this)).EndUploadFileChunk(out filePath, result);
            return new object[] {
                    filePath,
                    retVal};
        }
        
        private void OnUploadFileChunkCompleted(object state) {
            if ((this.UploadFileChunkCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UploadFileChunkCompleted(this, new UploadFileChunkCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UploadFileChunkAsync(string fileName, byte[] chunkStream, int chunkLength, string userName, string userID, string sessionID, string xml, string subject, string email, bool firstChunk, bool lastChunk, string serviceUrl) {
            this.UploadFileChunkAsync(fileName, chunkStream, chunkLength, userName, userID, sessionID, xml, subject, email, firstChunk, lastChunk, serviceUrl, null);
        }
        
        public void UploadFileChunkAsync(string fileName, byte[] chunkStream, int chunkLength, string userName, string userID, string sessionID, string xml, string subject, string email, bool firstChunk, bool lastChunk, string serviceUrl, object userState) {
            if ((this.onBeginUploadFileChunkDelegate == null)) {
                this.onBeginUploadFileChunkDelegate = new BeginOperationDelegate(this.OnBeginUploadFileChunk);
            }
            if ((this.onEndUploadFileChunkDelegate == null)) {
                this.onEndUploadFileChunkDelegate = new EndOperationDelegate(this.OnEndUploadFileChunk);
            }
            if ((this.onUploadFileChunkCompletedDelegate == null)) {
                this.onUploadFileChunkCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadFileChunkCompleted);
            }
            base.InvokeAsync(this.onBeginUploadFileChunkDelegate, new object[] {
                        fileName,
                        chunkStream,
                        chunkLength,
                        userName,
                        userID,
                        sessionID,
                        xml,
                        subject,
                        email,
                        firstChunk,
                        lastChunk,
                        serviceUrl}, this.onEndUploadFileChunkDelegate, this.onUploadFileChunkCompletedDelegate, userState);
        }
        
        protected override Sitecore.PriveVo.WebServices.Proxy.FileService.FileService CreateChannel() {
            return new FileServiceClientChannel(this);
        }
        
        private class FileServiceClientChannel : ChannelBase<Sitecore.PriveVo.WebServices.Proxy.FileService.FileService>, Sitecore.PriveVo.WebServices.Proxy.FileService.FileService {
            
            public FileServiceClientChannel(System.ServiceModel.ClientBase<Sitecore.PriveVo.WebServices.Proxy.FileService.FileService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginUploadFileChunk(string fileName, byte[] chunkStream, int chunkLength, string userName, string userID, string sessionID, string xml, string subject, string email, bool firstChunk, bool lastChunk, string serviceUrl, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[12];
                _args[0] = fileName;
                _args[1] = chunkStream;
                _args[2] = chunkLength;
                _args[3] = userName;
                _args[4] = userID;
                _args[5] = sessionID;
                _args[6] = xml;
                _args[7] = subject;
                _args[8] = email;
                _args[9] = firstChunk;
                _args[10] = lastChunk;
                _args[11] = serviceUrl;
                System.IAsyncResult _result = base.BeginInvoke("UploadFileChunk", _args, callback, asyncState);
                return _result;
            }
            
            public string EndUploadFileChunk(out string filePath, System.IAsyncResult result) {
                object[] _args = new object[1];
                string _result = ((string)(base.EndInvoke("UploadFileChunk", _args, result)));
                filePath = ((string)(_args[0]));
                return _result;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class UploadFileChunkCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal UploadFileChunkCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string filePath {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
    }
}
