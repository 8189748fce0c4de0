/*
 * Exposes each print-service operation shown here in two asynchronous forms, built on WCF's
 * ClientBase. The Begin/End pair forwards straight to the channel. The event-based XxxAsync method
 * packs its arguments into an object array and hands three lazily created delegates to
 * ClientBase.InvokeAsync. InvokeAsync calls the OnBegin delegate, which unpacks the array by
 * position and calls Begin. When the call finishes, it runs the OnEnd delegate, which packs the
 * license status and the return value into a results array. It then posts the OnCompleted
 * delegate, which raises the matching Completed event with those results, any error, the cancel
 * flag and the caller's user state.
 */
namespace Sitecore.PriveVo.WebServices.Proxy.PrintService {
    using System;
    
    
    public partial class PrintServiceClient : System.ServiceModel.ClientBase<PrintService>, PrintService {
        
        /// <summary>
        /// Raised with the results of the workbox operation; handlers run on the synchronization
        /// context that was current when the async call started.
        /// </summary>
        public event System.EventHandler<GetWorkboxCompletedEventArgs> GetWorkboxCompleted;
        
        /// <summary>
        /// AsyncCompletedEventArgs carries only error, cancellation and user state, so subscribers
        /// to the open and close events get no result value.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        /// <summary>
        /// Explicit interface implementation, so it can only be called through a PrintService
        /// reference. The attribute hides it from default IntelliSense lists. It passes every
        /// argument, including callback and asyncState, unchanged to the channel, which starts the
        /// request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginGetProjectTree(string userName, System.Guid nodeToExpandId, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProjectTree(userName, nodeToExpandId, userId, contentLanguage, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult returned by the matching Begin call. The channel's End
        /// completes the call and fills userStatusMessage from the reply; a service fault surfaces
        /// here as an exception.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Sitecore.PriveVo.Models.UI.PrintTree PrintService.EndGetProjectTree(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetProjectTree(out userStatusMessage, result);
        }
        
        /// <summary>
        /// Unpacks by position, so indices must match the array built in GetProjectTreeAsync: 0
        /// userName, 1 nodeToExpandId, 2 userId, 3 contentLanguage. The Guid is boxed in the array
        /// and must unbox as exactly System.Guid.
        /// </summary>
        private System.IAsyncResult OnBeginGetProjectTree(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            System.Guid nodeToExpandId = ((System.Guid)(inValues[1]));
            string userId = ((string)(inValues[2]));
            string contentLanguage = ((string)(inValues[3]));
            // The cast is required because BeginGetProjectTree is implemented explicitly and is
            // not reachable through this alone.
            return ((PrintService)(this)).BeginGetProjectTree(userName, nodeToExpandId, userId, contentLanguage, callback, asyncState);
        }
        
