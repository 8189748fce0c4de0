/*
 * Wraps the print service operations for meta tree nodes, page types, page creation, page objects,
 * image trees and preview images in two forms on a WCF ClientBase client: explicit PrintService
 * Begin/End pairs that pass straight through to the channel, and event-based XxxAsync methods.
 * Each full XxxAsync overload creates three delegates the first time it runs and hands them, with
 * the arguments boxed into an object array, to ClientBase.InvokeAsync. InvokeAsync calls the
 * OnBegin helper, which unboxes the array by index and calls the interface Begin method. When the
 * call ends, the OnEnd helper calls End and packs the out status message and the return value into
 * a new array. The completion callback wraps those results in typed event args and raises the
 * matching Completed event, so each trio of helpers depends on the packing and unpacking order
 * staying the same.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.Xml.Serialization;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Projects;
using Sitecore.PriveVo.Models.UI;

namespace Sitecore.PriveVo.WebServices.Proxy.PrintService
{
	public partial class PrintServiceClient : ClientBase<PrintService>, PrintService
	{
		/// <summary>
		/// Explicit interface implementation, so it can only be reached through a PrintService
		/// reference such as the cast in OnBeginGetMetaTreeNode; it forwards the arguments
		/// unchanged to the channel. The Advanced attribute hides it from the default member list
		/// of editors that honour EditorBrowsable.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		System.IAsyncResult PrintService.BeginGetMetaTreeNode(Guid nodeId, string userName, string clientLanguage, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState)
		{
			return Channel.BeginGetMetaTreeNode(nodeId, userName, clientLanguage, contentLanguage, userId, callback, asyncState);
		}

		/// <summary>
		/// Completes the channel call started by the Begin method above; the license status comes
		/// back through the out parameter and the tree node through the return value, and the
		/// result must be the IAsyncResult that Begin returned.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		PrintTreeNode PrintService.EndGetMetaTreeNode(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
		{
			return Channel.EndGetMetaTreeNode(out userStatusMessage, result);
		}

		/// <summary>
		/// Called by InvokeAsync with the array built in GetMetaTreeNodeAsync; the indices 0 to 4
		/// must match that array's order. A reordered array gives an InvalidCastException for the
		/// Guid, or values landing in the wrong string parameters without any error.
		/// </summary>
		private System.IAsyncResult OnBeginGetMetaTreeNode(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			System.Guid nodeId = ((System.Guid)(inValues[0]));
			string userName = ((string)(inValues[1]));
			string clientLanguage = ((string)(inValues[2]));
			string contentLanguage = ((string)(inValues[3]));
			string userId = ((string)(inValues[4]));
			return ((PrintService)(this)).BeginGetMetaTreeNode(nodeId, userName, clientLanguage, contentLanguage, userId, callback, asyncState);
		}

		private object[] OnEndGetMetaTreeNode(System.IAsyncResult result)
		{
			// Gives the out variable a definite starting value before the call; End overwrites it
			// when it returns normally.
			LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<LicenseStatusMessage>();
			PrintTreeNode retVal = ((PrintService)(this)).EndGetMetaTreeNode(out userStatusMessage, result);
			// Status goes at index 0 and the tree node at index 1; this array is what the
			// completed callback receives as e.Results, so both positions have to stay fixed.
			return new object[] {userStatusMessage, retVal};
		}

		/// <summary>
		/// Invoked through the SendOrPostCallback that InvokeAsync posts when the operation
		/// completes; if nobody has subscribed to GetMetaTreeNodeCompleted, the results and any
		/// error are dropped without notice.
		/// </summary>
		private void OnGetMetaTreeNodeCompleted(object state)
		{
			if ((this.GetMetaTreeNodeCompleted != null))
			{
				// The state is the InvokeAsyncCompletedEventArgs that ClientBase built from the
				// OnEnd array, the exception if one was thrown, the cancelled flag and the
				// caller's userState.
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.GetMetaTreeNodeCompleted(this, new GetMetaTreeNodeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}

		/// <summary>
		/// Convenience overload that starts the call with a null userState, so handlers cannot tell
		/// overlapping calls apart by state.
		/// </summary>
		public void GetMetaTreeNodeAsync(Guid nodeId, string userName, string clientLanguage, string contentLanguage, string userId)
		{
			this.GetMetaTreeNodeAsync(nodeId, userName, clientLanguage, contentLanguage, userId, null);
		}

		/// <summary>
		/// Creates each delegate only while its field is still null, so later calls reuse the same
		/// instances instead of allocating new ones.
		/// </summary>
		public void GetMetaTreeNodeAsync(Guid nodeId, string userName, string clientLanguage, string contentLanguage, string userId, object userState)
		{
			if ((this.onBeginGetMetaTreeNodeDelegate == null))
			{
				this.onBeginGetMetaTreeNodeDelegate = new BeginOperationDelegate(this.OnBeginGetMetaTreeNode);
			}
			if ((this.onEndGetMetaTreeNodeDelegate == null))
			{
				this.onEndGetMetaTreeNodeDelegate = new EndOperationDelegate(this.OnEndGetMetaTreeNode);
			}
			if ((this.onGetMetaTreeNodeCompletedDelegate == null))
			{
				this.onGetMetaTreeNodeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMetaTreeNodeCompleted);
			}
			// Boxes the five arguments in the order OnBeginGetMetaTreeNode reads them back;
			// InvokeAsync returns at once and the result arrives later through
			// GetMetaTreeNodeCompleted.
			base.InvokeAsync(this.onBeginGetMetaTreeNodeDelegate, new object[] {nodeId, userName, clientLanguage, contentLanguage, userId}, this.onEndGetMetaTreeNodeDelegate, this.onGetMetaTreeNodeCompletedDelegate, userState);
		}

		/// <summary>
		/// Same parameter list as GetMetaTreeNode, but it calls a separate channel operation,
		/// BeginGetBrowserMetaTreeNode, and hands back its own IAsyncResult.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		System.IAsyncResult PrintService.BeginGetBrowserMetaTreeNode(System.Guid nodeId, string userName, string clientLanguage, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState)
		{
			return base.Channel.BeginGetBrowserMetaTreeNode(nodeId, userName, clientLanguage, contentLanguage, userId, callback, asyncState);
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		PrintTreeNode PrintService.EndGetBrowserMetaTreeNode(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
		{
			return base.Channel.EndGetBrowserMetaTreeNode(out userStatusMessage, result);
		}
		
		/// <summary>
		/// Reads indices 0 to 4 in the same order GetBrowserMetaTreeNodeAsync packs them: Guid
		/// first, then the user name, client language, content language and user id strings.
		/// </summary>
		private System.IAsyncResult OnBeginGetBrowserMetaTreeNode(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			System.Guid nodeId = ((System.Guid)(inValues[0]));
			string userName = ((string)(inValues[1]));
			string clientLanguage = ((string)(inValues[2]));
			string contentLanguage = ((string)(inValues[3]));
			string userId = ((string)(inValues[4]));
			return ((PrintService)(this)).BeginGetBrowserMetaTreeNode(nodeId, userName, clientLanguage, contentLanguage, userId, callback, asyncState);
		}
		
		/// <summary>
		/// Pairs the out status and the PrintTreeNode result as {status, node}, the same layout the
		/// GetMetaTreeNode path uses.
		/// </summary>
		private object[] OnEndGetBrowserMetaTreeNode(System.IAsyncResult result)
		{
			LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<LicenseStatusMessage>();
			PrintTreeNode retVal = ((PrintService)(this)).EndGetBrowserMetaTreeNode(out userStatusMessage, result);
			return new object[] {userStatusMessage, retVal};
		}
		
		/// <summary>
		/// Raises GetBrowserMetaTreeNodeCompleted only when a handler is attached; a failed call
		/// reaches the handler through the Error field of the args rather than as a thrown
		/// exception.
		/// </summary>
		private void OnGetBrowserMetaTreeNodeCompleted(object state)
		{
			if ((this.GetBrowserMetaTreeNodeCompleted != null))
			{
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.GetBrowserMetaTreeNodeCompleted(this, new GetBrowserMetaTreeNodeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		
		public void GetBrowserMetaTreeNodeAsync(Guid nodeId, string userName, string clientLanguage, string contentLanguage, string userId)
		{
			this.GetBrowserMetaTreeNodeAsync(nodeId, userName, clientLanguage, contentLanguage, userId, null);
		}
		
		/// <summary>
		/// Fills the three delegate fields for this operation on first use, then starts the call;
		/// nothing here checks whether an earlier call is still running.
		/// </summary>
		public void GetBrowserMetaTreeNodeAsync(Guid nodeId, string userName, string clientLanguage, string contentLanguage, string userId, object userState)
		{
			if ((this.onBeginGetBrowserMetaTreeNodeDelegate == null))
			{
				this.onBeginGetBrowserMetaTreeNodeDelegate = new BeginOperationDelegate(this.OnBeginGetBrowserMetaTreeNode);
			}
			if ((this.onEndGetBrowserMetaTreeNodeDelegate == null))
			{
				this.onEndGetBrowserMetaTreeNodeDelegate = new EndOperationDelegate(this.OnEndGetBrowserMetaTreeNode);
			}
			if ((this.onGetBrowserMetaTreeNodeCompletedDelegate == null))
			{
				this.onGetBrowserMetaTreeNodeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBrowserMetaTreeNodeCompleted);
			}
			base.InvokeAsync(this.onBeginGetBrowserMetaTreeNodeDelegate, new object[] {nodeId, userName, clientLanguage, contentLanguage, userId}, this.onEndGetBrowserMetaTreeNodeDelegate, this.onGetBrowserMetaTreeNodeCompletedDelegate, userState);
		}

		/// <summary>
		/// Two-argument operation; the user id comes before the client language here, unlike the
		/// tree-node calls where the user id comes last.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		System.IAsyncResult PrintService.BeginGetPageTypes(string userId, string clientLanguage, System.AsyncCallback callback, object asyncState)
		{
			return base.Channel.BeginGetPageTypes(userId, clientLanguage, callback, asyncState);
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		List<PrintPageType> PrintService.EndGetPageTypes(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
		{
			return base.Channel.EndGetPageTypes(out userStatusMessage, result);
		}
		
		/// <summary>
		/// Index 0 is the user id and index 1 the client language, matching the array built in
		/// GetPageTypesAsync.
		/// </summary>
		private System.IAsyncResult OnBeginGetPageTypes(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			string userId = ((string)(inValues[0]));
			string clientLanguage = ((string)(inValues[1]));
			return ((PrintService)(this)).BeginGetPageTypes(userId, clientLanguage, callback, asyncState);
		}

		/// <summary>
		/// The result is a List&lt;PrintPageType&gt;; it is stored in the results array after the
		/// status in the same {status, value} layout.
		/// </summary>
		private object[] OnEndGetPageTypes(System.IAsyncResult result)
		{
			LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<LicenseStatusMessage>();
			List<PrintPageType> retVal = ((PrintService)(this)).EndGetPageTypes(out userStatusMessage, result);
			return new object[] {userStatusMessage, retVal};
		}

		/// <summary>
		/// Posted back by InvokeAsync; GetPageTypesCompletedEventArgs gets the raw results array
		/// and is the place that reads the list out of it.
		/// </summary>
		private void OnGetPageTypesCompleted(object state)
		{
			if ((this.GetPageTypesCompleted != null))
			{
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.GetPageTypesCompleted(this, new GetPageTypesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		
		public void GetPageTypesAsync(string userId, string clientLanguage)
		{
			this.GetPageTypesAsync(userId, clientLanguage, null);
		}
		
		/// <summary>
		/// Example: GetPageTypesAsync(id, lang) boxes {id, lang}, which OnBeginGetPageTypes later
		/// unpacks into the channel Begin call.
		/// </summary>
		public void GetPageTypesAsync(string userId, string clientLanguage, object userState)
		{
			if ((this.onBeginGetPageTypesDelegate == null))
			{
				this.onBeginGetPageTypesDelegate = new BeginOperationDelegate(this.OnBeginGetPageTypes);
			}
			if ((this.onEndGetPageTypesDelegate == null))
			{
				this.onEndGetPageTypesDelegate = new EndOperationDelegate(this.OnEndGetPageTypes);
			}
			if ((this.onGetPageTypesCompletedDelegate == null))
			{
				this.onGetPageTypesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPageTypesCompleted);
			}
			base.InvokeAsync(this.onBeginGetPageTypesDelegate, new object[] {userId, clientLanguage}, this.onEndGetPageTypesDelegate, this.onGetPageTypesCompletedDelegate, userState);
		}
		
		/// <summary>
		/// Passes the parent node, branch id, position Guid and count straight to the channel; the
		/// string it returns later comes from the service, and nothing here checks the count range.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		System.IAsyncResult PrintService.BeginCreatePages(System.Guid parentNode, System.Guid pageBranchId, System.Guid afterElement, int count, string userName, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState)
		{
			return base.Channel.BeginCreatePages(parentNode, pageBranchId, afterElement, count, userName, contentLanguage, userId, callback, asyncState);
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		string PrintService.EndCreatePages(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
		{
			return base.Channel.EndCreatePages(out userStatusMessage, result);
		}
		
		/// <summary>
		/// Seven values: three Guids at indices 0 to 2, the int count at 3, then three strings; the
		/// order must match CreatePagesAsync.
		/// </summary>
		private System.IAsyncResult OnBeginCreatePages(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			System.Guid parentNode = ((System.Guid)(inValues[0]));
			System.Guid pageBranchId = ((System.Guid)(inValues[1]));
			System.Guid afterElement = ((System.Guid)(inValues[2]));
			// Unboxing needs the stored value to be exactly an int; CreatePagesAsync boxes its int
			// parameter, so this cast holds as long as that array is built there.
			int count = ((int)(inValues[3]));
			string userName = ((string)(inValues[4]));
			string contentLanguage = ((string)(inValues[5]));
			string userId = ((string)(inValues[6]));
			return ((PrintService)(this)).BeginCreatePages(parentNode, pageBranchId, afterElement, count, userName, contentLanguage, userId, callback, asyncState);
		}
		
		/// <summary>
		/// EndCreatePages returns a string, which goes at index 1 after the status message.
		/// </summary>
		private object[] OnEndCreatePages(System.IAsyncResult result)
		{
			LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<LicenseStatusMessage>();
			string retVal = ((PrintService)(this)).EndCreatePages(out userStatusMessage, result);
			return new object[] {userStatusMessage, retVal};
		}
		
		/// <summary>
		/// Raises CreatePagesCompleted with typed args; handlers get the error and cancellation
		/// flags along with the results array.
		/// </summary>
		private void OnCreatePagesCompleted(object state)
		{
			if ((this.CreatePagesCompleted != null))
			{
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.CreatePagesCompleted(this, new CreatePagesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		
		public void CreatePagesAsync(System.Guid parentNode, System.Guid pageBranchId, System.Guid afterElement, int count, string userName, string contentLanguage, string userId)
		{
			this.CreatePagesAsync(parentNode, pageBranchId, afterElement, count, userName, contentLanguage, userId, null);
		}
		
		/// <summary>
		/// Starts page creation without blocking; the count and ids are sent as given, and the
		/// outcome is only known when CreatePagesCompleted fires.
		/// </summary>
		public void CreatePagesAsync(System.Guid parentNode, System.Guid pageBranchId, System.Guid afterElement, int count, string userName, string contentLanguage, string userId, object userState)
		{
			if ((this.onBeginCreatePagesDelegate == null))
			{
				this.onBeginCreatePagesDelegate = new BeginOperationDelegate(this.OnBeginCreatePages);
			}
			if ((this.onEndCreatePagesDelegate == null))
			{
				this.onEndCreatePagesDelegate = new EndOperationDelegate(this.OnEndCreatePages);
			}
			if ((this.onCreatePagesCompletedDelegate == null))
			{
				this.onCreatePagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreatePagesCompleted);
			}
			// Array order parentNode, pageBranchId, afterElement, count, userName,
			// contentLanguage, userId is the order OnBeginCreatePages reads.
			base.InvokeAsync(this.onBeginCreatePagesDelegate, new object[] {parentNode, pageBranchId, afterElement, count, userName, contentLanguage, userId}, this.onEndCreatePagesDelegate, this.onCreatePagesCompletedDelegate, userState);
		}
		
		/// <summary>
		/// Takes a TreeNodeType enum along with the page id and the node to expand, and returns a
		/// PrintTree through the End method below.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		System.IAsyncResult PrintService.BeginGetPageObjects(System.Guid pageId, TreeNodeType type, string userName, string clientLanguage, string contentLanguage, System.Guid nodeToExpand, string userId, System.AsyncCallback callback, object asyncState)
		{
			return base.Channel.BeginGetPageObjects(pageId, type, userName, clientLanguage, contentLanguage, nodeToExpand, userId, callback, asyncState);
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		PrintTree PrintService.EndGetPageObjects(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
		{
			return base.Channel.EndGetPageObjects(out userStatusMessage, result);
		}
		
		/// <summary>
		/// Index 1 holds the boxed TreeNodeType and index 5 the nodeToExpand Guid; the strings in
		/// between must stay in the same positions as in GetPageObjectsAsync.
		/// </summary>
		private System.IAsyncResult OnBeginGetPageObjects(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			System.Guid pageId = ((System.Guid)(inValues[0]));
			// Unboxing to the enum type works because GetPageObjectsAsync boxes a TreeNodeType
			// value, not a raw integer.
			TreeNodeType type = ((TreeNodeType)(inValues[1]));
			string userName = ((string)(inValues[2]));
			string clientLanguage = ((string)(inValues[3]));
			string contentLanguage = ((string)(inValues[4]));
			System.Guid nodeToExpand = ((System.Guid)(inValues[5]));
			string userId = ((string)(inValues[6]));
			return ((PrintService)(this)).BeginGetPageObjects(pageId, type, userName, clientLanguage, contentLanguage, nodeToExpand, userId, callback, asyncState);
		}
		
		/// <summary>
		/// Packs the PrintTree result after the status message for
		/// GetPageObjectsCompletedEventArgs.
		/// </summary>
		private object[] OnEndGetPageObjects(System.IAsyncResult result)
		{
			LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<LicenseStatusMessage>();
			PrintTree retVal = ((PrintService)(this)).EndGetPageObjects(out userStatusMessage, result);
			return new object[] {userStatusMessage, retVal};
		}
		
		/// <summary>
		/// Has no effect when there are no subscribers; the PrintTree is then thrown away.
		/// </summary>
		private void OnGetPageObjectsCompleted(object state)
		{
			if ((this.GetPageObjectsCompleted != null))
			{
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.GetPageObjectsCompleted(this, new GetPageObjectsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		
		public void GetPageObjectsAsync(System.Guid pageId, TreeNodeType type, string userName, string clientLanguage, string contentLanguage, System.Guid nodeToExpand, string userId)
		{
			this.GetPageObjectsAsync(pageId, type, userName, clientLanguage, contentLanguage, nodeToExpand, userId, null);
		}
		
		/// <summary>
		/// Same lazy delegate set-up as the other operations, using the three GetPageObjects
		/// fields.
		/// </summary>
		public void GetPageObjectsAsync(System.Guid pageId, TreeNodeType type, string userName, string clientLanguage, string contentLanguage, System.Guid nodeToExpand, string userId, object userState)
		{
			if ((this.onBeginGetPageObjectsDelegate == null))
			{
				this.onBeginGetPageObjectsDelegate = new BeginOperationDelegate(this.OnBeginGetPageObjects);
			}
			if ((this.onEndGetPageObjectsDelegate == null))
			{
				this.onEndGetPageObjectsDelegate = new EndOperationDelegate(this.OnEndGetPageObjects);
			}
			if ((this.onGetPageObjectsCompletedDelegate == null))
			{
				this.onGetPageObjectsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPageObjectsCompleted);
			}
			// Seven arguments boxed in the order pageId, type, userName, clientLanguage,
			// contentLanguage, nodeToExpand, userId.
			base.InvokeAsync(this.onBeginGetPageObjectsDelegate, new object[] {pageId, type, userName, clientLanguage, contentLanguage, nodeToExpand, userId}, this.onEndGetPageObjectsDelegate, this.onGetPageObjectsCompletedDelegate, userState);
		}
		
		/// <summary>
		/// Here the current node is passed as a string while the node to expand is a Guid; both go
		/// unchanged to the channel along with the two boolean flags.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		System.IAsyncResult PrintService.BeginGetImageTree(string username, bool addSearchNode, bool forPrint, string currentNodeId, System.Guid nodeToExpand, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState)
		{
			return base.Channel.BeginGetImageTree(username, addSearchNode, forPrint, currentNodeId, nodeToExpand, userId, contentLanguage, callback, asyncState);
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		PrintTree PrintService.EndGetImageTree(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
		{
			return base.Channel.EndGetImageTree(out userStatusMessage, result);
		}
		
		/// <summary>
		/// Parameter order differs from the other tree calls: index 5 is userId and index 6 is
		/// contentLanguage, matching GetImageTreeAsync.
		/// </summary>
		private System.IAsyncResult OnBeginGetImageTree(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			string username = ((string)(inValues[0]));
			// Index 1 is addSearchNode and index 2 is forPrint; both are bools, so swapping them
			// in the packing array would not raise a cast error and would only change the flags
			// sent.
			bool addSearchNode = ((bool)(inValues[1]));
			bool forPrint = ((bool)(inValues[2]));
			string currentNodeId = ((string)(inValues[3]));
			System.Guid nodeToExpand = ((System.Guid)(inValues[4]));
			string userId = ((string)(inValues[5]));
			string contentLanguage = ((string)(inValues[6]));
			return ((PrintService)(this)).BeginGetImageTree(username, addSearchNode, forPrint, currentNodeId, nodeToExpand, userId, contentLanguage, callback, asyncState);
		}
		
		/// <summary>
		/// Returns {status, PrintTree}, the same shape as OnEndGetPageObjects.
		/// </summary>
		private object[] OnEndGetImageTree(System.IAsyncResult result)
		{
			LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<LicenseStatusMessage>();
			PrintTree retVal = ((PrintService)(this)).EndGetImageTree(out userStatusMessage, result);
			return new object[] {userStatusMessage, retVal};
		}
		
		/// <summary>
		/// Passes the completed call's results to GetImageTreeCompleted handlers, wrapped in
		/// GetImageTreeCompletedEventArgs.
		/// </summary>
		private void OnGetImageTreeCompleted(object state)
		{
			if ((this.GetImageTreeCompleted != null))
			{
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.GetImageTreeCompleted(this, new GetImageTreeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		
		public void GetImageTreeAsync(string username, bool addSearchNode, bool forPrint, string currentNodeId, System.Guid nodeToExpand, string userId, string contentLanguage)
		{
			this.GetImageTreeAsync(username, addSearchNode, forPrint, currentNodeId, nodeToExpand, userId, contentLanguage, null);
		}
		
		/// <summary>
		/// Starts the image tree request; userState is passed through InvokeAsync untouched and
		/// reaches handlers as the args' UserState.
		/// </summary>
		public void GetImageTreeAsync(string username, bool addSearchNode, bool forPrint, string currentNodeId, System.Guid nodeToExpand, string userId, string contentLanguage, object userState)
		{
			if ((this.onBeginGetImageTreeDelegate == null))
			{
				this.onBeginGetImageTreeDelegate = new BeginOperationDelegate(this.OnBeginGetImageTree);
			}
			if ((this.onEndGetImageTreeDelegate == null))
			{
				this.onEndGetImageTreeDelegate = new EndOperationDelegate(this.OnEndGetImageTree);
			}
			if ((this.onGetImageTreeCompletedDelegate == null))
			{
				this.onGetImageTreeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetImageTreeCompleted);
			}
			base.InvokeAsync(this.onBeginGetImageTreeDelegate, new object[] {username, addSearchNode, forPrint, currentNodeId, nodeToExpand, userId, contentLanguage}, this.onEndGetImageTreeDelegate, this.onGetImageTreeCompletedDelegate, userState);
		}
		
		/// <summary>
		/// Fetches the children of one image node; forPrint comes after contentLanguage, an order
		/// that differs from GetImageTree.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		System.IAsyncResult PrintService.BeginGetImageChildNodes(System.Guid nodeId, string userName, string contentLanguage, bool forPrint, string userId, System.AsyncCallback callback, object asyncState)
		{
			return base.Channel.BeginGetImageChildNodes(nodeId, userName, contentLanguage, forPrint, userId, callback, asyncState);
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		List<PrintTreeNode> PrintService.EndGetImageChildNodes(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
		{
			return base.Channel.EndGetImageChildNodes(out userStatusMessage, result);
		}
		
		/// <summary>
		/// Index 2 is contentLanguage and index 3 the forPrint bool, as packed by
		/// GetImageChildNodesAsync.
		/// </summary>
		private System.IAsyncResult OnBeginGetImageChildNodes(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			System.Guid nodeId = ((System.Guid)(inValues[0]));
			string userName = ((string)(inValues[1]));
			string contentLanguage = ((string)(inValues[2]));
			bool forPrint = ((bool)(inValues[3]));
			string userId = ((string)(inValues[4]));
			return ((PrintService)(this)).BeginGetImageChildNodes(nodeId, userName, contentLanguage, forPrint, userId, callback, asyncState);
		}
		
		/// <summary>
		/// The result here is a List&lt;PrintTreeNode&gt;, stored at index 1 after the status.
		/// </summary>
		private object[] OnEndGetImageChildNodes(System.IAsyncResult result)
		{
			LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<LicenseStatusMessage>();
			List<PrintTreeNode> retVal = ((PrintService)(this)).EndGetImageChildNodes(out userStatusMessage, result);
			return new object[] {userStatusMessage, retVal};
		}
		
		/// <summary>
		/// Only raises GetImageChildNodesCompleted when handlers exist, so unsubscribed calls still
		/// reach the service but their results are never seen.
		/// </summary>
		private void OnGetImageChildNodesCompleted(object state)
		{
			if ((this.GetImageChildNodesCompleted != null))
			{
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.GetImageChildNodesCompleted(this, new GetImageChildNodesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		
		public void GetImageChildNodesAsync(System.Guid nodeId, string userName, string contentLanguage, bool forPrint, string userId)
		{
			this.GetImageChildNodesAsync(nodeId, userName, contentLanguage, forPrint, userId, null);
		}
		
		/// <summary>
		/// Example: GetImageChildNodesAsync(id, "u", "en", true, "x") packs {id, "u", "en", true,
		/// "x"}, which OnBeginGetImageChildNodes unpacks by the same indices.
		/// </summary>
		public void GetImageChildNodesAsync(System.Guid nodeId, string userName, string contentLanguage, bool forPrint, string userId, object userState)
		{
			if ((this.onBeginGetImageChildNodesDelegate == null))
			{
				this.onBeginGetImageChildNodesDelegate = new BeginOperationDelegate(this.OnBeginGetImageChildNodes);
			}
			if ((this.onEndGetImageChildNodesDelegate == null))
			{
				this.onEndGetImageChildNodesDelegate = new EndOperationDelegate(this.OnEndGetImageChildNodes);
			}
			if ((this.onGetImageChildNodesCompletedDelegate == null))
			{
				this.onGetImageChildNodesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetImageChildNodesCompleted);
			}
			base.InvokeAsync(this.onBeginGetImageChildNodesDelegate, new object[] {nodeId, userName, contentLanguage, forPrint, userId}, this.onEndGetImageChildNodesDelegate, this.onGetImageChildNodesCompletedDelegate, userState);
		}
		
		/// <summary>
		/// Sends the item id as a string together with the session id, language and high-resolution
		/// flag; the string the service returns is passed back unchanged by EndGetPreviewImage.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		System.IAsyncResult PrintService.BeginGetPreviewImage(string itemId, string username, string userSessionId, string lang, bool useHighRes, string userId, System.AsyncCallback callback, object asyncState)
		{
			return base.Channel.BeginGetPreviewImage(itemId, username, userSessionId, lang, useHighRes, userId, callback, asyncState);
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		string PrintService.EndGetPreviewImage(out LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
		{
			return base.Channel.EndGetPreviewImage(out userStatusMessage, result);
		}
		
		/// <summary>
		/// Reads six values; index 4 is the useHighRes bool and index 5 the user id, after the four
		/// leading strings.
		/// </summary>
		private System.IAsyncResult OnBeginGetPreviewImage(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			string itemId = ((string)(inValues[0]));
			string username = ((string)(inValues[1]));
			string userSessionId = ((string)(inValues[2]));
			string lang = ((string)(inValues[3]));
			bool useHighRes = ((bool)(inValues[4]));
			string userId = ((string)(inValues[5]));
			return ((PrintService)(this)).BeginGetPreviewImage(itemId, username, userSessionId, lang, useHighRes, userId, callback, asyncState);
		}
		
		/// <summary>
		/// Pairs the status message with the string result in the usual {status, value} layout.
		/// </summary>
		private object[] OnEndGetPreviewImage(System.IAsyncResult result)
		{
			LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<LicenseStatusMessage>();
			string retVal = ((PrintService)(this)).EndGetPreviewImage(out userStatusMessage, result);
			return new object[] {userStatusMessage, retVal};
		}
		
		/// <summary>
		/// Raises GetPreviewImageCompleted from the posted callback when subscribers exist.
		/// </summary>
		private void OnGetPreviewImageCompleted(object state)
		{
			if ((this.GetPreviewImageCompleted != null))
			{
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.GetPreviewImageCompleted(this, new GetPreviewImageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		
		/// <summary>
		/// Forwards to the overload that also takes a userState, passing null for it.
		/// </summary>
		public void GetPreviewImageAsync(string itemId, string username, string userSessionId, string lang, bool useHighRes, string userId)
		{
			this.GetPreviewImageAsync(itemId, username, userSessionId, lang, useHighRes, userId, null);
		}
	}
}
