/*
 * Drives the explorer page of a Silverlight client that browses and edits a tree of print
 * projects, folders, documents and pages through two web service proxies. The constructor wires
 * the service completion handlers, then fires the startup requests for localization, grid columns,
 * toolbars, processing jobs, languages and page types. Two counters track the grid and toolbar
 * replies; once the grids and the localization are in, the project tree is requested and its first
 * root is selected. User actions from the tree, toolbar, context menu and list view start
 * asynchronous calls and usually open a refresh popup, and the matching Completed handler checks
 * the license status, then reloads the tree or node metadata and closes the popup. A node not yet
 * in the tree is reached by fetching its parent chain and expanding ancestors one request at a
 * time.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Sitecore.PriveVo.Explorer.Classes;
using Sitecore.PriveVo.Explorer.Controls;
using Sitecore.PriveVo.Models;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Models.ProcessingJobs;
using Sitecore.PriveVo.Models.Projects;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.UI.TreeView;
using Sitecore.PriveVo.Models.Workflows;
using Sitecore.PriveVo.Silverlight.Controls;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.Converters;
using Sitecore.PriveVo.Silverlight.Controls.ProjectManager;
using Sitecore.PriveVo.WebServices.Proxy;
using DesktopService = Sitecore.PriveVo.WebServices.Proxy.DesktopService;
using PrintService = Sitecore.PriveVo.WebServices.Proxy.PrintService;

#endregion

namespace Sitecore.PriveVo.Explorer
{
    public partial class MainPage : ILocalizable, ILocalizableRoot
    {
        /// <summary>
        /// Set once the first project tree reply has been handled; until then SelectItem parks its
        /// request in _waitingItemForSelection instead of touching the tree.
        /// </summary>
        private bool _treeLoaded;

        /// <summary>
        /// Guards MainPageLoaded so the focus call and the loading popup happen only on the first
        /// Loaded event, even if the control is loaded again later.
        /// </summary>
        private bool _mainPageLoaded;

        /// <summary>
        /// Chosen by the context menu command ("NewFolder" sets it, "New" clears it) before
        /// CreateNew; ShowRenamePopup reads it for the dialog title and also passes it into
        /// RenameView.
        /// </summary>
        private bool _createFolder;
        /// <summary>
        /// Set when a PageData node is selected and cleared at the start of each tree selection;
        /// while set, PrintServiceGetMetaTreeNodeCompleted leaves the refresh popup open.
        /// </summary>
        private bool _waitPageObjRefresh;

        // Variables needed for:
        // tracking loading progress and ToolbarLoading progress
        private int _loadToolBarsCount = 9;
        /// <summary>
        /// Lock for _loadToolBarsCount, which starts at 9, one per GetToolBarAsync call in the
        /// constructor; each toolbar reply decrements it through ToolbarLoaded, and the Toolbar
        /// loading progress is reported when it reaches 0.
        /// </summary>
        private readonly object _toolbarLocker = new object();

        /// <summary>
        /// Starts at 7: the six GetGridColumnsAsync replies plus the localization reply each call
        /// GridLoaded. Whichever of those handlers brings it to 0 reports ListView progress and
        /// sends the first GetProjectTreeAsync with an empty root ID.
        /// </summary>
        private int _loadGridsCount = 7;
        private readonly object _gridLocker = new object();

        /// <summary>
        /// When set at the time the first tree arrives, this node is selected instead of the first
        /// root node, and the field is then cleared so it applies once.
        /// </summary>
        private PrintTreeNode _deadlineProjectNodeToSelect;

        // localizations
        private Dictionary<PrintApplicationType, Dictionary<string, string>> _localization;

        // needed for valid/invalid license message
        private bool _sessionExpired;

        // need to store changed item so that we can close the tab afterwards
        private MetaControl _tempChangedMeta;
        /// <summary>
        /// Holds only the most recent SelectItem request made before the tree loaded; Guid.Empty
        /// means nothing is waiting. It is replayed and reset at the end of
        /// PrintServiceGetProjectTreeCompleted.
        /// </summary>
        private Guid _waitingItemForSelection;

        /// <summary>
        /// Builds the page, registers handlers and fires every startup request; replies arrive
        /// later in any order and are sorted out by the counters and by the user state each call
        /// passes back.
        /// </summary>
        public MainPage()
        {
            // Both skin styles are put into the page resources before InitializeComponent, which
            // is when the page markup resolves its resource keys.
            Resources.Add("TabControlS", SkinManagement.SkinManager.UserSkin["TabControlStyle"]);
            Resources.Add("TabItemS", SkinManagement.SkinManager.UserSkin["TabItemStyle"]);
            InitializeComponent();

            // Without both proxies the constructor stops after building the UI: no handlers are
            // attached, no requests go out and Loaded is never hooked, so the loading popup does
            // not open.
            if (ServiceHelper.PrintService == null || ServiceHelper.DesktopService == null)
            {
                return;
            }

            // MainPageLoaded opens the loading popup, which the ListView, Treeview and Toolbar
            // progress reports later fill in.
            Loaded += MainPageLoaded;
            Silverlight.Controls.Common.GlobalVariables.ContentLanguageChanged += GlobalVariablesContentLanguageChanged;
            GlobalValues.ClipboardOperations = new Silverlight.Controls.Common.ClipboardOperations();

            // Only the first instance becomes the master parent; popups, message boxes and the
            // full-page refresh overlay are anchored to it, and the browser page background is set
            // from the skin just once.
            if (GlobalValues.MasterParent == null)
            {
                GlobalValues.MasterParent = this;
                SetMasterColor();
            }

            SetStyles();
            InitSearchTypes();

            InitListView();

            InitTreeView();


            // Handlers are attached before any request below is sent, so no reply can arrive
            // without a listener.
            ServiceHelper.DesktopService.GetLocalizationMessagesCompleted += DesktopServiceGetLocalizationMessagesCompleted;

            ServiceHelper.DesktopService.GetGridColumnsCompleted += DesktopServiceGetGridColumnsCompleted;

            // The desktop service replies for workflow commands, workflow starts and parent lists
            // are filtered by user state in their handlers, since only calls made with
            // PrintExplorer as state are meant for this page.
            ServiceHelper.DesktopService.ExecuteWorkflowCommandCompleted +=
              DesktopServiceExecuteWorkflowCommandCompleted;
            ServiceHelper.DesktopService.StartWorkfowCompleted += DesktopServiceStartWorkfowCompleted;
            ServiceHelper.DesktopService.GetNodeParentsListCompleted +=
              DesktopServiceGetNodeParentsListCompleted;

            ServiceHelper.DesktopService.GetToolBarCompleted += DesktopServiceGetToolBarCompleted;

            ServiceHelper.PrintService.GetProjectTreeCompleted += PrintServiceGetProjectTreeCompleted;
            ServiceHelper.PrintService.CreateItemCompleted += PrintServiceCreateItemCompleted;
            ServiceHelper.PrintService.RenameItemCompleted += PrintServiceRenameItemCompleted;
            ServiceHelper.PrintService.DeleteItemCompleted += PrintServiceDeleteItemCompleted;
            ServiceHelper.PrintService.SaveMetaFieldsCompleted += PrintServiceSaveMetaFieldsCompleted;
            ServiceHelper.PrintService.MoveItemCompleted += PrintServiceMoveItemCompleted;
            ServiceHelper.PrintService.DuplicateItemCompleted += PrintServiceDuplicateItemCompleted;
            ServiceHelper.PrintService.CreateFolderCompleted += PrintServiceCreateFolderCompleted;
            ServiceHelper.PrintService.CopyItemCompleted += PrintServiceCopyItemCompleted;
            ServiceHelper.PrintService.CutItemCompleted += PrintServiceCutItemCompleted;
            ServiceHelper.PrintService.GetMetaTreeNodeCompleted += PrintServiceGetMetaTreeNodeCompleted;
            ServiceHelper.PrintService.GetPageTypesCompleted += PrintServiceGetPageTypesCompleted;
            ServiceHelper.PrintService.CreatePagesCompleted += PrintServiceCreatePagesCompleted;
            ServiceHelper.PrintService.GetPreviewImageCompleted += PrintServiceGetPreviewImageCompleted;
            ServiceHelper.PrintService.GetProjectChildNodesCompleted +=
              PrintServiceGetProjectChildNodesCompleted;
            ServiceHelper.PrintService.GetWorkboxCompleted += PrintServiceGetWorkboxCompleted;
            ServiceHelper.PrintService.SearchCompleted += PrintServiceSearchCompleted;

            ServiceHelper.PrintService.GetImageChildNodesCompleted +=
              PrintServiceGetImageChildNodesCompleted;
            ServiceHelper.PrintService.ReorderPagesCompleted +=
              PrintServiceReorderPagesCompleted;

            ServiceHelper.PrintService.GetPrintProcessingJobsCompleted +=
              PrintServiceGetPrintProcessingJobsCompleted;

            ServiceHelper.PrintService.PublishPdfCompleted += PrintServicePublishPdfCompleted;
            ServiceHelper.PrintService.GetProjectReportCompleted += PrintServiceGetProjectReportCompleted;
            ServiceHelper.PrintService.EnsureItemVersionCompleted += PrintServiceEnsureItemVersionCompleted;

            // The trailing PrintExplorer argument is the user state;
            // DesktopServiceGetLocalizationMessagesCompleted checks it before storing the messages
            // for this application.
            ServiceHelper.DesktopService.GetLocalizationMessagesAsync(PrintApplicationType.PrintExplorer,
              Silverlight.Controls.Common.GlobalVariables.ClientLanguage, GlobalValues.CurrentUser.UserId, PrintApplicationType.PrintExplorer);

            // The grid type passed last comes back as user state and routes the reply in
            // DesktopServiceGetGridColumnsCompleted; this and the five calls below make six of the
            // seven grid counter decrements.
            ServiceHelper.DesktopService.GetGridColumnsAsync(GridType.Projects,
              Silverlight.Controls.Common.GlobalVariables.ClientLanguage, GlobalValues.CurrentUser.UserId, GridType.Projects);

            ServiceHelper.DesktopService.GetGridColumnsAsync(GridType.Pages,
              Silverlight.Controls.Common.GlobalVariables.ClientLanguage, GlobalValues.CurrentUser.UserId, GridType.Pages);

            ServiceHelper.DesktopService.GetGridColumnsAsync(GridType.PageData,
              Silverlight.Controls.Common.GlobalVariables.ClientLanguage, GlobalValues.CurrentUser.UserId, GridType.PageData);

            ServiceHelper.DesktopService.GetGridColumnsAsync(GridType.Documents,
              Silverlight.Controls.Common.GlobalVariables.ClientLanguage, GlobalValues.CurrentUser.UserId, GridType.Documents);

            ServiceHelper.DesktopService.GetGridColumnsAsync(GridType.SearchProjects,
              Silverlight.Controls.Common.GlobalVariables.ClientLanguage, GlobalValues.CurrentUser.UserId, GridType.SearchProjects);

            ServiceHelper.DesktopService.GetGridColumnsAsync(GridType.ProjectsWorkbox,
              Silverlight.Controls.Common.GlobalVariables.ClientLanguage, GlobalValues.CurrentUser.UserId, GridType.ProjectsWorkbox);

            // Each toolbar request passes its toolbar kind as user state so
            // DesktopServiceGetToolBarCompleted knows where to put the items; these nine calls
            // match the initial _loadToolBarsCount of 9.
            ServiceHelper.DesktopService.GetToolBarAsync(GlobalValues.CurrentUser.UserName,
              Silverlight.Controls.Common.GlobalVariables.ClientLanguage, PrintToolbar.MainMenu,
               GlobalValues.CurrentUser.UserId, PrintToolbar.MainMenu);

            ServiceHelper.DesktopService.GetToolBarAsync(GlobalValues.CurrentUser.UserName,
              Silverlight.Controls.Common.GlobalVariables.ClientLanguage, PrintToolbar.ViewMenu,
               GlobalValues.CurrentUser.UserId, PrintToolbar.ViewMenu);

            ServiceHelper.DesktopService.GetToolBarAsync(GlobalValues.CurrentUser.UserName,
              Silverlight.Controls.Common.GlobalVariables.ClientLanguage, PrintToolbar.ContextMenu,
               GlobalValues.CurrentUser.UserId, PrintToolbar.ContextMenu);

            ServiceHelper.DesktopService.GetToolBarAsync(GlobalValues.CurrentUser.UserName,
              Silverlight.Controls.Common.GlobalVariables.ClientLanguage, PrintToolbar.FolderContextMenu,
               GlobalValues.CurrentUser.UserId, PrintToolbar.FolderContextMenu);

            ServiceHelper.DesktopService.GetToolBarAsync(GlobalValues.CurrentUser.UserName,
              Silverlight.Controls.Common.GlobalVariables.ClientLanguage, PrintToolbar.PagesContextMenu,
               GlobalValues.CurrentUser.UserId, PrintToolbar.PagesContextMenu);
            ServiceHelper.DesktopService.GetToolBarAsync(GlobalValues.CurrentUser.UserName,
              Silverlight.Controls.Common.GlobalVariables.ClientLanguage, PrintToolbar.PageContextMenu,
               GlobalValues.CurrentUser.UserId, PrintToolbar.PageContextMenu);
            ServiceHelper.DesktopService.GetToolBarAsync(GlobalValues.CurrentUser.UserName,
              Silverlight.Controls.Common.GlobalVariables.ClientLanguage, PrintToolbar.DocumentsContextMenu,
               GlobalValues.CurrentUser.UserId, PrintToolbar.DocumentsContextMenu);

            ServiceHelper.DesktopService.GetToolBarAsync(GlobalValues.CurrentUser.UserName,
              Silverlight.Controls.Common.GlobalVariables.ClientLanguage, PrintToolbar.MetaControl,
               GlobalValues.CurrentUser.UserId, PrintToolbar.MetaControl);

            ServiceHelper.DesktopService.GetToolBarAsync(GlobalValues.CurrentUser.UserName,
              Silverlight.Controls.Common.GlobalVariables.ClientLanguage, PrintToolbar.RichTextEditor,
               GlobalValues.CurrentUser.UserId, PrintToolbar.RichTextEditor);

            // The reply fills GlobalValues.PublishingWorkFlows, which the choose-workflow dialog
            // offers when a PDF is published.
            ServiceHelper.PrintService.GetPrintProcessingJobsAsync(GlobalValues.CurrentUser.UserName,
              Silverlight.Controls.Common.GlobalVariables.ClientLanguage, GlobalValues.CurrentUser.UserId);

            // get all languages
            ServiceHelper.DesktopService.GetAllLanguagesAsync(GlobalValues.CurrentUser.UserId, PrintApplicationType.PrintExplorer);

            // get project templates
            ServiceHelper.PrintService.GetPageTypesAsync(GlobalValues.CurrentUser.UserId, Silverlight.Controls.Common.GlobalVariables.ClientLanguage);
        }

        // holds loaded modules in Sitecore Instance
        public List<PrintApplicationType> LoadedModules { get; set; }

        // calls from Sitecore Instance in Parent Link Field to open linked item
        public void SelectItem(Guid itemID)
        {
            // Calls that arrive before the first tree reply are deferred; a second early call
            // overwrites the first, so only the last ID is selected once the tree is built.
            if (!_treeLoaded)
            {
                _waitingItemForSelection = itemID;
                return;
            }

            // A bare node with only the ID is enough: PlvItemsSelectNode either finds the ID in
            // the tree or fetches its parent chain to reach it.
            var node = new PrintTreeNode { ID = itemID };
            PlvItemsSelectNode(node, false);
        }

        /// <summary>
        /// Reselects the current tree node so the list view reloads when the changed item is
        /// related to what is shown; an empty ID or no selection does nothing.
        /// </summary>
        public void RefreshItem(Guid itemID)
        {
            if (itemID == Guid.Empty || ptwMainTree.SelectedNode == null)
            {
                return;
            }

            // Matches when the changed item is the selected node itself, its parent, or one of its
            // loaded children; for example changing a page while its Pages folder is selected hits
            // the child check.
            if (ptwMainTree.SelectedNode.ID == itemID || ptwMainTree.SelectedNode.ParentID == itemID ||
                (ptwMainTree.SelectedNode.Children != null && ptwMainTree.SelectedNode.Children.Count != 0 && ptwMainTree.SelectedNode.Children.FirstOrDefault(t => t.ID == itemID) != null))
            {
                ptwMainTree.SelectItem(ptwMainTree.SelectedNode.ID, plvItems.IsSearch);
            }
            else
            {
                // A selected page whose document ancestor changed also needs reloading, because
                // the page view depends on that document.
                if (ptwMainTree.SelectedNode.NodeType == TreeNodeType.Page)
                {
                    var nodeFormParent = ptwMainTree.FindSelectedNodeParentOfType(TreeNodeType.Document);

                    if (nodeFormParent != null && nodeFormParent.ID == itemID)
                    {
                        ptwMainTree.SelectItem(ptwMainTree.SelectedNode.ID, plvItems.IsSearch);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the module list both here and on the list view; PlvItemsOpenPageEditor reads it,
        /// so it must be set before a page editor request arrives.
        /// </summary>
        public void InitLoadedModules(List<PrintApplicationType> loadedModules)
        {
            LoadedModules = loadedModules;
            plvItems.LoadedModules = loadedModules;
        }

        /// <summary>
        /// Colors the HTML page body with the skin's loading background so the area around the
        /// plugin matches it.
        /// </summary>
        private void SetMasterColor()
        {
            var brush = SkinManagement.SkinManager.UserSkin["LoadingBackgroundBrush"] as SolidColorBrush;

            if (brush != null)
            {
                // Color.ToString gives "#AARRGGBB"; Substring(3) drops the hash and alpha pair, so
                // "#FF1E90FF" becomes "1E90FF" and the style value "#1E90FF".
                HtmlPage.Document.Body.SetStyleAttribute("background", "#" + brush.Color.ToString().Substring(3));
            }
        }

        private void SetStyles()
        {
            tabMaster.TabHeaderStyle = SkinManagement.SkinManager.UserSkin["DefaultTabHeaderStyle"] as Style;
        }

        /// <summary>
        /// These are the node types the list view search covers; folders, Pages and
        /// ProjectDocuments containers are not in the list.
        /// </summary>
        private void InitSearchTypes()
        {
            plvItems.SearchNodeType = new List<TreeNodeType>
                                          {
                                            TreeNodeType.Project,
                                            TreeNodeType.Document,
                                            TreeNodeType.Page,
                                            TreeNodeType.PageData,
                                            TreeNodeType.Cell
                                          };
        }

        /// <summary>
        /// Configures the list view and attaches its events; the view starts on high-quality
        /// thumbnails.
        /// </summary>
        private void InitListView()
        {
            // List View
            plvItems.ImageHandler = GlobalValues.IconHandler;
            plvItems.View = ViewType.Thumbnails;
            plvItems.ThumbnailView = ThumbnailViewType.HighQuality;
            plvItems.ParentControl = this;
            plvItems.CurrentUser = GlobalValues.CurrentUser;

            // needed in order to bind meta tree node
            plvItems.TrackItemMetaChange = true;

            // Each list view event is handled below; several of them start a service call and open
            // a refresh popup.
            plvItems.SelectItem += PlvItemsSelectItem;
            plvItems.SelectNode += PlvItemsSelectNode;
            plvItems.SaveItemMeta += PlvItemsSaveItemMeta;
            plvItems.NotifyMetaChanged += PlvItemsNotifyMetaChanged;
            plvItems.OpenPageEditor += PlvItemsOpenPageEditor;
            plvItems.OnExecuteWorkflowCommand += PlvItemsOnExecuteWorkflowCommand;
            plvItems.OnSearchFinished += PlvItemsOnSearchFinished;
            plvItems.WorkflowStart += PlvItemsWorkflowStart;
            plvItems.AddVersion += PlvItemsAddVersion;

            plvItems.Logout += PlvItemsLogout;
        }

        /// <summary>
        /// Ensures a version of the node in the given content language exists; the reply goes
        /// through MetaActionCompleted, which reloads the selected node's metadata.
        /// </summary>
        private void PlvItemsAddVersion(Guid nodeID, string contentLanguage)
        {
            ServiceHelper.PrintService.EnsureItemVersionAsync(nodeID, GlobalValues.CurrentUser.UserName, GlobalValues.CurrentUser.UserId, contentLanguage);
            // Shows the loading overlay on the list view only, not the full-page refresh.
            Refresh(plvItems);
        }

        // meta presenter notifies we have changes that are not saved
        private void PlvItemsNotifyMetaChanged(MetaControl itemMetaPresenter)
        {
            _tempChangedMeta = itemMetaPresenter;
            var dialog = new ConfirmationControl(Localization["/Dialogs/Unsaved Meta/Save Message"], PrintApplicationType.PrintExplorer);
            dialog.Yes += SaveMetaChanged;
            PopupManager.OpenPopup(dialog, GlobalValues.MasterParent, Localization["/Dialogs/Unsaved Meta/Title"]);
        }

        // meta presenter requests to close tab when save is complete
        private void SaveMetaChanged(object sender, RoutedEventArgs e)
        {
            // Runs when the unsaved-changes dialog is confirmed, using the presenter stored by
            // PlvItemsNotifyMetaChanged.
            PrintTreeNode node;
            string version;
            // PrepareSaveMeta supplies the node and the version; when it returns false nothing is
            // sent and no refresh popup is opened.
            if (_tempChangedMeta.PrepareSaveMeta(out node, out version))
            {
                ServiceHelper.PrintService.SaveMetaFieldsAsync(node.Meta, node.ID, GlobalValues.CurrentUser.UserName, version,
                      GlobalValues.CurrentUser.UserId);
                Refresh();
            }
        }

        /// <summary>
        /// Hooks tree expansion, tree selection and the tree's context menu; the toolbar's
        /// ItemClick is hooked later, when the main menu arrives.
        /// </summary>
        private void InitTreeView()
        {
            // Tree View
            ptwMainTree.ItemExpanded += PtwMainTreeItemExpanded;
            ptwMainTree.SelecteNodeChanged += PtwMainTreeSelectNode;

            ptwMainTree.ContextMenu.ItemClick += ContextMenuItemClick;
        }

        /// <summary>
        /// Switching content language reloads the tree around the current selection (or from the
        /// root when nothing is selected) in the new language, under a full-page refresh.
        /// </summary>
        private void GlobalVariablesContentLanguageChanged(string contentLanguage)
        {
            ServiceHelper.PrintService.GetProjectTreeAsync(GlobalValues.CurrentUser.UserName,
                ptwMainTree.SelectedNode != null ? ptwMainTree.SelectedNode.ID : Guid.Empty, GlobalValues.CurrentUser.UserId, Silverlight.Controls.Common.GlobalVariables.ContentLanguage);

            Refresh();
        }

        /// <summary>
        /// Runs on Loaded; the flag keeps focus and the loading popup to the first time.
        /// </summary>
        private void MainPageLoaded(object sender, RoutedEventArgs e)
        {
            if (!_mainPageLoaded)
            {
                _mainPageLoaded = true;
                Focus();
                loadingPopup.PrintApplicationType = PrintApplicationType.PrintExplorer;
                loadingPopup.Open(GlobalValues.LoadingLocalization);
            }
        }

        /// <summary>
        /// Marks every wheel event as handled so it does not route further up from this control.
        /// </summary>
        private void UserControlMouseWheel(object sender, MouseWheelEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// needNodes is true when the expanded item has no loaded children; otherwise the expand
        /// needs no request and only updates the list when the item is selected.
        /// </summary>
        private void PtwMainTreeItemExpanded(TreeViewItem trvItem, bool needNodes)
        {
            if (needNodes)
            {
                // StartExpandAnimation gates the request; when it returns false no child request
                // is sent for this ID. The TreeViewItem itself is the user state, which
                // PrintServiceGetProjectChildNodesCompleted recognises.
                if (ptwMainTree.StartExpandAnimation(((PrintTreeNode)trvItem.Tag).ID))
                {
                    ServiceHelper.PrintService.GetProjectChildNodesAsync(((PrintTreeNode)trvItem.Tag).ID,
                      GlobalValues.CurrentUser.UserName, GlobalValues.CurrentUser.UserId, Silverlight.Controls.Common.GlobalVariables.ContentLanguage, trvItem);
                }
            }
            else
            {
                // just select the node
                if (trvItem.IsSelected)
                {
                    // Routes through PlvItemsSelectNode, which finds the ID in the tree and
                    // selects it there.
                    PlvItemsSelectNode(trvItem.Tag as PrintTreeNode, false);
                }
            }
        }

        /// <summary>
        /// Builds four terms from the search box: the text is matched against both name and ID
        /// number, and the created and updated date ranges are added with their bounds left null
        /// when not given.
        /// </summary>
        private List<SearchTerm> GetSearchTerms(Silverlight.Controls.Search.SearchCriteria searchCriteria)
        {
            var terms = new List<SearchTerm>();
            terms.Add(new SearchTerm
                {
                    Field = SearchField.Name,
                    Value = searchCriteria.Text
                });
            terms.Add(new SearchTerm
                {
                    Field = SearchField.IDNumber,
                    Value = searchCriteria.Text
                });
            // The date terms are added first and then filled through terms.Last(), so each Min/Max
            // assignment must follow the Add it belongs to.
            terms.Add(new SearchTerm
                {
                    Field = SearchField.CreatedDate

                });
            if (searchCriteria.CreatedStart != null)
            {
                // yyyyMMdd gives an eight-digit string of year, two-digit month and two-digit day,
                // so comparing these strings as text orders them as dates.
                terms.Last().MinValue = searchCriteria.CreatedStart.Value.ToString("yyyyMMdd");
            }
            if (searchCriteria.CreatedEnd != null)
            {
                terms.Last().MaxValue = searchCriteria.CreatedEnd.Value.ToString("yyyyMMdd");
            }
            terms.Add(new SearchTerm
                {
                    Field = SearchField.UpdatedDate

                });
            if (searchCriteria.UpdatedStart != null)
            {
                terms.Last().MinValue = searchCriteria.UpdatedStart.Value.ToString("yyyyMMdd");
            }
            if (searchCriteria.UpdatedEnd != null)
            {
                terms.Last().MaxValue = searchCriteria.UpdatedEnd.Value.ToString("yyyyMMdd");
            }
            return terms;
        }

        /// <summary>
        /// With SearchInRoot the search covers everything from Guid.Empty; otherwise it is scoped
        /// to the selected node, and some selections abort or redirect instead of searching.
        /// </summary>
        private void PlvItemsOnSearchFinished(Silverlight.Controls.Search.SearchCriteria searchCriteria,
          List<PrintTreeNode> result)
        {
            var rootID = Guid.Empty;
            if (!searchCriteria.SearchInRoot)
            {
                // Scoping to the Search node itself is not possible, so the request is dropped.
                if (ptwMainTree.SelectedNode.NodeType == TreeNodeType.Search)
                {
                    return;
                }
                // From the Workbox the scoped search is abandoned: the result list is cleared and
                // the Search node is selected instead.
                if (ptwMainTree.SelectedNode.NodeType == TreeNodeType.Workbox)
                {
                    plvItems.SearchList = null;
                    ptwMainTree.SelectItem(TreeNodeType.Search);

                    return;
                }

                // A scoped search needs a selected node with loaded children to search under; a
                // leaf selection ends here without a request.
                if (ptwMainTree.SelectedNode != null && ptwMainTree.SelectedNode.ChildNodes.Count != 0)
                {
                    rootID = ptwMainTree.SelectedNode.ID;
                }
                else
                {
                    return;
                }
            }

            // The loading overlay on the list view is closed by PrintServiceSearchCompleted.
            Refresh(plvItems);
            // Restricts the search to items based on these five template names.
            var templates = new List<string>
                                {
                                  "P_Project",
                                  "P_Page",
                                  "P_Document",
                                  "P_Grid",
                                  "P_Snippet"
                                };
            ServiceHelper.PrintService.SearchAsync(rootID,
              GlobalValues.CurrentUser.UserName, Silverlight.Controls.Common.GlobalVariables.ContentLanguage, templates, GetSearchTerms(searchCriteria),
               GlobalValues.CurrentUser.UserId);
        }

        /// <summary>
        /// Central handler for tree selection: it picks the list view columns for the node type,
        /// starts whatever request that type needs, and rebuilds the list view.
        /// </summary>
        private void PtwMainTreeSelectNode(TreeViewItem sender, bool search)
        {
            // Cleared on every selection so that only the PageData case below keeps the refresh
            // popup open across a metadata reply.
            _waitPageObjRefresh = false;
            if (sender == null)
            {
                return;
            }

            // Selecting a collapsed node that has children only expands it and returns; the list
            // view is not rebuilt here.
            if (!sender.IsExpanded && sender.HasItems)
            {
                sender.IsExpanded = true;
                return;
            }

            var node = sender.Tag as PrintTreeNode;

            if (node != null)
            {
                // The search panel is visible only while the Search node is selected.
                plvItems.ShowSearch(node.NodeType == TreeNodeType.Search);

                switch (node.NodeType)
                {
                    case TreeNodeType.Search:
                        plvItems.GridColumns = GlobalValues.SearchGridColumns;
                        break;
                    // The workbox contents come from the server; PrintServiceGetWorkboxCompleted
                    // puts them under this node, rebuilds the list and closes the overlay.
                    case TreeNodeType.Workbox:
                        plvItems.GridColumns = GlobalValues.WorkboxGridColumns;
                        ServiceHelper.PrintService.GetWorkboxAsync(GlobalValues.CurrentUser.UserName,
                          GlobalValues.CurrentUser.UserId, Silverlight.Controls.Common.GlobalVariables.ContentLanguage);

                        Refresh(plvItems);
                        return;
                    case TreeNodeType.Folder:
                        plvItems.GridColumns = GlobalValues.ProjectsGridColumns;
                        break;
                    case TreeNodeType.PageObject:
                        plvItems.GridColumns = GlobalValues.PageDataGridColumns;
                        break;
                    // Pages nodes are rebuilt at once from the tree data and also ask for
                    // metadata, whose reply updates the node but does not rebuild the list for
                    // this type.
                    case TreeNodeType.Pages:
                        plvItems.GridColumns = GlobalValues.PagesGridColumns;

                        ServiceHelper.PrintService.GetMetaTreeNodeAsync(node.ID,
                            GlobalValues.CurrentUser.UserName, Silverlight.Controls.Common.GlobalVariables.ClientLanguage,
                            Silverlight.Controls.Common.GlobalVariables.ContentLanguage, GlobalValues.CurrentUser.UserId);
                        break;
                    case TreeNodeType.ProjectDocuments:
                        plvItems.GridColumns = GlobalValues.DocumetsGridColumns;
                        break;
                    // Should load MetaData
                    case TreeNodeType.ProjectSettings:
                    // These types show metadata, so the list is rebuilt only when GetMetaTreeNode
                    // replies and the overlay is closed there.
                    case TreeNodeType.Project:
                    case TreeNodeType.Document:
                    case TreeNodeType.Page:
                    case TreeNodeType.Cell:
                        plvItems.IsSearch = search;
                        ServiceHelper.PrintService.GetMetaTreeNodeAsync(node.ID,
                            GlobalValues.CurrentUser.UserName, Silverlight.Controls.Common.GlobalVariables.ClientLanguage,
                            Silverlight.Controls.Common.GlobalVariables.ContentLanguage, GlobalValues.CurrentUser.UserId);

                        Refresh(plvItems);
                        return;
                    // PageData is rebuilt straight from the selected tree node with no request;
                    // the overlay stays until a later reply closes it.
                    case TreeNodeType.PageData:
                        plvItems.IsSearch = search;
                        _waitPageObjRefresh = true;
                        Refresh(plvItems);
                        plvItems.Reconstruct(ptwMainTree.SelectedNode);
                        return;
                    default:
                        plvItems.GridColumns = GlobalValues.ProjectsGridColumns;
                        break;
                }

                // Types that need no further data close any refresh popup and are rebuilt from the
                // node as it is in the tree.
                PopupManager.CloseRefresh();
                plvItems.IsSearch = search;
                plvItems.Reconstruct(node);
            }
        }

        /// <summary>
        /// Merges freshly loaded metadata into the selected tree node and rebuilds the list view
        /// from the reply, then closes the refresh popup in most cases.
        /// </summary>
        private void PrintServiceGetMetaTreeNodeCompleted(object sender,
          PrintService.GetMetaTreeNodeCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            if (e.Error == null && e.Result != null)
            {
                // Cached previews for this ID are attached through Tag before the list view sees
                // the node.
                e.Result.Tag = PreviewCacheManager.GetAllPreviews(e.Result.ID);

                // to handle case where user swtiches items quickly and
                // previous meta arrives after 
                if (ptwMainTree.SelectedNode != null && ptwMainTree.SelectedNode.ID == e.Result.ID)
                {
                    // Only the metadata, language and language-version flag are copied onto the
                    // tree node; its place in the tree is kept.
                    ptwMainTree.SelectedNode.Meta = e.Result.Meta;
                    ptwMainTree.SelectedNode.Language = e.Result.Language;
                    ptwMainTree.SelectedNode.HasLanguageVersion = e.Result.HasLanguageVersion;

                    // update child nodesd as well so that we have access to writable flags
                    e.Result.ChildNodes = ptwMainTree.SelectedNode.ChildNodes;
                    // The reply carries no usable children, so the tree's children and HasChildren
                    // are copied into it before it replaces the node in the list view.
                    e.Result.HasChildren = ptwMainTree.SelectedNode.HasChildren;
                    if (ptwMainTree.SelectedNode.NodeType != TreeNodeType.Pages)
                    {
                        plvItems.Reconstruct(e.Result);
                    }
                }
            }
            // While a PageData selection waits, the popup stays open.
            if (!_waitPageObjRefresh)
            {
                // A popup anchored on the master parent is left open, so a full-page refresh
                // started by another action is not closed by this reply.
                if (PopupManager.CurrentParent != GlobalValues.MasterParent)
                {
                    PopupManager.CloseRefresh();
                }
            }
        }

        // selects respective node within tree
        private void PlvItemsSelectItem(Guid sender, bool search)
        {
            ptwMainTree.SelectItem(sender, search);
        }

        /// <summary>
        /// If the node is already in the tree it is selected directly; otherwise its ancestors are
        /// loaded step by step, and each reply calls this method again with the same node until its
        /// ID appears.
        /// </summary>
        private void PlvItemsSelectNode(PrintTreeNode sender, bool search)
        {
            if (ptwMainTree.ItemExist(sender.ID))
            {
                ptwMainTree.SelectItem(sender.ID, search);
            }
            else
            {
                // populate children
                if (sender.ChildNodes != null && sender.ChildNodes.Count > 0)
                {
                    foreach (var curNode in sender.ChildNodes)
                    {
                        var item = ptwMainTree.GetItem(curNode.ID);

                        // check whether we have loaded children
                        if (item != null && ((PrintTreeNode)item.Tag).HasChildren)
                        {
                            // Children are reported but not loaded, so they are fetched; the
                            // {ancestor ID, target node} tag makes the reply expand that ancestor
                            // and retry selecting the target.
                            if (((PrintTreeNode)item.Tag).ChildNodes == null ||
                                ((PrintTreeNode)item.Tag).ChildNodes.Count == 0)
                            {
                                var nodeID = curNode.ID;
                                var tag = new List<object> { nodeID, sender };
                                if (ptwMainTree.StartExpandAnimation(nodeID))
                                {
                                    ServiceHelper.PrintService.GetProjectChildNodesAsync(nodeID, GlobalValues.CurrentUser.UserName,
                                      GlobalValues.CurrentUser.UserId, Silverlight.Controls.Common.GlobalVariables.ContentLanguage, tag);
                                }

                                // Only one ancestor is fetched per pass; the retry after the reply
                                // continues down the chain.
                                break;
                            }
                            else
                            {
                                // Ancestors with loaded children are expanded in place so the next
                                // one down becomes reachable.
                                item.IsExpanded = true;
                            }
                        }
                    }
                }
                else
                {
                    // With no parent chain yet, it is requested; the tag carries the node and
                    // PrintExplorer so the reply handler can check that the request came from
                    // here.
                    var tag = new List<object> { sender, PrintApplicationType.PrintExplorer };
                    ServiceHelper.DesktopService.GetNodeParentsListAsync(sender.ID, GlobalValues.CurrentUser.UserName,
                      GlobalValues.CurrentUser.UserId, tag);
                }
            }
        }

        /// <summary>
        /// Commands that allow a comment open a comment dialog whose Save runs ExecuteCommand;
        /// suppressed ones run at once with an empty comment.
        /// </summary>
        private void PlvItemsOnExecuteWorkflowCommand(Guid id, PrintWorkflowCommand command)
        {
            if (!command.SuppressComment)
            {
                var dialog = new CommentControl(id, command.ID, true, PrintApplicationType.PrintExplorer);
                dialog.Save += ExecuteCommand;
                PopupManager.OpenPopup(dialog, GlobalValues.MasterParent, Localization["/Dialogs/Command Comment/Title"]);
            }
            else
            {
                ExecuteCommand(id, command.ID, string.Empty);
            }
        }

        /// <summary>
        /// The reply is handled by DesktopServiceStartWorkfowCompleted, which reloads the tree
        /// through ActionCompleted.
        /// </summary>
        private void PlvItemsWorkflowStart(Guid itemID)
        {
            ServiceHelper.DesktopService.StartWorkfowAsync(itemID, GlobalValues.CurrentUser.UserName, Silverlight.Controls.Common.GlobalVariables.ContentLanguage,
                GlobalValues.CurrentUser.UserId, PrintApplicationType.PrintExplorer);
            Refresh();
        }

        // notifies mainpage that we want to change to document tab
        private void PlvItemsOpenPageEditor(ProjectTreeNode treeNode)
        {
            // The page editor is opened only when that module is loaded and the selection has a
            // document ancestor; the event receives the page node and the document ID.
            if (LoadedModules.Contains(PrintApplicationType.PrintEditor))
            {
                // first find parent document node
                var node = ptwMainTree.FindSelectedNodeParentOfType(TreeNodeType.Document);
                if (OpenPageEditor != null && node != null)
                {
                    // set initially desired pagebuilder item
                    OpenPageEditor(treeNode, node.ID);
                }
            }
        }

        // save changes from meta field controls
        private void PlvItemsSaveItemMeta(object item, string language)
        {
            // The language argument is passed where the service expects the version, matching the
            // order used in SaveMetaChanged; the reply reloads the tree through ActionCompleted.
            ServiceHelper.PrintService.SaveMetaFieldsAsync(((PrintTreeNode)item).Meta, ((PrintTreeNode)item).ID,
              GlobalValues.CurrentUser.UserName, language, GlobalValues.CurrentUser.UserId);
            Refresh();
        }

        /// <summary>
        /// Feeds a session-expired status into CheckLicense, which shows the expiry message once
        /// and reloads the browser window when it is closed.
        /// </summary>
        private void PlvItemsLogout()
        {
            CheckLicense(LicenseStatusMessage.UserSessionExpired);
        }

        // Context Menu
        private void ContextMenuItemClick(string command)
        {
            // Commands from the tree context menu and the main toolbar both arrive here; create,
            // duplicate, clipboard and renumber commands act only while the Home tab is selected.
            switch (command)
            {
                case "Refresh":
                    // A manual refresh reloads the tree around the current selection, or from the
                    // root when nothing is selected.
                    ServiceHelper.PrintService.GetProjectTreeAsync(GlobalValues.CurrentUser.UserName,
                      ptwMainTree.SelectedNode != null ? ptwMainTree.SelectedNode.ID : Guid.Empty, GlobalValues.CurrentUser.UserId, Silverlight.Controls.Common.GlobalVariables.ContentLanguage);
                    Refresh();
                    break;
                case "New":
                    if (tabHome.IsSelected)
                    {
                        _createFolder = false;
                        CreateNew();
                    }
                    break;
                case "NewFolder":
                    if (tabHome.IsSelected)
                    {
                        _createFolder = true;
                        CreateNew();
                    }
                    break;
                case "Delete":
                    DeleteItem();
                    break;
                case "Rename":
                    Rename();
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
                case "Duplicate":
                    if (tabHome.IsSelected)
                    {
                        Duplicate();
                    }
                    break;
                case "Copy":
                    if (tabHome.IsSelected)
                    {
                        CopyItem();
                    }
                    break;
                case "Cut":
                    if (tabHome.IsSelected)
                    {
                        CutItem();
                    }
                    break;
                case "Paste":
                    if (tabHome.IsSelected)
                    {
                        PasteItem();
                    }
                    break;
                case "Renumber":
                    if (tabHome.IsSelected)
                    {
                        Renumber();
                    }
                    break;
                case "PDF":
                    PublishPDF();
                    break;
            }
        }

        /// <summary>
        /// Keeps at least 555 pixels for the rest of the page: at a width of 1200 the tree may be
        /// at most 645, and a tree 700 wide is shrunk to 645.
        /// </summary>
        private void UserControlSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (ptwMainTree.ActualWidth > e.NewSize.Width - 555)
            {
                ptwMainTree.Width = e.NewSize.Width - 555;
            }
            ptwMainTree.MaxWidth = ActualWidth - 555;
        }

        #region Operations

        /// <summary>
        /// Full-page refresh anchored on the master parent; before localization arrives the fixed
        /// text "Refreshing" is used.
        /// </summary>
        private void Refresh()
        {
            var message = Localization != null ? Localization["/Dialogs/Refresh/Title"] : "Refreshing";
            PopupManager.InitiateRefresh(GlobalValues.MasterParent, message, true);
        }

        // refreshes only specific item
        private void Refresh(UserControl parent)
        {
            // Overlay on one control only; before localization arrives the fixed text "Loading" is
            // used.
            var message = Localization != null ? Localization["/Dialogs/Refresh/Loading"] : "Loading";
            PopupManager.InitiateRefresh(parent, message);
        }

        /// <summary>
        /// Sends the workflow command and opens a full-page refresh;
        /// DesktopServiceExecuteWorkflowCommandCompleted reloads the tree.
        /// </summary>
        private void ExecuteCommand(Guid id, string commandID, string comment)
        {
            // The list view is released from its pending execute state before the request is sent.
            plvItems.ReleaseExecute();
            ServiceHelper.DesktopService.ExecuteWorkflowCommandAsync(id, commandID, comment, GlobalValues.CurrentUser.UserId, Silverlight.Controls.Common.GlobalVariables.ContentLanguage,
                PrintApplicationType.PrintExplorer);
            Refresh();
        }

        /// <summary>
        /// Shared denial message for actions the node's Allow flags forbid.
        /// </summary>
        private void ShowOperationDenied()
        {
            MessageBoxControl.Show(Localization["/Captions/Deny Operation"],
              Localization["/Messages/Not Allowed Message"], GlobalValues.MasterParent,
              MessageBoxType.Error, PrintApplicationType.PrintExplorer);
        }

        /// <summary>
        /// Creates under the selected node: AllowCreate is checked first, Pages containers get the
        /// page dialog, and everything else goes through the name dialog.
        /// </summary>
        private void CreateNew()
        {
            if (ptwMainTree.SelectedNode != null)
            {
                if (!ptwMainTree.SelectedNode.AllowCreate)
                {
                    ShowOperationDenied();
                    return;
                }
                // Pages containers create pages in bulk through AddPagesControl instead of a name
                // prompt.
                if (ptwMainTree.SelectedNode.NodeType == TreeNodeType.Pages)
                {
                    CreatePage();
                    return;
                }

                ShowRenamePopup(ItemOperationType.Create, ptwMainTree.SelectedNode, ptwMainTree.SelectedNodeParent);
            }
        }

        /// <summary>
        /// The dialog's Save passes the page type, insert position and count to AddPageControlSave.
        /// </summary>
        private void CreatePage()
        {
            var dialog = new AddPagesControl(ptwMainTree.SelectedNode);
            dialog.Save += AddPageControlSave;
            PopupManager.OpenPopup(dialog, GlobalValues.MasterParent, Localization["/Dialogs/Create/Page"]);
        }

        /// <summary>
        /// Checks AllowDelete, refuses cells outright, then asks for confirmation; the delete
        /// request itself is sent from DeleteItemConfirmOnYes.
        /// </summary>
        private void DeleteItem()
        {
            var node = GetSelectedNode();
            if (node == null)
            {
                return;
            }

            if (!node.AllowDelete)
            {
                ShowOperationDenied();
                return;
            }
            if (node.NodeType == TreeNodeType.Cell)
            {
                MessageBoxControl.Show(Localization["/Captions/Warning"],
                  Localization["/Messages/Delete Not Allowed For Item"], GlobalValues.MasterParent,
                  MessageBoxType.Warning, PrintApplicationType.PrintExplorer);
                return;
            }
            var confirmationDialog = new ConfirmationControl(Localization["/Dialogs/Delete/Delete Subitems"],
              PrintApplicationType.PrintExplorer);
            confirmationDialog.Yes += DeleteItemConfirmOnYes;
            PopupManager.OpenPopup(confirmationDialog, GlobalValues.MasterParent,
              Localization["/Dialogs/Delete/Title"]);
        }

        /// <summary>
        /// Reads the selection again when Yes is pressed; the reply reloads the tree around the
        /// deleted node's parent, since the node itself is gone.
        /// </summary>
        private void DeleteItemConfirmOnYes(object sender, RoutedEventArgs e)
        {
            var node = GetSelectedNode();

            ServiceHelper.PrintService.DeleteItemAsync(node.ID, GlobalValues.CurrentUser.UserName,
              GlobalValues.CurrentUser.UserId);

            Refresh();
        }

        /// <summary>
        /// Requires a selection with AllowRename; the name dialog does the actual rename request.
        /// </summary>
        private void Rename()
        {
            var node = GetSelectedNode();
            if (node == null)
            {
                return;
            }

            if (!node.AllowRename)
            {
                ShowOperationDenied();
                return;
            }

            ShowRenamePopup(ItemOperationType.Rename, node, GetSelectedNodeParent());
        }

        /// <summary>
        /// Duplicating creates a sibling, so the parent's AllowCreate is checked, not the node's
        /// own; a node without a parent cannot be duplicated.
        /// </summary>
        private void Duplicate()
        {
            if (ptwMainTree.SelectedNodeParent != null)
            {
                if (!ptwMainTree.SelectedNodeParent.AllowCreate)
                {
                    ShowOperationDenied();
                    return;
                }
                ShowRenamePopup(ItemOperationType.Duplicate, ptwMainTree.SelectedNode, ptwMainTree.SelectedNodeParent);
            }
        }

        /// <summary>
        /// Picks the dialog title for the operation and node type, then opens RenameView; some node
        /// types end the create case without any dialog.
        /// </summary>
        private void ShowRenamePopup(Silverlight.Controls.Common.ItemOperationType operationType,
          PrintTreeNode selectedNode, PrintTreeNode selectedNodeParent)
        {
            // Stays empty when no case sets it, for example when creating under a Pages node, so
            // that popup opens without a title.
            var nodeName = string.Empty;

            switch (operationType)
            {
                case ItemOperationType.Create:
                    if (!_createFolder)
                    {
                        switch (selectedNode.NodeType)
                        {
                            // Create titles follow what goes under the node: a project under a
                            // folder, a document under the documents container, a folder under a
                            // document or project.
                            case TreeNodeType.Pages:
                                break;
                            case TreeNodeType.Folder:
                                nodeName = Localization["/Dialogs/Create/Project"];
                                break;
                            case TreeNodeType.ProjectDocuments:
                                nodeName = Localization["/Dialogs/Create/Document"];
                                break;
                            case TreeNodeType.Document:
                                nodeName = Localization["/Dialogs/Create/Folder"];
                                break;
                            case TreeNodeType.Project:
                                nodeName = Localization["/Dialogs/Create/Folder"];
                                break;
                            case TreeNodeType.PageData:
                            case TreeNodeType.Cell:
                                MessageBoxControl.Show(Localization["/Captions/Warning"],
                                  Localization["/Messages/Create Not Allowed For Item"], GlobalValues.MasterParent,
                                  MessageBoxType.Warning, PrintApplicationType.PrintExplorer);
                                return;
                            // Creating under a single page returns silently without a dialog or a
                            // message.
                            case TreeNodeType.Page:
                                return;
                        }
                    }
                    else
                    {
                        nodeName = Localization["/Dialogs/Create/Folder"];
                    }

                    break;
                case ItemOperationType.Duplicate:
                    nodeName = Localization["/Dialogs/Duplicate/Title"];
                    break;
                case ItemOperationType.Rename:
                    switch (selectedNode.NodeType)
                    {
                        case TreeNodeType.Folder:
                        case TreeNodeType.Pages:
                        case TreeNodeType.ProjectDocuments:
                            nodeName = Localization["/Dialogs/Rename Folder/Title"];
                            break;
                        default:
                            nodeName = Localization["/Dialogs/Rename/Title"];
                            break;
                    }

                    break;
            }

            // The folder flag is passed on so the dialog knows whether a folder or a typed item is
            // being created.
            var dialog = new Silverlight.Controls.RenameView(selectedNode, operationType, GlobalValues.MasterParent,
              GlobalValues.CurrentUser, PrintApplicationType.PrintExplorer, _createFolder);

            PopupManager.OpenPopup(dialog, GlobalValues.MasterParent, nodeName);
        }

        /// <summary>
        /// Moves the selected node among its siblings; Search, Workbox and Cell nodes are skipped
        /// silently, and AllowWrite is required.
        /// </summary>
        private void MoveItem(ItemMovementType movement)
        {
            if (ptwMainTree.SelectedNode != null)
            {
                if (ptwMainTree.SelectedNode.NodeType == TreeNodeType.Search ||
                  ptwMainTree.SelectedNode.NodeType == TreeNodeType.Workbox ||
                  ptwMainTree.SelectedNode.NodeType == TreeNodeType.Cell)
                {
                    return;
                }
                if (!ptwMainTree.SelectedNode.AllowWrite)
                {
                    ShowOperationDenied();
                    return;
                }
                ServiceHelper.PrintService.MoveItemAsync(ptwMainTree.SelectedNode.ID, movement,
                  GlobalValues.CurrentUser.UserName, GlobalValues.CurrentUser.UserId, Silverlight.Controls.Common.GlobalVariables.ContentLanguage);

                Refresh();
            }
        }

        /// <summary>
        /// Puts the selection on the clipboard for a later paste; root nodes and cell, page object
        /// and project settings nodes are refused with a warning.
        /// </summary>
        private void CopyItem()
        {
            if (ptwMainTree.SelectedNode != null)
            {
                // A ParentID of Guid.Empty marks a root node, which cannot be copied.
                if (ptwMainTree.SelectedNode.ParentID == Guid.Empty ||
                  ptwMainTree.SelectedNode.NodeType == TreeNodeType.Cell ||
                  ptwMainTree.SelectedNode.NodeType == TreeNodeType.PageObject ||
                  ptwMainTree.SelectedNode.NodeType == TreeNodeType.ProjectSettings)
                {
                    MessageBoxControl.Show(Localization["/Captions/Warning"],
                      Localization["/Messages/Copy Not Allowed For Item"], GlobalValues.MasterParent,
                      MessageBoxType.Warning, PrintApplicationType.PrintExplorer);
                    return;
                }
                GlobalValues.ClipboardOperations.AddToClipBoard(ptwMainTree.SelectedNode,
                  Silverlight.Controls.Common.ClipboardOperationType.Copy);
            }
        }

        /// <summary>
        /// Cutting needs AllowDelete, since the paste moves the item away from its current place.
        /// </summary>
        private void CutItem()
        {
            if (ptwMainTree.SelectedNode != null)
            {
                if (!ptwMainTree.SelectedNode.AllowDelete)
                {
                    MessageBoxControl.Show(Localization["/Captions/Warning"],
                      Localization["/Messages/Cut Not Allowed For Item"], GlobalValues.MasterParent,
                      MessageBoxType.Warning, PrintApplicationType.PrintExplorer);
                    return;
                }

                GlobalValues.ClipboardOperations.AddToClipBoard(ptwMainTree.SelectedNode,
                  Silverlight.Controls.Common.ClipboardOperationType.Cut);
            }
        }

        /// <summary>
        /// Validates the paste target and the clipboard item step by step, warning and returning at
        /// the first failed rule, and sends the request only when all pass.
        /// </summary>
        private void PasteItem()
        {
            if (ptwMainTree.SelectedNode != null)
            {
                var item = ptwMainTree.SelectedNode;
                // The target needs AllowCreate and must be one of six container types; for example
                // a Cell target is refused here with the paste-folder warning.
                if (!item.AllowCreate || (item.NodeType != TreeNodeType.Folder &&
                  item.NodeType != TreeNodeType.Project && item.NodeType != TreeNodeType.Document &&
                  item.NodeType != TreeNodeType.ProjectDocuments && item.NodeType != TreeNodeType.Pages && item.NodeType != TreeNodeType.Page))
                {
                    MessageBoxControl.Show(Localization["/Captions/Warning"],
                      Localization["/Messages/Invalid Paste Folder"], GlobalValues.MasterParent,
                      MessageBoxType.Warning, PrintApplicationType.PrintExplorer);
                    return;
                }

                // An empty clipboard ends the paste without a message.
                if (GlobalValues.ClipboardOperations.IsStackEmpty())
                {
                    return;
                }

                bool invalidPaste = false;

                // The item on top of the clipboard decides the allowed target: folders and
                // projects go into folders, documents containers into projects, documents into
                // documents containers, Pages into documents and pages into Pages. PageData, Cell
                // and other types pass this check.
                switch (GlobalValues.ClipboardOperations.PeekItem().Item.NodeType)
                {
                    case TreeNodeType.Folder:
                    case TreeNodeType.Project:
                        if (ptwMainTree.SelectedNode.NodeType != TreeNodeType.Folder)
                        {
                            invalidPaste = true;
                        }
                        break;

                    case TreeNodeType.ProjectDocuments:
                        if (ptwMainTree.SelectedNode.NodeType != TreeNodeType.Project)
                        {
                            invalidPaste = true;
                        }
                        break;

                    case TreeNodeType.Document:
                        if (ptwMainTree.SelectedNode.NodeType != TreeNodeType.ProjectDocuments)
                        {
                            invalidPaste = true;
                        }

                        break;

                    case TreeNodeType.Pages:
                        if (ptwMainTree.SelectedNode.NodeType != TreeNodeType.Document)
                        {
                            invalidPaste = true;
                        }
                        break;

                    case TreeNodeType.Page:
                        if (ptwMainTree.SelectedNode.NodeType != TreeNodeType.Pages)
                        {
                            invalidPaste = true;
                        }
                        break;
                    case TreeNodeType.PageData:
                    case TreeNodeType.Cell:
                        break;
                }

                if (invalidPaste)
                {
                    MessageBoxControl.Show(Localization["/Captions/Warning"],
                      Localization["/Messages/Invalid Paste Folder"], GlobalValues.MasterParent,
                      MessageBoxType.Warning, PrintApplicationType.PrintExplorer);
                    return;
                }
                // The three clipboard checks run in this order, so pasting onto the item itself
                // reports the self-paste error before the circular and same-folder warnings are
                // tested.
                if (GlobalValues.ClipboardOperations.IsSelfPaste(ptwMainTree.SelectedNode))
                {
                    // If you try to paste an item inside itself, go out of the function.
                    MessageBoxControl.Show(Localization["/Captions/Error"],
                      Localization["/Messages/Self Circular Paste"], GlobalValues.MasterParent,
                      MessageBoxType.Error, PrintApplicationType.PrintExplorer);
                    return;
                }

                if (GlobalValues.ClipboardOperations.IsCircularPaste(ptwMainTree.SelectedNode))
                {
                    // If you try to paste a parent inside its child, go out of the function.
                    MessageBoxControl.Show(Localization["/Captions/Warning"],
                      Localization["/Messages/Circular Paste"], GlobalValues.MasterParent,
                      MessageBoxType.Warning, PrintApplicationType.PrintExplorer);
                    return;
                }

                if (GlobalValues.ClipboardOperations.IsCutOfChild(ptwMainTree.SelectedNode))
                {
                    //If you try to paste a child inside its parent, go out of the function.
                    MessageBoxControl.Show(Localization["/Captions/Warning"],
                      Localization["/Messages/Item Already In Folder"], GlobalValues.MasterParent, MessageBoxType.Warning, PrintApplicationType.PrintExplorer);
                    return;
                }

                // The full-page refresh opens only when a request was actually sent.
                if (PasteItem(ptwMainTree.SelectedNode))
                {
                    Refresh();
                }
            }
            else
            {
                MessageBoxControl.Show(Localization["/Captions/Warning"],
                  Localization["/Messages/Select Folder"], GlobalValues.MasterParent, MessageBoxType.Warning, PrintApplicationType.PrintExplorer);
            }
        }

        /// <summary>
        /// Pops the top clipboard item, so each paste uses it up and a second paste needs a new
        /// copy or cut. Returns false when there is nothing to paste.
        /// </summary>
        private bool PasteItem(PrintTreeNode pasteFolder)
        {
            if (GlobalValues.ClipboardOperations.IsStackEmpty())
            {
                return false;
            }
            var itemToCopy = GlobalValues.ClipboardOperations.PopItem();
            if (itemToCopy == null)
            {
                return false;
            }

            var itemId = itemToCopy.Item.ID;
            var itemName = itemToCopy.Item.Name;

            var destinationFolderID = pasteFolder.ID;

            // Copy sends the item name with the request, Cut does not; both replies reload the
            // tree through ActionCompleted.
            switch (itemToCopy.OperationType)
            {
                case Silverlight.Controls.Common.ClipboardOperationType.Copy:
                    ServiceHelper.PrintService.CopyItemAsync(itemId, destinationFolderID, itemName,
                      GlobalValues.CurrentUser.UserName, GlobalValues.CurrentUser.UserId, Silverlight.Controls.Common.GlobalVariables.ContentLanguage);
                    break;
                case Silverlight.Controls.Common.ClipboardOperationType.Cut:
                    ServiceHelper.PrintService.CutItemAsync(itemId, destinationFolderID, Silverlight.Controls.Common.GlobalVariables.ContentLanguage,
                      GlobalValues.CurrentUser.UserName, GlobalValues.CurrentUser.UserId);
                    break;
            }

            return true;
        }

        /// <summary>
        /// Renumbering is offered only on a Pages node with at least one child page and AllowWrite;
        /// otherwise nothing happens.
        /// </summary>
        private void Renumber()
        {
            if (ptwMainTree.SelectedNode != null && ptwMainTree.SelectedNode.NodeType == TreeNodeType.Pages)
            {
                if (ptwMainTree.SelectedNode.ChildNodes.Count > 0)
                {
                    if (!ptwMainTree.SelectedNode.AllowWrite)
                    {
                        ShowOperationDenied();
                        return;
                    }
                    var nodeName = Localization["/Dialogs/Renumber Pages/Title"];

                    var dialog = new ReorderPagesControl(ptwMainTree.SelectedNode);
                    dialog.Save += ReorderPageControlSave;
                    PopupManager.OpenPopup(dialog, GlobalValues.MasterParent, nodeName);
                }
            }
        }

        /// <summary>
        /// The count comes from the dialog and is applied to the currently selected Pages node, not
        /// to the element the dialog passes back.
        /// </summary>
        private void ReorderPageControlSave(PrintTreeNode selectedElement, int count)
        {
            ServiceHelper.PrintService.ReorderPagesAsync(ptwMainTree.SelectedNode.ID, count,
              GlobalValues.CurrentUser.UserName, GlobalValues.CurrentUser.UserId);
            Refresh();
        }

        /// <summary>
        /// A dialog closed without a page type sends nothing; afterItem and count are passed to the
        /// server unchanged.
        /// </summary>
        private void AddPageControlSave(PrintTreeNode selectedElement, PrintPageType pageType,
          Guid afterItem, int count)
        {
            if (pageType != null)
            {
                ServiceHelper.PrintService.CreatePagesAsync(ptwMainTree.SelectedNode.ID, pageType.ID, afterItem,
                  count, GlobalValues.CurrentUser.UserName, Silverlight.Controls.Common.GlobalVariables.ContentLanguage, GlobalValues.CurrentUser.UserId);
                Refresh();
            }
        }

        /// <summary>
        /// Only cell, page, Pages and document nodes can choose a publishing workflow; the dialog
        /// lists GlobalValues.PublishingWorkFlows from the startup request.
        /// </summary>
        private void ShowChooseWorkflow()
        {
            var documentNode = GetSelectedNode();

            if (documentNode == null || (documentNode.NodeType != TreeNodeType.Cell &&
              documentNode.NodeType != TreeNodeType.Page && documentNode.NodeType != TreeNodeType.Pages &&
              documentNode.NodeType != TreeNodeType.Document))
            {
                return;
            }

            var dialog = new ChooseWorkflowControl(documentNode.ID, GlobalValues.PublishingWorkFlows,
              PrintApplicationType.PrintExplorer);
            dialog.Create += ChooseWorkflowDialogCreate;
            var title = Localization["/Dialogs/Choose Workflow/Title"];

            PopupManager.OpenPopup(dialog, GlobalValues.MasterParent, title);
        }

        /// <summary>
        /// Uses the current selection rather than the dialog's item ID; the session ID goes with
        /// the request as a string, and the info message is shown at once, before the server
        /// replies.
        /// </summary>
        private void ChooseWorkflowDialogCreate(Guid itemID, PrintProcessingJob publishingWorkflow)
        {
            var documentNode = GetSelectedNode();
            if (documentNode == null)
            {
                return;
            }

            ServiceHelper.PrintService.PublishPdfAsync(documentNode.ID.ToString(),
              GlobalValues.CurrentUser.UserName, GlobalValues.CurrentUser.UserSessionId.ToString(), Silverlight.Controls.Common.GlobalVariables.ContentLanguage,
              publishingWorkflow.ID, Silverlight.Controls.Common.GlobalVariables.ClientLanguage, GlobalValues.CurrentUser.UserId);

            MessageBoxControl.Show(Localization["/Captions/Info"],
              Localization["/Messages/Document Sent For Publishing"], GlobalValues.MasterParent, MessageBoxType.Info,
              PrintApplicationType.PrintExplorer);
        }

        /// <summary>
        /// Checks that the selection is publishable and has a document master, then opens the
        /// workflow chooser; failures show a warning instead.
        /// </summary>
        private void PublishPDF()
        {
            var basePrintItem = GetSelectedNode();

            if (basePrintItem == null)
            {
                return;
            }

            if (basePrintItem.NodeType != TreeNodeType.Page && basePrintItem.NodeType != TreeNodeType.Pages &&
              basePrintItem.NodeType != TreeNodeType.Document && basePrintItem.NodeType != TreeNodeType.Cell)
            {
                MessageBoxControl.Show(Localization["/Captions/Warning"],
                  Localization["/Messages/Publish Not Supported"], Application.Current.RootVisual as UserControl,
                  MessageBoxType.Warning, PrintApplicationType.PrintExplorer);
                return;
            }

            // A Pages node takes the MasterID of its document ancestor, or Guid.Empty when there
            // is none, so the master check below works for it too.
            if (basePrintItem.NodeType == TreeNodeType.Pages)
            {
                var nodeFormParent = ptwMainTree.FindSelectedNodeParentOfType(TreeNodeType.Document);
                ((ProjectTreeNode)basePrintItem).MasterID = nodeFormParent != null
                    ? ((ProjectTreeNode)nodeFormParent).MasterID
                    : Guid.Empty;
            }

            // Only project tree nodes with a non-empty MasterID go on to choose a workflow; others
            // get the no-document-master warning.
            if (basePrintItem is ProjectTreeNode && ((ProjectTreeNode)basePrintItem).MasterID != Guid.Empty)
            {
                ShowChooseWorkflow();
            }
            else
            {
                MessageBoxControl.Show(Localization["/Captions/Warning"],
                    Localization["/User Interface/Editor Control/No Document Master"],
                  Application.Current.RootVisual as UserControl, MessageBoxType.Warning, PrintApplicationType.PrintExplorer);
            }
        }

        private PrintTreeNode GetSelectedNode()
        {
            return ptwMainTree.SelectedNode;
        }

        private PrintTreeNode GetSelectedNodeParent()
        {
            return ptwMainTree.SelectedNodeParent;
        }

        // generic completed 
        private void ActionCompleted(AsyncCompletedEventArgs e)
        {
            if (e.Error == null && !e.Cancelled)
            {
                ServiceHelper.PrintService.GetProjectTreeAsync(GlobalValues.CurrentUser.UserName,
                  ptwMainTree.SelectedNode != null ? ptwMainTree.SelectedNode.ID : Guid.Empty, GlobalValues.CurrentUser.UserId, Silverlight.Controls.Common.GlobalVariables.ContentLanguage);
            }
            else
            {
                PopupManager.CloseRefresh();
            }
        }

        /// <summary>
        /// With delete set the tree is reloaded around the parent of the selection, since the
        /// selected node no longer exists after a delete.
        /// </summary>
        private void ActionCompleted(AsyncCompletedEventArgs e, bool delete)
        {
            if (e.Error == null && !e.Cancelled)
            {
                var node = delete ? ptwMainTree.SelectedNodeParent : ptwMainTree.SelectedNode;

                ServiceHelper.PrintService.GetProjectTreeAsync(GlobalValues.CurrentUser.UserName,
                  node != null ? node.ID : Guid.Empty, GlobalValues.CurrentUser.UserId, Silverlight.Controls.Common.GlobalVariables.ContentLanguage);
            }
            else
            {
                PopupManager.CloseRefresh();
            }
        }

        // called after meta tree node data is obtained
        private void MetaActionCompleted(AsyncCompletedEventArgs e)
        {
            // Reloads metadata for the selected node rather than the whole tree; with no selection
            // Guid.Empty is requested.
            if (e.Error == null && !e.Cancelled)
            {
                // some actions need to reload entire node data

                ServiceHelper.PrintService.GetMetaTreeNodeAsync(ptwMainTree.SelectedNode != null ? ptwMainTree.SelectedNode.ID : Guid.Empty, GlobalValues.CurrentUser.UserName,
                  Silverlight.Controls.Common.GlobalVariables.ClientLanguage, Silverlight.Controls.Common.GlobalVariables.ContentLanguage, GlobalValues.CurrentUser.UserId);
            }
            else
            {
                PopupManager.CloseRefresh();
            }
        }

        #endregion Operations

        #region Web Services

        /// <summary>
        /// Only replies sent with PrintExplorer as user state are handled. When a workflow command
        /// on a project node returns true, the tree is reloaded around the parent; otherwise around
        /// the node itself.
        /// </summary>
        private void DesktopServiceExecuteWorkflowCommandCompleted(object sender,
          DesktopService.ExecuteWorkflowCommandCompletedEventArgs e)
        {
            if (e.UserState != null && (PrintApplicationType)e.UserState == PrintApplicationType.PrintExplorer)
            {
                if (!CheckLicense(e.userStatusMessage))
                {
                    return;
                }

                if (e.Error == null && !e.Cancelled)
                {
                    if (ptwMainTree.SelectedNode.NodeType == TreeNodeType.Project && e.Result)
                    {
                        ServiceHelper.PrintService.GetProjectTreeAsync(GlobalValues.CurrentUser.UserName,
                          ptwMainTree.SelectedNodeParent != null ? ptwMainTree.SelectedNodeParent.ID : Guid.Empty, GlobalValues.CurrentUser.UserId, Silverlight.Controls.Common.GlobalVariables.ContentLanguage);
                    }
                    else
                    {
                        ServiceHelper.PrintService.GetProjectTreeAsync(GlobalValues.CurrentUser.UserName,
                          ptwMainTree.SelectedNode != null ? ptwMainTree.SelectedNode.ID : Guid.Empty, GlobalValues.CurrentUser.UserId, Silverlight.Controls.Common.GlobalVariables.ContentLanguage);
                    }
                }
                else
                {
                    PopupManager.CloseRefresh();
                }
            }
        }

        /// <summary>
        /// Create, rename, save, move, duplicate, folder, copy, cut, create-pages and reorder
        /// replies all share ActionCompleted once the license check passes.
        /// </summary>
        private void PrintServiceCreateItemCompleted(object sender, PrintService.CreateItemCompletedEventArgs e)
        {
            if (CheckLicense(e.userStatusMessage))
            {
                ActionCompleted(e);
            }
        }

        private void PrintServiceRenameItemCompleted(object sender, PrintService.RenameItemCompletedEventArgs e)
        {
            if (CheckLicense(e.userStatusMessage))
            {
                ActionCompleted(e);
            }
        }

        /// <summary>
        /// Delete passes true so the reload centres on the parent of the removed node.
        /// </summary>
        private void PrintServiceDeleteItemCompleted(object sender, PrintService.DeleteItemCompletedEventArgs e)
        {
            if (CheckLicense(e.userStatusMessage))
            {
                ActionCompleted(e, true);
            }
        }

        private void PrintServiceSaveMetaFieldsCompleted(object sender, PrintService.SaveMetaFieldsCompletedEventArgs e)
        {
            if (CheckLicense(e.userStatusMessage))
            {
                ActionCompleted(e);
            }
        }

        /// <summary>
        /// Adding a version changes the node's metadata, so the metadata is reloaded instead of the
        /// tree.
        /// </summary>
        private void PrintServiceEnsureItemVersionCompleted(object sender, PrintService.EnsureItemVersionCompletedEventArgs e)
        {
            if (CheckLicense(e.userStatusMessage))
            {
                // need to reload tree and select item
                MetaActionCompleted(e);
            }
        }

        /// <summary>
        /// Filtered by user state like the other desktop service replies.
        /// </summary>
        private void DesktopServiceStartWorkfowCompleted(object sender, DesktopService.StartWorkfowCompletedEventArgs e)
        {
            if (e.UserState != null && (PrintApplicationType)e.UserState == PrintApplicationType.PrintExplorer)
            {
                if (CheckLicense(e.userStatusMessage))
                {
                    ActionCompleted(e);
                }
            }
        }

        private void PrintServiceMoveItemCompleted(object sender, PrintService.MoveItemCompletedEventArgs e)
        {
            if (CheckLicense(e.userStatusMessage))
            {
                ActionCompleted(e);
            }
        }

        private void PrintServiceDuplicateItemCompleted(object sender, PrintService.DuplicateItemCompletedEventArgs e)
        {
            if (CheckLicense(e.userStatusMessage))
            {
                ActionCompleted(e);
            }
        }

        private void PrintServiceCreateFolderCompleted(object sender, PrintService.CreateFolderCompletedEventArgs e)
        {
            if (CheckLicense(e.userStatusMessage))
            {
                ActionCompleted(e);
            }
        }

        private void PrintServiceCutItemCompleted(object sender, PrintService.CutItemCompletedEventArgs e)
        {
            if (CheckLicense(e.userStatusMessage))
            {
                ActionCompleted(e);
            }
        }

        private void PrintServiceCopyItemCompleted(object sender, PrintService.CopyItemCompletedEventArgs e)
        {
            if (CheckLicense(e.userStatusMessage))
            {
                ActionCompleted(e);
            }
        }

        private void PrintServiceCreatePagesCompleted(object sender, PrintService.CreatePagesCompletedEventArgs e)
        {
            if (CheckLicense(e.userStatusMessage))
            {
                ActionCompleted(e);
            }
        }

        /// <summary>
        /// Stores the result for the list view, selects the Search node and rebuilds it if it was
        /// already selected, then closes the overlay; on error the previous result list is kept.
        /// </summary>
        private void PrintServiceSearchCompleted(object sender, PrintService.SearchCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            if (e.Error == null)
            {
                plvItems.SearchList = e.Result;
            }

            // Read before SelectItem; selecting the already selected Search node may not rebuild
            // the list by itself, so it is rebuilt explicitly in that case.
            var reconstruct = ptwMainTree.SelectedNode != null && ptwMainTree.SelectedNode.NodeType == TreeNodeType.Search;

            ptwMainTree.SelectItem(TreeNodeType.Search);

            if (reconstruct)
            {
                plvItems.Reconstruct(ptwMainTree.SelectedNode);
            }

            PopupManager.CloseRefresh();
        }

        /// <summary>
        /// A null result leaves the existing workflow list as it is.
        /// </summary>
        private void PrintServiceGetPrintProcessingJobsCompleted(object sender,
          PrintService.GetPrintProcessingJobsCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            if (e.Result != null)
            {
                GlobalValues.PublishingWorkFlows = e.Result;
            }
        }

        /// <summary>
        /// The workbox items become the children of the selected node, which should be the Workbox
        /// node that made the request.
        /// </summary>
        private void PrintServiceGetWorkboxCompleted(object sender, PrintService.GetWorkboxCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            if (e.Result != null && ptwMainTree.SelectedNode != null)
            {
                ptwMainTree.SelectedNode.ChildNodes = e.Result;
                plvItems.Reconstruct(ptwMainTree.SelectedNode);
            }
            PopupManager.CloseRefresh();
        }

        /// <summary>
        /// Continues PlvItemsSelectNode: the parent chain is stored as the target node's ChildNodes
        /// and selection is retried, which then loads the ancestors one by one.
        /// </summary>
        private void DesktopServiceGetNodeParentsListCompleted(object sender,
          DesktopService.GetNodeParentsListCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            if (e.Error == null && e.Result != null && e.UserState != null && e.Result.Count > 0)
            {
                var tag = e.UserState as List<object>;
                // Only tags built by PlvItemsSelectNode are accepted: two entries with
                // PrintExplorer second and the target node first.
                if (tag != null && tag.Count == 2 && (PrintApplicationType)tag[1] == PrintApplicationType.PrintExplorer)
                {
                    var node = (PrintTreeNode)tag[0];
                    node.ChildNodes = e.Result;
                    PlvItemsSelectNode(node, plvItems.IsSearch);
                }
            }
        }

        private void PrintServiceReorderPagesCompleted(object sender, PrintService.ReorderPagesCompletedEventArgs e)
        {
            if (CheckLicense(e.userStatusMessage))
            {
                ActionCompleted(e);
            }
        }

        /// <summary>
        /// Only failures are reported; a successful publish was already announced when the request
        /// was sent.
        /// </summary>
        private void PrintServicePublishPdfCompleted(object sender, PrintService.PublishPdfCompletedEventArgs e)
        {
            if (CheckLicense(e.userStatusMessage))
            {
                if (e.Error != null)
                {
                    MessageBoxControl.Show(Localization["/Captions/Error"],
                      Localization["/Messages/Generate PDF Failed"], GlobalValues.MasterParent,
                      MessageBoxType.Error, PrintApplicationType.PrintExplorer);
                }
            }
        }

        /// <summary>
        /// Three user state shapes arrive here and each expands a different way; an error, a null
        /// result or no user state just closes the refresh popup.
        /// </summary>
        private void PrintServiceGetProjectChildNodesCompleted(object sender,
          PrintService.GetProjectChildNodesCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            if (e.UserState != null && e.Error == null && e.Result != null)
            {
                // A TreeViewItem comes from a plain expand; the item is filled with the children
                // and, if it is selected, the list view is updated.
                if (e.UserState is TreeViewItem)
                {
                    ptwMainTree.ExpandFinished(((PrintTreeNode)(((TreeViewItem)e.UserState).Tag)).ID, e.Result);
                    if ((e.UserState as TreeViewItem).IsSelected)
                    {
                        PlvItemsSelectNode((((TreeViewItem)e.UserState).Tag as PrintTreeNode), false);
                    }
                }
                else
                {
                    // A bare Guid only fills in that node's children.
                    if (e.UserState is Guid)
                    {
                        ptwMainTree.ExpandFinished((Guid)e.UserState, e.Result);
                    }
                    else
                    {
                        // A {ancestor ID, target node} list comes from PlvItemsSelectNode; after
                        // filling the ancestor the selection is retried one level deeper.
                        var list = (List<object>)e.UserState;
                        if (list.Count > 1)
                        {
                            var itemID = (Guid)list[0];
                            ptwMainTree.ExpandFinished(itemID, e.Result);
                            PlvItemsSelectNode(list[1] as PrintTreeNode, false);
                        }
                    }
                }
            }
            else
            {
                PopupManager.CloseRefresh();
            }
        }

        /// <summary>
        /// User state is {tree control, tree item}; the children are added to that tree without the
        /// expand animation and the item is reselected if selected.
        /// </summary>
        private void PrintServiceGetImageChildNodesCompleted(object sender, PrintService.GetImageChildNodesCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            if (e.Error == null && e.Result != null && e.UserState != null && e.UserState is List<object>)
            {
                var list = (List<object>)e.UserState;
                if (list[0] is TreeViewControl)
                {
                    var tree = list[0] as TreeViewControl;
                    var treeViewItem = list[1] as TreeViewItem;
                    if (tree != null && treeViewItem != null)
                    {
                        tree.ExpandFinished(((PrintTreeNode)(treeViewItem.Tag)).ID, e.Result, false);
                        if (treeViewItem.IsSelected)
                        {
                            tree.SelectItem(((PrintTreeNode)(((TreeViewItem)list[1]).Tag)).ID, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the localization for this application once, counts as one of the seven grid
        /// loads, and renames the tree header and Home tab.
        /// </summary>
        private void DesktopServiceGetLocalizationMessagesCompleted(object sender,
          DesktopService.GetLocalizationMessagesCompletedEventArgs e)
        {
            if (e.UserState != null && (PrintApplicationType)e.UserState == PrintApplicationType.PrintExplorer)
            {
                if (!CheckLicense(e.userStatusMessage))
                {
                    return;
                }

                // Messages go into the root visual's dictionary, which the Localization property
                // reads; an existing entry is kept and a null result becomes an empty dictionary.
                if (!((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(PrintApplicationType.PrintExplorer))
                {
                    ((ILocalizableRoot)Application.Current.RootVisual).Localizations.Add(PrintApplicationType.PrintExplorer, e.Result ?? new Dictionary<string, string>());
                }
                
                // The localization reply shares the grid counter, so the tree is not requested
                // before the texts it needs are present.
                GridLoaded();

                // if we are done also load the tree
                if (_loadGridsCount == 0)
                {
                    loadingPopup.ReportProgressFinished(ComponentType.ListView);
                    ServiceHelper.PrintService.GetProjectTreeAsync(GlobalValues.CurrentUser.UserName,
                        Guid.Empty, GlobalValues.CurrentUser.UserId, Silverlight.Controls.Common.GlobalVariables.ContentLanguage);
                }

                // The list view refreshes its own texts now that the messages are available.
                plvItems.InitLanguage();

                ptwMainTree.HeaderTitle = Localization["/User Interface/Treeview Header"];
                tabHome.Header = Localization["/User Interface/Project Tab Header"];
            }
        }

        /// <summary>
        /// Updates the matching tree node's preview, builds a bitmap from the returned value,
        /// caches it and hands the result to the list view; the user state list carries the
        /// PreviewID first.
        /// </summary>
        private void PrintServiceGetPreviewImageCompleted(object sender, PrintService.GetPreviewImageCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            BitmapImage image = null;
            PreviewID sentObj = null;
            // Default failure message for an empty result; an error replaces it with the error
            // message.
            string message = Localization["/Messages/Generate Preview Failed No Image"];

            if (e.UserState != null)
            {
                sentObj = (PreviewID)(((List<object>)e.UserState)[0]);
            }

            if (e.Error == null && !string.IsNullOrEmpty(e.Result))
            {
                // update
                if (sentObj != null && ptwMainTree.ItemExist(sentObj.ID))
                {
                    var node = (PrintTreeNode)(ptwMainTree.GetItem(sentObj.ID).Tag);
                    // The preview is stored on the node only when its language matches the
                    // request, so a reply for another language does not overwrite it.
                    if (sentObj.Language == node.Language)
                    {
                        node.PreviewImage = e.Result;
                    }
                }
                // ImageSourceConverter turns the returned value, with the language as parameter,
                // into a URL for the bitmap.
                var url = (new ImageSourceConverter()).Convert(e.Result, null,
                  sentObj != null ? sentObj.Language : string.Empty, null).ToString();
                image = new BitmapImage(new Uri(url, UriKind.RelativeOrAbsolute));
                image.ImageFailed += PreviewImageImageFailed;
                image.ImageOpened += PreviewImageImageOpened;
            }
            else
            {
                PopupManager.CloseRefresh();
                message = Localization["/Messages/Generate Preview Failed Error"];
            }

            // Without a PreviewID no cache entry is made and the list view is not told.
            if (sentObj != null)
            {
                if (image != null)
                {
                    PreviewCacheManager.StorePreview(image, sentObj.ID, sentObj.Language);
                }
                plvItems.RebindPreview(e.Result, sentObj, message);
            }
        }

        /// <summary>
        /// Both image outcomes close the refresh popup that was left open while the image loaded.
        /// </summary>
        private void PreviewImageImageOpened(object sender, RoutedEventArgs e)
        {
            PopupManager.CloseRefresh();
        }

        private void PreviewImageImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            PopupManager.CloseRefresh();
        }

        /// <summary>
        /// Rebuilds the tree from each reply; the first reply also makes the initial selection,
        /// marks the tree loaded and replays any deferred SelectItem request.
        /// </summary>
        private void PrintServiceGetProjectTreeCompleted(object sender,
          PrintService.GetProjectTreeCompletedEventArgs e)
        {
            if (CheckLicense(e.userStatusMessage))
            {
                if (e.Result != null)
                {
                    ptwMainTree.BuildTree(e.Result);
                    // The initial selection happens only on the first load and only when there are
                    // root nodes; later reloads keep whatever the tree selects.
                    if (e.Result.RootNodes != null && e.Result.RootNodes.Count > 0 && !_treeLoaded)
                    {
                        if (_deadlineProjectNodeToSelect != null)
                        {
                            PlvItemsSelectNode(_deadlineProjectNodeToSelect, false);
                            _deadlineProjectNodeToSelect = null;
                        }
                        else
                        {
                            ptwMainTree.SelectItem(e.Result.RootNodes[0].ID, false);
                        }
                    }
                }
            }

            // Closed whether or not the license check passed.
            PopupManager.CloseRefresh();

            // The first reply marks the tree loaded even when it had no result, so deferred
            // selections run from now on.
            if (!_treeLoaded)
            {
                _treeLoaded = true;
                loadingPopup.ReportProgressFinished(ComponentType.Treeview);
            }

            // request for selection came from sitecore when tree wasn't ready
            if (_waitingItemForSelection != Guid.Empty)
            {
                var node = new PrintTreeNode { ID = _waitingItemForSelection };
                PlvItemsSelectNode(node, false);
                _waitingItemForSelection = Guid.Empty;
            }
        }

        /// <summary>
        /// Each grid type is stored globally; Projects columns also go straight to the list view as
        /// its starting columns.
        /// </summary>
        private void DesktopServiceGetGridColumnsCompleted(object sender, DesktopService.GetGridColumnsCompletedEventArgs e)
        {
            if (CheckLicense(e.userStatusMessage) && e.UserState != null)
            {
                // Each matched grid type calls GridLoaded once; a type outside these six is stored
                // nowhere and not counted.
                switch ((GridType)e.UserState)
                {
                    case GridType.Projects:
                        GlobalValues.ProjectsGridColumns = e.Result;
                        plvItems.GridColumns = GlobalValues.ProjectsGridColumns;
                        GridLoaded();
                        break;
                    case GridType.Pages:
                        GlobalValues.PagesGridColumns = e.Result;
                        GridLoaded();
                        break;
                    case GridType.PageData:
                        GlobalValues.PageDataGridColumns = e.Result;
                        GridLoaded();
                        break;
                    case GridType.Documents:
                        GlobalValues.DocumetsGridColumns = e.Result;
                        GridLoaded();
                        break;
                    case GridType.ProjectsWorkbox:
                        GlobalValues.WorkboxGridColumns = e.Result;
                        GridLoaded();
                        break;
                    case GridType.SearchProjects:
                        GlobalValues.SearchGridColumns = e.Result;
                        GridLoaded();
                        break;
                }

                // if we are done also load the tree
                if (_loadGridsCount == 0)
                {
                    loadingPopup.ReportProgressFinished(ComponentType.ListView);
                    ServiceHelper.PrintService.GetProjectTreeAsync(GlobalValues.CurrentUser.UserName,
                        Guid.Empty, GlobalValues.CurrentUser.UserId, Silverlight.Controls.Common.GlobalVariables.ContentLanguage);
                }
            }
        }

        /// <summary>
        /// Places each toolbar's items by the toolbar kind in user state, counts the reply, and
        /// reports Toolbar progress when all nine have arrived.
        /// </summary>
        private void DesktopServiceGetToolBarCompleted(object sender, DesktopService.GetToolBarCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            // Substitutes an empty list when the reply or its items are null, so menu sources
            // never receive null.
            var childItems = e.Result != null && e.Result.ChildItems != null
                ? e.Result.ChildItems
                : new List<PrintToolBarItem>();

            if (e.UserState != null)
            {
                switch ((PrintToolbar)e.UserState)
                {
                    case PrintToolbar.ViewMenu:
                        GlobalValues.ViewMenu = childItems;
                        plvItems.BuilViewMenuToolBar(GlobalValues.ViewMenu);
                        ToolbarLoaded();
                        break;
                    case PrintToolbar.MainMenu:
                        // The main menu is built from the whole reply, and its clicks go to the
                        // same handler as the tree context menu.
                        ptbToolBar.BuildToolBar(e.Result);
                        ptbToolBar.ItemClick += ContextMenuItemClick;
                        ToolbarLoaded();
                        break;
                    case PrintToolbar.ContextMenu:
                        // One item list is shared by project, document, cell and page data nodes.
                        ptwMainTree.ContextMenu.MenuSources.Add(TreeNodeType.Project, childItems);
                        ptwMainTree.ContextMenu.MenuSources.Add(TreeNodeType.Document, childItems);
                        ptwMainTree.ContextMenu.MenuSources.Add(TreeNodeType.Cell, childItems);
                        ptwMainTree.ContextMenu.MenuSources.Add(TreeNodeType.PageData, childItems);
                        ToolbarLoaded();
                        break;
                    case PrintToolbar.FolderContextMenu:
                        ptwMainTree.ContextMenu.MenuSources.Add(TreeNodeType.Folder, childItems);
                        ToolbarLoaded();
                        break;
                    case PrintToolbar.PagesContextMenu:
                        ptwMainTree.ContextMenu.MenuSources.Add(TreeNodeType.Pages, childItems);
                        ToolbarLoaded();
                        break;
                    case PrintToolbar.PageContextMenu:
                        ptwMainTree.ContextMenu.MenuSources.Add(TreeNodeType.Page, childItems);
                        ToolbarLoaded();
                        break;
                    case PrintToolbar.MetaControl:

                        plvItems.InitMetaToolbar(childItems);

                        ToolbarLoaded();
                        break;
                    case PrintToolbar.RichTextEditor:
                        plvItems.InitRichTextEditorToolbar(e.Result);
                        ToolbarLoaded();
                        break;
                    case PrintToolbar.DocumentsContextMenu:
                        ptwMainTree.ContextMenu.MenuSources.Add(TreeNodeType.ProjectDocuments, childItems);
                        ToolbarLoaded();
                        break;
                }
            }

            // Also checked for replies without user state, which are not counted.
            if (_loadToolBarsCount == 0)
            {
                loadingPopup.ReportProgressFinished(ComponentType.Toolbar);
            }
        }

        /// <summary>
        /// Page types feed the add-pages dialog; a null result leaves the previous list.
        /// </summary>
        private void PrintServiceGetPageTypesCompleted(object sender,
          PrintService.GetPageTypesCompletedEventArgs e)
        {
            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            if (e.Result != null)
            {
                GlobalValues.PageTypes = e.Result;
            }
        }

        /// <summary>
        /// The popup is closed before the license check, so an expired session does not leave it
        /// open.
        /// </summary>
        private void PrintServiceGetProjectReportCompleted(object sender,
          PrintService.GetProjectReportCompletedEventArgs e)
        {
            PopupManager.CloseRefresh();

            if (!CheckLicense(e.userStatusMessage))
            {
                return;
            }

            plvItems.InitProjectReport(e.Result);
        }

        // keeps track of loaded toolbars so that the loading popup can close
        private void ToolbarLoaded()
        {
            // Called once per toolbar reply; the count reaching 0 triggers the Toolbar progress
            // report.
            lock (_toolbarLocker)
            {
                _loadToolBarsCount--;
            }
        }

        /// <summary>
        /// Called once per grid reply and once by the localization reply.
        /// </summary>
        private void GridLoaded()
        {
            lock (_gridLocker)
            {
                _loadGridsCount--;
            }
        }

        #endregion Web Services

        /// <summary>
        /// Returns true while the session is valid. The first non-authenticated status shows a
        /// message once and then blocks every later reply, even authenticated ones.
        /// </summary>
        private bool CheckLicense(LicenseStatusMessage licenseStatusMessage)
        {
            // The session-expired message needs the localized texts; before they arrive a generic
            // error is shown. Closing either message reloads the browser window.
            if (licenseStatusMessage != LicenseStatusMessage.UserAutentecatedAndLogged && !_sessionExpired)
            {
                if (Localization != null && Localization["/Captions/Warning"] != null &&
                  Localization["/Messages/User Session Expired"] != null)
                {
                    PopupManager.CloseRefresh();
                    MessageBoxControl.Show(Localization["/Captions/Warning"],
                      Localization["/Messages/User Session Expired"], GlobalValues.MasterParent,
                      MessageBoxType.Info, ReloadWindow, PrintApplicationType.PrintExplorer);
                }
                else
                {
                    MessageBoxControl.Show("Error", "Unknown error", GlobalValues.MasterParent,
                      MessageBoxType.Error, ReloadWindow, PrintApplicationType.PrintExplorer);
                }

                _sessionExpired = true;
            }
            // Once _sessionExpired is set it stays set, so all later callers get false.
            return !_sessionExpired;
        }

        // forces reload of page
        private void ReloadWindow()
        {
            HtmlPage.Window.Invoke("reload");
        }

        #region ILocalizable Members

        /// <summary>
        /// Returns null until this application's messages are stored in the root visual, which is
        /// why Refresh and CheckLicense test for null first.
        /// </summary>
        public Dictionary<string, string> Localization
        {
            get
            {
                if (((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(PrintApplicationType.PrintExplorer))
                {
                    return ((ILocalizableRoot)Application.Current.RootVisual).Localizations[PrintApplicationType.PrintExplorer];
                }

                return null;
            }
        }

        #endregion

        #region ILocalizableRoot Members

        /// <summary>
        /// Created empty on first read when nothing has been assigned.
        /// </summary>
        public Dictionary<PrintApplicationType, Dictionary<string, string>> Localizations
        {
            get
            {
                return _localization ?? (_localization = new Dictionary<PrintApplicationType, Dictionary<string, string>>());
            }
            set { _localization = value; }
        }

        #endregion

        /// <summary>
        /// Receives the page node to show and the ID of its document ancestor.
        /// </summary>
        public delegate void OnOpenPageEditor(PrintTreeNode selectedNode, Guid documentID);

        /// <summary>
        /// Raised only when the page editor module is loaded and a document ancestor exists.
        /// </summary>
        public event OnOpenPageEditor OpenPageEditor;
    }
}
