/*
 * Gives the print service's client channel one asynchronous Begin/End method pair per remote
 * operation, each a thin wrapper over the generic invoke calls of the WCF channel base. A Begin
 * method copies its parameters into an object array in declaration order and starts the call under
 * a fixed operation name string. It hands back the IAsyncResult that the channel pairs with the
 * caller's callback and state. The matching End method passes that IAsyncResult to EndInvoke with
 * a fresh array sized to the operation's out parameters, then casts the returned object and each
 * filled slot to its declared type. Every End method here yields a LicenseStatusMessage out value
 * besides its result.
 */
namespace Sitecore.PriveVo.WebServices.Proxy.PrintService
{
    public partial class PrintServiceClient : System.ServiceModel.ClientBase<PrintService>, PrintService
    {
		private partial class PrintServiceClientChannel : System.ServiceModel.ClientBase<PrintService>.ChannelBase<PrintService>, PrintService
        {
            /// <summary>
            /// Completes a DuplicateItem call. The result argument must be the IAsyncResult
            /// returned when that same operation was started, because EndInvoke matches the reply
            /// by the operation name it is given together with that handle.
            /// </summary>
            public string EndDuplicateItem(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                // The array holds one slot per out parameter of the operation, not per input.
                // EndInvoke writes the out values into it by position, so here slot 0 receives the
                // license status.
                object[] _args = new object[1];
                // Following the standard asynchronous pattern, EndInvoke waits for the reply if it
                // has not arrived yet. A fault raised by the service surfaces from this call, not
                // from the Begin call. A null reply stays null through the string cast.
                string _result = ((string)(base.EndInvoke("DuplicateItem", _args, result)));
                // The out slot is only filled once EndInvoke has returned, so this read must stay
                // after the call above.
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }

