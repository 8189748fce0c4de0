/*
 * Drives a media-manager screen in which a tree of media folders and images sits beside a list
 * view that shows the selected node's contents, metadata, search results or workbox. The
 * constructor attaches handlers to the shared media and desktop web-service proxies and then fires
 * the startup requests for localizations, grid columns, nine toolbars, processing jobs, an empty
 * metadata template and image-editor settings. Toolbar, tree and list events are routed into user
 * commands that validate permissions and open popups or send service requests. Each completion
 * handler first passes the license check and then rebuilds the tree or list or closes the refresh
 * popup that the command opened. Server calls carry a user state, such as a tree item, a node id,
 * a toolbar kind or a parameter list, so that a shared completion event can tell which request it
 * answers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Sitecore.PriveVo.Models;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.ImageOperations;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Models.ProcessingJobs;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.UI.TreeView;
using Sitecore.PriveVo.Models.Workflows;
using Sitecore.PriveVo.Silverlight.Controls;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.Converters;
using Sitecore.PriveVo.Silverlight.Controls.Search;
using Sitecore.PriveVo.SkinManagement;
using Sitecore.PriveVo.WebServices.Proxy;
using Sitecore.PriveVo.WebServices.Proxy.DesktopService;
using Sitecore.PriveVo.WebServices.Proxy.MediaService;
using GetChildNodesCompletedEventArgs = Sitecore.PriveVo.WebServices.Proxy.MediaService.GetChildNodesCompletedEventArgs;
using Sitecore.PriveVo.MediaManagement.Classes;
using Sitecore.PriveVo.MediaManagement.Controls;

namespace Sitecore.PriveVo.MediaManagement
{
    public partial class MainPage : UserControl, ILocalizable, ILocalizableRoot
    {
        #region === PRIVATE FIELDS ===

        /// <summary>
        /// Guards the one-time work in the Loaded handler, since Loaded can be raised again when
        /// the control re-enters the visual tree.
        /// </summary>
        private bool mainPageLoaded;
        /// <summary>
        /// Becomes true after the first image-tree response, so the first root node is
        /// auto-selected and tree progress is reported to the loading popup only once.
        /// </summary>
        private bool loaded;
        /// <summary>
        /// Set by CheckLicense on the first bad license status. From then on every completion
        /// handler stops early and the expiry message is not shown again.
        /// </summary>
        private bool sessionExpired;
        /// <summary>
        /// Counts down one step for each of the nine GetToolBarAsync requests sent by the
        /// constructor. When it reaches zero, the loading popup is told that toolbars are finished.
        /// </summary>
        private int loadToolBarsCount = 9;
        /// <summary>
        /// Lock object that serializes the decrement and zero test of loadToolBarsCount in
        /// ToolbarLoaded.
        /// </summary>
        private object toolbarLocker = new object();
        /// <summary>
        /// Backing store for the ILocalizableRoot dictionary. The Localizations getter creates it
        /// lazily.
        /// </summary>
        private Dictionary<PrintApplicationType, Dictionary<string, string>> localizations;
        /// <summary>
        /// Holds the metadata control that reported unsaved changes, so that the Yes handler of the
        /// confirmation dialog knows which control to save. A second notice before the user answers
        /// replaces it.
        /// </summary>
        private MetaControl tempChangedMeta;

        #endregion

        #region === CONSTRUCTOR ===

        /// <summary>
        /// Represents constructor for the MainPage.
        /// </summary>
        public MainPage()
        {
            InitializeComponent();

            // Without both service proxies nothing further is wired: no handlers, no requests. The
            // page stays an empty shell after InitializeComponent.
            if (ServiceHelper.MediaService == null || ServiceHelper.DesktopService == null)
            {
                return;
            }

            // An explicit, non-empty IconHandler application setting takes precedence over the URL
            // derived from the host page.
            if (GlobalValues.AppSettings.ContainsKey("IconHandler") &&
                !string.IsNullOrEmpty(GlobalValues.AppSettings["IconHandler"]))
            {
                ImageSourceConverter.HandlerUrl = GlobalValues.AppSettings["IconHandler"];
            }
            else if (Application.Current.Host.Source != null)
            {
                // Builds the handler URL from the scheme, host and port of the address the plugin
                // was loaded from, plus a fixed handler path whose query ends with "url=", so the
                // converter can append the icon address directly.
                ImageSourceConverter.HandlerUrl = Application.Current.Host.Source.Scheme + "://" +
                                                  Application.Current.Host.Source.Host + ":" +
                                                  Application.Current.Host.Source.Port + @"/PriveVo/Handlers/IconHandler.ashx?url=";
            }

            // Startup work that needs the control in the visual tree, such as focus and the
            // loading popup, waits for Loaded.
            Loaded += MainPageLoaded;
            GlobalVariables.ContentLanguageChanged += GlobalVariablesContentLanguageChanged;

            // The clipboard object is shared through GlobalValues. Creating it here gives each new
            // MainPage an empty copy/cut stack.
            GlobalValues.ClipboardOperations = new ClipboardOperations();
            GlobalValues.MainGrid = mainContainer;

            // Only the first MainPage created becomes the master parent that every popup and
            // message box in this class is anchored to. Only that instance paints the page
            // background and hides the toolbar expander button.
            if (GlobalValues.MasterParent == null)
            {
                GlobalValues.MasterParent = this;

                SetMasterColor();

                ptbToolBar.RemoveExpanderButton = true;
            }

            // Styles, list view and tree view are set up before any service response can arrive,
            // because the completion handlers below write into these controls.
            SetStyles();

            InitListView();

            InitTreeView();

            // All completion handlers are attached before the matching async requests are sent
            // below, so every response has a handler.
            ServiceHelper.DesktopService.GetLocalizationMessagesCompleted += DesktopServiceGetLocalizationMessagesCompleted;
            ServiceHelper.DesktopService.GetGridColumnsCompleted += DesktopServiceGetGridColumnsCompleted;
            ServiceHelper.DesktopService.ExecuteWorkflowCommandCompleted +=
                DesktopServiceExecuteWorkflowCommandCompleted;
            ServiceHelper.DesktopService.GetNodeParentsListCompleted += DesktopServiceGetNodeParentsListCompleted;
            ServiceHelper.DesktopService.GetToolBarCompleted += DesktopServiceGetToolBarCompleted;

            // The media-service handlers cover both the initial data loads and the edit operations
            // (move, copy, rename, delete, convert, meta save). Most edit completions end in
            // ActionCompleted or MetaActionCompleted.
            ServiceHelper.MediaService.GetImageTreeCompleted += MediaServiceGetImageTreeCompleted;
            ServiceHelper.MediaService.GetMediaProcessingJobsCompleted += MediaServiceGetMediaProcessingJobsCompleted;
            ServiceHelper.MediaService.GetEmptyMetaItemsListCompleted += MediaServiceGetEmptyMetaItemsListCompleted;

            ServiceHelper.MediaService.MoveItemCompleted += MediaServiceMoveItemCompleted;
            ServiceHelper.MediaService.CreateFolderCompleted += MediaServiceCreateFolderCompleted;
            ServiceHelper.MediaService.RenameItemCompleted += MediaServiceRenameItemCompleted;
            ServiceHelper.MediaService.DeleteItemCompleted += MediaServiceDeleteItemCompleted;
            ServiceHelper.MediaService.CreateMetaFieldsCompleted += MediaServiceCreateMetaFieldsCompleted;
            ServiceHelper.MediaService.MoveImageToCompleted += MediaServiceMoveImageToCompleted;
            ServiceHelper.MediaService.MoveFolderToCompleted += MediaServiceMoveFolderToCompleted;
            ServiceHelper.MediaService.CopyImageToCompleted += MediaServiceCopyImageToCompleted;
            ServiceHelper.MediaService.CopyImageForWebCompleted += MediaServiceCopyImageForWebCompleted;
            ServiceHelper.MediaService.CopyFolderToCompleted += MediaServiceCopyFolderToCompleted;
            ServiceHelper.MediaService.ConvertCompleted += MediaServiceConvertCompleted;
            ServiceHelper.MediaService.GetChildNodesCompleted += MediaServiceGetChildNodesCompleted;
            ServiceHelper.MediaService.SearchCompleted += MediaServiceSearchCompleted;
            ServiceHelper.MediaService.GetWorkboxCompleted += MediaServiceGetWorkboxCompleted;
            ServiceHelper.MediaService.GetImageEditorSettingsCompleted += MediaServiceGetImageEditorSettingsCompleted;
            ServiceHelper.MediaService.GetMetaTreeNodeCompleted += MediaServiceGetMetaTreeNodeCompleted;
            ServiceHelper.MediaService.CreateSoapMessageCompleted += MediaServiceCreateSoapMessageCompleted;
            ServiceHelper.MediaService.EnsureItemVersionCompleted += MediaServiceEnsureItemVersionCompleted;
            ServiceHelper.MediaService.ItemHasReferencesCompleted += MediaServiceItemHasReferencesCompleted;

            // The last argument is the user state. The completion handler checks it against
            // MediaManager because the desktop service proxy is shared with other application
            // types.
            ServiceHelper.DesktopService.GetLocalizationMessagesAsync(PrintApplicationType.MediaManager, GlobalVariables.ClientLanguage, GlobalValues.CurrentUser.UserId, PrintApplicationType.MediaManager);
            // The grid type passed as user state decides where the completion stores the columns.
            // Only the Images response goes on to request the initial image tree, so the tree
            // loads after its list columns are available.
            ServiceHelper.DesktopService.GetGridColumnsAsync(GridType.Images, GlobalVariables.ClientLanguage, GlobalValues.CurrentUser.UserId, GridType.Images);
            ServiceHelper.DesktopService.GetGridColumnsAsync(GridType.SearchImages, GlobalVariables.ClientLanguage, GlobalValues.CurrentUser.UserId, GridType.SearchImages);
            ServiceHelper.DesktopService.GetGridColumnsAsync(GridType.MediaWorkbox, GlobalVariables.ClientLanguage, GlobalValues.CurrentUser.UserId, GridType.MediaWorkbox);
            // Nine toolbar requests are sent here, matching the starting value of
            // loadToolBarsCount. Each one passes its PrintToolbar kind as user state, which
            // selects the branch in DesktopServiceGetToolBarCompleted.
            ServiceHelper.DesktopService.GetToolBarAsync(GlobalValues.CurrentUser.UserName, GlobalVariables.ClientLanguage, PrintToolbar.MediaMainMenu, GlobalValues.CurrentUser.UserId, PrintToolbar.MediaMainMenu);
            ServiceHelper.DesktopService.GetToolBarAsync(GlobalValues.CurrentUser.UserName, GlobalVariables.ClientLanguage, PrintToolbar.MediaFolderContextMenu, GlobalValues.CurrentUser.UserId, PrintToolbar.MediaFolderContextMenu);
            ServiceHelper.DesktopService.GetToolBarAsync(GlobalValues.CurrentUser.UserName, GlobalVariables.ClientLanguage, PrintToolbar.FileContextMenu, GlobalValues.CurrentUser.UserId, PrintToolbar.FileContextMenu);
            ServiceHelper.DesktopService.GetToolBarAsync(GlobalValues.CurrentUser.UserName, GlobalVariables.ClientLanguage, PrintToolbar.MediaViewMenu, GlobalValues.CurrentUser.UserId, PrintToolbar.MediaViewMenu);
            ServiceHelper.DesktopService.GetToolBarAsync(GlobalValues.CurrentUser.UserName, GlobalVariables.ClientLanguage, PrintToolbar.MediaContextMenu, GlobalValues.CurrentUser.UserId, PrintToolbar.MediaContextMenu);
            ServiceHelper.DesktopService.GetToolBarAsync(GlobalValues.CurrentUser.UserName, GlobalVariables.ClientLanguage, PrintToolbar.MediaMetaControl, GlobalValues.CurrentUser.UserId, PrintToolbar.MediaMetaControl);
            ServiceHelper.DesktopService.GetToolBarAsync(GlobalValues.CurrentUser.UserName, GlobalVariables.ClientLanguage, PrintToolbar.ImageEditor, GlobalValues.CurrentUser.UserId, PrintToolbar.ImageEditor);
            ServiceHelper.DesktopService.GetToolBarAsync(GlobalValues.CurrentUser.UserName, GlobalVariables.ClientLanguage, PrintToolbar.MediaUndoRedo, GlobalValues.CurrentUser.UserId, PrintToolbar.MediaUndoRedo);
            ServiceHelper.DesktopService.GetToolBarAsync(GlobalValues.CurrentUser.UserName, GlobalVariables.ClientLanguage, PrintToolbar.MediaRichTextEditor, GlobalValues.CurrentUser.UserId, PrintToolbar.MediaRichTextEditor);
            // Upload, download and convert jobs are requested separately. The job type sent as
            // user state selects the global list the completion fills.
            ServiceHelper.MediaService.GetMediaProcessingJobsAsync(GlobalVariables.ClientLanguage, ProcessingJobType.Upload, GlobalValues.CurrentUser.UserId, ProcessingJobType.Upload);
            ServiceHelper.MediaService.GetMediaProcessingJobsAsync(GlobalVariables.ClientLanguage, ProcessingJobType.Download, GlobalValues.CurrentUser.UserId, ProcessingJobType.Download);
            ServiceHelper.MediaService.GetMediaProcessingJobsAsync(GlobalVariables.ClientLanguage, ProcessingJobType.Convert, GlobalValues.CurrentUser.UserId, ProcessingJobType.Convert);
            // Fetches the empty metadata template for the current content language, which the
            // completion stores in GlobalValues.MetaFileTemplate.
            ServiceHelper.MediaService.GetEmptyMetaItemsListAsync(GlobalValues.CurrentUser.UserName, GlobalVariables.ClientLanguage, GlobalVariables.ContentLanguage, GlobalValues.CurrentUser.UserId);
            ServiceHelper.MediaService.GetImageEditorSettingsAsync(GlobalValues.CurrentUser.UserId);
        }

        #endregion === CONSTRUCTOR ===

        #region === PRIVATE METHODS ===

        #region EVENTS

        /// <summary>
        /// Called once per processed toolbar response. On the ninth call the count is zero and the
        /// loading popup records the toolbar component as finished. Any further calls drive the
        /// count negative and report nothing.
        /// </summary>
        private void ToolbarLoaded()
        {
            lock (toolbarLocker)
            {
                loadToolBarsCount--;
                if (loadToolBarsCount == 0)
                {
                    loadingPopup.ReportProgressFinished(ComponentType.Toolbar);
                }
            }
        }

        /// <summary>
        /// A content-language switch reloads the data that depends on the language: the three
        /// processing-job lists, the empty metadata template and the image tree around the current
        /// selection (Guid.Empty when nothing is selected).
        /// </summary>
        private void GlobalVariablesContentLanguageChanged(string contentLanguage)
        {
            ServiceHelper.MediaService.GetMediaProcessingJobsAsync(GlobalVariables.ClientLanguage, ProcessingJobType.Upload, GlobalValues.CurrentUser.UserId, ProcessingJobType.Upload);
            ServiceHelper.MediaService.GetMediaProcessingJobsAsync(GlobalVariables.ClientLanguage, ProcessingJobType.Download, GlobalValues.CurrentUser.UserId, ProcessingJobType.Download);
            ServiceHelper.MediaService.GetMediaProcessingJobsAsync(GlobalVariables.ClientLanguage, ProcessingJobType.Convert, GlobalValues.CurrentUser.UserId, ProcessingJobType.Convert);
            ServiceHelper.MediaService.GetEmptyMetaItemsListAsync(GlobalValues.CurrentUser.UserName, GlobalVariables.ClientLanguage, GlobalVariables.ContentLanguage, GlobalValues.CurrentUser.UserId);

            ServiceHelper.MediaService.GetImageTreeAsync(GlobalValues.CurrentUser.UserName, ptwMainTree.SelectedNode == null ? Guid.Empty : ptwMainTree.SelectedNode.ID, GlobalValues.CurrentUser.UserId, GlobalVariables.ContentLanguage);

            // Shows the full-page refresh popup. The image-tree completion closes it.
            Refresh();
        }

        #endregion

        /// <summary>
        /// Connects tree selection, context-menu clicks and expansion to this page. Context-menu
        /// commands share the main toolbar's dispatcher, PtbToolBarItemClick.
        /// </summary>
        private void InitTreeView()
        {
            ptwMainTree.SelecteNodeChanged += PtwMainTreeSelectNode;
            ptwMainTree.ContextMenu.ItemClick += PtbToolBarItemClick;
            ptwMainTree.ItemExpanded += PtwMainTreeItemExpanded;
        }

        private void InitListView()
        {
            // Search in the list view is limited to image, version and workflow nodes, and list
            // metadata changes are tracked so that unsaved edits raise NotifyMetaChanged.
            plvItems.SearchNodeType = new List<TreeNodeType> { TreeNodeType.Image, TreeNodeType.Version, TreeNodeType.Workflow };
            plvItems.TrackItemMetaChange = true;
            plvItems.ThumbnailView = ThumbnailViewType.Small;

            plvItems.ParentControl = this;
            plvItems.CurrentUser = GlobalValues.CurrentUser;

            // List-view events ask this page to change the tree selection, save metadata, apply
            // image-editor operations, run workflow commands, start a search or add a language
            // version. The page turns these into service calls.
            plvItems.SelectItem += PlvItemsSelectItem;
            plvItems.SaveItemMeta += PlvItemsSaveItemMeta;
            plvItems.NotifyMetaChanged += PlvItemsNotifyMetaChanged;
            plvItems.ImageEditorSave += PlvItemsImageEditorSave;
            plvItems.OnExecuteWorkflowCommand += PlvItemsOnExecuteWorkflowCommand;
            plvItems.OnSearchFinished += PlvItemsOnSearchFinished;
            plvItems.AddVersion += PlvItemsAddVersion;
            plvItems.SelectNode += PlvItemsSelectNode;
        }

        /// <summary>
        /// Asks the server to make sure the item has a version in the given content language, with
        /// a loading popup over the list. The completion goes through ActionCompleted, which
        /// reloads the tree.
        /// </summary>
        private void PlvItemsAddVersion(Guid nodeID, string contentLanguage)
        {
            ServiceHelper.MediaService.EnsureItemVersionAsync(nodeID, GlobalValues.CurrentUser.UserName, GlobalValues.CurrentUser.UserId, contentLanguage);

            Refresh(plvItems);
        }

        /// <summary>
        /// Stores the control with unsaved changes and asks the user whether to save it. Only Yes
        /// is handled; any other answer leaves the changes unsaved.
        /// </summary>
        private void PlvItemsNotifyMetaChanged(MetaControl itemMetaPresenter)
        {
            tempChangedMeta = itemMetaPresenter;
            string s = Localization["/Dialogs/Unsaved Meta/Save Message"];
            ConfirmationControl messageBox = new ConfirmationControl(s, PrintApplicationType.MediaManager);
            messageBox.Yes += SaveMetaChanged;
            PopupManager.OpenPopup(messageBox, GlobalValues.MasterParent, Localization["/Dialogs/Unsaved Meta/Title"]);
        }

        /// <summary>
        /// Runs when the user confirms saving pending metadata.
        /// </summary>
        private void SaveMetaChanged(object sender, RoutedEventArgs e)
        {
            PrintTreeNode item;
            string language;

            // PrepareSaveMeta supplies the node and language to save. When it returns false, no
            // request is sent and no refresh popup opens.
            if (tempChangedMeta.PrepareSaveMeta(out item, out language))
            {
                ServiceHelper.MediaService.CreateMetaFieldsAsync(item.Meta, item.ID, GlobalValues.CurrentUser.UserName, language, GlobalValues.CurrentUser.UserId);
                Refresh();
            }
        }

        /// <summary>
        /// Copies the skin's loading-background colour onto the HTML page body, so the page behind
        /// the plugin matches it.
        /// </summary>
        private void SetMasterColor()
        {
            SolidColorBrush bgBrush = SkinManager.UserSkin["LoadingBackgroundBrush"] as SolidColorBrush;
            if (bgBrush != null)
            {
                // Color.ToString() returns "#AARRGGBB". Substring(3) drops "#" and the alpha byte,
                // so "#FF336699" becomes "336699" and the body gets "#336699".
                HtmlPage.Document.Body.SetStyleAttribute("background",
                                                   "#" + bgBrush.Color.ToString().Substring(3));
            }
        }

        private void SetStyles()
        {
            // The header border style comes from the user's skin. If the key is missing or the
            // value is not a Style, the cast yields null.
            headerBorder.Style = SkinManager.UserSkin["RoundedHeaderBorderStyle"] as Style;
        }

        private void MainPageLoaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once, so focus and the loading popup are handled only on
            // the first time.
            if (!mainPageLoaded)
            {
                mainPageLoaded = true;
                Focus();
                loadingPopup.PrintApplicationType = PrintApplicationType.MediaManager;
                loadingPopup.Open(GlobalValues.AppSettings);
            }
        }

        /// <summary>
        /// Handles a new tree selection. A null item is ignored.
        /// </summary>
        private void PtwMainTreeSelectNode(TreeViewItem sender, bool search)
        {
            if (sender == null)
            {
                return;
            }

            // A collapsed node that has items is expanded first and the list is left alone. For an
            // already selected item, the expansion handler selects the node again.
            if (!sender.IsExpanded && sender.HasItems)
            {
                sender.IsExpanded = true;
                return;
            }

            var node = sender.Tag as PrintTreeNode;

            if (node != null)
            {
                // The search panel is shown only while the Search node is selected.
                plvItems.ShowSearch(node.NodeType == TreeNodeType.Search);

                switch (node.NodeType)
                {
                    // The Search node only switches to the search columns and then falls through
                    // to Reconstruct below, which shows the last search results.
                    case TreeNodeType.Search:
                        {
                            plvItems.GridColumns = GlobalValues.ImageSearchListGridColumns;
                            break;
                        }
                    // Workbox contents always come fresh from the server.
                    // MediaServiceGetWorkboxCompleted puts them into the node and rebuilds the
                    // list, and it also closes the popup opened here.
                    case TreeNodeType.Workbox:
                        {
                            plvItems.GridColumns = GlobalValues.WorkboxGridColumns;

                            ServiceHelper.MediaService.GetWorkboxAsync(GlobalValues.CurrentUser.UserName, GlobalValues.CurrentUser.UserId, GlobalVariables.ContentLanguage);

                            Refresh();
                            return;
                        }
                    // Images, versions and workflow nodes use the image columns.
                    default:
                        {
                            plvItems.GridColumns = GlobalValues.ImageListGridColumns;

                            // A non-folder node needs its metadata from the server, so the list is
                            // rebuilt later in MediaServiceGetMetaTreeNodeCompleted rather than
                            // here.
                            if (node.NodeType != TreeNodeType.Folder)
                            {
                                plvItems.IsSearch = search;

                                // Metadata is requested with both the client language (for the
                                // user interface) and the content language (for the item's
                                // fields).
                                ServiceHelper.MediaService.GetMetaTreeNodeAsync(node.ID,
                                                                          GlobalValues.CurrentUser.UserName, GlobalVariables.ClientLanguage,
                                                                          GlobalVariables.ContentLanguage, GlobalValues.CurrentUser.UserId);

                                Refresh(plvItems);
                                return;
                            }

                            break;
                        }
                }

                // Folders and the Search node are rebuilt directly from the data the tree node
                // already holds.
                plvItems.IsSearch = search;
                plvItems.Reconstruct(node);
            }
        }

        /// <summary>
        /// Applies a metadata response. The list is rebuilt only if the tree selection is still the
        /// node that was requested, so a late reply for a node the user has left does not overwrite
        /// the view.
        /// </summary>
        private void MediaServiceGetMetaTreeNodeCompleted(object sender, GetMetaTreeNodeCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            if (e.Error == null && e.Result != null)
            {
                // The server node replaces the list content, but it takes its children from the
                // tree node, so the tree's already-loaded child nodes are kept.
                if (ptwMainTree.SelectedNode != null && ptwMainTree.SelectedNode.ID == e.Result.ID)
                {
                    ptwMainTree.SelectedNode.Meta = e.Result.Meta;
                    ptwMainTree.SelectedNode.Language = e.Result.Language;
                    ptwMainTree.SelectedNode.HasLanguageVersion = e.Result.HasLanguageVersion;
                    (e.Result).ChildNodes = ptwMainTree.SelectedNode.ChildNodes;
                    (e.Result).HasChildren = ptwMainTree.SelectedNode.HasChildren;

                    plvItems.Reconstruct(e.Result);
                }

                // Convert-list entries can be held without metadata. When the full node arrives,
                // such an entry is swapped for the loaded node, so the conversion has metadata to
                // work with.
                if (e.Result.Meta != null && GlobalValues.ConvertList != null)
                {
                    // SingleOrDefault expects at most one metadata-less entry with this id. More
                    // than one would throw.
                    ImageTreeNode node = GlobalValues.ConvertList.SingleOrDefault(p => p.ID == e.Result.ID && p.Meta == null);

                    if (node != null)
                    {
                        GlobalValues.ConvertList.Remove(node);
                        ConvertAndDownloadManager.AddItemToConvertList(e.Result as ImageTreeNode);
                    }
                }
            }
            // Closes the refresh popup opened by whoever requested the metadata, on success and on
            // failure alike.
            PopupManager.CloseRefresh();
        }

        /// <summary>
        /// Workbox items become the children of the selected node, but only while the Workbox node
        /// is still selected.
        /// </summary>
        private void MediaServiceGetWorkboxCompleted(object sender, GetWorkboxCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            if (e.Result != null && ptwMainTree.SelectedNode.NodeType == TreeNodeType.Workbox)
            {
                ptwMainTree.SelectedNode.ChildNodes = e.Result;
                plvItems.Reconstruct(ptwMainTree.SelectedNode);
            }
            PopupManager.CloseRefresh();
        }

        /// <summary>
        /// Receives the parent chain of a node that is not in the tree yet, as requested by
        /// PlvItemsSelectNode, and retries the selection with that chain.
        /// </summary>
        private void DesktopServiceGetNodeParentsListCompleted(object sender, GetNodeParentsListCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            // Empty results are ignored, because with an empty chain PlvItemsSelectNode would ask
            // for the parents again.
            if (e.Error == null && e.Result != null && e.UserState != null && e.Result.Count > 0)
            {
                var state = e.UserState as List<object>;
                // The state must be the two-element list {node, application type} built in
                // PlvItemsSelectNode. The type check drops replies to requests made by other
                // application types on the shared desktop service.
                if (state != null && state.Count == 2)
                {
                    var type = (PrintApplicationType)state[1];

                    if (type == PrintApplicationType.MediaManager)
                    {
                        // The parent list is stored in the node's ChildNodes, which
                        // PlvItemsSelectNode reads as the chain of nodes to expand.
                        PrintTreeNode node = (PrintTreeNode)state[0];
                        node.ChildNodes = e.Result;

                        PlvItemsSelectNode(node, plvItems.IsSearch);
                    }
                }
            }
        }

        /// <summary>
        /// needNodes means the expanded item's children have not been loaded yet.
        /// </summary>
        private void PtwMainTreeItemExpanded(TreeViewItem trvItem, bool needNodes)
        {
            if (needNodes)
            {
                // The child request is sent only when StartExpandAnimation returns true. The
                // TreeViewItem travels as user state, so the completion knows which item to fill
                // and whether it is selected.
                if (ptwMainTree.StartExpandAnimation(((PrintTreeNode)trvItem.Tag).ID))
                {
                    ServiceHelper.MediaService.GetChildNodesAsync(((PrintTreeNode)trvItem.Tag).ID,
                                                            GlobalValues.CurrentUser.UserName, GlobalVariables.ContentLanguage,
                                                            ((PrintTreeNode)trvItem.Tag).TreeType, GlobalValues.CurrentUser.UserId,
                                                            trvItem);
                }
            }
            else
            {
                // Children are already present. If the expanded item is selected, it is selected
                // again through PlvItemsSelectNode so the list shows it.
                if (trvItem.IsSelected)
                {
                    PlvItemsSelectNode(trvItem.Tag as PrintTreeNode, false);
                }
            }
        }

        /// <summary>
        /// The list view asks for a node by id and the tree performs the selection, so the normal
        /// selection handler updates the list.
        /// </summary>
        private void PlvItemsSelectItem(Guid sender, bool search)
        {
            ptwMainTree.SelectItem(sender, search);
        }

        /// <summary>
        /// Always returns three terms: the name text (even if it is empty), the created-date range
        /// and the updated-date range. Range bounds left null stay unset.
        /// </summary>
        private List<SearchTerm> GetSearchTerms(SearchCriteria searchCriteria)
        {
            List<SearchTerm> terms = new List<SearchTerm>();

            SearchTerm term = new SearchTerm { Field = SearchField.Name, Value = searchCriteria.Text };
            terms.Add(term);

            term = new SearchTerm { Field = SearchField.CreatedDate };
            if (searchCriteria.CreatedStart != null)
            {
                // Dates are sent as eight-digit year-month-day strings, which sort in date order
                // when compared as text.
                term.MinValue = searchCriteria.CreatedStart.Value.ToString("yyyyMMdd");
            }
            if (searchCriteria.CreatedEnd != null)
            {
                term.MaxValue = searchCriteria.CreatedEnd.Value.ToString("yyyyMMdd");
            }
            terms.Add(term);

            term = new SearchTerm { Field = SearchField.UpdatedDate };
            if (searchCriteria.UpdatedStart != null)
            {
                term.MinValue = searchCriteria.UpdatedStart.Value.ToString("yyyyMMdd");
            }
            if (searchCriteria.UpdatedEnd != null)
            {
                term.MaxValue = searchCriteria.UpdatedEnd.Value.ToString("yyyyMMdd");
            }
            terms.Add(term);

            return terms;
        }

        /// <summary>
        /// Starts a server search from the list view's criteria. A root search leaves searchId at
        /// Guid.Empty. Otherwise the scope is the selected folder or node.
        /// </summary>
        private void PlvItemsOnSearchFinished(SearchCriteria searchCriteria, List<PrintTreeNode> result)
        {
            Guid searchId = Guid.Empty;
            // A search that is not a root search needs a scope taken from the current selection.
            if (!searchCriteria.SearchInRoot)
            {
                // While the Search node itself is selected, a scoped search is ignored.
                if (ptwMainTree.SelectedNode.NodeType == TreeNodeType.Search)
                {
                    return;
                }

                // From the Workbox there is no folder to scope to. The old results are cleared and
                // the Search node is selected instead of sending a request.
                if (ptwMainTree.SelectedNode.NodeType == TreeNodeType.Workbox)
                {
                    plvItems.SearchList = null;
                    ptwMainTree.SelectItem(TreeNodeType.Search);
                    return;
                }

                // The selected node's folder is preferred as scope if it has children, then the
                // node itself. With neither, no search is sent.
                if (ptwMainTree.SelectedNodeFolder != null && ptwMainTree.SelectedNodeFolder.ChildNodes.Count != 0)
                {
                    searchId = ptwMainTree.SelectedNodeFolder.ID;
                }
                else if (ptwMainTree.SelectedNode != null && ptwMainTree.SelectedNode.ChildNodes.Count != 0)
                {
                    searchId = ptwMainTree.SelectedNode.ID;
                }
                else
                {
                    return;
                }
            }

            // The loading popup over the list is closed in MediaServiceSearchCompleted.
            Refresh(plvItems);

            // Passes the template names "Folder" and "Media Folder", each flagged false, to the
            // search call.
            var templates = new Dictionary<string, bool>() { {"Folder", false}, {"Media Folder", false}};

            // The search terms are built from the same criteria, so a root search and a scoped
            // search differ only in the start id.
            ServiceHelper.MediaService.SearchAsync(searchId,
                GlobalValues.CurrentUser.UserName, GlobalVariables.ContentLanguage, templates, GetSearchTerms(searchCriteria), GlobalValues.CurrentUser.UserId);
        }

        /// <summary>
        /// Marking the wheel event handled stops it from bubbling further up the visual tree.
        /// </summary>
        private void UserControlMouseWheel(object sender, MouseWheelEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// One handler serves three kinds of child-node request, told apart by user state: a
        /// TreeViewItem from manual expansion, a boxed Guid, or the {nodeId, target node} list from
        /// PlvItemsSelectNode.
        /// </summary>
        private void MediaServiceGetChildNodesCompleted(object sender, GetChildNodesCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            if (e.UserState != null && e.Error == null && e.Result != null)
            {
                // Manual expansion fills the item. If that item is selected, it is selected again
                // so the list shows the new children.
                if (e.UserState is TreeViewItem)
                {
                    ptwMainTree.ExpandFinished(((PrintTreeNode) ((TreeViewItem) e.UserState).Tag).ID, e.Result);
                    if ((e.UserState as TreeViewItem).IsSelected)
                    {
                        PlvItemsSelectNode(((TreeViewItem)e.UserState).Tag as PrintTreeNode, false);
                    }
                }
                else
                {
                    // The "as Guid?" cast succeeds only for a boxed Guid. Any other state falls
                    // through to the parameter-list case.
                    var id = e.UserState as Guid?;
                    if (id != null)
                    {
                        ptwMainTree.ExpandFinished((Guid)id, e.Result);
                    }
                    else
                    {
                        // The list comes from PlvItemsSelectNode. After one more ancestor is
                        // filled, the selection of the target node is retried, which may load the
                        // next level of the chain.
                        var parameters = e.UserState as List<object>;
                        if (parameters != null && parameters.Count > 1)
                        {
                            var treeNodeId = (Guid)parameters[0];

                            ptwMainTree.ExpandFinished(treeNodeId, e.Result);

                            PlvItemsSelectNode(parameters[1] as PrintTreeNode, false);
                        }
                    }
                }
            }
            else
            {
                // On an error, null result or missing state, the expand animation is stopped only
                // for the TreeViewItem case, and any refresh popup is closed.
                if (e.UserState is TreeViewItem)
                {
                    ptwMainTree.StopExpandAnimation(((PrintTreeNode)((TreeViewItem)e.UserState).Tag).ID);
                }

                PopupManager.CloseRefresh();
            }
        }

        /// <summary>
        /// Selects a node that may not be loaded in the tree yet, working down its ancestors one
        /// level per server round trip.
        /// </summary>
        private void PlvItemsSelectNode(PrintTreeNode sender, bool search)
        {
            // The simple case: the node is already in the tree, so it is selected directly.
            if (ptwMainTree.ItemExist(sender.ID))
            {
                ptwMainTree.SelectItem(sender.ID, search);
            }
            else
            {
                // A non-empty ChildNodes here holds the parent chain filled in by
                // DesktopServiceGetNodeParentsListCompleted.
                if (sender.ChildNodes != null && sender.ChildNodes.Count > 0)
                {
                    foreach (PrintTreeNode node in sender.ChildNodes)
                    {
                        TreeViewItem trvItem = ptwMainTree.GetItem(node.ID);
                        // Only ancestors that are in the tree and can have children are
                        // considered. Others are skipped.
                        if (trvItem != null && ((PrintTreeNode)trvItem.Tag).HasChildren)
                        {
                            // The first ancestor whose children are not loaded triggers a load,
                            // and the loop stops. Its completion calls this method again with the
                            // same target node. Example: chain [A, B] with A loaded and B not: A
                            // is expanded, B's children are requested, and on reply the target is
                            // found and selected.
                            if (((PrintTreeNode)trvItem.Tag).ChildNodes == null ||
                                ((PrintTreeNode)trvItem.Tag).ChildNodes.Count == 0)
                            {
                                Guid nodeId = node.ID;
                                // The id and the target travel together, so the completion can
                                // fill the right item and then retry the selection.
                                List<object> parameters = new List<object> { nodeId, sender };
                                if (ptwMainTree.StartExpandAnimation(nodeId))
                                {
                                    ServiceHelper.MediaService.GetChildNodesAsync(nodeId, GlobalValues.CurrentUser.UserName, GlobalVariables.ContentLanguage, sender.TreeType, GlobalValues.CurrentUser.UserId, parameters);
                                }
                                // Only one level is requested at a time. Deeper ancestors wait for
                                // the next call.
                                break;
                            }
                            else
                            {
                                // Already-loaded ancestors are just expanded. If every ancestor is
                                // loaded and the node is still missing, nothing more happens.
                                trvItem.IsExpanded = true;
                            }
                        }
                    }
                }
                else
                {
                    // No chain is known yet, so the node's parents are requested. The application
                    // type in the state lets the completion ignore other screens' replies.
                    var parameters = new List<object> { sender, PrintApplicationType.MediaManager };
                    ServiceHelper.DesktopService.GetNodeParentsListAsync(sender.ID, GlobalValues.CurrentUser.UserName, GlobalValues.CurrentUser.UserId, parameters);
                }
            }
        }

        /// <summary>
        /// Shows the localized "not allowed" message used whenever a permission flag on the
        /// selected node or folder is false.
        /// </summary>
        private void ShowOperationDenied()
        {
            string s = Localization["/Messages/Not Allowed Message"];

            MessageBoxControl.Show(Localization["/Captions/Deny Operation"], s, GlobalValues.MasterParent,
                                        MessageBoxType.Info, PrintApplicationType.MediaManager);
        }

        /// <summary>
        /// Maps toolbar and context-menu command strings to actions. Unknown commands are ignored.
        /// Several cases check the node type here before calling methods that assume it.
        /// </summary>
        private void PtbToolBarItemClick(string command)
        {
            switch (command)
            {
                case "CreateFolder":
                    CreateNewFolder();
                    break;
                case "GoFirst":
                    MoveItem(ItemMovementType.First);
                    break;
                case "GoLast":
                    MoveItem(ItemMovementType.Last);
                    break;
                case "GoUp":
                    MoveItem(ItemMovementType.Up);
                    break;
                case "GoDown":
                    MoveItem(ItemMovementType.Down);
                    break;
                case "Upload":
                    Upload();
                    break;
                case "Rename":
                    RenameImage();
                    break;
                case "RenameFolder":
                    RenameFolder();
                    break;
                case "DeleteImage":
                    if (ptwMainTree.SelectedNode != null)
                    {
                        if (ptwMainTree.SelectedNode.NodeType == TreeNodeType.Image ||
                            ptwMainTree.SelectedNode.NodeType == TreeNodeType.Version ||
                            ptwMainTree.SelectedNode.NodeType == TreeNodeType.Workflow)
                        {
                            DeleteItem();
                        }
                    }
                    break;
                case "DeleteFolder":
                    if (ptwMainTree.SelectedNode != null)
                    {
                        if (ptwMainTree.SelectedNode.NodeType == TreeNodeType.Folder)
                        {
                            DeleteItem();
                        }
                    }
                    break;
                // Download applies to image, version and workflow nodes. Package download and Edit
                // apply to image nodes only.
                case "Download":
                    if (ptwMainTree.SelectedNode != null)
                    {
                        if (ptwMainTree.SelectedNode.NodeType == TreeNodeType.Image ||
                            ptwMainTree.SelectedNode.NodeType == TreeNodeType.Version ||
                            ptwMainTree.SelectedNode.NodeType == TreeNodeType.Workflow)
                        {
                            DownloadImage();
                        }
                    }
                    break;
                case "DownloadPackage":
                    if (ptwMainTree.SelectedNode != null)
                    {
                        if (ptwMainTree.SelectedNode.NodeType == TreeNodeType.Image)
                        {
                            PackageDownload();
                        }
                    }
                    break;
                // Reloads the tree around the current selection, or from the top when nothing is
                // selected, behind the full-page refresh popup.
                case "Refresh":
                    ServiceHelper.MediaService.GetImageTreeAsync(GlobalValues.CurrentUser.UserName, 
                        ptwMainTree.SelectedNode == null ? Guid.Empty : ptwMainTree.SelectedNode.ID, GlobalValues.CurrentUser.UserId, GlobalVariables.ContentLanguage);
                    Refresh();
                    break;
                case "Copy":
                    CopyItem(false);
                    break;
                case "CopyAsWeb":
                    CopyItem(true);
                    break;
                case "Cut":
                    CutItem();
                    break;
                case "Paste":
                    PasteItem();
                    break;
                case "ConvertAndDownload":
                    ConvertAndDownload();
                    break;
                case "AddToConvertList":
                    AddToConvertList();
                    break;
                case "Convert":
                    Convert();
                    break;
                case "Edit":
                    if (ptwMainTree.SelectedNode != null)
                    {
                        if (ptwMainTree.SelectedNode.NodeType == TreeNodeType.Image)
                        {
                            Edit();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Opens the full-page refresh popup over the master parent. A completion handler closes it
        /// through PopupManager.CloseRefresh.
        /// </summary>
        private void Refresh()
        {
            string s = Localization["/Dialogs/Refresh/Title"];
            PopupManager.InitiateRefresh(GlobalValues.MasterParent, s);
        }

        /// <summary>
        /// Opens the refresh popup over one control only (here the list view), with the "Loading"
        /// text.
        /// </summary>
        private void Refresh(UserControl parent)
        {
            string s = Localization["/Dialogs/Refresh/Loading"];
            PopupManager.InitiateRefresh(parent, s);
        }

        /// <summary>
        /// Moves the selected item to the first or last position or one step up or down among its
        /// siblings. The completion reloads the tree.
        /// </summary>
        private void MoveItem(ItemMovementType movement)
        {
            if (ptwMainTree.SelectedNode != null)
            {
                // Search and Workbox nodes cannot be moved and are ignored without a message.
                if (ptwMainTree.SelectedNode.NodeType == TreeNodeType.Search ||
                    ptwMainTree.SelectedNode.NodeType == TreeNodeType.Workbox)
                {
                    return;
                }

                // Moving needs write permission on the node itself.
                if (!ptwMainTree.SelectedNode.AllowWrite)
                {
                    ShowOperationDenied();
                    return;
                }

                ServiceHelper.MediaService.MoveItemAsync(ptwMainTree.SelectedNode.ID, movement, GlobalValues.CurrentUser.UserName, GlobalValues.CurrentUser.UserId, GlobalVariables.ContentLanguage);

                Refresh();
            }
        }

        /// <summary>
        /// Creating a folder needs a selected folder node, and create permission is checked on the
        /// selected folder.
        /// </summary>
        private void CreateNewFolder()
        {
            if (ptwMainTree.SelectedNode != null &&
                ptwMainTree.SelectedNode.NodeType == TreeNodeType.Folder)
            {
                if (!ptwMainTree.SelectedNodeFolder.AllowCreate)
                {
                    ShowOperationDenied();
                    return;
                }

                ShowRenamePopup(ItemOperationType.Create);
            }
        }

        /// <summary>
        /// Renaming a file applies to image, version and workflow nodes and needs rename permission
        /// on the node.
        /// </summary>
        private void RenameImage()
        {
            if (ptwMainTree.SelectedNode != null)
            {
                if (ptwMainTree.SelectedNode.NodeType == TreeNodeType.Image ||
                    ptwMainTree.SelectedNode.NodeType == TreeNodeType.Version ||
                    ptwMainTree.SelectedNode.NodeType == TreeNodeType.Workflow)
                {
                    if (!ptwMainTree.SelectedNode.AllowRename)
                    {
                        ShowOperationDenied();
                        return;
                    }

                    ShowRenamePopup(ItemOperationType.Rename);
                }
            }
        }

        /// <summary>
        /// Renaming a folder needs a selected folder node with rename permission.
        /// </summary>
        private void RenameFolder()
        {
            if (ptwMainTree.SelectedNode != null &&
                ptwMainTree.SelectedNode.NodeType == TreeNodeType.Folder)
            {
                if (!ptwMainTree.SelectedNode.AllowRename)
                {
                    ShowOperationDenied();
                    return;
                }

                ShowRenamePopup(ItemOperationType.Rename);
            }
        }

        /// <summary>
        /// Opens the rename/create dialog. The title depends on the operation and, for renames, on
        /// whether the node is a folder. Rename and create completions are handled here through
        /// ActionCompleted.
        /// </summary>
        private void ShowRenamePopup(ItemOperationType operationType)
        {
            string title = string.Empty;
            switch (operationType)
            {
                case ItemOperationType.Create:
                    title = Localization["/Dialogs/Create Folder/Title"];
                    break;
                case ItemOperationType.Rename:
                    title = ptwMainTree.SelectedNode.NodeType == TreeNodeType.Folder ? Localization["/Dialogs/Rename Folder/Title"] : Localization["/Dialogs/Rename File/Title"];
                    break;
            }

            // The dialog works on the currently selected node, which for Create is the parent
            // folder of the new folder.
            var rename = new RenameView(ptwMainTree.SelectedNode, operationType, GlobalValues.MasterParent, GlobalValues.CurrentUser, PrintApplicationType.MediaManager, false);
            PopupManager.OpenPopup(rename, GlobalValues.MasterParent, title);
        }

        /// <summary>
        /// Deleting needs delete permission. The caller has already checked that a node is selected
        /// and has a fitting type.
        /// </summary>
        private void DeleteItem()
        {
            if (!ptwMainTree.SelectedNode.AllowDelete)
            {
                ShowOperationDenied();
                return;
            }

            // Folders get the warning about deleting their sub-items, other nodes the plain one.
            string s = ptwMainTree.SelectedNode.NodeType == TreeNodeType.Folder ? Localization["/Dialogs/Delete/Delete Subitems"] : Localization["/Dialogs/Delete/Delete Item"];

            ConfirmationControl messageBox = new ConfirmationControl(s, PrintApplicationType.MediaManager);
            messageBox.Yes += DeleteItemConfirmOnYes;
            PopupManager.OpenPopup(messageBox, GlobalValues.MasterParent, Localization["/Dialogs/Delete/Title"]);
        }

        /// <summary>
        /// The refresh popup opens first because both branches send a request whose completion
        /// closes it.
        /// </summary>
        private void DeleteItemConfirmOnYes(object sender, RoutedEventArgs e)
        {
            Refresh();
            // With reference checking on, the item id is sent as user state, so the reply deletes
            // the id that was confirmed even if the selection has changed since.
            if (GlobalValues.ValidateReferredItemsDelete)
            {
                ServiceHelper.MediaService.ItemHasReferencesAsync(ptwMainTree.SelectedNode.ID, GlobalValues.CurrentUser.UserId, ptwMainTree.SelectedNode.ID);
            }
            else
            {
                ServiceHelper.MediaService.DeleteItemAsync(ptwMainTree.SelectedNode.ID, GlobalValues.CurrentUser.UserName, GlobalValues.CurrentUser.UserId);
            }
        }

        /// <summary>
        /// Second confirmation for items that other items refer to. The item id is kept in the
        /// dialog's Tag for the Yes handler.
        /// </summary>
        private void ConfirmReferencedItemDelete(Guid itemId)
        {
            string s = ptwMainTree.SelectedNode.NodeType == TreeNodeType.Folder ? Localization["/Dialogs/Delete Referenced/Delete Subitems"] : Localization["/Dialogs/Delete Referenced/Delete Item"];

            ConfirmationControl messageBox = new ConfirmationControl(s, PrintApplicationType.MediaManager);
            messageBox.Tag = itemId;
            messageBox.Yes += DeleteReferencedItemConfirmOnYes;
            // Cancel and No share an empty handler. The refresh popup was already closed before
            // this dialog opened, so declining just leaves the item in place.
            messageBox.Cancel += DeleteReferencedItemConfirmOnCancel;
            messageBox.No += DeleteReferencedItemConfirmOnCancel;
            PopupManager.OpenPopup(messageBox, GlobalValues.MasterParent, Localization["/Dialogs/Delete Referenced/Title"]);
        }

        private void DeleteReferencedItemConfirmOnCancel(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Deletes the id stored in the dialog's Tag, not the current selection, and reopens the
        /// refresh popup until the delete completes.
        /// </summary>
        private void DeleteReferencedItemConfirmOnYes(object sender, RoutedEventArgs e)
        {
            ServiceHelper.MediaService.DeleteItemAsync((Guid)((ConfirmationControl)sender).Tag, GlobalValues.CurrentUser.UserName, GlobalValues.CurrentUser.UserId);
            Refresh();
        }

        /// <summary>
        /// Saves the list view's edited metadata for one node and language. The completion,
        /// MetaActionCompleted, reloads the selected node's metadata.
        /// </summary>
        private void PlvItemsSaveItemMeta(object item, string language)
        {
            ServiceHelper.MediaService.CreateMetaFieldsAsync(((PrintTreeNode)item).Meta, ((PrintTreeNode)item).ID, GlobalValues.CurrentUser.UserName, language, GlobalValues.CurrentUser.UserId);
            Refresh(plvItems);
        }

        /// <summary>
        /// Sends the image-editor operations to the server for conversion. The completion reloads
        /// the selected node's metadata.
        /// </summary>
        private void PlvItemsImageEditorSave(PrintTreeNode node, Operation[] ops)
        {
            ServiceHelper.MediaService.ConvertAsync(node.ID, new List<Operation>(ops), GlobalValues.CurrentUser.UserId, GlobalVariables.ContentLanguage, GlobalValues.CurrentUser.UserSessionId);

            Refresh(plvItems);
        }

        /// <summary>
        /// Runs a workflow command at once, or first asks for a comment unless the command
        /// suppresses comments.
        /// </summary>
        private void PlvItemsOnExecuteWorkflowCommand(Guid id, PrintWorkflowCommand command)
        {
            if (!command.SuppressComment)
            {
                CommentControl c = new CommentControl(id, command.ID, PrintApplicationType.MediaManager);
                c.Save += ExecuteCommand;
                PopupManager.OpenPopup(c, GlobalValues.MasterParent, Localization["/Dialogs/Command Comment/Title"]);
            }
            else
            {
                // Without a comment dialog the command runs directly with an empty comment.
                ExecuteCommand(id, command.ID, string.Empty);
            }
        }

        /// <summary>
        /// ReleaseExecute is called on the list view before the request. The workflow completion is
        /// filtered by the MediaManager user state and then reloads metadata.
        /// </summary>
        private void ExecuteCommand(Guid id, string commandID, string comment)
        {
            plvItems.ReleaseExecute();

            ServiceHelper.DesktopService.ExecuteWorkflowCommandAsync(id, commandID, comment, GlobalValues.CurrentUser.UserId, GlobalVariables.ContentLanguage, PrintApplicationType.MediaManager);

            Refresh(plvItems);
        }

        /// <summary>
        /// Image nodes must have a high-resolution URL to download. Version and workflow nodes skip
        /// this check.
        /// </summary>
        private void DownloadImage()
        {
            if (ptwMainTree.SelectedNode.NodeType == TreeNodeType.Image &&
                string.IsNullOrEmpty(((ImageTreeNode)ptwMainTree.SelectedNode).HightResUrl))
            {
                MessageBoxControl.Show(Localization["/Captions/Warning"],
                                       Localization["/Dialogs/Download/No File To Download"],
                                       GlobalValues.MasterParent, MessageBoxType.Warning, PrintApplicationType.MediaManager);
                return;
            }

            PackageDownloadControl packageDownloadControl = new PackageDownloadControl(ptwMainTree.SelectedNode, false);

            PopupManager.OpenPopup(packageDownloadControl, GlobalValues.MasterParent, Localization["/Dialogs/Download/Title"]);
        }

        /// <summary>
        /// Package download needs both the high- and low-resolution URLs. It uses the same download
        /// control as single download but with the package flag set to true.
        /// </summary>
        private void PackageDownload()
        {
            if (string.IsNullOrEmpty(((ImageTreeNode)ptwMainTree.SelectedNode).HightResUrl) || string.IsNullOrEmpty(((ImageTreeNode)ptwMainTree.SelectedNode).LowResUrl))
            {
                MessageBoxControl.Show(Localization["/Captions/Warning"],
                                       Localization["/Dialogs/Download/No File To Download"],
                                       GlobalValues.MasterParent, MessageBoxType.Warning, PrintApplicationType.MediaManager);
                return;
            }
            var packageDownloadControl = new PackageDownloadControl(ptwMainTree.SelectedNode, true);

            PopupManager.OpenPopup(packageDownloadControl, GlobalValues.MasterParent, Localization["/Dialogs/Download/Title"]);
        }

        /// <summary>
        /// Root items, whose ParentID is Guid.Empty, cannot be copied. Otherwise the node is pushed
        /// onto the shared clipboard together with the web-copy flag.
        /// </summary>
        private void CopyItem(bool forWeb)
        {
            if (ptwMainTree.SelectedNode != null)
            {
                if (ptwMainTree.SelectedNode.ParentID == Guid.Empty)
                {
                    ShowOperationDenied();
                    return;
                }

                GlobalValues.ClipboardOperations.AddToClipBoard(ptwMainTree.SelectedNode, ClipboardOperationType.Copy, forWeb);
            }
        }

        /// <summary>
        /// Cut requires delete permission, because pasting a cut item removes it from its current
        /// folder.
        /// </summary>
        private void CutItem()
        {
            if (ptwMainTree.SelectedNode != null)
            {
                if (!ptwMainTree.SelectedNode.AllowDelete)
                {
                    ShowOperationDenied();
                    return;
                }

                GlobalValues.ClipboardOperations.AddToClipBoard(ptwMainTree.SelectedNode, ClipboardOperationType.Cut);
            }
        }

        /// <summary>
        /// Validates a paste into the selected folder, then performs it. Checks run in this order:
        /// folder selected, create permission, clipboard not empty, matching tree type, not into
        /// itself, not into its own descendant, not a cut back into the same folder.
        /// </summary>
        private void PasteItem()
        {
            if (ptwMainTree.SelectedNodeFolder != null)
            {
                if (!ptwMainTree.SelectedNodeFolder.AllowCreate)
                {
                    ShowOperationDenied();
                    return;
                }

                // An empty clipboard makes Paste a silent no-op.
                if (GlobalValues.ClipboardOperations.IsStackEmpty())
                {
                    return;
                }

                // Validation only peeks at the top clipboard item, so a rejected paste leaves the
                // clipboard unchanged.
                if (GlobalValues.ClipboardOperations.PeekItem().Item.TreeType !=
                    ptwMainTree.SelectedNodeFolder.TreeType)
                {
                    MessageBoxControl.Show(Localization["/Captions/Error"],
                                         Localization["/Messages/Invalid Paste Folder"],
                                         GlobalValues.MasterParent, MessageBoxType.Error, PrintApplicationType.MediaManager);
                }
                else if (GlobalValues.ClipboardOperations.IsSelfPaste(ptwMainTree.SelectedNodeFolder))
                {
                    MessageBoxControl.Show(Localization["/Captions/Error"],
                                         Localization["/Messages/Self Circular Paste"],
                                         GlobalValues.MasterParent, MessageBoxType.Error, PrintApplicationType.MediaManager);
                }
                else if (GlobalValues.ClipboardOperations.IsCircularPaste(ptwMainTree.SelectedNodeFolder))
                {
                    MessageBoxControl.Show(Localization["/Captions/Error"],
                                         Localization["/Messages/Circular Paste"],
                                         GlobalValues.MasterParent, MessageBoxType.Error, PrintApplicationType.MediaManager);
                }
                else if (GlobalValues.ClipboardOperations.IsCutOfChild(ptwMainTree.SelectedNodeFolder))
                {
                    MessageBoxControl.Show(Localization["/Captions/Error"],
                                         Localization["/Messages/Item Already In Folder"],
                                         GlobalValues.MasterParent, MessageBoxType.Error, PrintApplicationType.MediaManager);
                }
                else
                {
                    // The refresh popup opens only when a request was actually sent. Its
                    // completion, through ActionCompleted, reloads the tree and closes it.
                    if (PasteItem(ptwMainTree.SelectedNodeFolder))
                    {
                        Refresh();
                    }
                }
            }
            else
            {
                MessageBoxControl.Show(Localization["/Captions/Warning"],
                                     Localization["/Messages/Select Folder"],
                                     GlobalValues.MasterParent, MessageBoxType.Warning, PrintApplicationType.MediaManager);
            }
        }

        /// <summary>
        /// Pops the top clipboard item and sends the matching copy or move request. Returns true
        /// only when a request was sent.
        /// </summary>
        private bool PasteItem(PrintTreeNode pasteFolder)
        {
            if (GlobalValues.ClipboardOperations.IsStackEmpty())
            {
                return false;
            }

            // Popping consumes the item, so each clipboard entry is pasted once.
            ClipboardItem clipboardItem = GlobalValues.ClipboardOperations.PopItem();

            if (clipboardItem == null)
            {
                return false;
            }

            Guid itemId = clipboardItem.Item.ID;
            Guid pasteFolderId = pasteFolder.ID;

            bool isFolder = clipboardItem.Item.NodeType == TreeNodeType.Folder;

            // The item counts as a web copy if the image node is itself for web, or else if the
            // clipboard entry's Tag holds true.
            bool isWebCopy = false;
            if (clipboardItem.Item is ImageTreeNode)
            {
                isWebCopy = ((ImageTreeNode)clipboardItem.Item).IsForWeb;
            }
            if (!isWebCopy)
            {
                if (clipboardItem.Tag != null && clipboardItem.Tag is bool)
                {
                    isWebCopy = (bool)clipboardItem.Tag;
                }
            }

            // Copy keeps the source and Cut moves it. Folders and images use different service
            // calls, and a web copy of an image uses CopyImageForWebAsync.
            switch (clipboardItem.OperationType)
            {
                case ClipboardOperationType.Copy:
                    {
                        if (isFolder)
                        {
                            ServiceHelper.MediaService.CopyFolderToAsync(itemId, pasteFolderId, GlobalValues.CurrentUser.UserName, GlobalValues.CurrentUser.UserId, GlobalVariables.ContentLanguage);
                        }
                        else
                        {
                            if (isWebCopy)
                            {
                                ServiceHelper.MediaService.CopyImageForWebAsync(itemId, pasteFolderId, string.Empty, GlobalValues.CurrentUser.UserName, GlobalValues.CurrentUser.UserId, GlobalVariables.ContentLanguage);
                            }
                            else
                            {
                                ServiceHelper.MediaService.CopyImageToAsync(itemId, pasteFolderId, string.Empty, GlobalValues.CurrentUser.UserName, GlobalValues.CurrentUser.UserId, GlobalVariables.ContentLanguage);
                            }
                        }

                        return true;
                    }
                case ClipboardOperationType.Cut:
                    {
                        if (isFolder)
                        {
                            ServiceHelper.MediaService.MoveFolderToAsync(itemId, pasteFolderId, GlobalVariables.ContentLanguage, GlobalValues.CurrentUser.UserName, GlobalValues.CurrentUser.UserId);
                        }
                        else
                        {
                            ServiceHelper.MediaService.MoveImageToAsync(itemId, pasteFolderId, string.Empty, GlobalVariables.ContentLanguage, GlobalValues.CurrentUser.UserName, GlobalValues.CurrentUser.UserId);
                        }

                        return true;
                    }
            }
            // An operation type other than Copy or Cut sends nothing, and the popped item is still
            // gone from the clipboard.
            return false;
        }

        /// <summary>
        /// Opens the upload dialog for the selected folder if it allows creating items, and passes
        /// the list view's rich-text toolbar on to it.
        /// </summary>
        private void Upload()
        {
            if (ptwMainTree.SelectedNodeFolder != null)
            {
                if (!ptwMainTree.SelectedNodeFolder.AllowCreate)
                {
                    ShowOperationDenied();
                    return;
                }

                UploadControl upload = new UploadControl(ptwMainTree.SelectedNodeFolder, plvItems.RichTextEditorToolbar);

                PopupManager.OpenPopup(upload, GlobalValues.MasterParent, Localization["/Dialogs/Upload/File Upload"]);
            }
            else
            {
                MessageBoxControl.Show(Localization["/Captions/Warning"], Localization["/Messages/Select Folder"],
                                       GlobalValues.MasterParent, MessageBoxType.Warning, PrintApplicationType.MediaManager);
            }
        }

        /// <summary>
        /// Adds the selected image to the global convert list after a series of checks, each ending
        /// in its own message.
        /// </summary>
        private void AddToConvertList()
        {
            if (ptwMainTree.SelectedNode != null)
            {
                // Only image nodes qualify. Other node types are ignored without a message.
                if (ptwMainTree.SelectedNode.NodeType != TreeNodeType.Image)
                {
                    return;
                }
                // Images marked for web cannot be converted.
                if (
                    ptwMainTree.SelectedNode is ImageTreeNode &&
                    ((ImageTreeNode)ptwMainTree.SelectedNode).IsForWeb)
                {
                    MessageBoxControl.Show(Localization[@"/Captions/Warning"],
                        Localization[@"/Dialogs/Convert/Converting Not Allowed"],
                        GlobalValues.MasterParent, MessageBoxType.Warning, PrintApplicationType.MediaManager);
                    return;
                }
                // The list is capped. The message shows GlobalValues.MaxUploadsCount as the limit.
                if (!ConvertAndDownloadManager.CanAddMore())
                {
                    MessageBoxControl.Show(Localization[@"/Captions/Deny Operation"],
                        string.Format(Localization[@"/Dialogs/Upload/Max Files Count"], GlobalValues.MaxUploadsCount.ToString()),
                        GlobalValues.MasterParent, MessageBoxType.Error, PrintApplicationType.MediaManager);
                    return;
                }
                
                ImageTreeNode node = (ImageTreeNode)ptwMainTree.SelectedNode;

                string filePath = node.HightResUrl;
                string fileName = node.HighResFilePath;

                if (string.IsNullOrEmpty(filePath) || string.IsNullOrEmpty(fileName))
                {
                    MessageBoxControl.Show(Localization[@"/Captions/Warning"],
                        Localization[@"/Dialogs/Convert And Download/No File To Download"],
                        GlobalValues.MasterParent, MessageBoxType.Warning, PrintApplicationType.MediaManager);
                    return;
                }

                // The same image cannot be added twice.
                if (ConvertAndDownloadManager.ItemExistsInConvertList(node))
                {
                    MessageBoxControl.Show(Localization[@"/Captions/Warning"],
                        Localization[@"/Dialogs/Convert And Download/Item Already In List"],
                        GlobalValues.MasterParent, MessageBoxType.Warning, PrintApplicationType.MediaManager);
                    return;
                }

                ConvertAndDownloadManager.AddItemToConvertList(node);
            }
        }

        /// <summary>
        /// Opens the convert-and-download dialog, but only when the convert list has at least one
        /// image.
        /// </summary>
        private void ConvertAndDownload()
        {
            if (GlobalValues.ConvertList == null || GlobalValues.ConvertList.Count == 0)
            {
                MessageBoxControl.Show(Localization[@"/Captions/Warning"],
                    Localization[@"/Dialogs/Convert And Download/Please Select Images"],
                    GlobalValues.MasterParent, MessageBoxType.Warning, PrintApplicationType.MediaManager);
                return;
            }

            ConvertAndDownloadControl convertDownload = new ConvertAndDownloadControl();

            PopupManager.OpenPopup(convertDownload, GlobalValues.MasterParent, Localization["/Dialogs/Convert And Download/Title"]);
        }

        /// <summary>
        /// Opens the convert-and-upload dialog targeting the selected folder. The folder must be in
        /// the Media or Default tree, allow creating items, and the convert list must not be empty.
        /// </summary>
        private void Convert()
        {
            if (ptwMainTree.SelectedNodeFolder != null && ptwMainTree.SelectedNodeFolder.NodeType == TreeNodeType.Folder)
            {
                // Folders in any other tree type are rejected before the permission check.
                if (ptwMainTree.SelectedNodeFolder.TreeType != MediaTreeType.Media &&
                    ptwMainTree.SelectedNodeFolder.TreeType != MediaTreeType.Default)
                {
                    MessageBoxControl.Show(Localization["/Captions/Warning"],
                                           Localization["/Dialogs/Convert/Converting Not Allowed"],
                                           GlobalValues.MasterParent, MessageBoxType.Warning, PrintApplicationType.MediaManager);
                    return;
                }

                if (!ptwMainTree.SelectedNodeFolder.AllowCreate)
                {
                    ShowOperationDenied();
                    return;
                }

                if (GlobalValues.ConvertList == null || GlobalValues.ConvertList.Count == 0)
                {
                    MessageBoxControl.Show(Localization["/Captions/Warning"],
                                           Localization["/Dialogs/Convert/Please Select Images"],
                                           GlobalValues.MasterParent, MessageBoxType.Warning, PrintApplicationType.MediaManager);
                    return;
                }

                CovertAndUploadControl convert = new CovertAndUploadControl(ptwMainTree.SelectedNodeFolder, plvItems.RichTextEditorToolbar);

                PopupManager.OpenPopup(convert, GlobalValues.MasterParent, Localization["/Dialogs/Convert/Title"] + " " + ptwMainTree.SelectedNodeFolder.UIName);
            }
            else
            {
                MessageBoxControl.Show(Localization["/Captions/Warning"], Localization["/Messages/Select Folder"],
                                       GlobalValues.MasterParent, MessageBoxType.Warning, PrintApplicationType.MediaManager);
            }
        }

        /// <summary>
        /// Applies a fixed edit: a single rotation of 90 degrees to the left, sent as a conversion.
        /// The folder check and permission come from SelectedNodeFolder, while the id sent is
        /// SelectedNode's.
        /// </summary>
        private void Edit()
        {
            if (ptwMainTree.SelectedNodeFolder != null && ptwMainTree.SelectedNodeFolder.NodeType == TreeNodeType.Folder)
            {
                if (!ptwMainTree.SelectedNodeFolder.AllowCreate)
                {
                    ShowOperationDenied();
                    return;
                }

                // The operation list has the same shape the image editor sends through
                // PlvItemsImageEditorSave.
                var ops = new List<Operation>();

                var rotate = new Rotate();
                rotate.Angle = 90;
                rotate.Direction = RotateDirection.Left;

                ops.Add(rotate);

                ServiceHelper.MediaService.ConvertAsync(ptwMainTree.SelectedNode.ID, ops, GlobalValues.CurrentUser.UserId, GlobalVariables.ContentLanguage, GlobalValues.CurrentUser.UserSessionId);

                Refresh(plvItems);
            }
        }

        /// <summary>
        /// Shared completion for structural edits. On success the tree is reloaded around the
        /// selection, and the tree completion closes the refresh popup. On error or cancel the
        /// popup is closed here.
        /// </summary>
        private void ActionCompleted(AsyncCompletedEventArgs e)
        {
            if (e.Error == null && !e.Cancelled)
            {
                ServiceHelper.MediaService.GetImageTreeAsync(GlobalValues.CurrentUser.UserName, ptwMainTree.SelectedNode == null ? Guid.Empty : ptwMainTree.SelectedNode.ID, GlobalValues.CurrentUser.UserId, GlobalVariables.ContentLanguage);
            }
            else
            {
                PopupManager.CloseRefresh();
            }
        }

        /// <summary>
        /// Delete variant: after a successful delete the selected node no longer exists, so the
        /// reload centres on its parent (Guid.Empty when there is none).
        /// </summary>
        private void ActionCompleted(AsyncCompletedEventArgs e, bool delete)
        {
            if (e.Error == null && !e.Cancelled)
            {
                PrintTreeNode node = delete ? ptwMainTree.SelectedNodeParent : ptwMainTree.SelectedNode;
                ServiceHelper.MediaService.GetImageTreeAsync(GlobalValues.CurrentUser.UserName, node == null ? Guid.Empty : node.ID, GlobalValues.CurrentUser.UserId, GlobalVariables.ContentLanguage);
            }
            else
            {
                PopupManager.CloseRefresh();
            }
        }

        /// <summary>
        /// Completion for metadata-level changes (meta save, convert, workflow command). On success
        /// the selected node's metadata is reloaded, and that completion closes the popup.
        /// </summary>
        private void MetaActionCompleted(AsyncCompletedEventArgs e)
        {
            if (e.Error == null && !e.Cancelled)
            {
                ServiceHelper.MediaService.GetMetaTreeNodeAsync(ptwMainTree.SelectedNode == null ? Guid.Empty : ptwMainTree.SelectedNode.ID, GlobalValues.CurrentUser.UserName, GlobalVariables.ClientLanguage, GlobalVariables.ContentLanguage, GlobalValues.CurrentUser.UserId);
            }
            else
            {
                PopupManager.CloseRefresh();
            }
        }

        /// <summary>
        /// Each simple completion handler below first runs the license check, which on failure
        /// leaves any refresh popup open, and then reloads through ActionCompleted or
        /// MetaActionCompleted.
        /// </summary>
        private void MediaServiceMoveItemCompleted(object sender, MoveItemCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            ActionCompleted(e);
        }

        private void MediaServiceRenameItemCompleted(object sender, RenameItemCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            ActionCompleted(e);
        }

        private void MediaServiceCreateFolderCompleted(object sender, CreateFolderCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            ActionCompleted(e);
        }

        /// <summary>
        /// Uses the delete variant of ActionCompleted, so the tree reloads around the deleted
        /// node's parent.
        /// </summary>
        private void MediaServiceDeleteItemCompleted(object sender, DeleteItemCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            ActionCompleted(e, true);
        }

        /// <summary>
        /// Answers the reference check sent in DeleteItemConfirmOnYes. The user state holds the
        /// item id that was confirmed.
        /// </summary>
        private void MediaServiceItemHasReferencesCompleted(object sender, ItemHasReferencesCompletedEventArgs e)
        {
            if (e.Error == null && !e.Cancelled)
            {
                // Referenced items need a second confirmation. The refresh popup is closed first,
                // because no request is pending until the user answers.
                if (e.Result)
                {
                    PopupManager.CloseRefresh();
                    ConfirmReferencedItemDelete((Guid)e.UserState);
                }
                else
                {
                    // Unreferenced items are deleted at once. The delete completion closes the
                    // refresh popup that is still open.
                    ServiceHelper.MediaService.DeleteItemAsync((Guid)e.UserState, GlobalValues.CurrentUser.UserName, GlobalValues.CurrentUser.UserId);
                }
            }
            else
            {
                PopupManager.CloseRefresh();
            }
        }

        /// <summary>
        /// A metadata save reloads the selected node's metadata instead of the whole tree.
        /// </summary>
        private void MediaServiceCreateMetaFieldsCompleted(object sender, CreateMetaFieldsCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            MetaActionCompleted(e);
        }

        private void MediaServiceCopyImageToCompleted(object sender, CopyImageToCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            ActionCompleted(e);
        }

        private void MediaServiceCopyImageForWebCompleted(object sender, CopyImageForWebCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            ActionCompleted(e);
        }

        private void MediaServiceMoveFolderToCompleted(object sender, MoveFolderToCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            ActionCompleted(e);
        }

        private void MediaServiceMoveImageToCompleted(object sender, MoveImageToCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            ActionCompleted(e);
        }

        private void MediaServiceCopyFolderToCompleted(object sender, CopyFolderToCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            ActionCompleted(e);
        }

        /// <summary>
        /// Conversions change the image, not the tree structure, so only the selected node's
        /// metadata is reloaded.
        /// </summary>
        private void MediaServiceConvertCompleted(object sender, ConvertCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            MetaActionCompleted(e);
        }

        private void MediaServiceEnsureItemVersionCompleted(object sender, EnsureItemVersionCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            ActionCompleted(e);
        }

        /// <summary>
        /// Workflow command results reach every subscriber of the shared desktop service. Only
        /// replies sent with the MediaManager user state are handled here.
        /// </summary>
        private void DesktopServiceExecuteWorkflowCommandCompleted(object sender, ExecuteWorkflowCommandCompletedEventArgs e)
        {
            if (e.UserState != null && (PrintApplicationType)e.UserState == PrintApplicationType.MediaManager)
            {
                if (!CheckLicense(e.userStatusMessage))
                {
                    return;
                }

                MetaActionCompleted(e);
            }
        }

        /// <summary>
        /// Stores each grid's column set by the grid type in the user state. The Images branch also
        /// reports the list view as loaded and requests the whole image tree from the top.
        /// </summary>
        private void DesktopServiceGetGridColumnsCompleted(object sender, GetGridColumnsCompletedEventArgs e)
        {
            if (CheckLicense(e.userStatusMessage) && e.UserState != null)
            {
                switch ((GridType) e.UserState)
                {
                    case GridType.Images:
                        GlobalValues.ImageListGridColumns = e.Result;
                        plvItems.GridColumns = GlobalValues.ImageListGridColumns;
                        loadingPopup.ReportProgressFinished(ComponentType.ListView);

                        // This is the first image-tree request of a session. Its completion builds
                        // the tree and auto-selects the first root node.
                        ServiceHelper.MediaService.GetImageTreeAsync(GlobalValues.CurrentUser.UserName, Guid.Empty, GlobalValues.CurrentUser.UserId, GlobalVariables.ContentLanguage);
                        break;
                    case GridType.MediaWorkbox:
                        GlobalValues.WorkboxGridColumns = e.Result;
                        break;
                    case GridType.SearchImages:
                        GlobalValues.ImageSearchListGridColumns = e.Result;
                        break;
                }
            }
        }

        /// <summary>
        /// Reads optional crop settings. "Crop Fixed" counts only when it is exactly "1", and width
        /// and height are set only when a value parses.
        /// </summary>
        private void MediaServiceGetImageEditorSettingsCompleted(object sender, GetImageEditorSettingsCompletedEventArgs e)
        {
            if (CheckLicense(e.userStatusMessage) && e.Error == null && e.Result != null)
            {
                if (e.Result.ContainsKey("Crop Fixed") && e.Result["Crop Fixed"] == "1")
                {
                    plvItems.CropFixed = true;
                }
                if (e.Result.ContainsKey("Crop Width"))
                {
                    double width;
                    // The value is tried once with dots turned into commas and once with commas
                    // turned into dots. The first parse that succeeds under the current culture is
                    // used.
                    if (double.TryParse(e.Result["Crop Width"].Replace(".", ","), out width) ||
                        double.TryParse(e.Result["Crop Width"].Replace(",", "."), out width))
                    {
                        plvItems.CropWidth = width;
                    }
                }
                if (e.Result.ContainsKey("Crop Height"))
                {
                    double height;
                    if (double.TryParse(e.Result["Crop Height"].Replace(".", ","), out height) ||
                        double.TryParse(e.Result["Crop Height"].Replace(",", "."), out height))
                    {
                        plvItems.CropHeight = height;
                    }
                }
            }
        }

        /// <summary>
        /// Registers the MediaManager localization dictionary on the root visual (an empty one if
        /// the result is null), then localizes the list view and the tree header.
        /// </summary>
        private void DesktopServiceGetLocalizationMessagesCompleted(object sender, GetLocalizationMessagesCompletedEventArgs e)
        {
            // Dictionary.Add requires that no MediaManager entry exists yet on the root visual.
            // Until this runs, the Localization property returns null.
            if (e.UserState != null && (PrintApplicationType)e.UserState == PrintApplicationType.MediaManager && CheckLicense(e.userStatusMessage))
            {
                (Application.Current.RootVisual as ILocalizableRoot).Localizations.Add(PrintApplicationType.MediaManager, e.Result ?? new Dictionary<string, string>());
                plvItems.InitLanguage();
                ptwMainTree.HeaderTitle = Localization["/User Interface/Treeview Header"];
            }
        }

        /// <summary>
        /// Stores the upload, convert or download job list according to the job type carried as
        /// user state. Null results leave the previous list in place.
        /// </summary>
        private void MediaServiceGetMediaProcessingJobsCompleted(object sender, GetMediaProcessingJobsCompletedEventArgs e)
        {
            if (CheckLicense(e.userStatusMessage) && e.Result != null)
            {
                if (e.UserState is ProcessingJobType)
                {
                    switch ((ProcessingJobType)e.UserState)
                    {
                        case ProcessingJobType.Upload:
                            GlobalValues.UploadWorkflows = e.Result;
                            break;
                        case ProcessingJobType.Convert:
                            GlobalValues.ConvertWorkflows = e.Result;
                            break;
                        case ProcessingJobType.Download:
                            GlobalValues.DownloadWorkflows = e.Result;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the tree from the server result. On the first response only, it selects the
        /// first root node and reports the tree as finished to the loading popup.
        /// </summary>
        private void MediaServiceGetImageTreeCompleted(object sender, GetImageTreeCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            if (e.Result != null)
            {
                ptwMainTree.BuildTree(e.Result);

                // Later responses keep the current selection, because BuildTree is given the tree
                // around the node that was sent in the request.
                if (e.Result.RootNodes != null && e.Result.RootNodes.Count > 0 && !loaded)
                {
                    ptwMainTree.SelectItem(e.Result.RootNodes[0].ID, false);
                }
            }
            // Every image-tree reload closes the refresh popup, including reloads started by
            // ActionCompleted and the content-language handler.
            PopupManager.CloseRefresh();

            // Even an empty or null result marks startup as loaded, so the loading popup is never
            // left waiting for the tree.
            if (!loaded)
            {
                loaded = true;
                loadingPopup.ReportProgressFinished(ComponentType.Treeview);
            }
        }

        /// <summary>
        /// Keeps the empty metadata template in a global. A null result leaves the previous
        /// template in place.
        /// </summary>
        private void MediaServiceGetEmptyMetaItemsListCompleted(object sender, GetEmptyMetaItemsListCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            if (e.Result != null)
            {
                GlobalValues.MetaFileTemplate = e.Result;
            }
        }

        /// <summary>
        /// Installs each toolbar by the kind carried as user state, and calls ToolbarLoaded once
        /// for each of the nine kinds requested at startup.
        /// </summary>
        private void DesktopServiceGetToolBarCompleted(object sender, GetToolBarCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage) || e.UserState == null)
            {
                return;
            }

            // Menus that take a list of child items get an empty list when the result or its
            // children are null. The main menu, undo/redo and rich-text toolbars receive the raw
            // result instead.
            var root = e.Result != null && e.Result.ChildItems != null ? e.Result.ChildItems : new List<PrintToolBarItem>();

            switch ((PrintToolbar)e.UserState)
            {
                case PrintToolbar.MediaMainMenu:
                    ptbToolBar.BuildToolBar(e.Result);
                    ptbToolBar.ItemClick += PtbToolBarItemClick;
                    ToolbarLoaded();
                    break;
                case PrintToolbar.MediaFolderContextMenu:
                    GlobalValues.FolderContextMenu = root;
                    // Context-menu sources are keyed by node type, so the tree shows the folder
                    // menu for folders and the file menu for images.
                    ptwMainTree.ContextMenu.MenuSources.Add(TreeNodeType.Folder, root);
                    ToolbarLoaded();
                    break;
                case PrintToolbar.FileContextMenu:
                    GlobalValues.FileContextMenu = root;
                    ptwMainTree.ContextMenu.MenuSources.Add(TreeNodeType.Image, root);
                    ToolbarLoaded();
                    break;
                // The media context menu serves both version and workflow nodes and is also stored
                // as GlobalValues.FileContextMenu.
                case PrintToolbar.MediaContextMenu:
                    GlobalValues.FileContextMenu = root;
                    ptwMainTree.ContextMenu.MenuSources.Add(TreeNodeType.Version, root);
                    ptwMainTree.ContextMenu.MenuSources.Add(TreeNodeType.Workflow, root);
                    ToolbarLoaded();
                    break;
                case PrintToolbar.MediaViewMenu:
                    GlobalValues.ViewMenu = root;
                    plvItems.BuilViewMenuToolBar(GlobalValues.ViewMenu);
                    ToolbarLoaded();
                    break;
                case PrintToolbar.MediaMetaControl:
                    plvItems.InitMetaToolbar(root);
                    ToolbarLoaded();
                    break;
                case PrintToolbar.ImageEditor:
                    plvItems.InitImageEditorToolbar(root);
                    ToolbarLoaded();
                    break;
                case PrintToolbar.MediaUndoRedo:
                    // The undo/redo and rich-text toolbars go to the list view, which passes the
                    // rich-text toolbar on to the upload and convert dialogs.
                    plvItems.InitUndoRedoToolbar(e.Result);
                    ToolbarLoaded();
                    break;
                case PrintToolbar.MediaRichTextEditor:
                    plvItems.InitRichTextEditorToolbar(e.Result);
                    ToolbarLoaded();
                    break;
            }
        }

        /// <summary>
        /// Shows search results by selecting the Search node. On error the previous results stay.
        /// </summary>
        private void MediaServiceSearchCompleted(object sender, SearchCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            // Results are stored before the selection changes, so the Search node shows the new
            // list when it is selected.
            if (e.Error == null)
            {
                plvItems.SearchList = e.Result;
            }

            // If the Search node was already selected, selecting it again may not raise the
            // selection handler, so the list is rebuilt explicitly.
            bool refresh = ptwMainTree.SelectedNode != null && ptwMainTree.SelectedNode.NodeType == TreeNodeType.Search;
            ptwMainTree.SelectItem(TreeNodeType.Search);
            if (refresh)
            {
                plvItems.Reconstruct(ptwMainTree.SelectedNode);
            }

            PopupManager.CloseRefresh();
        }

        /// <summary>
        /// Only the license status of this reply is checked. The result is not used here.
        /// </summary>
        private void MediaServiceCreateSoapMessageCompleted(object sender, CreateSoapMessageCompletedEventArgs e)
        {
            CheckLicense(e.userStatusMessage);
        }

        /// <summary>
        /// Returns false once any reply carries a status other than authenticated-and-logged. The
        /// first such reply shows an error box whose callback reloads the browser window, and every
        /// later call returns false without another box.
        /// </summary>
        private bool CheckLicense(LicenseStatusMessage licenseStatusMessage)
        {
            // After sessionExpired is set, even a good status returns false, so all handlers stay
            // stopped until the page reloads.
            if (licenseStatusMessage != LicenseStatusMessage.UserAutentecatedAndLogged && !sessionExpired)
            {
                // The localized texts are used only when the localization dictionary exists and
                // has both keys. Otherwise a fixed English message is shown.
                if (Localization != null && Localization["/Captions/Warning"] != null && Localization["/Messages/User Session Expired"] != null)
                {
                    PopupManager.CloseRefresh();
                    MessageBoxControl.Show(Localization["/Captions/Warning"], Localization["/Messages/User Session Expired"], GlobalValues.MasterParent, MessageBoxType.Error, ReloadWindow, PrintApplicationType.MediaManager);
                }
                else
                {
                    // Without localizations the refresh popup is not closed before the message box
                    // opens.
                    MessageBoxControl.Show("Error", "Unknown error", GlobalValues.MasterParent, MessageBoxType.Error, ReloadWindow, PrintApplicationType.MediaManager);
                }
                this.sessionExpired = true;
            }
            return !sessionExpired;
        }

        /// <summary>
        /// Reloads the hosting browser page through the DOM window's reload method, which starts a
        /// new session with a fresh plugin instance.
        /// </summary>
        private void ReloadWindow()
        {
            HtmlPage.Window.Invoke("reload");
        }

        #endregion // PRIVATE METHODS

        #region === ILocalizable ===

        /// <summary>
        /// Reads the MediaManager strings from whichever object is the application's root visual,
        /// not from this instance's own Localizations. Returns null until the localization reply
        /// has been stored.
        /// </summary>
        public Dictionary<string, string> Localization
        {
            get
            {
                return ((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(PrintApplicationType.MediaManager) ? ((ILocalizableRoot)Application.Current.RootVisual).Localizations[PrintApplicationType.MediaManager] : null;
            }
        }

        #endregion

        #region === ILocalizableRoot ===

        /// <summary>
        /// Lazily creates the per-application localization map when this page acts as the
        /// localization root. A setter that assigns null causes the next read to create a new empty
        /// map.
        /// </summary>
        public Dictionary<PrintApplicationType, Dictionary<string, string>> Localizations
        {
            get
            {
                return localizations ?? (localizations = new Dictionary<PrintApplicationType, Dictionary<string, string>>());
            }
            set
            {
                localizations = value;
            }
        }

        #endregion
    }
}
