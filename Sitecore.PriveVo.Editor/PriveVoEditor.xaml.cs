/*
 * Hosts the print page editor. The constructor wires the editor control's events and the shared
 * desktop and print service proxies. It then fires requests for localization, settings, processing
 * jobs and nine toolbars, and a countdown of completed responses decides when the loading popup
 * finishes. Open requests from the page editor, the page browser or the host go through
 * RequestOpen, a node-with-children lookup and OpenPage, which ends in GetPage or GetDocument
 * calls whose completions hand data to pageEditor. Save, preview and publish commands chain
 * through the save completions into resolution or workflow dialogs. Because the proxies are
 * shared, handlers tell responses apart by the UserState object each request carries, and most
 * handlers first pass CheckLicense, which latches a session-expired state.
 */
namespace Sitecore.PriveVo.Editor
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;
    using Models.Common;
    using Models.Enums;
    using Models.Interfaces;
    using Models.ProcessingJobs;
    using Models.UI;
    using Sitecore.PriveVo.Models;
    using Sitecore.PriveVo.Silverlight.Controls;
    using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;
    using Sitecore.PriveVo.Editor.Controls;
    using Sitecore.PriveVo.Editor.ToolBoxes;
    using Sitecore.PriveVo.Silverlight.Controls.Common;
    using Sitecore.PriveVo.Silverlight.Controls.ProjectManager;
    using Sitecore.PriveVo.Models.WebEditor;
    using Sitecore.PriveVo.Silverlight.Controls.Converters;
    using Sitecore.PriveVo.Editor.DrawingItems;

    /// <summary>
    /// Main editor control. Initiates all the data required for editing Documents/Pages.
    /// </summary>
    public partial class PriveVoEditor : UserControl, ILocalizable
    {
        #region Fields

        /// <summary>
        /// Supplies the user name, user ID and session ID that are passed to the service calls made
        /// here.
        /// </summary>
        private PrintUser currentUser;
        /// <summary>
        /// Host control that owns the dialogs, message boxes and refresh popups opened by this
        /// editor.
        /// </summary>
        private UserControl parentControl;
        /// <summary>
        /// Must be assigned before InitDocumentEditor runs, because that method hands it to
        /// pageEditor.
        /// </summary>
        private string imageHandler;
        /// <summary>
        /// Created lazily by the first Browse command and reused afterwards. It stays null until
        /// then, so the browser tree completion handler checks it before building.
        /// </summary>
        private PageBrowser pageBrowser;
        /// <summary>
        /// Processing jobs from GetPrintProcessingJobs. It stays null until that response arrives
        /// and is passed as-is to every workflow dialog.
        /// </summary>
        private List<PrintProcessingJob> publishingSettings;
        /// <summary>
        /// This and the next three fields cache toolbar definitions from GetToolBar responses so
        /// PageEditorRequestToolbar can deliver them on demand. Each stays null until its own
        /// response arrives.
        /// </summary>
        private PrintToolBarItem pageEditorStructureToolBox;
        private PrintToolBarItem pageEditorLibraryToolBox;
        private PrintToolBarItem pageEditorPagesToolBox;
        private PrintToolBarItem pageEditorRichTextToolBox;

        //zoom limits
        private double minImageScaleFactor;
        /// <summary>
        /// The settings handler orders the two image scale bounds with Math.Min and Math.Max, so
        /// this value is never below minImageScaleFactor, even if the stored settings are swapped.
        /// </summary>
        private double maxImageScaleFactor;
        /// <summary>
        /// These height and width limits change only when their key parses successfully. Otherwise
        /// they keep their default of 0. They are read when each document opens, not when the
        /// settings arrive.
        /// </summary>
        private double minHeightScaleFactor;
        private double maxHeightScaleFactor;
        private double minWidthScaleFactor;
        private double maxWidthScaleFactor;
        private double minHeightValue;
        private double maxHeightValue;
        private double minWidthValue;
        private double maxWidthValue;

        //snapping property
        private bool snap;
        /// <summary>
        /// Like snap, these display flags become true for any non-empty setting value, so even a
        /// value of "0" turns them on. A missing key leaves the flag unchanged.
        /// </summary>
        private bool showGuides;
        private bool showMargins;
        private bool showGridlines;

        //restrict sizes
        private bool restrictMinHeight;
        /// <summary>
        /// These follow the same non-empty rule. Each flag is passed to OpenDocument beside the
        /// matching scale factor and value.
        /// </summary>
        private bool restrictMaxHeight;
        private bool restrictMinWidth;
        private bool restrictMaxWidth;

        /// <summary>
        /// Set once the load countdown reaches zero. RequestOpen and the node-with-children
        /// completion poll it for up to five half-second waits before going on.
        /// </summary>
        private bool editorLoaded;

        /// <summary>
        /// Ten pending load steps: nine GetToolBar requests from the constructor plus one
        /// localization step. The step is counted either in the constructor, when messages already
        /// exist, or in the localization completion. Each step calls ToolbarLoaded once, and
        /// PageEditorLoaded finishes loading only when a check sees exactly zero.
        /// </summary>
        private int loadToolBarsCount = 10;

        /// <summary>
        /// Guards the decrement of loadToolBarsCount in ToolbarLoaded.
        /// </summary>
        private object toolbarLocker = new object();

        /// <summary>
        /// Latched to true by CheckLicense on the first non-authenticated status. From then on
        /// every license check returns false and the warning is not shown again.
        /// </summary>
        private bool sessionExpired;

        #endregion

        #region Events and Delegates

        /// <summary>
        /// Signatures for the notifications this editor raises to its host.
        /// </summary>
        public delegate void OnPageOpened(Guid pageID);
        public delegate void OnPageClosed(Guid pageID);
        public delegate void OnOpenProjectManager(Guid pageID, string language);
        public delegate void OnRefreshProjectManager(Guid itemID);
        
        /// <summary>
        /// Raised once per page after a whole document loads, and once for a single page load.
        /// </summary>
        public event OnPageOpened PageOpened;
        /// <summary>
        /// Forwarded unchanged from pageEditor.PageClosed.
        /// </summary>
        public event OnPageClosed PageClosed;
        /// <summary>
        /// Raised only when LoadedModules contains PrintEditor and a handler is attached.
        /// </summary>
        public event OnOpenProjectManager OpenProjectManager;
        /// <summary>
        /// Raised after save completions, with the same LoadedModules gate as OpenProjectManager.
        /// </summary>
        public event OnRefreshProjectManager RefreshProjectManager;

        #endregion

        #region Constructors and Destructors


        /// <summary>
        /// Initializes a new instance of the PriveVoEditor class.
        /// </summary>
        /// <param name="user">
        /// The User.
        /// </param>
        /// <param name="parentControl">
        /// The parent Control.
        /// </param>
        /// <param name="imageHandler">
        /// Image handler.
        /// </param>
        /// <param name="loadingLocalization">The loading popup localization</param>
        public PriveVoEditor(PrintUser user, UserControl parentControl, string imageHandler, Dictionary<string, string> loadingLocalization)
        {
            // Stored first because the localization request below reads the user ID.
            this.currentUser = user;

            // On a content language change, every open page is reopened in the new language.
            GlobalVariables.ContentLanguageChanged += this.GlobalVariablesSelectedLanguageChanged;

            // Must run before any use of pageEditor, loadingPopup or headerBorder below.
            this.InitializeComponent();

            // Subscribed before the request is sent, so the completion cannot arrive unhandled.
            WebServices.Proxy.ServiceHelper.DesktopService.GetLocalizationMessagesCompleted += this.DesktopServiceGetLocalizationMessagesCompleted;

            // Localization is null until some editor has stored its messages on the root visual. A
            // later instance reuses them without asking the service again.
            if (this.Localization == null)
            {
                // The final argument is the UserState the completion checks, because other code on
                // the same shared proxy may also request messages.
                WebServices.Proxy.ServiceHelper.DesktopService.GetLocalizationMessagesAsync(Models.Enums.PrintApplicationType.PrintEditor, GlobalVariables.ClientLanguage, this.currentUser.UserId, Models.Enums.PrintApplicationType.PrintEditor);
            }
            else
            {
                // Runs the same three steps as the localization completion. This consumes the
                // localization step of the countdown, which leaves nine toolbar steps, so
                // PageEditorLoaded cannot finish here.
                this.pageEditor.InitLanguage();
                this.ToolbarLoaded();
                this.PageEditorLoaded();
            }

            this.SetStyles();

            this.parentControl = parentControl;
            this.imageHandler = imageHandler;

            // The popup stays open until PageEditorLoaded sees the countdown reach zero and
            // reports progress finished.
            this.loadingPopup.PrintApplicationType = PrintApplicationType.PrintEditor;
            this.loadingPopup.Open(loadingLocalization);

            // Wires pageEditor's events before any service response can trigger them.
            this.InitDocumentEditor();

            // These proxies are shared, so each handler receives every response of its operation
            // and routes by UserState.
            WebServices.Proxy.ServiceHelper.DesktopService.GetChildNodesCompleted += this.DesktopServiceGetChildNodesCompleted;
            WebServices.Proxy.ServiceHelper.DesktopService.GetToolBarCompleted += this.DesktopServiceGetToolBarCompleted;

            WebServices.Proxy.ServiceHelper.PrintService.GetPrintEditorSettingsCompleted += this.PrintServiceGetPrintEditorSettingsCompleted;
            WebServices.Proxy.ServiceHelper.PrintService.GetImageTreeCompleted += this.PrintServiceGetImageTreeCompleted;
            WebServices.Proxy.ServiceHelper.PrintService.GetImageChildNodesCompleted += this.PrintServiceGetImageChildNodesCompleted;
            WebServices.Proxy.ServiceHelper.PrintService.GetPageObjectsCompleted += this.PrintServiceGetPageObjectsCompleted;
            WebServices.Proxy.ServiceHelper.PrintService.GetPreviewImageCompleted += this.PrintServiceGetPreviewImageCompleted;
            WebServices.Proxy.ServiceHelper.PrintService.GetSnippetItemsCompleted += this.PrintServiceGetSnippetItemsCompleted;
            WebServices.Proxy.ServiceHelper.PrintService.GetDocumentCompleted += this.PrintServiceGetDocumentCompleted;
            WebServices.Proxy.ServiceHelper.PrintService.SaveDocumentCompleted += this.PrintServiceSaveDocumentCompleted;
            WebServices.Proxy.ServiceHelper.PrintService.SaveWebEditorPageCompleted += this.PrintServiceSaveWebEditorPageCompleted;
            WebServices.Proxy.ServiceHelper.PrintService.GetBrowserProjectTreeCompleted += this.PrintServiceGetBrowserProjectTreeCompleted;
            WebServices.Proxy.ServiceHelper.PrintService.GetBrowserProjectChildNodesCompleted += this.PrintServiceGetBrowserProjectChildNodesCompleted;
            WebServices.Proxy.ServiceHelper.PrintService.GetPageCompleted += this.PrintServiceGetPageCompleted;
            WebServices.Proxy.ServiceHelper.PrintService.GetNodeWithChildNodesCompleted += this.PrintServiceGetNodeWithChildNodesCompleted;
            WebServices.Proxy.ServiceHelper.PrintService.GetPrintProcessingJobsCompleted += this.PrintServiceGetPrintProcessingJobsCompleted;
            WebServices.Proxy.ServiceHelper.PrintService.PublishPdfCompleted += this.PrintServicePublishPdfCompleted;

            // Settings are copied into fields and read only when a document opens. A document
            // opened before they arrive gets the zero and false defaults.
            WebServices.Proxy.ServiceHelper.PrintService.GetPrintEditorSettingsAsync(this.currentUser.UserId);
            WebServices.Proxy.ServiceHelper.PrintService.GetPrintProcessingJobsAsync(this.currentUser.UserName, GlobalVariables.ClientLanguage, this.currentUser.UserId);

            // Each of the nine toolbar requests passes its own PrintToolbar value as the trailing
            // UserState, which the completion switches on to decide where the result goes.
            WebServices.Proxy.ServiceHelper.DesktopService.GetToolBarAsync(
                this.currentUser.UserName, 
                GlobalVariables.ClientLanguage, 
                PrintToolbar.PageEditorToolBox, 
                this.currentUser.UserId,
                PrintToolbar.PageEditorToolBox);
            WebServices.Proxy.ServiceHelper.DesktopService.GetToolBarAsync(
                this.currentUser.UserName,
                GlobalVariables.ClientLanguage,
                PrintToolbar.PageEditorAdditionalToolBox,
                this.currentUser.UserId,
                PrintToolbar.PageEditorAdditionalToolBox);
            WebServices.Proxy.ServiceHelper.DesktopService.GetToolBarAsync(
                this.currentUser.UserName, 
                GlobalVariables.ClientLanguage, 
                PrintToolbar.PageEditor, 
                this.currentUser.UserId,
                PrintToolbar.PageEditor);
            WebServices.Proxy.ServiceHelper.DesktopService.GetToolBarAsync(
                this.currentUser.UserName, 
                GlobalVariables.ClientLanguage, 
                PrintToolbar.Zoom, 
                this.currentUser.UserId,
                PrintToolbar.Zoom);
            WebServices.Proxy.ServiceHelper.DesktopService.GetToolBarAsync(
                this.currentUser.UserName, 
                GlobalVariables.ClientLanguage, 
                PrintToolbar.UndoRedo, 
                this.currentUser.UserId,
                PrintToolbar.UndoRedo);
            // The four web editor toolboxes requested from here on are only cached on arrival and
            // delivered later through PageEditorRequestToolbar.
            WebServices.Proxy.ServiceHelper.DesktopService.GetToolBarAsync(
                this.currentUser.UserName, 
                GlobalVariables.ClientLanguage, 
                PrintToolbar.WebEditorLibraryToolBox, 
                this.currentUser.UserId,
                PrintToolbar.WebEditorLibraryToolBox);
            WebServices.Proxy.ServiceHelper.DesktopService.GetToolBarAsync(
                this.currentUser.UserName, 
                GlobalVariables.ClientLanguage, 
                PrintToolbar.WebEditorStructureToolBox, 
                this.currentUser.UserId,
                PrintToolbar.WebEditorStructureToolBox);
            WebServices.Proxy.ServiceHelper.DesktopService.GetToolBarAsync(
                this.currentUser.UserName, 
                GlobalVariables.ClientLanguage, 
                PrintToolbar.WebEditorPagesToolBox, 
                this.currentUser.UserId,
                PrintToolbar.WebEditorPagesToolBox);
            WebServices.Proxy.ServiceHelper.DesktopService.GetToolBarAsync(
                this.currentUser.UserName, 
                GlobalVariables.ClientLanguage, 
                PrintToolbar.RichTextEditor, 
                this.currentUser.UserId,
                PrintToolbar.RichTextEditor);
        }

        #endregion

        /// <summary>
        /// Set by the host. The project manager forwarding reads it without a null check, so it
        /// must be assigned before any save completes or the project manager is opened.
        /// </summary>
        public List<PrintApplicationType> LoadedModules { get; set; }

        /// <summary>
        /// Reads the message dictionary stored for PrintEditor on the application's root visual,
        /// which implements ILocalizableRoot. It returns null until the localization completion has
        /// added an entry, and all editor instances share that entry.
        /// </summary>
        public Dictionary<string, string> Localization
        {
            get { return ((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(PrintApplicationType.PrintEditor) ? 
                ((ILocalizableRoot)Application.Current.RootVisual).Localizations[PrintApplicationType.PrintEditor] : 
                null; }
        }

        #region Interface Implementations

        /// <summary>
        /// A null node is ignored. Otherwise the node's ID and type choose between the document and
        /// page open paths.
        /// </summary>
        public void RequestOpen(PrintTreeNode node, Guid documentID)
        {
            if (node != null)
            {
                this.RequestOpen(node.ID, documentID, node.NodeType);
            }
        }

        #endregion

        /// <summary>
        /// Reopens every open page of every open document in the selected language.
        /// </summary>
        private void GlobalVariablesSelectedLanguageChanged(string selectedLanguage)
        {
            var openDocuments = this.pageEditor.OpenedDocuments;

            foreach (var item in openDocuments)
            {
                foreach (var page in item.Pages)
                {
                    // Looks the page up in the document tree. The lookup also copies the
                    // document's language onto the page node.
                    var nodeToOpen = this.GetPageForEdit(page.ItemID, item.MainCore.DocumentNode);
                    // Clearing the language makes OpenPage see a language change, because an empty
                    // value differs from any non-empty selection. That forces a GetPage reload
                    // even though the page is already open.
                    nodeToOpen.Language = string.Empty;
                    this.OpenPage(nodeToOpen, selectedLanguage, item.MainCore.DocumentNode);
                }
            }
        }

        /// <summary>
        /// Finishes the loading popup and marks the editor loaded only on a call that finds the
        /// countdown at exactly zero. Calls made at other counts do nothing.
        /// </summary>
        private void PageEditorLoaded()
        {
            if (this.loadToolBarsCount == 0)
            {
                this.loadingPopup.ReportProgressFinished(ComponentType.Default);
                this.editorLoaded = true;
            }
        }

        /// <summary>
        /// Decrements under a lock. It does not check for zero itself, so every caller follows it
        /// with PageEditorLoaded.
        /// </summary>
        private void ToolbarLoaded()
        {
            lock (this.toolbarLocker)
            {
                this.loadToolBarsCount--;
            }            
        }

        #region Services

        /// <summary>
        /// Completes child-node loads for library trees. UserState is the list [tree view, tree
        /// item] built by the expand or refresh handler. A TreeViewControl gets the children
        /// through ExpandFinished and reselects the item if it was selected. An ExtendedTreeView is
        /// handled on the next branch.
        /// </summary>
        private void DesktopServiceGetChildNodesCompleted(object sender, WebServices.Proxy.DesktopService.GetChildNodesCompletedEventArgs e)
        {
            if (!this.CheckLicense(e.userStatusMessage))
            {
                return;
            }

            if (e.Error == null && e.Result != null && e.UserState != null && e.UserState is List<object>)
            {
                List<object> parameters = (List<object>)e.UserState;
                // The first list entry's type decides which tree API receives the children.
                if (parameters[0] is TreeViewControl)
                {
                    TreeViewControl treeView = parameters[0] as TreeViewControl;
                    TreeViewItem treeViewItem = parameters[1] as TreeViewItem;
                    if (treeView != null && treeViewItem != null && treeViewItem.Tag is PrintTreeNode)
                    {
                        // The false argument is passed through to ExpandFinished unchanged. The
                        // reselect below restores the selection on the expanded item.
                        treeView.ExpandFinished((treeViewItem.Tag as PrintTreeNode).ID, e.Result, false);         
                        if (treeViewItem.IsSelected)
                        {
                            treeView.SelectItem((treeViewItem.Tag as PrintTreeNode).ID, false);
                        }
                    }
                }
                else if (parameters[0] is ExtendedTreeView)
                {
                    // For the extended tree, nodes are added only after StopExpandAnimation
                    // returns true for the node and the result holds at least one child. An empty
                    // result only stops the animation.
                    ExtendedTreeView treeView = parameters[0] as ExtendedTreeView;
                    TreeViewItem treeViewItem = parameters[1] as TreeViewItem;

                    if (treeView != null && treeViewItem != null && treeViewItem.Tag is PrintTreeNode &&
                        treeView.StopExpandAnimation((treeViewItem.Tag as PrintTreeNode).ID))
                    {
                        if (e.Error == null && e.Result != null && e.Result.Count > 0)
                        {
                            treeView.AddTreeNodes((treeViewItem.Tag as PrintTreeNode).ID, e.Result);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds the preview bitmap from the returned path. UserState is [PreviewID,
        /// removeOldImage]. The image URI is produced by ImageSourceConverter with the preview's
        /// language as its parameter.
        /// </summary>
        private void PrintServiceGetPreviewImageCompleted(object sender, WebServices.Proxy.PrintService.GetPreviewImageCompletedEventArgs e)
        {
            if (!this.CheckLicense(e.userStatusMessage))
            {
                return;
            }

            BitmapImage img = null;
            PreviewID previewID = null;
            bool removeOldImage = false;
            // The default message covers a successful call that later fails to load as an image.
            // The error branch below replaces it.
            string errorMessage = this.Localization["/Messages/Generate Preview Failed No Image"];

            // With no UserState, previewID stays null and the image is neither cached nor rebound,
            // although the bitmap is still created on success.
            if (e.UserState != null)
            {
                previewID = (PreviewID)((List<object>)e.UserState)[0];
                removeOldImage = (bool)((List<object>)e.UserState)[1];
            }

            if (e.Error == null && !string.IsNullOrEmpty(e.Result))
            {
                // When no PreviewID is present, an empty language is passed to the converter.
                string uri = new ImageSourceConverter().Convert(e.Result, null, previewID != null ? previewID.Language : string.Empty, null).ToString();
                
                img = new BitmapImage(new Uri(uri, UriKind.RelativeOrAbsolute));
                // Both handlers close the refresh popup, so on success it stays open until the
                // bitmap has finished loading or has failed.
                img.ImageFailed += this.ImgImageFailed;
                img.ImageOpened += this.ImgImageOpened;
            }
            else
            {
                // On a service error or an empty path, no image is created, so the popup is closed
                // here instead.
                PopupManager.CloseRefresh();
                errorMessage = this.Localization["/Messages/Generate Preview Failed Error"];
            }

            if (previewID != null)
            {
                if (img != null)
                {
                    // Only a created bitmap is cached, keyed by the page ID and language. Document
                    // opening later reads it from the cache.
                    PreviewCacheManager.StorePreview(img, previewID.ID, previewID.Language);
                }

                // Called for both success and failure. A null image together with the error
                // message lets pageEditor show the failure.
                this.pageEditor.RebindPreview(previewID, img, removeOldImage, true, errorMessage, true);
            }
        }

        /// <summary>
        /// Copies editor settings from a string-keyed dictionary into the zoom, snap, display and
        /// restriction fields. Commas are replaced by dots before invariant parsing, so "0,75" and
        /// "0.75" both give 0.75.
        /// </summary>
        private void PrintServiceGetPrintEditorSettingsCompleted(object sender, WebServices.Proxy.PrintService.GetPrintEditorSettingsCompletedEventArgs e)
        {
            if (!this.CheckLicense(e.userStatusMessage))
            {
                return;
            }

            if (e.Error == null && e.Result != null)
            {
                double doubleValue1 = 0;
                double doubleValue2 = 0;

                if (e.Result.ContainsKey("Min Image Scale Factor"))
                {
                    // A failed TryParse sets its out value to 0, so an unparsable bound counts as
                    // 0 in the ordering below.
                    double.TryParse(e.Result["Min Image Scale Factor"].Replace(",", "."), NumberStyles.AllowDecimalPoint | NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue1);
                }

                if (e.Result.ContainsKey("Max Image Scale Factor"))
                {
                    double.TryParse(e.Result["Max Image Scale Factor"].Replace(",", "."), NumberStyles.AllowDecimalPoint | NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue2);
                }

                // Ordering guards against swapped settings. For example, min "3" and max "0,5"
                // give min 0.5 and max 3. If only max "2" is present, min stays 0 and the result
                // is min 0, max 2.
                this.minImageScaleFactor = Math.Min(doubleValue1, doubleValue2);
                this.maxImageScaleFactor = Math.Max(doubleValue1, doubleValue2);

                if (e.Result.ContainsKey("Snap"))
                {
                    // Presence of any non-empty string enables the option. An empty value disables
                    // it, and a missing key keeps the current value.
                    this.snap = !string.IsNullOrEmpty(e.Result["Snap"]);
                }

                if (e.Result.ContainsKey("Show Guides"))
                {
                    this.showGuides = !string.IsNullOrEmpty(e.Result["Show Guides"]);
                }

                if (e.Result.ContainsKey("Show Gridlines"))
                {
                    this.showGridlines = !string.IsNullOrEmpty(e.Result["Show Gridlines"]);
                }

                if (e.Result.ContainsKey("Show Margins"))
                {
                    this.showMargins = !string.IsNullOrEmpty(e.Result["Show Margins"]);
                }

                if (e.Result.ContainsKey("Restrict Min Height"))
                {
                    this.restrictMinHeight = !string.IsNullOrEmpty(e.Result["Restrict Min Height"]);
                }

                if (e.Result.ContainsKey("Restrict Max Height"))
                {
                    this.restrictMaxHeight = !string.IsNullOrEmpty(e.Result["Restrict Max Height"]);
                }

                if (e.Result.ContainsKey("Restrict Min Width"))
                {
                    this.restrictMinWidth = !string.IsNullOrEmpty(e.Result["Restrict Min Width"]);
                }

                if (e.Result.ContainsKey("Restrict Max Width"))
                {
                    this.restrictMaxWidth = !string.IsNullOrEmpty(e.Result["Restrict Max Width"]);
                }

                // Unlike the image bounds, these values are assigned only when parsing succeeds,
                // so a bad value keeps the previous one, and no ordering between min and max is
                // applied.
                if (e.Result.ContainsKey("Min Height Scale Factor") && double.TryParse(e.Result["Min Height Scale Factor"].Replace(",", "."), NumberStyles.AllowDecimalPoint | NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue1))
                {
                    this.minHeightScaleFactor = doubleValue1;
                }

                if (e.Result.ContainsKey("Max Height Scale Factor") && double.TryParse(e.Result["Max Height Scale Factor"].Replace(",", "."), NumberStyles.AllowDecimalPoint | NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue2))
                {
                    this.maxHeightScaleFactor = doubleValue2;
                }

                if (e.Result.ContainsKey("Min Height Value") && double.TryParse(e.Result["Min Height Value"].Replace(",", "."), NumberStyles.AllowDecimalPoint | NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue1))
                {
                    this.minHeightValue = doubleValue1;
                }

                if (e.Result.ContainsKey("Max Height Value") && double.TryParse(e.Result["Max Height Value"].Replace(",", "."), NumberStyles.AllowDecimalPoint | NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue2))
                {
                    this.maxHeightValue = doubleValue2;
                }

                if (e.Result.ContainsKey("Min Width Scale Factor") && double.TryParse(e.Result["Min Width Scale Factor"].Replace(",", "."), NumberStyles.AllowDecimalPoint | NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue1))
                {
                    this.minWidthScaleFactor = doubleValue1;
                }

                if (e.Result.ContainsKey("Max Width Scale Factor") && double.TryParse(e.Result["Max Width Scale Factor"].Replace(",", "."), NumberStyles.AllowDecimalPoint | NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue2))
                {
                    this.maxWidthScaleFactor = doubleValue2;
                }

                if (e.Result.ContainsKey("Min Width Value") && double.TryParse(e.Result["Min Width Value"].Replace(",", "."), NumberStyles.AllowDecimalPoint | NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue1))
                {
                    this.minWidthValue = doubleValue1;
                }

                if (e.Result.ContainsKey("Max Width Value") && double.TryParse(e.Result["Max Width Value"].Replace(",", "."), NumberStyles.AllowDecimalPoint | NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue2))
                {
                    this.maxWidthValue = doubleValue2;
                }
            }
        }

        /// <summary>
        /// Completes page browser expansions. UserState is [tree view, tree item] from
        /// PageBrowserTreeViewItemExpanded. Only the TreeViewControl form is handled, and this
        /// handler runs no license check.
        /// </summary>
        private void PrintServiceGetBrowserProjectChildNodesCompleted(object sender, WebServices.Proxy.PrintService.GetBrowserProjectChildNodesCompletedEventArgs e)
        {
            if (e.Error == null && e.Result != null && e.UserState != null && e.UserState is List<object>)
            {
                List<object> parameters = (List<object>)e.UserState;
                if (parameters[0] is TreeViewControl)
                {
                    TreeViewControl treeView = parameters[0] as TreeViewControl;
                    TreeViewItem treeViewItem = parameters[1] as TreeViewItem;
                    if (treeView != null && treeViewItem != null && treeViewItem.Tag is PrintTreeNode)
                    {
                        treeView.ExpandFinished((treeViewItem.Tag as PrintTreeNode).ID, e.Result, false);
                        if (treeViewItem.IsSelected)
                        {
                            treeView.SelectItem((treeViewItem.Tag as PrintTreeNode).ID, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the whole page browser tree from the result, both on the first Browse and after
        /// a node refresh.
        /// </summary>
        private void PrintServiceGetBrowserProjectTreeCompleted(object sender, WebServices.Proxy.PrintService.GetBrowserProjectTreeCompletedEventArgs e)
        {
            if (!this.CheckLicense(e.userStatusMessage))
            {
                return;
            }

            if (e.Result != null && this.pageBrowser != null)
            {
                this.pageBrowser.BuildTree(e.Result);
            }
        }

        /// <summary>
        /// Handles the document save result codes -1, 0 and 1. Any other value only closes the
        /// popup.
        /// </summary>
        private void PrintServiceSaveDocumentCompleted(object sender, WebServices.Proxy.PrintService.SaveDocumentCompletedEventArgs e)
        {
            if (!this.CheckLicense(e.userStatusMessage))
            {
                return;
            }

            // Closed before any message, because PageEditorSaveDocument opened it on this editor.
            PopupManager.CloseRefresh();

            if (e.Error != null)
            {
                MessageBoxControl.Show(this.Localization["/Captions/Error"], this.Localization["/Messages/Editor Control/Save Document Failed"], this.parentControl, MessageBoxType.Error, PrintApplicationType.PrintEditor);
                return;
            }

            switch (e.Result)
            {
                // A result of -1 means the document no longer exists, so the active document is
                // closed after the warning.
                case -1: // document is deleted
                    MessageBoxControl.Show(
                        this.Localization["/Captions/Warning"],
                        this.Localization["/Messages/Editor Control/Close Deleted Document"],
                        this.parentControl,
                        MessageBoxType.Warning,
                        PrintApplicationType.PrintEditor);
                    this.pageEditor.CloseDocument(this.pageEditor.ActiveDocument.Document.ID);
                    break;
                // A result of 0 means a partial failure. Inserted IDs and per-page statuses are
                // still applied, and the project manager is refreshed for the active document.
                case 0:
                    MessageBoxControl.Show(
                        this.Localization["/Captions/Warning"],
                        this.Localization["/Messages/Editor Control/Save Document Failed"], 
                        this.parentControl, 
                        MessageBoxType.Warning, 
                        PrintApplicationType.PrintEditor);
                    this.pageEditor.UpdateDocumentAfterSave(e.insertedItemIDs, e.savePagesStatus);
                    this.PageEditorRefreshProjectManager(this.pageEditor.ActiveDocument.Document.ID);
                    break;
                case 1:
                    // SaveOptions arrives as UserState only from the publish path. A toolbar
                    // SaveDocument passes null, which leads to the else branch.
                    if (e.UserState is SaveOptions)
                    {
                        var saveOptions = e.UserState as SaveOptions;
                        this.PageEditorRefreshProjectManager(saveOptions.ItemID);

                        // A plain save with options closes the tab of the saved item. With Preview
                        // set alone, nothing beyond the project manager refresh happens here.
                        if (!saveOptions.Publish && !saveOptions.Preview)
                        {
                            this.pageEditor.CloseTab(saveOptions.ItemID);
                        }
                        else if (saveOptions.Publish)
                        {
                            // The document is updated before the workflow dialog so that
                            // publishing works on the saved state.
                            this.pageEditor.UpdateDocumentAfterSave(e.insertedItemIDs, e.savePagesStatus);
                            this.ShowChooseWorkflow(saveOptions.ItemID);
                        }      
                    }
                    else
                    {
                        // Without options, the saved document stays open and is updated in place.
                        this.pageEditor.UpdateDocumentAfterSave(e.insertedItemIDs, e.savePagesStatus);
                        this.PageEditorRefreshProjectManager(this.pageEditor.ActiveDocument.Document.ID);
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles a single page save. Every result code updates the active page with the inserted
        /// IDs and refreshes the project manager. Preview or publish follow-ups run afterwards only
        /// when there is no error and the result is not -1.
        /// </summary>
        private void PrintServiceSaveWebEditorPageCompleted(object sender, WebServices.Proxy.PrintService.SaveWebEditorPageCompletedEventArgs e)
        {
            if (!this.CheckLicense(e.userStatusMessage))
            {
                return;
            }

            // Closes the popup that SavePage opened after sending the request.
            PopupManager.CloseRefresh();

            if (e.Error != null)
            {
                MessageBoxControl.Show(this.Localization["/Captions/Error"], this.Localization["/Messages/Editor Control/Save Page Failed"], this.parentControl, MessageBoxType.Error, PrintApplicationType.PrintEditor);
                
            }
            else
            {
                // The three codes differ only in that 0 adds a warning before the same update.
                switch (e.Result)
                {
                    case -1: // page is not existing
                        this.pageEditor.UpdateDocumentAfterSave(e.insertedItemIDs, this.pageEditor.ActiveDocument.ActivePage);
                        break;
                    case 0:
                        MessageBoxControl.Show(
                            this.Localization["/Captions/Warning"],
                            this.Localization["/Messages/Editor Control/Save Page Failed"],
                            this.parentControl,
                            MessageBoxType.Warning,
                            PrintApplicationType.PrintEditor);

                        this.pageEditor.UpdateDocumentAfterSave(e.insertedItemIDs, this.pageEditor.ActiveDocument.ActivePage);
                        break;
                    case 1:
                        this.pageEditor.UpdateDocumentAfterSave(e.insertedItemIDs, this.pageEditor.ActiveDocument.ActivePage);
                        break;
                }

                // The refresh uses the active page's item ID, read at completion time.
                this.PageEditorRefreshProjectManager(this.pageEditor.ActiveDocument.ActivePage.ItemID);
            }

            // UserState is null for a toolbar Save, so only saves started from GeneratePreview or
            // PublishPDF reach the follow-up dialogs.
            if (e.Error == null && e.UserState != null && e.Result != -1)
            {
                var saveOptions = e.UserState as SaveOptions;
                if (saveOptions != null)
                {
                    // Preview takes precedence if both flags were set, and the resolution dialog
                    // continues in ChooseResResolutionSelected.
                    if (saveOptions.Preview)
                    {
                        var chooseResolutionDialog = new ChooseResolutionControl(PrintApplicationType.PrintEditor);
                        chooseResolutionDialog.ResolutionSelected += this.ChooseResResolutionSelected;
                        PopupManager.OpenPopup(chooseResolutionDialog, this.parentControl, this.Localization["/Dialogs/Choose Resolution/Title"], true);
                    }
                    else if (saveOptions.Publish)
                    {
                        this.ShowChooseWorkflow(saveOptions.ItemID);
                    }
                }
            }
        }

        /// <summary>
        /// Requests a preview image for the active page at the chosen resolution.
        /// </summary>
        private void ChooseResResolutionSelected(bool useHighRes)
        {
            // The refresh popup is closed by the preview completion on error, or by the bitmap's
            // opened or failed event.
            this.Refresh(this.parentControl);

            // The PreviewID becomes UserState index 0 and keys the cache entry stored on success.
            var previewID = new PreviewID(
                this.pageEditor.ActiveDocument.ActivePage.ItemID,
                this.pageEditor.ActiveDocument.Document.Language);

            // The trailing list is [previewID, true]: a newly generated preview always asks
            // pageEditor to remove the old image.
            WebServices.Proxy.ServiceHelper.PrintService.GetPreviewImageAsync(
                this.pageEditor.ActiveDocument.ActivePage.ItemID.ToString(),
                this.currentUser.UserName,
                this.currentUser.UserSessionId.ToString(),
                this.pageEditor.ActiveDocument.MainCore.DocumentNode.Language,
                useHighRes,
                this.currentUser.UserId,
                new List<object> { previewID, true });
        }

        /// <summary>
        /// Opens a whole document. UserState is [PreviewID, document tree node] from OpenPage. The
        /// current settings fields go into OpenDocument, the host is told about each page, and any
        /// cached preview is rebound. The refresh popup closes on every path except a failed
        /// license check.
        /// </summary>
        private void PrintServiceGetDocumentCompleted(object sender, WebServices.Proxy.PrintService.GetDocumentCompletedEventArgs e)
        {
            if (!this.CheckLicense(e.userStatusMessage))
            {
                return;
            }

            if (e.Error == null && e.Result != null)
            {
                PreviewID previewId = null;
                PrintTreeNode documentNode = null;
                if (e.UserState != null)
                {
                    // Indices are read by count, so a list of one item yields a preview ID without
                    // a document node.
                    var parameters = (List<object>)e.UserState;
                    if (parameters.Count > 0)
                    {
                        previewId = (PreviewID)parameters[0];
                    }

                    if (parameters.Count > 1 && parameters[1] != null)
                    {
                        documentNode = (PrintTreeNode)parameters[1];
                    }
                }

                var document = e.Result;
                // The settings fields are read at this moment, so documents opened before the
                // settings response get the defaults.
                this.pageEditor.OpenDocument(
                    document,
                    document.UIName,
                    this.minImageScaleFactor,
                    this.maxImageScaleFactor,
                    this.restrictMinHeight,
                    this.minHeightScaleFactor,
                    this.minHeightValue,
                    this.restrictMaxHeight,
                    this.maxHeightScaleFactor,
                    this.maxHeightValue,
                    this.restrictMinWidth,
                    this.minWidthScaleFactor,
                    this.minWidthValue,
                    this.restrictMaxWidth,
                    this.maxWidthScaleFactor,
                    this.maxWidthValue,
                    this.snap,
                    this.showGuides,
                    this.showGridlines,
                    this.showMargins,
                    documentNode);

                // One PageOpened notification per page of the loaded document.
                if (this.PageOpened != null)
                {
                    foreach (var page in document.Pages)
                    {
                        this.PageOpened(page.ID);
                    }
                }

                // Rebinds from the cache only. HasPreview tells pageEditor whether a cached image
                // exists, and no new preview is requested here.
                if (e.Result.Pages.Count > 0 && previewId != null)
                {
                    this.pageEditor.RebindPreview(
                        previewId,
                        PreviewCacheManager.GetPreview(previewId),
                        false,
                        PreviewCacheManager.HasPreview(previewId),
                        string.Empty,
                        false);
                }
            }

            // Closes the refresh popup that OpenPage opened.
            PopupManager.CloseRefresh();
        }

        /// <summary>
        /// Opens one page of an already open document. UserState is the [PreviewID, document node,
        /// removeOldImage] list built by OpenPage.
        /// </summary>
        private void PrintServiceGetPageCompleted(object sender, WebServices.Proxy.PrintService.GetPageCompletedEventArgs e)
        {
            if (!this.CheckLicense(e.userStatusMessage))
            {
                return;
            }
            if (e.Error == null && e.Result != null)
            {
                PrintTreeNode pageTreeNode = null;
                var forceUpdateData = false;

                if (e.UserState != null)
                {
                    var parameters = (List<object>)e.UserState;

                    // Index 1 holds the document tree node queued by OpenPage.
                    if (parameters.Count > 1 && parameters[1] != null)
                    {
                        pageTreeNode = (PrintTreeNode)parameters[1];
                    }

                    // Index 2 is true when the page was already open before the request, as in a
                    // language switch, and OpenPage receives it as forceUpdateData.
                    if (parameters.Count > 2 && parameters[2] != null)
                    {
                        forceUpdateData = (bool)parameters[2];
                    }
                }
                var page = e.Result;
                // The false argument is passed through to pageEditor unchanged.
                this.pageEditor.OpenPage(page, pageTreeNode, false, forceUpdateData);
                if (this.PageOpened != null)
                {
                    this.PageOpened(page.ID);
                }
            }

            // Closes the refresh popup that OpenPage opened, whether or not the page loaded.
            PopupManager.CloseRefresh();
        }

        /// <summary>
        /// Delivers snippet items. A Point as UserState marks a new drop from
        /// PageEditorRequestSnippet. A dictionary marks a refresh from PageEditorRefreshSnippet,
        /// and any other UserState also ends in RefreshSnippet.
        /// </summary>
        private void PrintServiceGetSnippetItemsCompleted(object sender, WebServices.Proxy.PrintService.GetSnippetItemsCompletedEventArgs e)
        {
            if (!this.CheckLicense(e.userStatusMessage))
            {
                return;
            }
            if (e.Error == null && e.Result != null)
            {
                // A dropped snippet is delivered at the drop offset and skips the ID remapping
                // below.
                if (e.UserState != null && e.UserState is Point)
                {
                    this.pageEditor.DeliverSnippet((Point)e.UserState, e.Result);
                    return;
                }
                else if (e.UserState != null && e.UserState is Dictionary<Guid, Guid>)
                {
                    // The refresh map goes from master item ID to the ID already used on the page.
                    // For example, an entry A to B turns a returned item with master ID A into an
                    // item with ID B, so the refreshed items replace the existing ones.
                    var snippetItemIDs = (Dictionary<Guid, Guid>)e.UserState;
                    var snippetItem = e.Result;
                    // Applied first to the snippet itself, then to each contained layout item.
                    // Items without an entry keep their returned IDs.
                    if (snippetItemIDs.ContainsKey(snippetItem.MasterItemID))
                    {
                        snippetItem.ID = snippetItemIDs[snippetItem.MasterItemID];
                    }

                    foreach (var layoutItem in snippetItem.Items)
                    {
                        if (snippetItemIDs.ContainsKey(layoutItem.MasterItemID))
                        {
                            layoutItem.ID = snippetItemIDs[layoutItem.MasterItemID];
                        }
                    }
                }

                // Also reached when UserState is neither a Point nor a dictionary, in which case
                // no remapping happens.
                this.pageEditor.RefreshSnippet(e.Result);
            }
        }

        /// <summary>
        /// Delivers library snippet objects for the document whose ID was sent as UserState by
        /// PageEditorRefreshLibraryList.
        /// </summary>
        private void PrintServiceGetPageObjectsCompleted(object sender, WebServices.Proxy.PrintService.GetPageObjectsCompletedEventArgs e)
        {
            if (!this.CheckLicense(e.userStatusMessage))
            {
                return;
            }
            Guid guid;

            // UserState is parsed back from its string form, so anything that is not a GUID drops
            // the response silently.
            if (e.Error == null && e.Result != null && e.UserState != null && Guid.TryParse(e.UserState.ToString(), out guid))
            {
                this.pageEditor.DeliverLibraryList(guid, e.Result);
            }
        }

        /// <summary>
        /// Stores the editor's messages on the root visual and runs the localization step of the
        /// load countdown.
        /// </summary>
        private void DesktopServiceGetLocalizationMessagesCompleted(object sender, WebServices.Proxy.DesktopService.GetLocalizationMessagesCompletedEventArgs e)
        {
            // Filters out localization responses requested for other application types on the
            // shared proxy.
            if (e.UserState != null && (PrintApplicationType)e.UserState == PrintApplicationType.PrintEditor)
            {
                if (!this.CheckLicense(e.userStatusMessage))
                {
                    return;
                }

                // The first response wins. A failed call stores an empty dictionary, so later
                // lookups by key throw instead of finding null.
                if (!((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(PrintApplicationType.PrintEditor))
                {
                    ((ILocalizableRoot)Application.Current.RootVisual).Localizations.Add(PrintApplicationType.PrintEditor, e.Error == null && e.Result != null ? e.Result : new Dictionary<string, string>());
                }

                // Counts the localization step of the ten-step load countdown.
                this.pageEditor.InitLanguage();
                this.ToolbarLoaded();
                this.PageEditorLoaded();
            }
        }

        /// <summary>
        /// Routes each toolbar by the PrintToolbar value sent as UserState. Every matched case
        /// takes one step off the countdown before using the result.
        /// </summary>
        private void DesktopServiceGetToolBarCompleted(object sender, WebServices.Proxy.DesktopService.GetToolBarCompletedEventArgs e)
        {
            if (!this.CheckLicense(e.userStatusMessage))
            {
                return;
            }

            // A response without UserState decrements nothing but still runs the loaded check
            // below.
            if (e.UserState != null)
            {
                switch ((PrintToolbar)e.UserState)
                {
                    case PrintToolbar.PageEditorToolBox:
                        this.ToolbarLoaded();
                        this.pageEditor.AddToolBoxes(e.Result, PrintToolbar.PageEditorToolBox);
                        break;
                    case PrintToolbar.PageEditorAdditionalToolBox:
                        this.ToolbarLoaded();
                        this.pageEditor.AddToolBoxes(e.Result, PrintToolbar.PageEditorAdditionalToolBox);
                        break;
                    // The main toolbar is built into ptbToolBar, and its clicks go to
                    // PtbToolBarItemClick.
                    case PrintToolbar.PageEditor:
                        this.ToolbarLoaded();
                        this.ptbToolBar.BuildToolBar(e.Result);
                        this.ptbToolBar.ItemClick += this.PtbToolBarItemClick;
                        break;
                    case PrintToolbar.Zoom:
                        this.ToolbarLoaded();
                        this.pageEditor.AddZoomToolBar(e.Result);
                        break;
                    case PrintToolbar.UndoRedo:
                        this.ToolbarLoaded();
                        this.pageEditor.AddUndoRedoToolBar(e.Result);
                        break;
                    // The four web editor toolboxes are only cached here and handed out later by
                    // PageEditorRequestToolbar.
                    case PrintToolbar.WebEditorStructureToolBox:
                        this.ToolbarLoaded();
                        this.pageEditorStructureToolBox = e.Result;
                        break;
                    case PrintToolbar.WebEditorLibraryToolBox:
                        this.ToolbarLoaded();
                        this.pageEditorLibraryToolBox = e.Result;
                        break;
                    case PrintToolbar.WebEditorPagesToolBox:
                        this.ToolbarLoaded();
                        this.pageEditorPagesToolBox = e.Result;
                        break;
                    case PrintToolbar.RichTextEditor:
                        this.ToolbarLoaded();
                        this.pageEditorRichTextToolBox = e.Result;
                        break;
                }
            }

            // Runs after every response, so whichever toolbar arrives last, with the localization
            // step also done, finishes loading.
            this.PageEditorLoaded();
        }

        /// <summary>
        /// Delivers the image tree for the document ID sent as UserState by
        /// PageEditorRefreshImagesList.
        /// </summary>
        private void PrintServiceGetImageTreeCompleted(object sender, WebServices.Proxy.PrintService.GetImageTreeCompletedEventArgs e)
        {
            if (!this.CheckLicense(e.userStatusMessage))
            {
                return;
            }

            Guid documentID;

            // As with page objects, UserState must read back as a GUID or the response is dropped.
            if (e.Error == null && e.Result != null && e.UserState != null && Guid.TryParse(e.UserState.ToString(), out documentID))
            {
                this.pageEditor.DeliverImagesList(documentID, e.Result);
            }
        }

        /// <summary>
        /// Completes image tree expansions and refreshes, using the same [tree view, tree item]
        /// UserState and the same ExpandFinished and reselect steps as the other tree handlers.
        /// </summary>
        private void PrintServiceGetImageChildNodesCompleted(object sender, WebServices.Proxy.PrintService.GetImageChildNodesCompletedEventArgs e)
        {
            if (!this.CheckLicense(e.userStatusMessage))
            {
                return;
            }

            if (e.Error == null && e.Result != null && e.UserState != null && e.UserState is List<object>)
            {
                List<object> parameters = (List<object>)e.UserState;
                if (parameters[0] is TreeViewControl)
                {
                    TreeViewControl treeView = parameters[0] as TreeViewControl;
                    TreeViewItem treeViewItem = parameters[1] as TreeViewItem;
                    if (treeView != null && treeViewItem != null && treeViewItem.Tag is PrintTreeNode)
                    {
                        treeView.ExpandFinished((treeViewItem.Tag as PrintTreeNode).ID, e.Result, false);
                        if (treeViewItem.IsSelected)
                        {
                            treeView.SelectItem((treeViewItem.Tag as PrintTreeNode).ID, false);
                        }
                    }
                }
            }
        }

        #endregion

        #region Page Browser Handlers

        /// <summary>
        /// Forwards a page browser selection to the public RequestOpen, which ignores a null node.
        /// </summary>
        private void PageBrowserOpenItem(PrintTreeNode node, Guid documentID)
        {
            this.RequestOpen(node, documentID);
        }

        #endregion

        #region Request Handlers

        /// <summary>
        /// Opens a page that pageEditor asked for.
        /// </summary>
        private void PageEditorRequestPageOpen(Guid pageID, Guid documetID)
        {
            this.RequestOpen(pageID, documetID, TreeNodeType.Page);
        }

        /// <summary>
        /// Activates the document or page if it is already open. Otherwise it fetches the document
        /// tree, passing a new node with the requested ID and type as UserState, and the completion
        /// picks the page to open.
        /// </summary>
        private void RequestOpen(Guid nodeID, Guid documentID, TreeNodeType nodeType)
        {
            // Blocks for up to five half-second waits, 2.5 seconds in total, while loading has not
            // finished. It then goes on whether or not loading completed.
            for (var i = 5; !this.editorLoaded && i > 0; i--)
            {
                System.Threading.Thread.Sleep(500);
            }

            PrintTreeNode node;
            switch (nodeType)
            {
                case TreeNodeType.Document:
                    // Only a document that is not yet open triggers a fetch.
                    if (!this.pageEditor.IsDocumentOpened(nodeID))
                    {
                        node = new PrintTreeNode { ID = nodeID, NodeType = nodeType };
                        // The fetch always targets documentID's tree. The PrintTreeNode UserState
                        // carries the requested node, which the completion's node-type switch
                        // reads.
                        WebServices.Proxy.ServiceHelper.PrintService.GetNodeWithChildNodesAsync(
                            documentID,
                            this.currentUser.UserName,
                            GlobalVariables.ContentLanguage, 
                            this.currentUser.UserId,
                            node);
                    }
                    else
                    {
                        // Already open, so it is only brought to the front.
                        this.pageEditor.SetActiveDocument(nodeID, documentID);
                    }
                    break;
                case TreeNodeType.Page:
                    // A page counts as open only within the given document.
                    if (!this.pageEditor.IsPageOpened(documentID, nodeID))
                    {
                        node = new PrintTreeNode { ID = nodeID, NodeType = nodeType };
                        WebServices.Proxy.ServiceHelper.PrintService.GetNodeWithChildNodesAsync(
                            documentID,
                            this.currentUser.UserName,
                            GlobalVariables.ContentLanguage, 
                            this.currentUser.UserId,
                            node);
                    }
                    else
                    {
                        // Brings the open page's tab to the front without reloading it.
                        this.pageEditor.SetActivePage(documentID, nodeID);
                    }
                    break;
            }
        }

        /// <summary>
        /// Completes document tree fetches. A PrintTreeNode UserState comes from RequestOpen and
        /// opens a page. A Guid UserState comes from PageEditorRefreshDocumentNode and delivers the
        /// refreshed tree.
        /// </summary>
        private void PrintServiceGetNodeWithChildNodesCompleted(object sender, WebServices.Proxy.PrintService.GetNodeWithChildNodesCompletedEventArgs e)
        {
            // Applies the same bounded wait for loading as RequestOpen.
            for (var i = 5; !this.editorLoaded && i > 0; i--)
            {
                System.Threading.Thread.Sleep(500);
            }

            // An error or an empty result shows the deleted-document warning, whichever request it
            // belongs to.
            if (e.Error != null || e.Result == null)
            {
                MessageBoxControl.Show(
                    this.Localization["/Captions/Warning"],
                    this.Localization["/Messages/Editor Control/Document Deleted"],
                    this.parentControl,
                    MessageBoxType.Warning,
                    PrintApplicationType.PrintEditor);
            }
            else if (e.UserState != null)
            {
                // PrintTreeNode states come only from RequestOpen's fetches.
                if (e.UserState is PrintTreeNode)
                {
                    PrintTreeNode node = (PrintTreeNode)e.UserState;
                    switch (node.NodeType)
                    {
                        // For a document request, the first page in tree order is opened. The two
                        // warnings separate a tree with no pages from one where no page can be
                        // picked.
                        case TreeNodeType.Document:
                            if (!this.HasPages(e.Result))
                            {
                                MessageBoxControl.Show(
                                    this.Localization["/Captions/Warning"],
                                    this.Localization["/Messages/Editor Control/Document Has No Pages"],
                                    this.parentControl,
                                    MessageBoxType.Warning,
                                    PrintApplicationType.PrintEditor);
                            }
                            else
                            {
                                // The first page of the first non-empty layout branch. Unlike
                                // GetPageForEdit, it does not copy the document language onto the
                                // node.
                                PrintTreeNode pageNode = this.GetFirstPageForEdit(e.Result);
                                if (pageNode != null)
                                {
                                    this.OpenPage(pageNode, GlobalVariables.ContentLanguage, e.Result);
                                    // Returns without closing the popup, because the GetPage or
                                    // GetDocument completion started by OpenPage closes it.
                                    return;
                                }
                                else
                                {
                                    MessageBoxControl.Show(
                                    this.Localization["/Captions/Warning"],
                                    this.Localization["/Messages/Editor Control/Document Has No Editable Pages"],
                                    this.parentControl,
                                    MessageBoxType.Warning,
                                    PrintApplicationType.PrintEditor);
                                }
                            }
                            break;
                        case TreeNodeType.Page:
                            // For a page request, the requested ID is searched across all layout
                            // branches. A null result means the page is no longer in the document.
                            PrintTreeNode pageToOpen = this.GetPageForEdit(node.ID, e.Result);
                            if (pageToOpen != null)
                            {
                                this.OpenPage(pageToOpen, GlobalVariables.ContentLanguage, e.Result);
                                return;
                            }
                            else
                            {
                                MessageBoxControl.Show(
                                    this.Localization["/Captions/Warning"],
                                    this.Localization["/Messages/Editor Control/Page Not Existing"],
                                    this.parentControl,
                                    MessageBoxType.Warning,
                                    PrintApplicationType.PrintEditor);
                            }
                            break;
                    }
                }

                // A Guid state delivers the refreshed document tree to pageEditor.
                if (e.UserState is Guid)
                {
                    this.pageEditor.DeliverDocumentNode(e.Result);
                }
            }

            // Reached after warnings and tree deliveries. Successful page opens returned earlier.
            PopupManager.CloseRefresh();
        }

        /// <summary>
        /// Keeps the last non-null job list. An error or null result leaves the previous list in
        /// place.
        /// </summary>
        private void PrintServiceGetPrintProcessingJobsCompleted(object sender, WebServices.Proxy.PrintService.GetPrintProcessingJobsCompletedEventArgs e)
        {
            if (!this.CheckLicense(e.userStatusMessage))
            {
                return;
            }

            if (e.Result != null)
            {
                this.publishingSettings = e.Result;
            }
        }

        /// <summary>
        /// Only errors are reported here. The success message was already shown when the request
        /// was sent.
        /// </summary>
        private void PrintServicePublishPdfCompleted(object sender, WebServices.Proxy.PrintService.PublishPdfCompletedEventArgs e)
        {
            if (!this.CheckLicense(e.userStatusMessage))
            {
                return;
            }

            if (e.Error != null)
            {
                MessageBoxControl.Show(
                    this.Localization["/Captions/Error"],
                                       this.Localization["/Messages/Generate PDF Failed"],
                    this.parentControl,
                    MessageBoxType.Error,
                    PrintApplicationType.PrintEditor);
            }
        }

        /// <summary>
        /// The document tree is two levels deep, with layout branches under the document and pages
        /// under each branch. Any single page in any branch gives true.
        /// </summary>
        private bool HasPages(PrintTreeNode documentNode)
        {
            foreach (var layoutBranch in documentNode.ChildNodes)
            {
                foreach (var pageNode in layoutBranch.ChildNodes)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first child of the first branch that has children, or null when every branch
        /// is empty.
        /// </summary>
        private PrintTreeNode GetFirstPageForEdit(PrintTreeNode documentNode)
        {
            foreach (var layoutBranch in documentNode.ChildNodes)
            {
                foreach (var pageNode in layoutBranch.ChildNodes)
                {
                    return pageNode;
                }
            }

            return null;
        }

        /// <summary>
        /// Searches every branch for the page ID. On a match it writes the document's language into
        /// the page node, which changes the shared tree node, and returns it. It returns null when
        /// the page is not found.
        /// </summary>
        private PrintTreeNode GetPageForEdit(Guid pageID, PrintTreeNode documentNode)
        {
            foreach (var layoutBranch in documentNode.ChildNodes)
            {
                foreach (var pageNode in layoutBranch.ChildNodes)
                {
                    if (pageNode.ID.Equals(pageID))
                    {
                        // OpenPage compares this language with the requested one to decide whether
                        // the page must be reloaded.
                        pageNode.Language = documentNode.Language;
                        return pageNode;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Chooses among three outcomes. If the document is open and the page is either open in
        /// another language or not open, it loads the page. If the page is already open in that
        /// language, it only activates it. If the document is not open, it loads the whole
        /// document. Both loads show the refresh popup, which their completions close.
        /// </summary>
        private void OpenPage(PrintTreeNode page, string language, PrintTreeNode documentNode)
        {
            // document is opened
            if (this.pageEditor.IsDocumentOpened(documentNode.ID))
            {
                // The document language is updated before any page request, so the document's
                // later reads use the new language.
                this.pageEditor.SetDocumentLanguage(documentNode.ID, language);
                
                // check if page is changed language or is not opened
                if (page.Language != language || !this.pageEditor.IsPageOpened(documentNode.ID, page.ID))
                {
                    // Opened on the host control and closed by PrintServiceGetPageCompleted.
                    this.Refresh(this.parentControl);

                    var parameters = new List<object>();
                    var previewId = new PreviewID(page.ID, language);
                    // Read before the request. It is true for a language switch of an open page
                    // and reaches the completion as forceUpdateData.
                    var removeOldImage = this.pageEditor.IsPageOpened(documentNode.ID, page.ID);

                    parameters.Add(previewId);
                    parameters.Add(documentNode);
                    parameters.Add(removeOldImage);

                    // The UserState list order [PreviewID, document node, removeOldImage] is what
                    // PrintServiceGetPageCompleted reads by index.
                    WebServices.Proxy.ServiceHelper.PrintService.GetPageAsync(
                        page.ID.ToString(),
                        this.currentUser.UserName,
                        language,
                        this.currentUser.UserId,
                        true,
                        parameters);
                }
                else
                {
                    // The same page in the same language is already loaded, so it is only
                    // activated.
                    this.pageEditor.SetActivePage(documentNode.ID, page.ID);
                }
            }
            else
            {
                // Closed by PrintServiceGetDocumentCompleted.
                this.Refresh(this.parentControl);

                var previewId = new PreviewID(page.ID, language);
                // Stored on the node so the opened document carries the requested language.
                documentNode.Language = language;

                var documentParameters = new List<object> { previewId, documentNode };

                // The document is requested by the page's ID. UserState is [PreviewID, document
                // node], matching the indices read by the completion.
                WebServices.Proxy.ServiceHelper.PrintService.GetDocumentAsync(
                    page.ID.ToString(),
                    this.currentUser.UserName,
                    language,
                    this.currentUser.UserId,
                    true,
                    documentParameters);
            }
        }

        #endregion

        #region Editor Handlers

        /// <summary>
        /// Configures pageEditor and subscribes to every request it can raise. The constructor
        /// calls it before any service requests are sent, so no editor event can arrive unhandled.
        /// </summary>
        private void InitDocumentEditor()
        {
            // Uses the image handler stored by the constructor just before this call.
            this.pageEditor.AddImageHandler(this.imageHandler);

            this.pageEditor.FullContent = false;

            this.pageEditor.AppType = PrintApplicationType.PrintEditor;
            this.pageEditor.SelectedTool = WebEditorSelectedTool.SelectTool;
            this.pageEditor.CurrentUserName = this.currentUser.UserName;

            //import images from right collection
            this.pageEditor.RefreshImagesList += this.PageEditorRefreshImagesList;
            this.pageEditor.ImagesTreeViewItemExpanded += this.PageEditorImagesTreeViewItemExpanded;
            this.pageEditor.ImagesTreeViewItemRefreshed += this.PageEditorImagesTreeViewItemRefreshed;

            this.pageEditor.RequestToolbar += this.PageEditorRequestToolbar;
            this.pageEditor.RefreshLibraryList += this.PageEditorRefreshLibraryList;
            this.pageEditor.LibraryTreeViewItemExpanded += this.PageEditorLibraryTreeViewItemExpanded;
            this.pageEditor.LibraryTreeViewItemRefreshed += this.PageEditorLibraryTreeViewItemRefreshed;

            this.pageEditor.RequestSnippet += this.PageEditorRequestSnippet;
            this.pageEditor.RefreshSnippetRequested += this.PageEditorRefreshSnippet;
            this.pageEditor.OpenProjectManager += this.PageEditorOpenProjectManager;
            this.pageEditor.PageClosed += this.PageEditorPageClosed;

            this.pageEditor.RefreshDocumentNode += this.PageEditorRefreshDocumentNode;
            this.pageEditor.RequestPageOpen += this.PageEditorRequestPageOpen;
            this.pageEditor.SaveDocument += this.PageEditorSaveDocument;
            this.pageEditor.GeneratePreview += this.PageEditorGeneratePreview;
        }

        /// <summary>
        /// Reloads the page browser tree starting from the refreshed node. No UserState is sent,
        /// and the completion rebuilds the whole browser tree.
        /// </summary>
        private void PageBrowserTreeViewItemRefreshed(TreeViewItem trvItem, TreeViewControl treeView)
        {
            WebServices.Proxy.ServiceHelper.PrintService.GetBrowserProjectTreeAsync(
                this.currentUser.UserName,
                ((PrintTreeNode)trvItem.Tag).ID,
                this.currentUser.UserId,
                GlobalVariables.ContentLanguage);
        }

        /// <summary>
        /// Fetches browser children only when the item needs nodes and StartExpandAnimation returns
        /// true. The [tree view, item] list lets the completion find where the children go.
        /// </summary>
        private void PageBrowserTreeViewItemExpanded(TreeViewItem trvItem, bool needNodes, TreeViewControl treeView)
        {
            if (needNodes && treeView.StartExpandAnimation(((PrintTreeNode)trvItem.Tag).ID))
            {
                List<object> parameters = new List<object>();
                parameters.Add(treeView);
                parameters.Add(trvItem);

                WebServices.Proxy.ServiceHelper.PrintService.GetBrowserProjectChildNodesAsync(
                    ((PrintTreeNode)trvItem.Tag).ID,
                    this.currentUser.UserName,
                    this.currentUser.UserId,
                    GlobalVariables.ContentLanguage,
                    parameters);
            }
        }
        
        /// <summary>
        /// The data item IDs go to the service, and the page's item ID map rides along as UserState
        /// so the completion can remap the returned IDs.
        /// </summary>
        private void PageEditorRefreshSnippet(Guid snippetID, string language, Dictionary<Guid, Guid> dataItemIds, Dictionary<Guid, Guid> snippetItemIds)
        {
            WebServices.Proxy.ServiceHelper.PrintService.GetSnippetItemsAsync(snippetID, this.currentUser.UserName, language, dataItemIds, this.currentUser.UserId, snippetItemIds);
        }

        /// <summary>
        /// A new drop sends a map holding only the snippet ID mapped to Guid.Empty, and the drop
        /// offset as UserState, which routes the completion to DeliverSnippet.
        /// </summary>
        private void PageEditorRequestSnippet(Point offset, Guid snippetID, string language)
        {
            var snippetItemIds = new Dictionary<Guid, Guid>();
            snippetItemIds.Add(snippetID, Guid.Empty);
            WebServices.Proxy.ServiceHelper.PrintService.GetSnippetItemsAsync(snippetID, this.currentUser.UserName, language, snippetItemIds, this.currentUser.UserId, offset);
        }

        /// <summary>
        /// Refreshing reloads the item's children through the same call and UserState layout as an
        /// expansion, but without the needNodes condition.
        /// </summary>
        private void PageEditorLibraryTreeViewItemRefreshed(TreeViewItem trvItem, TreeViewControl treeView)
        {
            if (treeView.StartExpandAnimation(((PrintTreeNode)trvItem.Tag).ID))
            {
                List<object> parameters = new List<object>();
                parameters.Add(treeView);
                parameters.Add(trvItem);

                WebServices.Proxy.ServiceHelper.DesktopService.GetChildNodesAsync(
                    ((PrintTreeNode)trvItem.Tag).ID,
                    this.currentUser.UserName,
                    GlobalVariables.ContentLanguage,
                    Guid.Empty,
                    this.currentUser.UserId,
                    parameters);
            }
        }

        /// <summary>
        /// Library children come from the desktop service with an empty GUID argument. The
        /// completion handles both tree view kinds.
        /// </summary>
        private void PageEditorLibraryTreeViewItemExpanded(TreeViewItem trvItem, bool needNodes, TreeViewControl treeView)
        {
            if (needNodes && treeView.StartExpandAnimation(((PrintTreeNode)trvItem.Tag).ID))
            {
                List<object> parameters = new List<object>();
                parameters.Add(treeView);
                parameters.Add(trvItem);

                WebServices.Proxy.ServiceHelper.DesktopService.GetChildNodesAsync(
                    ((PrintTreeNode)trvItem.Tag).ID,
                    this.currentUser.UserName,
                    GlobalVariables.ContentLanguage,
                    Guid.Empty,
                    this.currentUser.UserId,
                    parameters);
            }
        }

        /// <summary>
        /// Requests snippet-type page objects for the document. The document ID is sent again as
        /// UserState so the completion can tell which document's library to fill.
        /// </summary>
        private void PageEditorRefreshLibraryList(Guid documentID, Guid nodeToExpand)
        {
            WebServices.Proxy.ServiceHelper.PrintService.GetPageObjectsAsync(
                documentID,
                TreeNodeType.Snippet,
                this.currentUser.UserName,
                GlobalVariables.ClientLanguage,
                GlobalVariables.ContentLanguage,
                nodeToExpand,
                this.currentUser.UserId,
                documentID);
        }

        /// <summary>
        /// The document ID as UserState, a Guid rather than a PrintTreeNode, makes the completion
        /// deliver the tree instead of opening a page.
        /// </summary>
        private void PageEditorRefreshDocumentNode(Guid documentID, string language)
        {
            WebServices.Proxy.ServiceHelper.PrintService.GetNodeWithChildNodesAsync(
                documentID,
                this.currentUser.UserName,
                language,
                this.currentUser.UserId,
                documentID);
        }

        /// <summary>
        /// Hands cached toolbars to pageEditor. Before the matching GetToolBar response arrives,
        /// the delivered value is null.
        /// </summary>
        private void PageEditorRequestToolbar(PrintToolbar type)
        {
            switch (type)
            {
                case PrintToolbar.WebEditorLibraryToolBox:
                    this.pageEditor.DeliverToolbar(this.pageEditorLibraryToolBox);
                    break;
                case PrintToolbar.WebEditorStructureToolBox:
                    this.pageEditor.DeliverToolbar(this.pageEditorStructureToolBox);
                    break;
                case PrintToolbar.WebEditorPagesToolBox:
                    // The pages toolbox goes to the active document instead, and only when a
                    // document is active.
                    if (this.pageEditor.ActiveDocument != null)
                    {
                        this.pageEditor.ActiveDocument.BuildPagesToolbar(this.pageEditorPagesToolBox);
                    }
                    break;
                case PrintToolbar.RichTextEditor:
                    this.pageEditor.DeliverToolbar(this.pageEditorRichTextToolBox);
                    break;
            }
        }

        /// <summary>
        /// Image tree refreshes and expansions use the same request. The true argument is passed
        /// through to the service unchanged.
        /// </summary>
        private void PageEditorImagesTreeViewItemRefreshed(TreeViewItem trvItem, TreeViewControl treeView)
        {
            if (treeView.StartExpandAnimation(((PrintTreeNode)trvItem.Tag).ID))
            {
                List<object> parameters = new List<object>();
                parameters.Add(treeView);
                parameters.Add(trvItem);

                WebServices.Proxy.ServiceHelper.PrintService.GetImageChildNodesAsync(
                    ((PrintTreeNode)trvItem.Tag).ID,
                    this.currentUser.UserName,
                    GlobalVariables.ContentLanguage,
                    true,
                    this.currentUser.UserId,
                    parameters);
            }
        }

        /// <summary>
        /// Expansions ask for children only when the item needs nodes and StartExpandAnimation
        /// returns true.
        /// </summary>
        private void PageEditorImagesTreeViewItemExpanded(TreeViewItem trvItem, bool needNodes, TreeViewControl treeView)
        {
            if (needNodes && treeView.StartExpandAnimation(((PrintTreeNode)trvItem.Tag).ID))
            {
                List<object> parameters = new List<object>();
                parameters.Add(treeView);
                parameters.Add(trvItem);

                WebServices.Proxy.ServiceHelper.PrintService.GetImageChildNodesAsync(
                    ((PrintTreeNode)trvItem.Tag).ID,
                    this.currentUser.UserName,
                    GlobalVariables.ContentLanguage,
                    true,
                    this.currentUser.UserId,
                    parameters);
            }
        }

        /// <summary>
        /// Loads the image tree for a document and passes the document ID string again as UserState
        /// for the completion to parse.
        /// </summary>
        private void PageEditorRefreshImagesList(string documentID, Guid nodeToExpand)
        {
            WebServices.Proxy.ServiceHelper.PrintService.GetImageTreeAsync(
                this.currentUser.UserName,
                false,
                true,
                documentID,
                nodeToExpand,
                this.currentUser.UserId,
                GlobalVariables.ContentLanguage,
                documentID);
        }

        /// <summary>
        /// A preview requested from inside pageEditor takes the same save-prompt path as the
        /// toolbar Preview command.
        /// </summary>
        private void PageEditorGeneratePreview()
        {
            this.GeneratePreview();
        }

        private void PageEditorPageClosed(Guid pageID)
        {
            if (this.PageClosed != null)
            {
                this.PageClosed(pageID);
            }
        }

        /// <summary>
        /// Forwarded only when the host has marked PrintEditor as loaded and has subscribed.
        /// </summary>
        private void PageEditorOpenProjectManager(Guid pageID, string language)
        {
            if (this.LoadedModules.Contains(PrintApplicationType.PrintEditor) && this.OpenProjectManager != null)
            {
                this.OpenProjectManager(pageID, language);
            }
        }

        /// <summary>
        /// Called after saves with the saved item's ID, and gated like OpenProjectManager.
        /// </summary>
        private void PageEditorRefreshProjectManager(Guid itemID)
        {
            if (this.LoadedModules.Contains(PrintApplicationType.PrintEditor) && this.RefreshProjectManager != null)
            {
                this.RefreshProjectManager(itemID);
            }
        }

        /// <summary>
        /// Sends a whole document save. The options travel as UserState and drive the publish and
        /// close logic in the completion.
        /// </summary>
        private void PageEditorSaveDocument(PrintWebEditorDocument document, SaveOptions saveOptions)
        {
            // The popup is opened on this editor rather than on the host, and the save completion
            // closes it.
            this.Refresh(this);

            WebServices.Proxy.ServiceHelper.PrintService.SaveDocumentAsync(
                document,
                this.currentUser.UserName,
                this.currentUser.UserId,
                saveOptions);
        }

        #endregion

        #region Toolbar Action Handler

        /// <summary>
        /// Maps toolbar command strings to actions. Unknown commands are ignored.
        /// </summary>
        private void PtbToolBarItemClick(string command)
        {
            switch (command)
            {
                // A plain page save with no options, so the completion runs no preview or publish
                // follow-up.
                case "Save":
                    this.SavePage(null);
                    break;
                // pageEditor raises SaveDocument, which leads to PageEditorSaveDocument with null
                // options.
                case "SaveDocument":
                    this.pageEditor.SaveChanges(null);
                    break;
                case "Preview":
                    this.GeneratePreview();
                    break;
                // False publishes the active page, and true, below, publishes the whole document.
                case "Publish":
                    this.PublishPDF(false);
                    break;
                case "PublishDocument":
                    this.PublishPDF(true);
                    break;
                case "Browse":
                    // The first Browse creates the browser, wires its events and loads the tree
                    // from the root, which is Guid.Empty.
                    if (this.pageBrowser == null)
                    {
                        this.pageBrowser = new PageBrowser(PrintApplicationType.PrintEditor);
                        this.pageBrowser.OpenItem += this.PageBrowserOpenItem;
                        this.pageBrowser.TreeViewItemRefreshed += this.PageBrowserTreeViewItemRefreshed;
                        this.pageBrowser.TreeViewItemExpanded += this.PageBrowserTreeViewItemExpanded;
                        this.pageBrowser.ContentLanguage = GlobalVariables.ContentLanguage;
                        this.pageBrowser.MetaRequested += this.PageBrowserMetaRequested;
                        WebServices.Proxy.ServiceHelper.PrintService.GetBrowserProjectTreeAsync(this.currentUser.UserName, Guid.Empty,
                            this.currentUser.UserId, GlobalVariables.ContentLanguage);
                    }
                    else if (!string.Equals(this.pageBrowser.ContentLanguage, GlobalVariables.ContentLanguage, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // When the content language has changed since the last load, the tree is
                        // reloaded from the selected node, or from the root when nothing is
                        // selected.
                        this.pageBrowser.ContentLanguage = GlobalVariables.ContentLanguage;
                        WebServices.Proxy.ServiceHelper.PrintService.GetBrowserProjectTreeAsync(this.currentUser.UserName,this.pageBrowser.SelectedNode != null ? this.pageBrowser.SelectedNode.ID : Guid.Empty,
                            this.currentUser.UserId, GlobalVariables.ContentLanguage);
                    }

                    // The popup opens on every Browse, even while a tree reload is still pending.
                    PopupManager.OpenPopup(this.pageBrowser, this.parentControl, this.Localization["/Dialogs/Page Browser/Title"], true, true, true);

                    break;
            }
        }

        /// <summary>
        /// Attaches the metadata completion handler for each request. The handler detaches itself
        /// only after a successful response.
        /// </summary>
        private void PageBrowserMetaRequested(PrintTreeNode node)
        {
            WebServices.Proxy.ServiceHelper.PrintService.GetMetaTreeNodeCompleted += this.PrintServiceGetMetaTreeNodeCompleted;

            WebServices.Proxy.ServiceHelper.PrintService.GetMetaTreeNodeAsync(
                node.ID,
                this.currentUser.UserName,
                GlobalVariables.ClientLanguage,
                GlobalVariables.ContentLanguage,
                this.currentUser.UserId);
        }

        /// <summary>
        /// Loads the returned metadata into the page browser.
        /// </summary>
        private void PrintServiceGetMetaTreeNodeCompleted(object sender, WebServices.Proxy.PrintService.GetMetaTreeNodeCompletedEventArgs e)
        {
            if (!this.CheckLicense(e.userStatusMessage))
            {
                return;
            }

            if (e.Error == null && e.Result != null)
            {
                this.pageBrowser.LoadMeta(e.Result);

                // detach the handler after success
                WebServices.Proxy.ServiceHelper.PrintService.GetMetaTreeNodeCompleted -= this.PrintServiceGetMetaTreeNodeCompleted;
            }
        }

        /// <summary>
        /// Saves the active page. It does nothing when there is no active document or page.
        /// </summary>
        private void SavePage(SaveOptions saveOptions)
        {
            if (this.pageEditor.ActiveDocument != null && this.pageEditor.ActiveDocument.ActivePage != null)
            {
                //handle subrenderings and datasources changes before posting web editor changes
                this.pageEditor.ActiveDocument.PrepareForSaveAndPublish(this.pageEditor.ActiveDocument.ActivePage);

                // The page's original item is cast to PrintWebEditorPage. The options travel as
                // UserState for the completion's preview or publish follow-up.
                WebServices.Proxy.ServiceHelper.PrintService.SaveWebEditorPageAsync(
                    (PrintWebEditorPage)this.pageEditor.ActiveDocument.ActivePage.OriginalItem,
                    this.currentUser.UserName,
                    this.currentUser.UserId,
                    saveOptions);

                // Opened after the request is sent. SaveWebEditorPageCompleted closes it.
                this.Refresh(this.parentControl);
            }
        }

        /// <summary>
        /// Starts a preview of the active page. Unsaved changes first prompt for a save, and every
        /// path ends in the resolution dialog.
        /// </summary>
        private void GeneratePreview()
        {
            if (this.pageEditor.ActiveDocument != null)
            {

                // The page change check uses the main core's active page, cast to WebEditorPage.
                if (pageEditor.ActiveDocument.MainCore.IsPageChanged(pageEditor.ActiveDocument.MainCore.ActivePage as WebEditorPage))
                {

                    var cnfDlg = new ConfirmationControl(
                        this.Localization["/Dialogs/Save Before Preview/Save Message"],
                        PrintApplicationType.PrintEditor,
                        ConfirmationType.YesNo);

                    PopupManager.OpenPopup(
                        cnfDlg,
                        this.parentControl,
                        this.Localization["/Dialogs/Save Before Preview/Save Before Preview Title"]);

                    // Yes saves with Preview set, so the save completion opens the resolution
                    // dialog only after the save has succeeded.
                    cnfDlg.Yes += (s, e) =>
                    {
                        var saveOptions = new SaveOptions { Preview = true };
                        this.SavePage(saveOptions);
                    };

                    // No previews the last saved state, with pending edits left unsaved.
                    cnfDlg.No += (s, e) =>
                    {
                        var chooseResolutionDialog = new ChooseResolutionControl(PrintApplicationType.PrintEditor);
                        chooseResolutionDialog.ResolutionSelected += this.ChooseResResolutionSelected;
                        PopupManager.OpenPopup(chooseResolutionDialog, this.parentControl, this.Localization["/Dialogs/Choose Resolution/Title"], true);
                    };
                
                }
                else
                {
                    // There are no pending changes, so the resolution dialog opens directly.
                    var chooseResolutionDialog = new ChooseResolutionControl(PrintApplicationType.PrintEditor);
                    chooseResolutionDialog.ResolutionSelected += this.ChooseResResolutionSelected;
                    PopupManager.OpenPopup(chooseResolutionDialog, this.parentControl, this.Localization["/Dialogs/Choose Resolution/Title"], true);
                }
            }
        }

        /// <summary>
        /// Starts publishing for the active page, or for the whole document when isPublishDocument
        /// is true. It asks to save first when there are unsaved changes.
        /// </summary>
        private void PublishPDF(bool isPublishDocument)
        {
            
            if (this.pageEditor.ActiveDocument != null)
            {
                // For a page, the check is whether the active page changed. For a document, it is
                // whether any page is unsaved.
                bool prompt = (!isPublishDocument && this.pageEditor.ActiveDocument.MainCore.IsPageChanged(this.pageEditor.ActiveDocument.MainCore.ActivePage as WebEditorPage)) || (isPublishDocument && pageEditor.ActiveDocument.GetUnsavedPages().Count > 0);

                // Captured before the dialog opens, so the lambdas below publish the item that was
                // active when the command ran.
                var selectedItemID = isPublishDocument ? this.pageEditor.ActiveDocument.MainCore.DocumentNode.ID : this.pageEditor.ActiveDocument.ActivePage.OriginalItem.ID;
                var language = this.pageEditor.ActiveDocument.MainCore.DocumentNode.Language;

                // Both answers end in the workflow dialog. Yes reaches it through a save
                // completion, and No opens it directly.
                if (prompt)
                {
                    var cnfDlg = new ConfirmationControl(
                        isPublishDocument ? this.Localization["/Dialogs/Save Before Publish/Save Document Message"] : this.Localization["/Dialogs/Save Before Publish/Save Page Message"], 
                        PrintApplicationType.PrintEditor,
                        ConfirmationType.YesNo);

                    PopupManager.OpenPopup(
                        cnfDlg,
                        this.parentControl,
                        isPublishDocument ? this.Localization["/Dialogs/Save Before Publish/Save Document Title"] : this.Localization["/Dialogs/Save Before Publish/Save Page Title"]);

                    // Publish set in SaveOptions makes the document or page save completion open
                    // the workflow dialog after updating.
                    cnfDlg.Yes += (s, e) =>
                    {
                        var saveOptions = new SaveOptions { Publish = true, ItemID = selectedItemID, Language = language};
                        if (isPublishDocument)
                        {
                            // SaveChanges raises SaveDocument, which leads to
                            // PageEditorSaveDocument and then PrintServiceSaveDocumentCompleted
                            // with these options.
                            this.pageEditor.SaveChanges(saveOptions);
                        }
                        else
                        {
                            // A page save completes in PrintServiceSaveWebEditorPageCompleted,
                            // which opens the workflow dialog when the result is not -1.
                            this.SavePage(saveOptions);
                        }
                    }; 

                    // No publishes the saved state, and pending edits stay unsaved.
                    cnfDlg.No += (s, e) =>
                    {
                        this.ShowChooseWorkflow(selectedItemID);
                    };
                }
                else
                {
                    this.ShowChooseWorkflow(selectedItemID);
                }
            }
        }

        /// <summary>
        /// Opens the workflow dialog with the cached processing jobs. The choice continues in
        /// ChooseWorkflowDialogCreate.
        /// </summary>
        private void ShowChooseWorkflow(Guid selectedItemID)
        {
            // publishingSettings is null if the processing job response has not arrived yet.
            var chooseWorkflowDialog = new ChooseWorkflowControl(selectedItemID, this.publishingSettings, PrintApplicationType.PrintEditor);
            chooseWorkflowDialog.Create += this.ChooseWorkflowDialogCreate;
            PopupManager.OpenPopup(
                chooseWorkflowDialog,
                this.parentControl,
                this.Localization["/Dialogs/Choose Workflow/Title"]);
        }

        /// <summary>
        /// Sends the publish request with the chosen job's ID and the current content and client
        /// languages.
        /// </summary>
        private void ChooseWorkflowDialogCreate(Guid itemID, PrintProcessingJob publishingWorkflow)
        {
            WebServices.Proxy.ServiceHelper.PrintService.PublishPdfAsync(
                itemID.ToString(),
                this.currentUser.UserName,
                this.currentUser.UserSessionId.ToString(),
                GlobalVariables.ContentLanguage,
                publishingWorkflow.ID,
                GlobalVariables.ClientLanguage,
                this.currentUser.UserId);
            // Shown right away without waiting for the service. Only a later failure is reported,
            // by PrintServicePublishPdfCompleted.
            MessageBoxControl.Show(this.Localization["/Captions/Info"], this.Localization["/Messages/Document Sent For Publishing"], this.parentControl, MessageBoxType.Info, PrintApplicationType.PrintEditor);
        }

        #endregion

        /// <summary>
        /// Marks every wheel event as handled so it stops bubbling to elements above this control.
        /// </summary>
        private void UserControlMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Applies the rounded header border style from the user's skin. A missing or non-Style
        /// entry yields null through the as cast.
        /// </summary>
        private void SetStyles()
        {
            this.headerBorder.Style = SkinManagement.SkinManager.UserSkin["RoundedHeaderBorderStyle"] as Style;
        }

        /// <summary>
        /// Shows the session-expired message the first time a status other than
        /// authenticated-and-logged arrives, then keeps returning false. Handlers that call it stop
        /// at once, and any further responses are ignored.
        /// </summary>
        private bool CheckLicense(LicenseStatusMessage licenseStatusMessage)
        {
            // Once sessionExpired is set, this block is skipped, so only one message box ever
            // appears.
            if (licenseStatusMessage != LicenseStatusMessage.UserAutentecatedAndLogged && !this.sessionExpired)
            {
                // Before localization has loaded, the unlocalized fallback below is used.
                if (this.Localization != null
                    && this.Localization["/Captions/Warning"] != null
                    && this.Localization["/Messages/User Session Expired"] != null)
                {
                    // Closes any pending refresh popup so the message is not hidden behind it.
                    PopupManager.CloseRefresh();
                    MessageBoxControl.Show(this.Localization["/Captions/Warning"], this.Localization["/Messages/User Session Expired"],
                        this.parentControl, MessageBoxType.Info, this.ReloadWindow, PrintApplicationType.PrintEditor);
                }
                else
                {
                    // The fallback also reloads the window when closed.
                    MessageBoxControl.Show("Error", "Unknown error", this.parentControl, MessageBoxType.Error, this.ReloadWindow, PrintApplicationType.PrintEditor);
                }

                // Set on both branches, so the status latches whether or not a localized message
                // was available.
                this.sessionExpired = true;
            }

            // Returns true only while no expired status has been seen.
            return !this.sessionExpired;
        }
        
        /// <summary>
        /// Reloads the browser window hosting the application.
        /// </summary>
        private void ReloadWindow()
        {
            // Calls the browser window's reload function through the HTML bridge, which restarts
            // the whole application.
            System.Windows.Browser.HtmlPage.Window.Invoke("reload");
        }
        
        /// <summary>
        /// Refreshes a parent control's contents.
        /// </summary>
        /// <param name="parent">The parent control whose contents must be refreshed.</param>
        private void Refresh(UserControl parent)
        {
            // The popup stays open until a matching PopupManager.CloseRefresh call from one of the
            // completion handlers or image events.
            PopupManager.InitiateRefresh(parent, this.Localization["/Dialogs/Refresh/Loading"]);
        }
        
        /// <summary>
        /// Image preview generation is completed.
        /// </summary>
        private void ImgImageOpened(object sender, RoutedEventArgs e)
        {
            // Pairs with the Refresh before a preview request, which stays open until the bitmap
            // has loaded.
            PopupManager.CloseRefresh();
        }

        /// <summary>
        /// Image preview generation failed.
        /// </summary>
        private void ImgImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            // Also closes the popup when loading fails, so a broken preview URI does not leave it
            // open.
            PopupManager.CloseRefresh();
        }
    }
}