            /// <summary>
            /// Starts EnsureItemVersion. The values are matched to the operation's parameters by
            /// their array position, not by their names, so the four slots must keep the contract's
            /// order: item, user name, user id, language.
            /// </summary>
            public System.IAsyncResult BeginEnsureItemVersion(System.Guid itemId, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[4];
                _args[0] = itemId;
                _args[1] = userName;
                _args[2] = userId;
                _args[3] = contentLanguage;
                // The callback runs when the reply arrives. asyncState is carried on the returned
                // IAsyncResult's AsyncState, so the callback can find its context and call
                // EndEnsureItemVersion with the same handle.
                System.IAsyncResult _result = base.BeginInvoke("EnsureItemVersion", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Completes EnsureItemVersion, with a string result and the license status in the
            /// single out slot.
            /// </summary>
            public string EndEnsureItemVersion(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                string _result = ((string)(base.EndInvoke("EnsureItemVersion", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }

            /// <summary>
            /// Starts CopyItem with six slots. The two Guids come first as item then target parent,
            /// followed by the new name. Because both ids share a type, swapping them would still
            /// compile and send.
            /// </summary>
            public System.IAsyncResult BeginCopyItem(System.Guid itemId, System.Guid parentId, string name, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[6];
                _args[0] = itemId;
                _args[1] = parentId;
                _args[2] = name;
                _args[3] = userName;
                _args[4] = userId;
                _args[5] = contentLanguage;
                System.IAsyncResult _result = base.BeginInvoke("CopyItem", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Completes CopyItem. The string result and the status in slot 0 are unpacked the same
            /// way as for the other string-returning operations.
            /// </summary>
            public string EndCopyItem(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                string _result = ((string)(base.EndInvoke("CopyItem", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }

            /// <summary>
            /// Starts CutItem. Here contentLanguage sits at slot 2, ahead of user name and id,
            /// unlike CopyItem. Arguments follow no common order across operations, so each array
            /// must follow its own method's parameter list.
            /// </summary>
            public System.IAsyncResult BeginCutItem(System.Guid itemId, System.Guid parentId, string contentLanguage, string userName, string userId, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[5];
                _args[0] = itemId;
                _args[1] = parentId;
                _args[2] = contentLanguage;
                _args[3] = userName;
                _args[4] = userId;
                System.IAsyncResult _result = base.BeginInvoke("CutItem", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Completes CutItem. The operation name must match the one used by BeginCutItem
            /// exactly, or EndInvoke cannot pair the handle with this operation.
            /// </summary>
            public string EndCutItem(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                string _result = ((string)(base.EndInvoke("CutItem", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }

            /// <summary>
            /// Starts CreateFolder with the parent id in slot 0, then the folder name and display
            /// name, then language, user name and user id.
            /// </summary>
            public System.IAsyncResult BeginCreateFolder(System.Guid parentId, string folderName, string folderDisplayName, string contentLanguage, string userName, string userId, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[6];
                _args[0] = parentId;
                _args[1] = folderName;
                _args[2] = folderDisplayName;
                _args[3] = contentLanguage;
                _args[4] = userName;
                _args[5] = userId;
                System.IAsyncResult _result = base.BeginInvoke("CreateFolder", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Completes CreateFolder and returns its string result together with the license
            /// status read from slot 0.
            /// </summary>
            public string EndCreateFolder(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                string _result = ((string)(base.EndInvoke("CreateFolder", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }

            /// <summary>
            /// Starts GetMetaTreeNode. Its parameter list is identical to GetBrowserMetaTreeNode's,
            /// so the operation name string is the only thing that selects which remote method
            /// runs.
            /// </summary>
            public System.IAsyncResult BeginGetMetaTreeNode(System.Guid nodeId, string userName, string clientLanguage, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[5];
                _args[0] = nodeId;
                _args[1] = userName;
                _args[2] = clientLanguage;
                _args[3] = contentLanguage;
                _args[4] = userId;
                System.IAsyncResult _result = base.BeginInvoke("GetMetaTreeNode", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Completes GetMetaTreeNode. The object from EndInvoke is cast to PrintTreeNode, so a
            /// reply of another type raises InvalidCastException here, while a null reply passes
            /// through as null.
            /// </summary>
            public Sitecore.PriveVo.Models.UI.PrintTreeNode EndGetMetaTreeNode(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                Sitecore.PriveVo.Models.UI.PrintTreeNode _result = ((Sitecore.PriveVo.Models.UI.PrintTreeNode)(base.EndInvoke("GetMetaTreeNode", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }

            /// <summary>
            /// Starts GetBrowserMetaTreeNode. It takes the same five slots as GetMetaTreeNode, in
            /// the same order: node, user name, client language, content language, user id.
            /// </summary>
            public System.IAsyncResult BeginGetBrowserMetaTreeNode(System.Guid nodeId, string userName, string clientLanguage, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[5];
                _args[0] = nodeId;
                _args[1] = userName;
                _args[2] = clientLanguage;
                _args[3] = contentLanguage;
                _args[4] = userId;
                System.IAsyncResult _result = base.BeginInvoke("GetBrowserMetaTreeNode", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Completes GetBrowserMetaTreeNode and returns a single tree node. The status is read
            /// from slot 0 after the cast.
            /// </summary>
            public Sitecore.PriveVo.Models.UI.PrintTreeNode EndGetBrowserMetaTreeNode(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                Sitecore.PriveVo.Models.UI.PrintTreeNode _result = ((Sitecore.PriveVo.Models.UI.PrintTreeNode)(base.EndInvoke("GetBrowserMetaTreeNode", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }

            /// <summary>
            /// Starts GetPageTypes with only two slots, the user id and the client language. No
            /// user name is sent for this operation.
            /// </summary>
            public System.IAsyncResult BeginGetPageTypes(string userId, string clientLanguage, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[2];
                _args[0] = userId;
                _args[1] = clientLanguage;
                System.IAsyncResult _result = base.BeginInvoke("GetPageTypes", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Completes GetPageTypes, casting the reply to a list of PrintPageType.
            /// </summary>
            public System.Collections.Generic.List<Sitecore.PriveVo.Models.Projects.PrintPageType> EndGetPageTypes(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                System.Collections.Generic.List<Sitecore.PriveVo.Models.Projects.PrintPageType> _result = ((System.Collections.Generic.List<Sitecore.PriveVo.Models.Projects.PrintPageType>)(base.EndInvoke("GetPageTypes", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }

            /// <summary>
            /// Starts CreatePages. The three Guids in slots 0 to 2 (parent node, page branch,
            /// afterElement) share a type, so their order is the only thing telling them apart.
            /// count is boxed into slot 3.
            /// </summary>
            public System.IAsyncResult BeginCreatePages(System.Guid parentNode, System.Guid pageBranchId, System.Guid afterElement, int count, string userName, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[7];
                _args[0] = parentNode;
                _args[1] = pageBranchId;
                _args[2] = afterElement;
                _args[3] = count;
                _args[4] = userName;
                _args[5] = contentLanguage;
                _args[6] = userId;
                System.IAsyncResult _result = base.BeginInvoke("CreatePages", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Completes CreatePages with a string result and the license status from slot 0.
            /// </summary>
            public string EndCreatePages(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                string _result = ((string)(base.EndInvoke("CreatePages", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }

            /// <summary>
            /// Starts GetPageObjects. The TreeNodeType enum is boxed into slot 1, and nodeToExpand
            /// goes into slot 5, after both language fields and before the user id.
            /// </summary>
            public System.IAsyncResult BeginGetPageObjects(System.Guid pageId, Sitecore.PriveVo.Models.Enums.TreeNodeType type, string userName, string clientLanguage, string contentLanguage, System.Guid nodeToExpand, string userId, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[7];
                _args[0] = pageId;
                _args[1] = type;
                _args[2] = userName;
                _args[3] = clientLanguage;
                _args[4] = contentLanguage;
                _args[5] = nodeToExpand;
                _args[6] = userId;
                System.IAsyncResult _result = base.BeginInvoke("GetPageObjects", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Completes GetPageObjects, casting the reply to a whole PrintTree rather than a
            /// single node.
            /// </summary>
            public Sitecore.PriveVo.Models.UI.PrintTree EndGetPageObjects(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                Sitecore.PriveVo.Models.UI.PrintTree _result = ((Sitecore.PriveVo.Models.UI.PrintTree)(base.EndInvoke("GetPageObjects", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }

            /// <summary>
            /// Starts GetImageTree. addSearchNode and forPrint are both bools in adjacent slots 1
            /// and 2. currentNodeId is sent as a string, while nodeToExpand is a Guid in slot 4.
            /// </summary>
            public System.IAsyncResult BeginGetImageTree(string username, bool addSearchNode, bool forPrint, string currentNodeId, System.Guid nodeToExpand, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[7];
                _args[0] = username;
                _args[1] = addSearchNode;
                _args[2] = forPrint;
                _args[3] = currentNodeId;
                _args[4] = nodeToExpand;
                _args[5] = userId;
                _args[6] = contentLanguage;
                System.IAsyncResult _result = base.BeginInvoke("GetImageTree", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Completes GetImageTree and returns a PrintTree, with the status taken from slot 0.
            /// </summary>
            public Sitecore.PriveVo.Models.UI.PrintTree EndGetImageTree(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                Sitecore.PriveVo.Models.UI.PrintTree _result = ((Sitecore.PriveVo.Models.UI.PrintTree)(base.EndInvoke("GetImageTree", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }

            /// <summary>
            /// Starts GetImageChildNodes. The forPrint flag sits in slot 3, between the content
            /// language and the user id.
            /// </summary>
            public System.IAsyncResult BeginGetImageChildNodes(System.Guid nodeId, string userName, string contentLanguage, bool forPrint, string userId, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[5];
                _args[0] = nodeId;
                _args[1] = userName;
                _args[2] = contentLanguage;
                _args[3] = forPrint;
                _args[4] = userId;
                System.IAsyncResult _result = base.BeginInvoke("GetImageChildNodes", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Completes GetImageChildNodes, casting the reply to a list of PrintTreeNode.
            /// </summary>
            public System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> EndGetImageChildNodes(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> _result = ((System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode>)(base.EndInvoke("GetImageChildNodes", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }

            /// <summary>
            /// Starts GetPreviewImage. Here the item id is a string, unlike the Guid ids of the
            /// item operations. userSessionId takes slot 2 and the useHighRes flag takes slot 4.
            /// </summary>
            public System.IAsyncResult BeginGetPreviewImage(string itemId, string username, string userSessionId, string lang, bool useHighRes, string userId, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[6];
                _args[0] = itemId;
                _args[1] = username;
                _args[2] = userSessionId;
                _args[3] = lang;
                _args[4] = useHighRes;
                _args[5] = userId;
                System.IAsyncResult _result = base.BeginInvoke("GetPreviewImage", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Completes GetPreviewImage, returning the string reply unchanged apart from the cast.
            /// </summary>
            public string EndGetPreviewImage(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                string _result = ((string)(base.EndInvoke("GetPreviewImage", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }

            /// <summary>
            /// Starts PublishPdf with seven slots. The printJobId Guid sits in slot 4, between the
            /// content language and the client language.
            /// </summary>
            public System.IAsyncResult BeginPublishPdf(string itemId, string username, string userSessionId, string contentLanguage, System.Guid printJobId, string clientLanguage, string userId, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[7];
                _args[0] = itemId;
                _args[1] = username;
                _args[2] = userSessionId;
                _args[3] = contentLanguage;
                _args[4] = printJobId;
                _args[5] = clientLanguage;
                _args[6] = userId;
                System.IAsyncResult _result = base.BeginInvoke("PublishPdf", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Completes PublishPdf. The reply is unboxed straight to bool, and the license status
            /// is read from slot 0.
            /// </summary>
            public bool EndPublishPdf(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                bool _result = ((bool)(base.EndInvoke("PublishPdf", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }

            /// <summary>
            /// Starts GetPrintProcessingJobs with user name, client language and user id in that
            /// order.
            /// </summary>
            public System.IAsyncResult BeginGetPrintProcessingJobs(string userName, string clientLanguage, string userId, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[3];
                _args[0] = userName;
                _args[1] = clientLanguage;
                _args[2] = userId;
                System.IAsyncResult _result = base.BeginInvoke("GetPrintProcessingJobs", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Completes GetPrintProcessingJobs, casting the reply to a list of PrintProcessingJob.
            /// </summary>
            public System.Collections.Generic.List<Sitecore.PriveVo.Models.ProcessingJobs.PrintProcessingJob> EndGetPrintProcessingJobs(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                System.Collections.Generic.List<Sitecore.PriveVo.Models.ProcessingJobs.PrintProcessingJob> _result = ((System.Collections.Generic.List<Sitecore.PriveVo.Models.ProcessingJobs.PrintProcessingJob>)(base.EndInvoke("GetPrintProcessingJobs", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }

            /// <summary>
            /// Starts GetDocument. It uses the same five-slot layout as GetPage: path, user name,
            /// language, user id, and the fullContent flag last.
            /// </summary>
            public System.IAsyncResult BeginGetDocument(string documentPath, string username, string language, string userId, bool fullContent, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[5];
                _args[0] = documentPath;
                _args[1] = username;
                _args[2] = language;
                _args[3] = userId;
                _args[4] = fullContent;
                System.IAsyncResult _result = base.BeginInvoke("GetDocument", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Completes GetDocument, casting the reply to PrintWebEditorDocument. That is the same
            /// type BeginSaveDocument sends back.
            /// </summary>
            public Sitecore.PriveVo.Models.WebEditor.PrintWebEditorDocument EndGetDocument(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                Sitecore.PriveVo.Models.WebEditor.PrintWebEditorDocument _result = ((Sitecore.PriveVo.Models.WebEditor.PrintWebEditorDocument)(base.EndInvoke("GetDocument", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }

            /// <summary>
            /// Starts GetPage. It has the same slot layout as GetDocument, with a page id string in
            /// place of the document path.
            /// </summary>
            public System.IAsyncResult BeginGetPage(string pageId, string username, string language, string userId, bool fullContent, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[5];
                _args[0] = pageId;
                _args[1] = username;
                _args[2] = language;
                _args[3] = userId;
                _args[4] = fullContent;
                System.IAsyncResult _result = base.BeginInvoke("GetPage", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Completes GetPage and returns a PrintWebEditorPage, the type that
            /// BeginSaveWebEditorPage accepts.
            /// </summary>
            public Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPage EndGetPage(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPage _result = ((Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPage)(base.EndInvoke("GetPage", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }

            /// <summary>
            /// Starts SaveDocument. The whole document object is placed in slot 0 as it is, ahead
            /// of the user name and id.
            /// </summary>
            public System.IAsyncResult BeginSaveDocument(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorDocument documentToSave, string userName, string userId, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[3];
                _args[0] = documentToSave;
                _args[1] = userName;
                _args[2] = userId;
                System.IAsyncResult _result = base.BeginInvoke("SaveDocument", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Completes SaveDocument, which has three out parameters besides its int result. Their
            /// slots follow the out parameter order, so the license status is in slot 2 here, not
            /// slot 0 as in the single-out operations.
            /// </summary>
            public int EndSaveDocument(out System.Collections.Generic.Dictionary<System.Guid, System.Guid> insertedItemIDs, out System.Collections.Generic.Dictionary<System.Guid, int> savePagesStatus, out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                // Three slots for three outs. For example, EndInvoke fills slot 0 with the
                // Guid-to-Guid map, slot 1 with the Guid-to-int page status map, and slot 2 with
                // the status, which the casts below read back in that order.
                object[] _args = new object[3];
                int _result = ((int)(base.EndInvoke("SaveDocument", _args, result)));
                insertedItemIDs = ((System.Collections.Generic.Dictionary<System.Guid, System.Guid>)(_args[0]));
                savePagesStatus = ((System.Collections.Generic.Dictionary<System.Guid, int>)(_args[1]));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[2]));
                return _result;
            }

            /// <summary>
            /// Starts SaveWebEditorPage, sending the page object in slot 0 followed by the user
            /// name and user id.
            /// </summary>
            public System.IAsyncResult BeginSaveWebEditorPage(Sitecore.PriveVo.Models.WebEditor.PrintWebEditorPage pageToSave, string userName, string userId, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[3];
                _args[0] = pageToSave;
                _args[1] = userName;
                _args[2] = userId;
                System.IAsyncResult _result = base.BeginInvoke("SaveWebEditorPage", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Completes SaveWebEditorPage. It has two out values, the inserted id map in slot 0
            /// and the license status in slot 1, and an int result.
            /// </summary>
            public int EndSaveWebEditorPage(out System.Collections.Generic.Dictionary<System.Guid, System.Guid> insertedItemIDs, out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                // The array is sized two to match the two out parameters. Reading a third slot
                // would throw IndexOutOfRangeException.
                object[] _args = new object[2];
                int _result = ((int)(base.EndInvoke("SaveWebEditorPage", _args, result)));
                insertedItemIDs = ((System.Collections.Generic.Dictionary<System.Guid, System.Guid>)(_args[0]));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[1]));
                return _result;
            }

            /// <summary>
            /// Starts Search. Both lists, allowedTemplates in slot 3 and searchTerms in slot 4, are
            /// placed in the array as the caller passed them.
            /// </summary>
            public System.IAsyncResult BeginSearch(System.Guid rootNodeId, string username, string contentLanguage, System.Collections.Generic.List<string> allowedTemplates, System.Collections.Generic.List<Sitecore.PriveVo.Models.Common.SearchTerm> searchTerms, string userId, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[6];
                _args[0] = rootNodeId;
                _args[1] = username;
                _args[2] = contentLanguage;
                _args[3] = allowedTemplates;
                _args[4] = searchTerms;
                _args[5] = userId;
                System.IAsyncResult _result = base.BeginInvoke("Search", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Completes Search, casting the reply to a list of PrintTreeNode.
            /// </summary>
            public System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> EndSearch(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> _result = ((System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode>)(base.EndInvoke("Search", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }

            /// <summary>
            /// Starts GetPrintEditorSettings, the only operation here whose sole input is the user
            /// id.
            /// </summary>
            public System.IAsyncResult BeginGetPrintEditorSettings(string userId, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = userId;
                System.IAsyncResult _result = base.BeginInvoke("GetPrintEditorSettings", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Completes GetPrintEditorSettings. The reply is cast to a string-to-string
            /// dictionary, and the status is read from slot 0.
            /// </summary>
            public System.Collections.Generic.Dictionary<string, string> EndGetPrintEditorSettings(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                System.Collections.Generic.Dictionary<string, string> _result = ((System.Collections.Generic.Dictionary<string, string>)(base.EndInvoke("GetPrintEditorSettings", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }

            /// <summary>
            /// Starts ReorderPages. The pagesId Guid goes in slot 0 and the int startNumber is
            /// boxed into slot 1, ahead of the user fields.
            /// </summary>
            public System.IAsyncResult BeginReorderPages(System.Guid pagesId, int startNumber, string userName, string userId, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[4];
                _args[0] = pagesId;
                _args[1] = startNumber;
                _args[2] = userName;
                _args[3] = userId;
                System.IAsyncResult _result = base.BeginInvoke("ReorderPages", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Completes ReorderPages with a string result and the status from slot 0.
            /// </summary>
            public string EndReorderPages(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                string _result = ((string)(base.EndInvoke("ReorderPages", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }

            /// <summary>
            /// Starts GetProjectReport. It uses the same four-slot order as EnsureItemVersion:
            /// item, user name, user id, language.
            /// </summary>
            public System.IAsyncResult BeginGetProjectReport(System.Guid itemId, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[4];
                _args[0] = itemId;
                _args[1] = userName;
                _args[2] = userId;
                _args[3] = contentLanguage;
                System.IAsyncResult _result = base.BeginInvoke("GetProjectReport", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Completes GetProjectReport, casting the reply to a list of PrintReportItem.
            /// </summary>
            public System.Collections.Generic.List<Sitecore.PriveVo.Models.Projects.PrintReportItem> EndGetProjectReport(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                System.Collections.Generic.List<Sitecore.PriveVo.Models.Projects.PrintReportItem> _result = ((System.Collections.Generic.List<Sitecore.PriveVo.Models.Projects.PrintReportItem>)(base.EndInvoke("GetProjectReport", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }

            /// <summary>
            /// Starts GetSnippetItems. The caller's Guid-to-Guid dictionary is placed in slot 3,
            /// between the language and the user id.
            /// </summary>
            public System.IAsyncResult BeginGetSnippetItems(System.Guid snippetId, string userName, string lang, System.Collections.Generic.Dictionary<System.Guid, System.Guid> dataItemIds, string userId, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[5];
                _args[0] = snippetId;
                _args[1] = userName;
                _args[2] = lang;
                _args[3] = dataItemIds;
                _args[4] = userId;
                System.IAsyncResult _result = base.BeginInvoke("GetSnippetItems", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Completes GetSnippetItems, returning a single PrintWebEditorItem rather than a list.
            /// </summary>
            public Sitecore.PriveVo.Models.WebEditor.PrintWebEditorItem EndGetSnippetItems(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                Sitecore.PriveVo.Models.WebEditor.PrintWebEditorItem _result = ((Sitecore.PriveVo.Models.WebEditor.PrintWebEditorItem)(base.EndInvoke("GetSnippetItems", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }

            /// <summary>
            /// Starts GetWorkbox. Here the user id comes before the content language, so the slot
            /// order is user name, user id, language.
            /// </summary>
            public System.IAsyncResult BeginGetWorkbox(string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[3];
                _args[0] = userName;
                _args[1] = userId;
                _args[2] = contentLanguage;
                System.IAsyncResult _result = base.BeginInvoke("GetWorkbox", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Completes GetWorkbox, casting the reply to a list of PrintTreeNode and reading the
            /// license status from slot 0.
            /// </summary>
            public System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> EndGetWorkbox(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode> _result = ((System.Collections.Generic.List<Sitecore.PriveVo.Models.UI.PrintTreeNode>)(base.EndInvoke("GetWorkbox", _args, result)));
                userStatusMessage = ((Sitecore.PriveVo.Models.Enums.LicenseStatusMessage)(_args[0]));
                return _result;
            }
        }
    }
}