        /// <summary>
        /// Runs inside InvokeAsync's completion handling. If EndGetProjectTree throws, InvokeAsync
        /// captures the exception as the completed args' Error, and Results stays null.
        /// </summary>
        private object[] OnEndGetProjectTree(System.IAsyncResult result) {
            // Starts at the enum's default value; the out argument on the next line overwrites it.
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = this.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            Sitecore.PriveVo.Models.UI.PrintTree retVal = ((PrintService)(this)).EndGetProjectTree(out userStatusMessage, result);
            // Fixes the result order: the status message comes first and the tree second, and the
            // completed event args receive the array in this order through e.Results.
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        /// <summary>
        /// When no handler is attached, the results are dropped; the remote call has still run and
        /// its End has already been called.
        /// </summary>
        private void OnGetProjectTreeCompleted(object state) {
            if ((this.GetProjectTreeCompleted != null)) {
                // InvokeAsync posts an InvokeAsyncCompletedEventArgs as the state, which is why
                // this cast holds. Its fields are copied into the operation-specific args type.
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetProjectTreeCompleted(this, new GetProjectTreeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null user state, so handlers cannot tell concurrent
        /// calls apart by UserState.
        /// </summary>
        public void GetProjectTreeAsync(string userName, System.Guid nodeToExpandId, string userId, string contentLanguage) {
            this.GetProjectTreeAsync(userName, nodeToExpandId, userId, contentLanguage, null);
        }
        
        /// <summary>
        /// Each of the three delegates is created on first use and stored in a field, so later
        /// calls reuse the same instances.
        /// </summary>
        public void GetProjectTreeAsync(string userName, System.Guid nodeToExpandId, string userId, string contentLanguage, object userState) {
            if ((this.onBeginGetProjectTreeDelegate == null)) {
                this.onBeginGetProjectTreeDelegate = new BeginOperationDelegate(this.OnBeginGetProjectTree);
            }
            if ((this.onEndGetProjectTreeDelegate == null)) {
                this.onEndGetProjectTreeDelegate = new EndOperationDelegate(this.OnEndGetProjectTree);
            }
            if ((this.onGetProjectTreeCompletedDelegate == null)) {
                this.onGetProjectTreeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProjectTreeCompleted);
            }
            // InvokeAsync captures the current synchronization context, starts the call through
            // the begin delegate and returns at once; the Completed event fires later. The array
            // order here is the contract that OnBeginGetProjectTree reads back.
            base.InvokeAsync(this.onBeginGetProjectTreeDelegate, new object[] {
                        userName,
                        nodeToExpandId,
                        userId,
                        contentLanguage}, this.onEndGetProjectTreeDelegate, this.onGetProjectTreeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same shape and parameters as BeginGetProjectTree, but it calls a separate contract
        /// operation on the channel, so the two cannot be swapped.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginGetBrowserProjectTree(string userName, System.Guid nodeToExpandId, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetBrowserProjectTree(userName, nodeToExpandId, userId, contentLanguage, callback, asyncState);
        }
        
        /// <summary>
        /// Also returns a PrintTree with the status through the out parameter; it must pair with an
        /// IAsyncResult from BeginGetBrowserProjectTree, not from BeginGetProjectTree.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Sitecore.PriveVo.Models.UI.PrintTree PrintService.EndGetBrowserProjectTree(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetBrowserProjectTree(out userStatusMessage, result);
        }
        
        /// <summary>
        /// Positions match GetBrowserProjectTreeAsync: userName, nodeToExpandId, userId,
        /// contentLanguage, the same layout as the project tree variant.
        /// </summary>
        private System.IAsyncResult OnBeginGetBrowserProjectTree(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            System.Guid nodeToExpandId = ((System.Guid)(inValues[1]));
            string userId = ((string)(inValues[2]));
            string contentLanguage = ((string)(inValues[3]));
            return ((PrintService)(this)).BeginGetBrowserProjectTree(userName, nodeToExpandId, userId, contentLanguage, callback, asyncState);
        }
        
        /// <summary>
        /// Collects status and tree into the two-element results array that
        /// GetBrowserProjectTreeCompletedEventArgs is built from.
        /// </summary>
        private object[] OnEndGetBrowserProjectTree(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = this.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            Sitecore.PriveVo.Models.UI.PrintTree retVal = ((PrintService)(this)).EndGetBrowserProjectTree(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        /// <summary>
        /// Takes the fields of the InvokeAsyncCompletedEventArgs posted by InvokeAsync and hands
        /// them to the browser-tree event args type.
        /// </summary>
        private void OnGetBrowserProjectTreeCompleted(object state) {
            if ((this.GetBrowserProjectTreeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetBrowserProjectTreeCompleted(this, new GetBrowserProjectTreeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Delegates to the user-state overload with null.
        /// </summary>
        public void GetBrowserProjectTreeAsync(string userName, System.Guid nodeToExpandId, string userId, string contentLanguage) {
            this.GetBrowserProjectTreeAsync(userName, nodeToExpandId, userId, contentLanguage, null);
        }
        
        /// <summary>
        /// Has its own three delegate fields, separate from the project tree ones, so each
        /// operation's callbacks route only to its own Completed event.
        /// </summary>
        public void GetBrowserProjectTreeAsync(string userName, System.Guid nodeToExpandId, string userId, string contentLanguage, object userState) {
            if ((this.onBeginGetBrowserProjectTreeDelegate == null)) {
                this.onBeginGetBrowserProjectTreeDelegate = new BeginOperationDelegate(this.OnBeginGetBrowserProjectTree);
            }
            if ((this.onEndGetBrowserProjectTreeDelegate == null)) {
                this.onEndGetBrowserProjectTreeDelegate = new EndOperationDelegate(this.OnEndGetBrowserProjectTree);
            }
            if ((this.onGetBrowserProjectTreeCompletedDelegate == null)) {
                this.onGetBrowserProjectTreeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBrowserProjectTreeCompleted);
            }
            // Starts the browser project tree call; argument order must match what
            // OnBeginGetBrowserProjectTree unpacks.
            base.InvokeAsync(this.onBeginGetBrowserProjectTreeDelegate, new object[] {
                        userName,
                        nodeToExpandId,
                        userId,
                        contentLanguage}, this.onEndGetBrowserProjectTreeDelegate, this.onGetBrowserProjectTreeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Unlike the tree calls, the node id comes first here. It is forwarded to the channel in
        /// the same order.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginGetBrowserProjectChildNodes(System.Guid nodeId, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetBrowserProjectChildNodes(nodeId, userName, userId, contentLanguage, callback, asyncState);
        }
        
        /// <summary>
        /// Returns a list of tree nodes rather than a whole tree, alongside the license status out
        /// value.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> PrintService.EndGetBrowserProjectChildNodes(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetBrowserProjectChildNodes(out userStatusMessage, result);
        }
        
        /// <summary>
        /// Index 0 is the Guid nodeId and indices 1 to 3 are the strings; swapping the Guid to
        /// another index would break the unboxing cast.
        /// </summary>
        private System.IAsyncResult OnBeginGetBrowserProjectChildNodes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid nodeId = ((System.Guid)(inValues[0]));
            string userName = ((string)(inValues[1]));
            string userId = ((string)(inValues[2]));
            string contentLanguage = ((string)(inValues[3]));
            return ((PrintService)(this)).BeginGetBrowserProjectChildNodes(nodeId, userName, userId, contentLanguage, callback, asyncState);
        }
        
        /// <summary>
        /// Packs status first and the node list second, the same order used by every OnEnd method
        /// here.
        /// </summary>
        private object[] OnEndGetBrowserProjectChildNodes(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = this.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> retVal = ((PrintService)(this)).EndGetBrowserProjectChildNodes(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        /// <summary>
        /// Raises GetBrowserProjectChildNodesCompleted only when a handler is attached.
        /// </summary>
        private void OnGetBrowserProjectChildNodesCompleted(object state) {
            if ((this.GetBrowserProjectChildNodesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetBrowserProjectChildNodesCompleted(this, new GetBrowserProjectChildNodesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetBrowserProjectChildNodesAsync(System.Guid nodeId, string userName, string userId, string contentLanguage) {
            this.GetBrowserProjectChildNodesAsync(nodeId, userName, userId, contentLanguage, null);
        }
        
        /// <summary>
        /// Lazily creates and caches the begin, end and completion delegates for this operation,
        /// then starts the call.
        /// </summary>
        public void GetBrowserProjectChildNodesAsync(System.Guid nodeId, string userName, string userId, string contentLanguage, object userState) {
            if ((this.onBeginGetBrowserProjectChildNodesDelegate == null)) {
                this.onBeginGetBrowserProjectChildNodesDelegate = new BeginOperationDelegate(this.OnBeginGetBrowserProjectChildNodes);
            }
            if ((this.onEndGetBrowserProjectChildNodesDelegate == null)) {
                this.onEndGetBrowserProjectChildNodesDelegate = new EndOperationDelegate(this.OnEndGetBrowserProjectChildNodes);
            }
            if ((this.onGetBrowserProjectChildNodesCompletedDelegate == null)) {
                this.onGetBrowserProjectChildNodesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBrowserProjectChildNodesCompleted);
            }
            // Packs nodeId first to match the parameter order of BeginGetBrowserProjectChildNodes.
            base.InvokeAsync(this.onBeginGetBrowserProjectChildNodesDelegate, new object[] {
                        nodeId,
                        userName,
                        userId,
                        contentLanguage}, this.onEndGetBrowserProjectChildNodesDelegate, this.onGetBrowserProjectChildNodesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same parameter list as the browser child-nodes call, but bound to a different contract
        /// operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginGetProjectChildNodes(System.Guid nodeId, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProjectChildNodes(nodeId, userName, userId, contentLanguage, callback, asyncState);
        }
        
        /// <summary>
        /// Pairs only with an IAsyncResult from BeginGetProjectChildNodes.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> PrintService.EndGetProjectChildNodes(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetProjectChildNodes(out userStatusMessage, result);
        }
        
        /// <summary>
        /// Indices follow GetProjectChildNodesAsync: 0 nodeId, 1 userName, 2 userId, 3
        /// contentLanguage.
        /// </summary>
        private System.IAsyncResult OnBeginGetProjectChildNodes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid nodeId = ((System.Guid)(inValues[0]));
            string userName = ((string)(inValues[1]));
            string userId = ((string)(inValues[2]));
            string contentLanguage = ((string)(inValues[3]));
            return ((PrintService)(this)).BeginGetProjectChildNodes(nodeId, userName, userId, contentLanguage, callback, asyncState);
        }
        
        /// <summary>
        /// A fault from the End call becomes the Error of the completed args instead of propagating
        /// to the caller of GetProjectChildNodesAsync.
        /// </summary>
        private object[] OnEndGetProjectChildNodes(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = this.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> retVal = ((PrintService)(this)).EndGetProjectChildNodes(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        /// <summary>
        /// Forwards the results array unchanged to GetProjectChildNodesCompletedEventArgs.
        /// </summary>
        private void OnGetProjectChildNodesCompleted(object state) {
            if ((this.GetProjectChildNodesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetProjectChildNodesCompleted(this, new GetProjectChildNodesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetProjectChildNodesAsync(System.Guid nodeId, string userName, string userId, string contentLanguage) {
            this.GetProjectChildNodesAsync(nodeId, userName, userId, contentLanguage, null);
        }
        
        /// <summary>
        /// Each call builds a fresh argument array while reusing the cached delegates.
        /// </summary>
        public void GetProjectChildNodesAsync(System.Guid nodeId, string userName, string userId, string contentLanguage, object userState) {
            if ((this.onBeginGetProjectChildNodesDelegate == null)) {
                this.onBeginGetProjectChildNodesDelegate = new BeginOperationDelegate(this.OnBeginGetProjectChildNodes);
            }
            if ((this.onEndGetProjectChildNodesDelegate == null)) {
                this.onEndGetProjectChildNodesDelegate = new EndOperationDelegate(this.OnEndGetProjectChildNodes);
            }
            if ((this.onGetProjectChildNodesCompletedDelegate == null)) {
                this.onGetProjectChildNodesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProjectChildNodesCompleted);
            }
            base.InvokeAsync(this.onBeginGetProjectChildNodesDelegate, new object[] {
                        nodeId,
                        userName,
                        userId,
                        contentLanguage}, this.onEndGetProjectChildNodesDelegate, this.onGetProjectChildNodesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Parameter order differs from the other node calls: language comes before userId. Callers
        /// passing strings positionally must follow this order.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginGetNodeWithChildNodes(System.Guid nodeId, string userName, string language, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNodeWithChildNodes(nodeId, userName, language, userId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns a single PrintTreeNode, not a list, together with the license status.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Sitecore.PriveVo.Models.UI.PrintTreeNode PrintService.EndGetNodeWithChildNodes(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndGetNodeWithChildNodes(out userStatusMessage, result);
        }
        
        /// <summary>
        /// Reads language from index 2 and userId from index 3, mirroring the array in
        /// GetNodeWithChildNodesAsync. For example, GetNodeWithChildNodesAsync(id, "u", "en", "42")
        /// yields inValues { id, "u", "en", "42" }, so language is "en" and userId is "42".
        /// </summary>
        private System.IAsyncResult OnBeginGetNodeWithChildNodes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid nodeId = ((System.Guid)(inValues[0]));
            string userName = ((string)(inValues[1]));
            string language = ((string)(inValues[2]));
            string userId = ((string)(inValues[3]));
            return ((PrintService)(this)).BeginGetNodeWithChildNodes(nodeId, userName, language, userId, callback, asyncState);
        }
        
        /// <summary>
        /// Results are status then node, matching the other operations.
        /// </summary>
        private object[] OnEndGetNodeWithChildNodes(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = this.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            Sitecore.PriveVo.Models.UI.PrintTreeNode retVal = ((PrintService)(this)).EndGetNodeWithChildNodes(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        /// <summary>
        /// Builds GetNodeWithChildNodesCompletedEventArgs from the posted completion state.
        /// </summary>
        private void OnGetNodeWithChildNodesCompleted(object state) {
            if ((this.GetNodeWithChildNodesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetNodeWithChildNodesCompleted(this, new GetNodeWithChildNodesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetNodeWithChildNodesAsync(System.Guid nodeId, string userName, string language, string userId) {
            this.GetNodeWithChildNodesAsync(nodeId, userName, language, userId, null);
        }
        
        /// <summary>
        /// Delegates are created once per client instance and reused across calls.
        /// </summary>
        public void GetNodeWithChildNodesAsync(System.Guid nodeId, string userName, string language, string userId, object userState) {
            if ((this.onBeginGetNodeWithChildNodesDelegate == null)) {
                this.onBeginGetNodeWithChildNodesDelegate = new BeginOperationDelegate(this.OnBeginGetNodeWithChildNodes);
            }
            if ((this.onEndGetNodeWithChildNodesDelegate == null)) {
                this.onEndGetNodeWithChildNodesDelegate = new EndOperationDelegate(this.OnEndGetNodeWithChildNodes);
            }
            if ((this.onGetNodeWithChildNodesCompletedDelegate == null)) {
                this.onGetNodeWithChildNodesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNodeWithChildNodesCompleted);
            }
            // Array order nodeId, userName, language, userId must stay aligned with
            // OnBeginGetNodeWithChildNodes.
            base.InvokeAsync(this.onBeginGetNodeWithChildNodesDelegate, new object[] {
                        nodeId,
                        userName,
                        language,
                        userId}, this.onEndGetNodeWithChildNodesDelegate, this.onGetNodeWithChildNodesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes seven operation arguments, including a TreeNodeType enum, plus the callback and
        /// asyncState, all forwarded unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginCreateItem(System.Guid itemId, Sitecore.PriveVo.Models.Enums.TreeNodeType nodeType, string name, string displayName, string userName, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateItem(itemId, nodeType, name, displayName, userName, contentLanguage, userId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns a string from the service together with the license status out value.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string PrintService.EndCreateItem(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndCreateItem(out userStatusMessage, result);
        }
        
        /// <summary>
        /// Unpacks seven positions: 0 itemId, 1 nodeType, 2 name, 3 displayName, 4 userName, 5
        /// contentLanguage, 6 userId. The enum at index 1 unboxes only if the boxed value is a
        /// TreeNodeType, which CreateItemAsync guarantees by storing the typed parameter.
        /// </summary>
        private System.IAsyncResult OnBeginCreateItem(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid itemId = ((System.Guid)(inValues[0]));
            Sitecore.PriveVo.Models.Enums.TreeNodeType nodeType = ((Sitecore.PriveVo.Models.Enums.TreeNodeType)(inValues[1]));
            string name = ((string)(inValues[2]));
            string displayName = ((string)(inValues[3]));
            string userName = ((string)(inValues[4]));
            string contentLanguage = ((string)(inValues[5]));
            string userId = ((string)(inValues[6]));
            return ((PrintService)(this)).BeginCreateItem(itemId, nodeType, name, displayName, userName, contentLanguage, userId, callback, asyncState);
        }
        
        /// <summary>
        /// Packs status and the returned string in the same two-slot layout as the other
        /// operations.
        /// </summary>
        private object[] OnEndCreateItem(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = this.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            string retVal = ((PrintService)(this)).EndCreateItem(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        /// <summary>
        /// Raises CreateItemCompleted with the posted results, error, cancel flag and user state.
        /// </summary>
        private void OnCreateItemCompleted(object state) {
            if ((this.CreateItemCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CreateItemCompleted(this, new CreateItemCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes null as the user state to the full overload.
        /// </summary>
        public void CreateItemAsync(System.Guid itemId, Sitecore.PriveVo.Models.Enums.TreeNodeType nodeType, string name, string displayName, string userName, string contentLanguage, string userId) {
            this.CreateItemAsync(itemId, nodeType, name, displayName, userName, contentLanguage, userId, null);
        }
        
        /// <summary>
        /// The cached delegates route this call's begin, end and completion through the
        /// CreateItem-specific methods.
        /// </summary>
        public void CreateItemAsync(System.Guid itemId, Sitecore.PriveVo.Models.Enums.TreeNodeType nodeType, string name, string displayName, string userName, string contentLanguage, string userId, object userState) {
            if ((this.onBeginCreateItemDelegate == null)) {
                this.onBeginCreateItemDelegate = new BeginOperationDelegate(this.OnBeginCreateItem);
            }
            if ((this.onEndCreateItemDelegate == null)) {
                this.onEndCreateItemDelegate = new EndOperationDelegate(this.OnEndCreateItem);
            }
            if ((this.onCreateItemCompletedDelegate == null)) {
                this.onCreateItemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateItemCompleted);
            }
            // The seven values are stored in parameter order; OnBeginCreateItem depends on exactly
            // this layout.
            base.InvokeAsync(this.onBeginCreateItemDelegate, new object[] {
                        itemId,
                        nodeType,
                        name,
                        displayName,
                        userName,
                        contentLanguage,
                        userId}, this.onEndCreateItemDelegate, this.onCreateItemCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes only the item id and two user strings; unlike CreateItem there is no content
        /// language.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginDeleteItem(System.Guid itemId, string userName, string userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteItem(itemId, userName, userId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns a string alongside the license status, read from the channel's End call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string PrintService.EndDeleteItem(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result) {
            return base.Channel.EndDeleteItem(out userStatusMessage, result);
        }
        
        /// <summary>
        /// Indices follow the three-element array: 0 itemId, 1 userName, 2 userId.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteItem(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid itemId = ((System.Guid)(inValues[0]));
            string userName = ((string)(inValues[1]));
            string userId = ((string)(inValues[2]));
            return ((PrintService)(this)).BeginDeleteItem(itemId, userName, userId, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the results array with status first and the returned string second.
        /// </summary>
        private object[] OnEndDeleteItem(System.IAsyncResult result) {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = this.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            string retVal = ((PrintService)(this)).EndDeleteItem(out userStatusMessage, result);
            return new object[] {
                    userStatusMessage,
                    retVal};
        }
        
        /// <summary>
        /// Skips the event when there is no subscriber; otherwise wraps the completion state in
        /// DeleteItemCompletedEventArgs.
        /// </summary>
        private void OnDeleteItemCompleted(object state) {
            if ((this.DeleteItemCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DeleteItemCompleted(this, new DeleteItemCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards to the user-state overload with null as the user state.
        /// </summary>
        public void DeleteItemAsync(System.Guid itemId, string userName, string userId) {
            this.DeleteItemAsync(itemId, userName, userId, null);
        }
    }
}
