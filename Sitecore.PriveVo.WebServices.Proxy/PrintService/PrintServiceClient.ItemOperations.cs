/*
 * Lets callers start the print service's item operations, such as renaming, moving, copying,
 * cutting, duplicating and creating folders, without blocking, using the event-based pattern of
 * WCF's ClientBase. Each XxxAsync method packs its arguments into an object array and hands
 * ClientBase.InvokeAsync three delegates that are created once and cached in fields. InvokeAsync
 * calls OnBeginXxx, which unpacks the array by position and calls the explicit interface BeginXxx,
 * and that forwards to the channel. When the channel finishes, OnEndXxx calls EndXxx and packs the
 * LicenseStatusMessage out value and the string result into a new array. ClientBase then posts
 * OnXxxCompleted, which wraps that array in operation-specific event args and raises XxxCompleted,
 * so the packing order in each XxxAsync must match the indexes read in its OnBeginXxx.
 */
namespace Sitecore.PriveVo.WebServices.Proxy.PrintService
{
    public partial class PrintServiceClient : System.ServiceModel.ClientBase<PrintService>, PrintService
    {
        /// <summary>
        /// Starts the delete without blocking: the outcome arrives later through
        /// DeleteItemCompleted rather than as a return value, and userState is handed back
        /// unchanged so the caller can match the result to this request.
        /// </summary>
        public void DeleteItemAsync(System.Guid itemId, string userName, string userId, object userState)
        {
            // Each of the three delegates is built on first use and kept in a field, so later
            // calls reuse the same instances instead of allocating new ones.
            if ((this.onBeginDeleteItemDelegate == null))
            {
                this.onBeginDeleteItemDelegate = new System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate(this.OnBeginDeleteItem);
            }
            if ((this.onEndDeleteItemDelegate == null))
            {
                this.onEndDeleteItemDelegate = new System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate(this.OnEndDeleteItem);
            }
            if ((this.onDeleteItemCompletedDelegate == null))
            {
                this.onDeleteItemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteItemCompleted);
            }
            // The order itemId, userName, userId is the contract with the begin delegate, which
            // reads the values back by index. InvokeAsync calls the begin delegate, then the end
            // delegate once the channel finishes, then posts the completed callback through the
            // AsyncOperation it creates for this call.
            base.InvokeAsync(this.onBeginDeleteItemDelegate, new object[] {
                        itemId,
                        userName,
                        userId}, this.onEndDeleteItemDelegate, this.onDeleteItemCompletedDelegate, userState);
        }

        /// <summary>
        /// This explicit interface implementation is reachable only through a PrintService-typed
        /// reference, and the attribute hides it from ordinary editor completion. It starts the
        /// remote rename on the channel and returns the IAsyncResult that EndRenameItem later
        /// needs.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginRenameItem(System.Guid itemId, string name, string displayName, string contentLanguage, string userName, string userId, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginRenameItem(itemId, name, displayName, contentLanguage, userName, userId, callback, asyncState);
        }

        /// <summary>
        /// Completes the rename begun above. It must receive the IAsyncResult that BeginRenameItem
        /// returned, and it yields the service's string plus a LicenseStatusMessage through the out
        /// parameter.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string PrintService.EndRenameItem(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
        {
            // An exception thrown by the channel's End call propagates out of here; under
            // InvokeAsync it is caught and delivered as the completed event's Error instead of
            // reaching the caller of RenameItemAsync.
            return base.Channel.EndRenameItem(out userStatusMessage, result);
        }

        /// <summary>
        /// Matches ClientBase's BeginOperationDelegate. InvokeAsync passes the array built in
        /// RenameItemAsync as inValues, so each index below must equal the position at which that
        /// value was packed.
        /// </summary>
        private System.IAsyncResult OnBeginRenameItem(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Unboxing to Guid throws InvalidCastException if slot 0 holds anything else, so a
            // reordered array fails here. Swapping two of the five string slots, by contrast,
            // would pass the wrong strings without any error.
            System.Guid itemId = ((System.Guid)(inValues[0]));
            string name = ((string)(inValues[1]));
            string displayName = ((string)(inValues[2]));
            string contentLanguage = ((string)(inValues[3]));
            string userName = ((string)(inValues[4]));
            string userId = ((string)(inValues[5]));
            // The cast to PrintService is required because BeginRenameItem is an explicit
            // interface member and cannot be called on the class type directly.
            return ((PrintService)(this)).BeginRenameItem(itemId, name, displayName, contentLanguage, userName, userId, callback, asyncState);
        }

        /// <summary>
        /// Runs when the channel operation completes. Its return array becomes
        /// InvokeAsyncCompletedEventArgs.Results, which OnRenameItemCompleted passes on to the
        /// event args.
        /// </summary>
        private object[] OnEndRenameItem(System.IAsyncResult result)
        {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            // EndRenameItem fills userStatusMessage through its out parameter, replacing the
            // default assigned above.
            string retVal = ((PrintService)(this)).EndRenameItem(out userStatusMessage, result);
            // This order fixes the Results positions: index 0 holds the license status and index 1
            // the returned string, and anything reading Results by index depends on it.
            return new object[] {
                        userStatusMessage,
                        retVal};
        }

        /// <summary>
        /// ClientBase posts this once the operation ends, whether with results, an error or a
        /// cancellation; state is the InvokeAsyncCompletedEventArgs that ClientBase built.
        /// </summary>
        private void OnRenameItemCompleted(object state)
        {
            // With no subscribers the outcome, including any error, is dropped without notice.
            if ((this.RenameItemCompleted != null))
            {
                System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs)(state));
                // Wraps the untyped results in the rename-specific args, carrying Error, Cancelled
                // and the caller's UserState along unchanged.
                this.RenameItemCompleted(this, new RenameItemCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// This overload passes a null userState, so the completed event carries no token that
        /// would tell concurrent renames apart.
        /// </summary>
        public void RenameItemAsync(System.Guid itemId, string name, string displayName, string contentLanguage, string userName, string userId)
        {
            this.RenameItemAsync(itemId, name, displayName, contentLanguage, userName, userId, null);
        }

        /// <summary>
        /// Uses the same setup as the other operations: three cached delegates, then one
        /// InvokeAsync call whose array order must match OnBeginRenameItem.
        /// </summary>
        public void RenameItemAsync(System.Guid itemId, string name, string displayName, string contentLanguage, string userName, string userId, object userState)
        {
            if ((this.onBeginRenameItemDelegate == null))
            {
                this.onBeginRenameItemDelegate = new System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate(this.OnBeginRenameItem);
            }
            if ((this.onEndRenameItemDelegate == null))
            {
                this.onEndRenameItemDelegate = new System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate(this.OnEndRenameItem);
            }
            if ((this.onRenameItemCompletedDelegate == null))
            {
                this.onRenameItemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRenameItemCompleted);
            }
            // For example, renaming item G to name n with display name d in language lang packs
            // [G, n, d, lang, userName, userId], and OnBeginRenameItem reads lang back from index
            // 3.
            base.InvokeAsync(this.onBeginRenameItemDelegate, new object[] {
                        itemId,
                        name,
                        displayName,
                        contentLanguage,
                        userName,
                        userId}, this.onEndRenameItemDelegate, this.onRenameItemCompletedDelegate, userState);
        }

        /// <summary>
        /// Starts the remote save of the metaFields list for the given item, forwarding every
        /// argument to the channel in declaration order.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginSaveMetaFields(System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem> metaFields, System.Guid itemId, string userName, string contentLanguage, string userId, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginSaveMetaFields(metaFields, itemId, userName, contentLanguage, userId, callback, asyncState);
        }

        /// <summary>
        /// Completes the save and returns the service's string with the license status in the out
        /// parameter. Pass only the IAsyncResult from BeginSaveMetaFields.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string PrintService.EndSaveMetaFields(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
        {
            return base.Channel.EndSaveMetaFields(out userStatusMessage, result);
        }

        /// <summary>
        /// Here the list sits at index 0, ahead of the Guid, unlike the other operations in this
        /// class where a Guid comes first. The indexes follow SaveMetaFieldsAsync's array, not the
        /// parameter order of any other method.
        /// </summary>
        private System.IAsyncResult OnBeginSaveMetaFields(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // A null list passes this reference cast and reaches the service as null, while an
            // object of another type at index 0 would throw InvalidCastException.
            System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem> metaFields = ((System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem>)(inValues[0]));
            System.Guid itemId = ((System.Guid)(inValues[1]));
            string userName = ((string)(inValues[2]));
            string contentLanguage = ((string)(inValues[3]));
            string userId = ((string)(inValues[4]));
            return ((PrintService)(this)).BeginSaveMetaFields(metaFields, itemId, userName, contentLanguage, userId, callback, asyncState);
        }

        /// <summary>
        /// Collects the end results for the event with the status first and the string second, the
        /// same layout the other operations here use.
        /// </summary>
        private object[] OnEndSaveMetaFields(System.IAsyncResult result)
        {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            string retVal = ((PrintService)(this)).EndSaveMetaFields(out userStatusMessage, result);
            return new object[] {
                        userStatusMessage,
                        retVal};
        }

        /// <summary>
        /// Raises SaveMetaFieldsCompleted through the AsyncOperation that ClientBase created when
        /// the call started; nothing happens if no handler is attached.
        /// </summary>
        private void OnSaveMetaFieldsCompleted(object state)
        {
            if ((this.SaveMetaFieldsCompleted != null))
            {
                System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs)(state));
                this.SaveMetaFieldsCompleted(this, new SaveMetaFieldsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Passes a null userState, so handlers receive UserState as null for calls started this
        /// way.
        /// </summary>
        public void SaveMetaFieldsAsync(System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem> metaFields, System.Guid itemId, string userName, string contentLanguage, string userId)
        {
            this.SaveMetaFieldsAsync(metaFields, itemId, userName, contentLanguage, userId, null);
        }

        /// <summary>
        /// Builds the begin, end and completed delegates on first use. The fields are only ever set
        /// to these same targets, so reusing them across calls does not change behaviour.
        /// </summary>
        public void SaveMetaFieldsAsync(System.Collections.Generic.List<Sitecore.PriveVo.Models.Meta.MetaItem> metaFields, System.Guid itemId, string userName, string contentLanguage, string userId, object userState)
        {
            if ((this.onBeginSaveMetaFieldsDelegate == null))
            {
                this.onBeginSaveMetaFieldsDelegate = new System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate(this.OnBeginSaveMetaFields);
            }
            if ((this.onEndSaveMetaFieldsDelegate == null))
            {
                this.onEndSaveMetaFieldsDelegate = new System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate(this.OnEndSaveMetaFields);
            }
            if ((this.onSaveMetaFieldsCompletedDelegate == null))
            {
                this.onSaveMetaFieldsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveMetaFieldsCompleted);
            }
            // The array puts metaFields at 0, itemId at 1, userName at 2, contentLanguage at 3 and
            // userId at 4, and OnBeginSaveMetaFields depends on exactly this order.
            base.InvokeAsync(this.onBeginSaveMetaFieldsDelegate, new object[] {
                        metaFields,
                        itemId,
                        userName,
                        contentLanguage,
                        userId}, this.onEndSaveMetaFieldsDelegate, this.onSaveMetaFieldsCompletedDelegate, userState);
        }

        /// <summary>
        /// Starts the remote move, sending the movement kind alongside the item id; the arguments
        /// go to the channel in declaration order.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginMoveItem(System.Guid itemId, Sitecore.PriveVo.Models.Enums.ItemMovementType movement, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginMoveItem(itemId, movement, userName, userId, contentLanguage, callback, asyncState);
        }

        /// <summary>
        /// Ends the move begun by BeginMoveItem and returns the service's string, with the license
        /// status in the out parameter.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string PrintService.EndMoveItem(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
        {
            return base.Channel.EndMoveItem(out userStatusMessage, result);
        }

        /// <summary>
        /// The argument order differs from CutItem's: here userName and userId come before
        /// contentLanguage, at indexes 2 to 4.
        /// </summary>
        private System.IAsyncResult OnBeginMoveItem(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            System.Guid itemId = ((System.Guid)(inValues[0]));
            // Index 1 holds the boxed ItemMovementType that MoveItemAsync packed, and this
            // unboxing cast throws if a different type sits there.
            Sitecore.PriveVo.Models.Enums.ItemMovementType movement = ((Sitecore.PriveVo.Models.Enums.ItemMovementType)(inValues[1]));
            string userName = ((string)(inValues[2]));
            string userId = ((string)(inValues[3]));
            string contentLanguage = ((string)(inValues[4]));
            return ((PrintService)(this)).BeginMoveItem(itemId, movement, userName, userId, contentLanguage, callback, asyncState);
        }

        private object[] OnEndMoveItem(System.IAsyncResult result)
        {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            // The status out value and the string are read together from one End call, so both
            // belong to the same completed move.
            string retVal = ((PrintService)(this)).EndMoveItem(out userStatusMessage, result);
            return new object[] {
                        userStatusMessage,
                        retVal};
        }

        /// <summary>
        /// Forwards the completed move to MoveItemCompleted handlers, or does nothing if there are
        /// none.
        /// </summary>
        private void OnMoveItemCompleted(object state)
        {
            if ((this.MoveItemCompleted != null))
            {
                System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs)(state));
                this.MoveItemCompleted(this, new MoveItemCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the move with a null userState.
        /// </summary>
        public void MoveItemAsync(System.Guid itemId, Sitecore.PriveVo.Models.Enums.ItemMovementType movement, string userName, string userId, string contentLanguage)
        {
            this.MoveItemAsync(itemId, movement, userName, userId, contentLanguage, null);
        }

        /// <summary>
        /// The movement value travels boxed inside the object array, so it reaches OnBeginMoveItem
        /// only through the cast there.
        /// </summary>
        public void MoveItemAsync(System.Guid itemId, Sitecore.PriveVo.Models.Enums.ItemMovementType movement, string userName, string userId, string contentLanguage, object userState)
        {
            if ((this.onBeginMoveItemDelegate == null))
            {
                this.onBeginMoveItemDelegate = new System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate(this.OnBeginMoveItem);
            }
            if ((this.onEndMoveItemDelegate == null))
            {
                this.onEndMoveItemDelegate = new System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate(this.OnEndMoveItem);
            }
            if ((this.onMoveItemCompletedDelegate == null))
            {
                this.onMoveItemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMoveItemCompleted);
            }
            // The order itemId, movement, userName, userId, contentLanguage must match the indexes
            // 0 to 4 read in OnBeginMoveItem.
            base.InvokeAsync(this.onBeginMoveItemDelegate, new object[] {
                        itemId,
                        movement,
                        userName,
                        userId,
                        contentLanguage}, this.onEndMoveItemDelegate, this.onMoveItemCompletedDelegate, userState);
        }

        /// <summary>
        /// Starts the remote duplication, giving the copy a name and a display name; all arguments
        /// are forwarded to the channel unchanged in order.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginDuplicateItem(System.Guid itemId, string name, string displayName, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginDuplicateItem(itemId, name, displayName, userName, userId, contentLanguage, callback, asyncState);
        }

        /// <summary>
        /// Completes the duplication and returns the service's string, with the license status
        /// through the out parameter.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string PrintService.EndDuplicateItem(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
        {
            return base.Channel.EndDuplicateItem(out userStatusMessage, result);
        }

        /// <summary>
        /// Reads six values: the Guid at 0, name and displayName at 1 and 2, then userName, userId
        /// and contentLanguage at 3 to 5. This order differs from RenameItem's, where
        /// contentLanguage precedes the user fields.
        /// </summary>
        private System.IAsyncResult OnBeginDuplicateItem(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            System.Guid itemId = ((System.Guid)(inValues[0]));
            string name = ((string)(inValues[1]));
            string displayName = ((string)(inValues[2]));
            string userName = ((string)(inValues[3]));
            string userId = ((string)(inValues[4]));
            string contentLanguage = ((string)(inValues[5]));
            return ((PrintService)(this)).BeginDuplicateItem(itemId, name, displayName, userName, userId, contentLanguage, callback, asyncState);
        }

        /// <summary>
        /// The status is placed at index 0 and the returned string at index 1 of Results.
        /// </summary>
        private object[] OnEndDuplicateItem(System.IAsyncResult result)
        {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            string retVal = ((PrintService)(this)).EndDuplicateItem(out userStatusMessage, result);
            return new object[] {
                        userStatusMessage,
                        retVal};
        }

        /// <summary>
        /// Turns the completed duplication into DuplicateItemCompleted, passing any Error or
        /// Cancelled flag through rather than throwing here.
        /// </summary>
        private void OnDuplicateItemCompleted(object state)
        {
            if ((this.DuplicateItemCompleted != null))
            {
                System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs)(state));
                this.DuplicateItemCompleted(this, new DuplicateItemCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the duplication with a null userState.
        /// </summary>
        public void DuplicateItemAsync(System.Guid itemId, string name, string displayName, string userName, string userId, string contentLanguage)
        {
            this.DuplicateItemAsync(itemId, name, displayName, userName, userId, contentLanguage, null);
        }

        public void DuplicateItemAsync(System.Guid itemId, string name, string displayName, string userName, string userId, string contentLanguage, object userState)
        {
            if ((this.onBeginDuplicateItemDelegate == null))
            {
                this.onBeginDuplicateItemDelegate = new System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate(this.OnBeginDuplicateItem);
            }
            if ((this.onEndDuplicateItemDelegate == null))
            {
                this.onEndDuplicateItemDelegate = new System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate(this.OnEndDuplicateItem);
            }
            if ((this.onDuplicateItemCompletedDelegate == null))
            {
                this.onDuplicateItemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDuplicateItemCompleted);
            }
            // The array must keep contentLanguage last, at index 5, because OnBeginDuplicateItem
            // reads it from there.
            base.InvokeAsync(this.onBeginDuplicateItemDelegate, new object[] {
                        itemId,
                        name,
                        displayName,
                        userName,
                        userId,
                        contentLanguage}, this.onEndDuplicateItemDelegate, this.onDuplicateItemCompletedDelegate, userState);
        }

        /// <summary>
        /// Starts the remote EnsureItemVersion call, which takes the fewest inputs of the
        /// operations here: one item id and three strings.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginEnsureItemVersion(System.Guid itemId, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginEnsureItemVersion(itemId, userName, userId, contentLanguage, callback, asyncState);
        }

        /// <summary>
        /// Completes EnsureItemVersion; the returned string and the out status come from the
        /// service's reply.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string PrintService.EndEnsureItemVersion(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
        {
            return base.Channel.EndEnsureItemVersion(out userStatusMessage, result);
        }

        /// <summary>
        /// Reads four values, with contentLanguage at index 3 after userName and userId.
        /// </summary>
        private System.IAsyncResult OnBeginEnsureItemVersion(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            System.Guid itemId = ((System.Guid)(inValues[0]));
            string userName = ((string)(inValues[1]));
            string userId = ((string)(inValues[2]));
            string contentLanguage = ((string)(inValues[3]));
            return ((PrintService)(this)).BeginEnsureItemVersion(itemId, userName, userId, contentLanguage, callback, asyncState);
        }

        /// <summary>
        /// Packs the status and string from EndEnsureItemVersion into the two-element Results
        /// array.
        /// </summary>
        private object[] OnEndEnsureItemVersion(System.IAsyncResult result)
        {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            string retVal = ((PrintService)(this)).EndEnsureItemVersion(out userStatusMessage, result);
            return new object[] {
                        userStatusMessage,
                        retVal};
        }

        /// <summary>
        /// Raises EnsureItemVersionCompleted only when a handler is attached.
        /// </summary>
        private void OnEnsureItemVersionCompleted(object state)
        {
            if ((this.EnsureItemVersionCompleted != null))
            {
                System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs)(state));
                this.EnsureItemVersionCompleted(this, new EnsureItemVersionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the call with a null userState.
        /// </summary>
        public void EnsureItemVersionAsync(System.Guid itemId, string userName, string userId, string contentLanguage)
        {
            this.EnsureItemVersionAsync(itemId, userName, userId, contentLanguage, null);
        }

        public void EnsureItemVersionAsync(System.Guid itemId, string userName, string userId, string contentLanguage, object userState)
        {
            if ((this.onBeginEnsureItemVersionDelegate == null))
            {
                this.onBeginEnsureItemVersionDelegate = new System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate(this.OnBeginEnsureItemVersion);
            }
            if ((this.onEndEnsureItemVersionDelegate == null))
            {
                this.onEndEnsureItemVersionDelegate = new System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate(this.OnEndEnsureItemVersion);
            }
            if ((this.onEnsureItemVersionCompletedDelegate == null))
            {
                this.onEnsureItemVersionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEnsureItemVersionCompleted);
            }
            // For item G in language lang, the array is [G, userName, userId, lang], so lang sits
            // at index 3 for OnBeginEnsureItemVersion.
            base.InvokeAsync(this.onBeginEnsureItemVersionDelegate, new object[] {
                        itemId,
                        userName,
                        userId,
                        contentLanguage}, this.onEndEnsureItemVersionDelegate, this.onEnsureItemVersionCompletedDelegate, userState);
        }

        /// <summary>
        /// Starts the remote copy of the item under parentId with the given name, forwarding both
        /// Guids and the strings to the channel in order.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginCopyItem(System.Guid itemId, System.Guid parentId, string name, string userName, string userId, string contentLanguage, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCopyItem(itemId, parentId, name, userName, userId, contentLanguage, callback, asyncState);
        }

        /// <summary>
        /// Completes the copy and returns the service's string along with the license status
        /// through the out parameter.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string PrintService.EndCopyItem(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
        {
            return base.Channel.EndCopyItem(out userStatusMessage, result);
        }

        /// <summary>
        /// Here two Guid slots lead the array, at indexes 0 and 1.
        /// </summary>
        private System.IAsyncResult OnBeginCopyItem(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            System.Guid itemId = ((System.Guid)(inValues[0]));
            // Both slots unbox to Guid, so swapping itemId and parentId in the array would not
            // throw; it would copy the wrong item under the wrong parent.
            System.Guid parentId = ((System.Guid)(inValues[1]));
            string name = ((string)(inValues[2]));
            string userName = ((string)(inValues[3]));
            string userId = ((string)(inValues[4]));
            string contentLanguage = ((string)(inValues[5]));
            return ((PrintService)(this)).BeginCopyItem(itemId, parentId, name, userName, userId, contentLanguage, callback, asyncState);
        }

        /// <summary>
        /// Captures the copy's outcome as status at index 0 and string at index 1.
        /// </summary>
        private object[] OnEndCopyItem(System.IAsyncResult result)
        {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            string retVal = ((PrintService)(this)).EndCopyItem(out userStatusMessage, result);
            return new object[] {
                        userStatusMessage,
                        retVal};
        }

        /// <summary>
        /// Passes the copy outcome to CopyItemCompleted handlers, or drops it when there are none.
        /// </summary>
        private void OnCopyItemCompleted(object state)
        {
            if ((this.CopyItemCompleted != null))
            {
                System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs)(state));
                this.CopyItemCompleted(this, new CopyItemCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the copy with a null userState.
        /// </summary>
        public void CopyItemAsync(System.Guid itemId, System.Guid parentId, string name, string userName, string userId, string contentLanguage)
        {
            this.CopyItemAsync(itemId, parentId, name, userName, userId, contentLanguage, null);
        }

        public void CopyItemAsync(System.Guid itemId, System.Guid parentId, string name, string userName, string userId, string contentLanguage, object userState)
        {
            if ((this.onBeginCopyItemDelegate == null))
            {
                this.onBeginCopyItemDelegate = new System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate(this.OnBeginCopyItem);
            }
            if ((this.onEndCopyItemDelegate == null))
            {
                this.onEndCopyItemDelegate = new System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate(this.OnEndCopyItem);
            }
            if ((this.onCopyItemCompletedDelegate == null))
            {
                this.onCopyItemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCopyItemCompleted);
            }
            // The order itemId, parentId, name, userName, userId, contentLanguage must match the
            // indexes in OnBeginCopyItem.
            base.InvokeAsync(this.onBeginCopyItemDelegate, new object[] {
                        itemId,
                        parentId,
                        name,
                        userName,
                        userId,
                        contentLanguage}, this.onEndCopyItemDelegate, this.onCopyItemCompletedDelegate, userState);
        }

        /// <summary>
        /// Starts the remote cut of the item toward parentId. No name is sent, unlike CopyItem.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginCutItem(System.Guid itemId, System.Guid parentId, string contentLanguage, string userName, string userId, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCutItem(itemId, parentId, contentLanguage, userName, userId, callback, asyncState);
        }

        /// <summary>
        /// Completes the cut; the out status and the returned string come from the service's reply.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string PrintService.EndCutItem(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
        {
            return base.Channel.EndCutItem(out userStatusMessage, result);
        }

        /// <summary>
        /// contentLanguage sits at index 2 here, before userName and userId, which differs from
        /// CopyItem, where it comes last.
        /// </summary>
        private System.IAsyncResult OnBeginCutItem(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            System.Guid itemId = ((System.Guid)(inValues[0]));
            // As in CopyItem, a swap between the two Guid slots would pass this cast without any
            // error.
            System.Guid parentId = ((System.Guid)(inValues[1]));
            string contentLanguage = ((string)(inValues[2]));
            string userName = ((string)(inValues[3]));
            string userId = ((string)(inValues[4]));
            return ((PrintService)(this)).BeginCutItem(itemId, parentId, contentLanguage, userName, userId, callback, asyncState);
        }

        /// <summary>
        /// Builds the Results array for the cut with status first and string second.
        /// </summary>
        private object[] OnEndCutItem(System.IAsyncResult result)
        {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            string retVal = ((PrintService)(this)).EndCutItem(out userStatusMessage, result);
            return new object[] {
                        userStatusMessage,
                        retVal};
        }

        /// <summary>
        /// Raises CutItemCompleted with the cut's results, error, cancellation flag and user state.
        /// </summary>
        private void OnCutItemCompleted(object state)
        {
            if ((this.CutItemCompleted != null))
            {
                System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs)(state));
                this.CutItemCompleted(this, new CutItemCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the cut with a null userState.
        /// </summary>
        public void CutItemAsync(System.Guid itemId, System.Guid parentId, string contentLanguage, string userName, string userId)
        {
            this.CutItemAsync(itemId, parentId, contentLanguage, userName, userId, null);
        }

        public void CutItemAsync(System.Guid itemId, System.Guid parentId, string contentLanguage, string userName, string userId, object userState)
        {
            if ((this.onBeginCutItemDelegate == null))
            {
                this.onBeginCutItemDelegate = new System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate(this.OnBeginCutItem);
            }
            if ((this.onEndCutItemDelegate == null))
            {
                this.onEndCutItemDelegate = new System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate(this.OnEndCutItem);
            }
            if ((this.onCutItemCompletedDelegate == null))
            {
                this.onCutItemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCutItemCompleted);
            }
            // The order itemId, parentId, contentLanguage, userName, userId is the contract with
            // OnBeginCutItem.
            base.InvokeAsync(this.onBeginCutItemDelegate, new object[] {
                        itemId,
                        parentId,
                        contentLanguage,
                        userName,
                        userId}, this.onEndCutItemDelegate, this.onCutItemCompletedDelegate, userState);
        }

        /// <summary>
        /// Starts the remote folder creation under parentId. The Guid names the parent, not an
        /// existing item, and the folder's name and display name follow it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PrintService.BeginCreateFolder(System.Guid parentId, string folderName, string folderDisplayName, string contentLanguage, string userName, string userId, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCreateFolder(parentId, folderName, folderDisplayName, contentLanguage, userName, userId, callback, asyncState);
        }

        /// <summary>
        /// Completes the folder creation, returning the service's string and the license status in
        /// the out parameter.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string PrintService.EndCreateFolder(out Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage, System.IAsyncResult result)
        {
            return base.Channel.EndCreateFolder(out userStatusMessage, result);
        }

        /// <summary>
        /// Reads the parent Guid at 0, folderName and folderDisplayName at 1 and 2, then
        /// contentLanguage, userName and userId at 3 to 5.
        /// </summary>
        private System.IAsyncResult OnBeginCreateFolder(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            System.Guid parentId = ((System.Guid)(inValues[0]));
            string folderName = ((string)(inValues[1]));
            string folderDisplayName = ((string)(inValues[2]));
            string contentLanguage = ((string)(inValues[3]));
            string userName = ((string)(inValues[4]));
            string userId = ((string)(inValues[5]));
            return ((PrintService)(this)).BeginCreateFolder(parentId, folderName, folderDisplayName, contentLanguage, userName, userId, callback, asyncState);
        }

        /// <summary>
        /// Packs the folder creation's status and string into Results in the same two-slot layout.
        /// </summary>
        private object[] OnEndCreateFolder(System.IAsyncResult result)
        {
            Sitecore.PriveVo.Models.Enums.LicenseStatusMessage userStatusMessage = base.GetDefaultValueForInitialization<Sitecore.PriveVo.Models.Enums.LicenseStatusMessage>();
            string retVal = ((PrintService)(this)).EndCreateFolder(out userStatusMessage, result);
            return new object[] {
                        userStatusMessage,
                        retVal};
        }

        /// <summary>
        /// Forwards the completed folder creation to CreateFolderCompleted handlers, if any.
        /// </summary>
        private void OnCreateFolderCompleted(object state)
        {
            if ((this.CreateFolderCompleted != null))
            {
                System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PrintService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateFolderCompleted(this, new CreateFolderCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts folder creation with a null userState.
        /// </summary>
        public void CreateFolderAsync(System.Guid parentId, string folderName, string folderDisplayName, string contentLanguage, string userName, string userId)
        {
            this.CreateFolderAsync(parentId, folderName, folderDisplayName, contentLanguage, userName, userId, null);
        }

        public void CreateFolderAsync(System.Guid parentId, string folderName, string folderDisplayName, string contentLanguage, string userName, string userId, object userState)
        {
            if ((this.onBeginCreateFolderDelegate == null))
            {
                this.onBeginCreateFolderDelegate = new System.ServiceModel.ClientBase<PrintService>.BeginOperationDelegate(this.OnBeginCreateFolder);
            }
            if ((this.onEndCreateFolderDelegate == null))
            {
                this.onEndCreateFolderDelegate = new System.ServiceModel.ClientBase<PrintService>.EndOperationDelegate(this.OnEndCreateFolder);
            }
            if ((this.onCreateFolderCompletedDelegate == null))
            {
                this.onCreateFolderCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateFolderCompleted);
            }
            // Packs the six values in the order OnBeginCreateFolder reads them, so any new
            // parameter must be added at the same index in both places.
            base.InvokeAsync(this.onBeginCreateFolderDelegate, new object[] {
                        parentId,
                        folderName,
                        folderDisplayName,
                        contentLanguage,
                        userName,
                        userId}, this.onEndCreateFolderDelegate, this.onCreateFolderCompletedDelegate, userState);
        }
    }
}
