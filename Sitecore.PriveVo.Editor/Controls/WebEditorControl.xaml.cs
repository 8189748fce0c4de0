using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Sitecore.PriveVo.Editor.Common;
using Sitecore.PriveVo.Editor.DrawingItems;
using Sitecore.PriveVo.Editor.ToolBoxes;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.WebEditor;
using Sitecore.PriveVo.SkinManagement;
using Sitecore.PriveVo.Silverlight.Controls;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;
using Sitecore.PriveVo.Silverlight.Controls.ProjectManager;

namespace Sitecore.PriveVo.Editor.Controls
{
	/// <summary>
	/// The main container control for the web editor
	/// </summary>
	public partial class WebEditorControl : UserControl, ILocalizable
	{
	  /// <summary>
	  /// Keyed by the tab's Name, a new Guid string per opened tab, not by document ID. Lookups by
	  /// document ID scan the values with SingleOrDefault, which throws InvalidOperationException
	  /// if two open editors hold the same document ID.
	  /// </summary>
	  private Dictionary<string, DocumentEditor> openedDocuments = new Dictionary<string, DocumentEditor>();

    public WebEditorControl()
    {
      InitializeComponent();

      // Needs grdMovementGrid, which exists only after InitializeComponent.
      ToolBoxManager = new Silverlight.Controls.Common.ToolBoxManager(grdMovementGrid);

      // apply skin styles:
      InitStyles();

      // Assign event handlers to custom controls
      wczMainZoom.ZoomValueChanged += WczMainZoomZoomValueChanged;
      // Starting zoom step; OpenDocument resets the shared zoom to the same value. No document is
      // active yet, so the change handler has nothing to apply it to.
      wczMainZoom.ZoomFactor = 5;

      wtbMainToolBar.ToolChanged += WtbMainToolBarToolChanged;
      wtbMainToolBar.ImagesTreeViewItemExpanded += WtbMainToolBarImagesTreeViewItemExpanded;
      wtbMainToolBar.ImagesTreeViewItemRefreshed += WtbMainToolBarImagesTreeViewItemRefreshed;
      wtbMainToolBar.LibraryTreeViewItemExpanded += WtbMainToolBarLibraryTreeViewItemExpanded;
      wtbMainToolBar.LibraryTreeViewItemRefreshed += WtbMainToolBarLibraryTreeViewItemRefreshed;

      // The additional toolbar shares the main toolbar's handlers, so tool changes and tree
      // requests from either raise the same events.
      wtbAdditionalToolBar.ToolChanged += WtbMainToolBarToolChanged;
      wtbAdditionalToolBar.ImagesTreeViewItemExpanded += WtbMainToolBarImagesTreeViewItemExpanded;
      wtbAdditionalToolBar.ImagesTreeViewItemRefreshed += WtbMainToolBarImagesTreeViewItemRefreshed;
      wtbAdditionalToolBar.LibraryTreeViewItemExpanded += WtbMainToolBarLibraryTreeViewItemExpanded;
      wtbAdditionalToolBar.LibraryTreeViewItemRefreshed += WtbMainToolBarLibraryTreeViewItemRefreshed;

      wcuMainUndoRedo.ExecuteUndo += WczMainUndoRedoExecuteUndo;
      wcuMainUndoRedo.ExecuteRedo += WczMainUndoRedoExecuteRedo;

      GlobalVariables.ContentLanguageChanged += GlobalVariablesContentLanguageChanged;
    }

    #region Delegates

    public delegate void OnGeneratePreview();

    public delegate void OnOpenProjectManager(Guid pageId, string language);

    public delegate void OnPageClosed(Guid pageId);

    public delegate void OnRefreshSnippetRequested(Guid snippetId, string language, Dictionary<Guid, Guid> dataItemIds, Dictionary<Guid, Guid> snippetItemIds);

    public delegate void OnRequestPageOpen(Guid pageId, Guid documentId);

    public delegate void OnRequestSnippet(Point offset, Guid snippetId, string language);

    public delegate void OnRequestToolbar(PrintToolbar type);

    public delegate void OnSaveDocument(PrintWebEditorDocument document, SaveOptions saveOptions);

    public delegate void RefreshDocument(Guid documentId, string language);

    public delegate void RefreshImages(string documentId, Guid nodeToExpand);

    public delegate void RefreshLibrary(Guid documentId, Guid nodeToExpand);

    #endregion
    
    #region Dependency Properties

    /// <summary>
    /// Active Document dependency property
    /// </summary>
    public static readonly DependencyProperty ActiveDocumentProperty =
      DependencyProperty.Register("ActiveDocument", typeof(DocumentEditor), typeof(WebEditorControl), null);

    /// <summary>
    /// Toolbox header title dependency property
    /// </summary>
    public static readonly DependencyProperty ToolboxHeaderTitleProperty =
      DependencyProperty.Register("ToolboxHeaderTitle", typeof(string), typeof(WebEditorControl), null);

    /// <summary>
    /// Additional Toolbox header title dependency property
    /// </summary>
    public static readonly DependencyProperty AdditionalToolboxHeaderTitleProperty =
      DependencyProperty.Register("AdditionalToolboxHeaderTitle", typeof(string), typeof(WebEditorControl), null);

    #endregion

    #region Raise Events

    /// <summary>
    /// Page closed event, which is used when closing a bookmarkable page
    /// </summary>
    public event OnPageClosed PageClosed;

    /// <summary>
    /// Refresh images event, which is used to refresh the collection of the available images
    /// </summary>
    public event RefreshImages RefreshImagesList;

    /// <summary>
    /// Refresh library event, which is used to refresh the collection of the available library items
    /// </summary>
    public event RefreshLibrary RefreshLibraryList;

    /// <summary>
    /// Refresh snippet event, which is used to retreive a snippet from the client
    /// </summary>
    public event OnRequestSnippet RequestSnippet;

    /// <summary>
    /// Refresh snippet event, which is used to retreive a snippet from the client
    /// </summary>
    public event OnRefreshSnippetRequested RefreshSnippetRequested;

    /// <summary>
    /// Refresh toolbar event, which is used to retreive a toolbar from the client
    /// </summary>
    public event OnRequestToolbar RequestToolbar;

    /// <summary>
    /// OpenProjectManager event, which is used to retreive data about a given page
    /// </summary>
    public event OnOpenProjectManager OpenProjectManager;

    /// <summary>
    /// Refresh document node event, which is used to refresh client document node in case of language change
    /// </summary>
    public event RefreshDocument RefreshDocumentNode;

    /// <summary>
    /// Open page event, which is used to switch to a client page
    /// </summary>
    public event OnRequestPageOpen RequestPageOpen;

    /// <summary>
    /// Saves the changed document
    /// </summary>
    public event OnSaveDocument SaveDocument;

    /// <summary>
    /// Generates preview image of a document
    /// </summary>
    public event OnGeneratePreview GeneratePreview;
    
    /// <summary>
    /// Occurs when the images treeview node is expanded
    /// </summary>
    public event Editor.ToolBoxes.WebEditorImagesToolBox.ImageTreeViewExpand ImagesTreeViewItemExpanded;

    /// <summary>
    /// Occurs when the images treeview node is refreshed
    /// </summary>
    public event Editor.ToolBoxes.WebEditorImagesToolBox.ImageTreeViewItemRefresh ImagesTreeViewItemRefreshed;

    /// <summary>
    /// Occurs when the library treeview node is expanded
    /// </summary>
    public event WebEditorLibraryToolBox.LibraryTreeViewExpand LibraryTreeViewItemExpanded;

    /// <summary>
    /// Occurs when the library treeview node is refreshed
    /// </summary>
    public event WebEditorLibraryToolBox.LibraryTreeViewItemRefresh LibraryTreeViewItemRefreshed;

    #endregion

    #region Properties

    /// <summary>
    /// Gets the openeded documents
    /// </summary>
    public System.Collections.ObjectModel.ReadOnlyCollection<DocumentEditor> OpenedDocuments
    {
      // Builds a new read-only list on each call; it does not follow later opens or closes.
      get { return new System.Collections.ObjectModel.ReadOnlyCollection<DocumentEditor> (
        openedDocuments.Select(o => o.Value).ToList()
        ); }
    }

    /// <summary>
    /// Gets or sets the current user name
    /// </summary>
    public string CurrentUserName { get; set; }

    /// <summary>
    /// Gets or sets the print ParentApplicationType
    /// </summary>
    public PrintApplicationType AppType { get; set; }

    /// <summary>
    /// Gets or sets the toolbox manager
    /// </summary>
    public ToolBoxManager ToolBoxManager { get; set; }

    /// <summary>
    /// Gets or sets the ActiveDocument
    /// </summary>
    public DocumentEditor ActiveDocument
    {
      get { return (DocumentEditor)GetValue(ActiveDocumentProperty); }
      set { SetValue(ActiveDocumentProperty, value); }
    }

    /// <summary>
    /// Defines the currently selected tool
    /// </summary>
    public WebEditorSelectedTool SelectedTool { get; set; }

    /// <summary>
    /// Gets or sets the header for the active document tabitem
    /// </summary>
    public string ActiveTabHeader
    {
      get
      {
        // Empty string when no TabItem is selected; in that case setting the header does nothing.
        if (tabMainContainer.SelectedItem is TabItem)
          return (tabMainContainer.SelectedItem as TabItem).Header.ToString();

        return string.Empty;
      }
      set
      {
        if (tabMainContainer.SelectedItem is TabItem)
          (tabMainContainer.SelectedItem as TabItem).Header = value;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether FullContent control should be rendered
    /// </summary>
    public bool FullContent { get; set; }

    /// <summary>
    /// Gets or sets the title for the main toolbar grouped tools
    /// </summary>
    /// <value>The main tools title.</value>
    public string ToolboxHeaderTitle
    {
      get { return (string)GetValue(ToolboxHeaderTitleProperty); }
      set { SetValue(ToolboxHeaderTitleProperty, value); }
    }

    /// <summary>
    /// Gets or sets the title for the additional toolbar grouped tools
    /// </summary>
    /// <value>The additional tools title.</value>
    public string AdditionalToolboxHeaderTitle
    {
      get { return (string)GetValue(AdditionalToolboxHeaderTitleProperty); }
      set { SetValue(AdditionalToolboxHeaderTitleProperty, value); }
    }

    /// <summary>
    /// Gets localization object
    /// </summary>
    /// <value>localization object</value>
    public Dictionary<string, string> Localization
    {
      get
      {
        // Null when the root visual holds no PrintEditor localization, so callers must check.
        // InitLanguage also skips each missing key.
        if (((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(PrintApplicationType.PrintEditor))
          return ((ILocalizableRoot)Application.Current.RootVisual).Localizations[PrintApplicationType.PrintEditor];
        return null;
      }
   }

    #endregion

    /// <summary>
    /// Initializes the language.
    /// </summary>
    public void InitLanguage()
    {
      if (Localization != null)
      {
        if (Localization.ContainsKey("/User Interface/Editor Control/Preview View"))
          ToolTipService.SetToolTip(togglePreview, Localization["/User Interface/Editor Control/Preview View"]);
        if (Localization.ContainsKey("/User Interface/Editor Control/Design View"))
          ToolTipService.SetToolTip(toggleDesign, Localization["/User Interface/Editor Control/Design View"]);
        if (Localization.ContainsKey("/User Interface/Editor Control/Property Grid Header"))
          ToolTipService.SetToolTip(toggleProperties, Localization["/User Interface/Editor Control/Property Grid Header"]);
        if (Localization.ContainsKey("/User Interface/Editor Control/Pages Grid Header"))
          ToolTipService.SetToolTip(togglePages, Localization["/User Interface/Editor Control/Pages Grid Header"]);
        if (Localization.ContainsKey("/Buttons/Refresh"))
          ToolTipService.SetToolTip(btnGeneratePreview, Localization["/Buttons/Refresh"]);
        if (Localization.ContainsKey("/User Interface/Editor Control/Editor Toolbar Header"))
          ToolboxHeaderTitle = Localization["/User Interface/Editor Control/Editor Toolbar Header"];
        if (Localization.ContainsKey("/User Interface/Editor Control/Editor Additional Toolbar Header"))
          AdditionalToolboxHeaderTitle = Localization["/User Interface/Editor Control/Editor Additional Toolbar Header"];
      }
    }

    /// <summary>
    /// Adds the tool boxes.
    /// </summary>
    /// <param name="toolBars">The tool bars.</param>
    public void AddToolBoxes(PrintToolBarItem toolBars)
    {
      wtbMainToolBar.BuildToolBar(toolBars, this);
    }

    /// <summary>
    /// Adds the tool boxes.
    /// </summary>
    /// <param name="toolBars">The tool bars.</param>
    /// <param name="toolbarType">Command Type</param>
    public void AddToolBoxes(PrintToolBarItem toolBars, PrintToolbar toolbarType)
    {
      // Toolbar types other than these two are ignored.
      switch (toolbarType)
      {
        case PrintToolbar.PageEditorAdditionalToolBox:
          wtbAdditionalToolBar.BuildToolBar(toolBars, this);
          break;
        case PrintToolbar.PageEditorToolBox:
          wtbMainToolBar.BuildToolBar(toolBars, this);
          break;
      }
    }

    /// <summary>
    /// Adds the zoom tool box.
    /// </summary>
    /// <param name="toolBars">The tool bars.</param>
    public void AddZoomToolBar(PrintToolBarItem toolBars)
    {
      wczMainZoom.BuildToolBar(toolBars);
    }

    /// <summary>
    /// Adds the undo/redo tool box.
    /// </summary>
    /// <param name="toolBars">The tool bars.</param>
    public void AddUndoRedoToolBar(PrintToolBarItem toolBars)
    {
      wcuMainUndoRedo.BuildToolBar(toolBars);
    }

    /// <summary>
    /// Sets StockIconGlobalValues ImageHandler
    /// </summary>
    /// <param name="imageHandler">The image handler.</param>
    public void AddImageHandler(string imageHandler)
  {
      // A non-empty handler is used as given. Otherwise the address is built from the scheme, host
      // and port of the application's source, followed by the icon handler path. It ends in "url="
      // so an image address can be appended. With no source, the previous value is kept.
      if (!string.IsNullOrEmpty(imageHandler))
      {
        WebEditorGlobalValues.ImageHandler = imageHandler;
      }
      else
      {
        if (Application.Current.Host.Source != null)
          WebEditorGlobalValues.ImageHandler = Application.Current.Host.Source.Scheme + "://" +
                                               Application.Current.Host.Source.Host + ":" +
                                               Application.Current.Host.Source.Port +
                                               "/PriveVo/Handlers/IconHandler.ashx?url=";
      }
    }

    /// <summary>
    /// Determines whether a document is open
    /// </summary>
    /// <param name="documentId">The documentId.</param>
    /// <returns><c>true</c> if [is document opened] [the specified documentId]; otherwise, <c>false</c>.</returns>
    public bool IsDocumentOpened(Guid documentId)
    {
      return openedDocuments.Values.SingleOrDefault(p => p.Document.ID == documentId) != null;
    }

    /// <summary>
    /// Determines whether a page of a document is open
    /// </summary>
    /// <param name="documentId">The document id.</param>
    /// <param name="pageId">The pageId.</param>
    /// <returns><c>true</c> if the page is opened in the specified document; otherwise, <c>false</c>.</returns>
    public bool IsPageOpened(Guid documentId, Guid pageId)
    {
      DocumentEditor docEditor = openedDocuments.Values.SingleOrDefault(p => p.Document.ID == documentId);
      if (docEditor != null)
        return docEditor.Pages.SingleOrDefault(pg => pg.ItemID == pageId) != null;

      return false;
    }

    /// <summary>
    /// Gets the language of the document
    /// </summary>
    /// <param name="documentId">The document id.</param>
    /// <returns>Ruturns the language of the document</returns>
    public string GetDocumentLanguage(Guid documentId)
    {
      // Empty string when the document is not open.
      DocumentEditor docEditor = openedDocuments.Values.SingleOrDefault(p => p.Document.ID == documentId);
      if (docEditor != null)
        return docEditor.MainCore.DocumentNode.Language;

      return string.Empty;
    }

    /// <summary>
    /// Sets the language of the document
    /// </summary>
    /// <param name="documentId">The document id.</param>
    /// <param name="language">The language.</param>
    public void SetDocumentLanguage(Guid documentId, string language)
    {
      // Keeps the node and document language equal; unknown IDs are ignored.
      DocumentEditor docEditor = openedDocuments.Values.SingleOrDefault(p => p.Document.ID == documentId);
      if (docEditor != null)
      {
        docEditor.MainCore.DocumentNode.Language = language;
        docEditor.Document.Language = language;
      }
    }

    /// <summary>
    /// Activates the document and its active page
    /// </summary>
    /// <param name="documentId">The document id.</param>
    /// <param name="docId">The doc id.</param>
    public void SetActiveDocument(Guid documentId, Guid docId)
    {
      DocumentEditor docEditor = openedDocuments.Values.SingleOrDefault(p => p.Document.ID == documentId);
      // Reopens the document's current active page; nothing happens when the document is not open
      // or has no active page.
      if (docEditor != null && docEditor.ActivePage != null)
        SetActivePage(documentId, docEditor.ActivePage.ItemID);
    }

    /// <summary>
    /// Sets the active document.
    /// </summary>
    /// <param name="documentId">The document id.</param>
    public void SetActiveDocument(Guid documentId)
    {
      // A document open in several tabs selects each in turn, leaving the last one selected.
      IEnumerable<string> tabs = new List<string>(
        openedDocuments.Where(p => p.Value.Document.ID == documentId).Select(o => o.Key));
      foreach (string tabKey in tabs)
      {
        var activeTab = tabMainContainer.Items.SingleOrDefault(o => (o is TabItem) && ((o as TabItem).Name == tabKey)) as TabItem;
        if (activeTab != null) activeTab.IsSelected = true;
      }
    }

    /// <summary>
    /// Sets created page as active.
    /// </summary>
    /// <param name="documentId">Document ID.</param>
    /// <param name="pageId">Page ID.</param>
    public void SetActivePage(Guid documentId, Guid pageId)
    {
      // Set the specific page document as the active document tab for the editor
      SetActiveDocument(documentId);

      DocumentEditor docEditor = openedDocuments.Values.SingleOrDefault(p => p.Document.ID == documentId);
      if (docEditor != null) docEditor.OpenPage(pageId);

      // From here on the code reads ActiveDocument, not docEditor, so it acts on the editor whose
      // tab SetActiveDocument selected. ActiveDocument and its ActivePage must be non-null.
      wtbMainToolBar.IsEnabled = !ActiveDocument.IsPreviewImageOpen;
      wtbAdditionalToolBar.IsEnabled = !ActiveDocument.IsPreviewImageOpen;

      DocToOpenUndoStateChanged(ActiveDocument,
                                !ActiveDocument.MainCore.UndoOperations.ContainsKey(ActiveDocument.ActivePage.ItemID) ||
                                ActiveDocument.MainCore.UndoOperations[ActiveDocument.ActivePage.ItemID].Count == 0);
      DocToOpenRedoStateChanged(ActiveDocument,
                                !ActiveDocument.MainCore.RedoOperations.ContainsKey(ActiveDocument.ActivePage.ItemID) ||
                                ActiveDocument.MainCore.RedoOperations[ActiveDocument.ActivePage.ItemID].Count == 0);

      ToolBoxManager.ReconstructAllToolBoxes(ActiveDocument.MainCore);

      // The cached preview for this page and the page's language is rebound without switching to
      // preview view. Without an editor the language is empty.
      PreviewID previewID = new PreviewID(pageId, (docEditor != null) ? docEditor.ActivePage.OriginalItem.Language : string.Empty);
      RebindPreview(previewID, PreviewCacheManager.GetPreview(previewID), false, PreviewCacheManager.HasPreview(previewID),
        string.Empty, false);
    }

    /// <summary>
    /// Close all opened documents
    /// </summary>
    public void CloseAllDocuments()
    {
      // Snapshot of the IDs, because closing removes entries from openedDocuments and changing it
      // during enumeration throws. A document with unsaved pages only opens a confirmation, so it
      // can still be open after this call.
      IEnumerable<Guid> docIds = new List<Guid>(openedDocuments.Select(o => o.Value.Document.ID));
      foreach (Guid docId in docIds) CloseDocument(docId);
    }

    /// <summary>
    /// Close document for the given document id.
    /// </summary>
    /// <param name="documentId">Document id.</param>
    public void CloseDocument(Guid documentId)
    {
      // Copied into a list, since closing a tab removes its entry from openedDocuments while this
      // loop runs.
      IEnumerable<DocumentEditor> tabs = new List<DocumentEditor>(
        openedDocuments.Where(p => p.Value.Document.ID == documentId).Select(o => o.Value));
      foreach (DocumentEditor document in tabs)
      {
        TabItem tabItem = tabMainContainer.Items.SingleOrDefault(
          o => (o is TabItem) && ((o as TabItem).Content == document)) as TabItem;
        TryCloseTab(tabItem);
      }
    }

    /// <summary>
    /// Closes the documents for page.
    /// </summary>
    /// <param name="pageId">The page id.</param>
    public void CloseDocumentsForPage(Guid pageId)
    {
      var itemsToRemove = new List<string>();
      foreach (var openedDocument in openedDocuments)
      {
        // Only documents that hold exactly this one page as their active page are closed;
        // documents with more pages stay open. Keys are removed after the loop, because changing a
        // Dictionary during foreach throws. Unlike ClearTabOnClose, this raises no PageClosed and
        // does not check for unsaved changes.
        if (openedDocument.Value.Pages != null && openedDocument.Value.Pages.Count == 1 &&
            openedDocument.Value.ActivePage.OriginalItem.ID == pageId)
        {
          openedDocument.Value.MainCore.ReleaseDocumentResources();
          object tabToRemove =
            tabMainContainer.Items.FirstOrDefault(
              tab => tab is ClosableTabItem && ((tab as ClosableTabItem).Name == openedDocument.Key));
          itemsToRemove.Add(openedDocument.Key);
          if (tabToRemove != null)
            tabMainContainer.Items.Remove(tabToRemove);
        }
      }

      foreach (var documentId in itemsToRemove)
        openedDocuments.Remove(documentId);
    }

    /// <summary>
    /// Closes the tab.
    /// </summary>
    /// <param name="documentId">The document id.</param>
    public void CloseTab(Guid documentId)
    {
      var docEditor = openedDocuments.Values.SingleOrDefault(p => p.Document.ID == documentId);
      if (docEditor == null) return;

      var tabItem = tabMainContainer.Items.SingleOrDefault(o => (o is TabItem) && ((o as TabItem).Content == docEditor)) as TabItem;
      if (tabItem != null)
        ClearTabOnClose(tabItem, docEditor);
    }

    /// <summary>
    /// Opens a specific page and calculates the preview
    /// </summary>
    /// <param name="page">The web editor page.</param>
    /// <param name="documentNode">The document node, which containes the page.</param>
    /// <param name="fullContent">if set to <c>true</c> [full content].</param>
    /// <param name="keepActivePage">if set to <c>true</c> [keep active page].</param>
    public void OpenPage(PrintWebEditorPage page, PrintTreeNode documentNode, bool fullContent, bool keepActivePage)
    {
      DocumentEditor docToOpen = openedDocuments.Values.SingleOrDefault(p => p.Document.ID == documentNode.ID);
      if (docToOpen == null) return;

      docToOpen.OpenPage(page, fullContent, keepActivePage);
      docToOpen.MainCore.SwitchTool(SelectedTool);
      // The node's language follows the opened page before the host is asked to refresh the node
      // at the end.
      documentNode.Language = page.Language;

      // When keepActivePage is false, this switches to the document's tab and rebuilds all
      // toolboxes. When it is true, the current tab stays, and the page-structure toolbox is
      // rebuilt only if this document is already active.
      if (!keepActivePage)
      {
        SetActiveDocument(documentNode.ID);
        ActiveDocument = docToOpen;
        if (ActiveDocument != null)
          ToolBoxManager.ReconstructAllToolBoxes(ActiveDocument.MainCore);
      }
      else if (docToOpen == ActiveDocument)
        ActiveDocument.MainCore.ReconstructPageStructureToolBox();

      DocToOpenUndoStateChanged(docToOpen,
                                !docToOpen.MainCore.UndoOperations.ContainsKey(docToOpen.ActivePage.ItemID) ||
                                docToOpen.MainCore.UndoOperations[docToOpen.ActivePage.ItemID].Count == 0);
      DocToOpenRedoStateChanged(docToOpen,
                                !docToOpen.MainCore.RedoOperations.ContainsKey(docToOpen.ActivePage.ItemID) ||
                                docToOpen.MainCore.RedoOperations[docToOpen.ActivePage.ItemID].Count == 0);

      PreviewID previewID = new PreviewID(page.ID, page.Language);
      // Switches to preview only when the preview toggle is checked or indeterminate.
      RebindPreview(previewID, PreviewCacheManager.GetPreview(previewID), togglePreview.IsChecked == true || togglePreview.IsChecked == null, PreviewCacheManager.HasPreview(previewID),
        string.Empty, false);
      RefreshDocumentNode(documentNode.ID, documentNode.Language);
    }

    /// <summary>
    /// Opens documentdd
    /// </summary>
    /// <param name="document">The document.</param>
    /// <param name="tabTitle">The tab title.</param>
    public void OpenDocument(PrintWebEditorDocument document, string tabTitle)
    {
      // Defaults: minimum image scale 0, maximum unbounded (PositiveInfinity), no height or width
      // restrictions, snapping, guides, gridlines and margins off, and no document node.
      OpenDocument(document, tabTitle, 0, double.PositiveInfinity, false, 0, 0, false, 0, 0, false, 0, 0, false, 0, 0, false, false, false, false, null);
    }

    /// <summary>
    /// Opens document.
    /// </summary>
    /// <param name="document"> The document.</param>
    /// <param name="tabTitle">The tab title.</param>
    /// <param name="minImageScaleFactor">The min image scale factor.</param>
    /// <param name="maxImageScaleFactor">The max image scale factor.</param>
    /// <param name="restrictMinHeight">if set to <c>true</c> [restrict min height].</param>
    /// <param name="minHeightScaleFactor">The min height scale factor.</param>
    /// <param name="minHeightValue">The min height value.</param>
    /// <param name="restrictMaxHeight">if set to <c>true</c> [restrict max height].</param>
    /// <param name="maxHeightScaleFactor">The max height scale factor.</param>
    /// <param name="maxHeightValue">The max height value.</param>
    /// <param name="restrictMinWidth">if set to <c>true</c> [restrict min width].</param>
    /// <param name="minWidthScaleFactor">The min width scale factor.</param>
    /// <param name="minWidthValue">The min width value.</param>
    /// <param name="restrictMaxWidth">if set to <c>true</c> [restrict max width].</param>
    /// <param name="maxWidthScaleFactor">The max width scale factor.</param>
    /// <param name="maxWidthValue">The max width value.</param>
    /// <param name="snap">if set to <c>true</c> [snap].</param>
    /// <param name="showGuides">if set to <c>true</c> [show guides].</param>
    /// <param name="showGridlines">if set to <c>true</c> [show gridlines].</param>
    /// <param name="showMargins">if set to <c>true</c> [show margins].</param>
    /// <param name="documentNode">The document content.</param>
    public void OpenDocument(PrintWebEditorDocument document, string tabTitle,
      double minImageScaleFactor, double maxImageScaleFactor, bool restrictMinHeight, double minHeightScaleFactor,
        double minHeightValue, bool restrictMaxHeight, double maxHeightScaleFactor, double maxHeightValue,
      bool restrictMinWidth, double minWidthScaleFactor, double minWidthValue, bool restrictMaxWidth, double maxWidthScaleFactor,
      double maxWidthValue, bool snap, bool showGuides, bool showGridlines, bool showMargins, PrintTreeNode documentNode)
    {
      var docToOpen = new DocumentEditor(document, CurrentUserName, AppType, FullContent, minImageScaleFactor, maxImageScaleFactor,
          restrictMinHeight, minHeightScaleFactor, minHeightValue, restrictMaxHeight, maxHeightScaleFactor, maxHeightValue,
          restrictMinWidth, minWidthScaleFactor, minWidthValue, restrictMaxWidth, maxWidthScaleFactor,
      maxWidthValue, snap, showGuides, showGridlines, showMargins, documentNode);

      // Only the print editor passes real document and node IDs to the host. Other application
      // types raise the same events with empty IDs and an empty string.
      if (AppType == PrintApplicationType.PrintEditor)
      {
        docToOpen.MainCore.StockImagesTreeRequested +=
          delegate(Guid documentId, Guid nodeToExpand)
          {
            RefreshImagesList(documentId.ToString(), nodeToExpand);
          };
        docToOpen.MainCore.LibraryTreeRequested +=
          delegate(Guid documentId, Guid nodeToExpand)
          {
            RefreshLibraryList(documentId, nodeToExpand);
          };
        docToOpen.MainCore.DocumentNodeRequested +=
          delegate
          {
            // DocumentNode may be null; Guid.Empty and an empty language are sent in that case.
            RefreshDocumentNode((docToOpen.MainCore.DocumentNode != null) ? docToOpen.MainCore.DocumentNode.ID : Guid.Empty,
              (docToOpen.MainCore.DocumentNode != null) ? docToOpen.MainCore.DocumentNode.Language : string.Empty);
          };
      }
      else
      {
        docToOpen.MainCore.StockImagesTreeRequested +=
          delegate
          {
            RefreshImagesList(string.Empty, Guid.Empty);
          };
        docToOpen.MainCore.LibraryTreeRequested +=
          delegate
          {
            RefreshLibraryList(Guid.Empty, Guid.Empty);
          };
        docToOpen.MainCore.DocumentNodeRequested +=
          delegate
          {
            RefreshDocumentNode(Guid.Empty,
              string.Empty);
          };
      }
      docToOpen.MainCore.SnippetRefreshed +=
        delegate (Guid snippetId, string language, Dictionary<Guid, Guid> dataItemIds,
          Dictionary<Guid, Guid> snippetItemIds)
        {
          RefreshSnippetRequested(snippetId, language, dataItemIds, snippetItemIds);
        };
      docToOpen.MainCore.SnippetRequested += delegate(Point offset, Guid snippetId, string language) { RequestSnippet(offset, snippetId, language); };
      docToOpen.MainCore.ToolbarRequested += delegate(PrintToolbar type) { RequestToolbar(type); };
      docToOpen.MainCore.OpenProjectManager += delegate(Guid pageId, string language) { OpenProjectManager(pageId, language); };
      docToOpen.MainCore.SelectedToolChanged += MainCoreSelectedToolChanged;
      
      // attach to the documents events:
      docToOpen.LeftPanelGridClosed += DocToOpenLeftPanelGridClosed;
      docToOpen.EngageScrollZoom += DocToOpenEngageScrollZoom;
      docToOpen.UndoStateChanged += DocToOpenUndoStateChanged;
      docToOpen.RedoStateChanged += DocToOpenRedoStateChanged;
      docToOpen.UndoTooltipChanged += DocToOpenUndoTooltipChanged;
      docToOpen.RedoTooltipChanged += DocToOpenRedoTooltipChanged;
      docToOpen.RequestPageOpen += DocToOpenRequestPageOpen;
      docToOpen.CloseEditor += DocToOpenCloseEditor;
      docToOpen.SwitchPage += DocToOpenSwitchPage;

      // switch to a newly opened document
      ActiveDocument = docToOpen;

      // Raised after ActiveDocument points at the new editor, because DeliverToolbar hands the
      // answer to ActiveDocument.
      RequestToolbar(PrintToolbar.WebEditorPagesToolBox);

      // With no node, the host is not asked to refresh one.
      if (documentNode != null)
      {
        documentNode.Language = document.Language;
        RefreshDocumentNode(documentNode.ID, documentNode.Language);
      }

      var newTab = new ClosableTabItem
      {
        HideOnClosing = true,
        Name = Guid.NewGuid().ToString(),
        Header = TrimHeader(tabTitle),
        Style = SkinManager.UserSkin["TabItemStyle"] as Style,
        Content = docToOpen,
        Margin = new Thickness(5, 1, 5, 0)
      };

      newTab.Close += NewTabClose;
      // This must come before the tab is added and selected, because the selection handler looks
      // the editor up by the tab's Name. The Name is a fresh Guid string, so keys never collide,
      // even when one document is opened in two tabs.
      openedDocuments.Add(newTab.Name, docToOpen);
      tabMainContainer.Items.Add(newTab);

      // select new document
      newTab.IsSelected = true;

      // reset zoom
      wczMainZoom.ZoomFactor = 5;
    }

    /// <summary>
    /// Sets images to the document
    /// </summary>
    /// <param name="documentId">The document id.</param>
    /// <param name="imagesTree">The images tree.</param>
    public void DeliverImagesList(Guid documentId, PrintTree imagesTree)
    {
      DocumentEditor docEditor = GetDocumentById(documentId);
      if (docEditor != null)
        docEditor.MainCore.DeliverStockImagesTree(imagesTree);
    }

    /// <summary>
    /// Sets the library resouces to the document
    /// </summary>
    /// <param name="documentId">The document id.</param>
    /// <param name="libraryTree">The library tree.</param>
    public void DeliverLibraryList(Guid documentId, PrintTree libraryTree)
    {
      DocumentEditor docEditor = GetDocumentById(documentId);
      if (docEditor != null)
        docEditor.MainCore.DeliverLibraryTree(libraryTree);
    }

    /// <summary>
    /// Delivers the snippet item.
    /// </summary>
    /// <param name="offset">The offset.</param>
    /// <param name="snippet">The snippet.</param>
    public void DeliverSnippet(Point offset, PrintWebEditorItem snippet)
    {
      // Snippets, snippet refreshes and toolbars always go to the active editor, whichever editor
      // asked for them.
      if (ActiveDocument != null)
        ActiveDocument.MainCore.DeliverSnippet(offset, snippet);
    }

    /// <summary>
    /// Refreshes the snippet.
    /// </summary>
    /// <param name="snippet">The snippet.</param>
    public void RefreshSnippet(PrintWebEditorItem snippet)
    {
      if (ActiveDocument != null)
        ActiveDocument.MainCore.RefreshSnippet(snippet);
    }

    /// <summary>
    /// Delivers the toolbar.
    /// </summary>
    /// <param name="toolbar">The toolbar.</param>
    public void DeliverToolbar(PrintToolBarItem toolbar)
    {
      if (ActiveDocument != null)
        ActiveDocument.MainCore.DeliverToolbar(toolbar);
    }

    /// <summary>
    /// Delivers document node.
    /// </summary>
    /// <param name="documentNode">The document node.</param>
    public void DeliverDocumentNode(PrintTreeNode documentNode)
    {
      // Only a node with the active document's node ID is accepted. Nodes for other documents, or
      // any node while no document is active, are dropped.
      if (ActiveDocument != null && ActiveDocument.MainCore.DocumentNode != null &&
          ActiveDocument.MainCore.DocumentNode.ID == documentNode.ID)
      {
        ActiveDocument.MainCore.DocumentNode = documentNode;
        ActiveDocument.MainCore.DeliverDocumentNode(ActiveDocument.MainCore.DocumentNode);
      }
    }

    /// <summary>
    /// Updates the document after saving with the new item ids from the server
    /// </summary>
    /// <param name="insertedItemIDs">The inserted item I ds.</param>
    /// <param name="savePagesStatus">Defines if pages has been inserted, updated or deleted</param>
    public void UpdateDocumentAfterSave(Dictionary<Guid, Guid> insertedItemIDs, Dictionary<Guid, int> savePagesStatus)
    {
      if (ActiveDocument != null)
      {
        ActiveDocument.MainCore.UpdateDocumentAfterSave(insertedItemIDs, savePagesStatus);
        ActiveDocument.RefreshPages();

        // This overload always clears the unsaved marker. The overload taking a single page
        // recomputes it from HasUnsavedPages instead.
        if (ActiveDocument.Parent is ClosableTabItem)
          (ActiveDocument.Parent as ClosableTabItem).ShowRedStar = false;
      }
    }

    public void UpdateDocumentAfterSave(Dictionary<Guid, Guid> insertedItemIDs, WebEditorPage activePage)
    {
      if (ActiveDocument != null)
      {
        ActiveDocument.MainCore.UpdateDocumentAfterSave(insertedItemIDs, activePage);
        ActiveDocument.RefreshPages();

        if (ActiveDocument.Parent is ClosableTabItem)
          (ActiveDocument.Parent as ClosableTabItem).ShowRedStar = ActiveDocument.HasUnsavedPages;
      }
    }

    /// <summary>
    /// Saves the changes on the active document (including all changed pages)
    /// </summary>
    /// <param name="saveOptions">The save options.</param>
    public void SaveChanges(SaveOptions saveOptions)
    {
      if (ActiveDocument == null) return;

      List<WebEditorPage> unsavedPages = ActiveDocument.GetUnsavedPages();
      SaveDocumentChanges(ActiveDocument, unsavedPages, saveOptions);
    }

    /// <summary>
    /// Rebinds the preview.
    /// </summary>
    /// <param name="previewId">The Preview ID.</param>
    /// <param name="image">The image.</param>
    /// <param name="switchToPreview">if set to <c>true</c> [switch to preview].</param>
    /// <param name="showError">if set to <c>true</c> [show error].</param>
    /// <param name="errorMsg">The error MSG.</param>
    /// <param name="refreshPagesList">if set to <c>true</c> [refresh pages list].</param>
    public void RebindPreview(PreviewID previewId, BitmapImage image, bool switchToPreview, bool showError, string errorMsg, bool refreshPagesList)
    {
      if (previewId == null)
        return;

      foreach (DocumentEditor document in openedDocuments.Values)
      {
        // Every open editor whose active page and document language match gets the image, not only
        // the active one. Only the active editor may switch the view or refresh its pages list.
        if (document.ActivePage.ItemID == previewId.ID && document.Document.Language == previewId.Language)
        {
          document.ShowPreviewError = showError;
          document.errorMessage.Text = errorMsg;
          document.PreviewImage = image;
          if (document == ActiveDocument)
          {
            if (switchToPreview)
            {
              // Setting IsChecked to true when it already is true raises no Checked event, so
              // CheckPreview is called directly to show the image.
              if (togglePreview.IsChecked == true)
                CheckPreview();
              else
                togglePreview.IsChecked = true;
            }
            if (image != null)
            {
              if (refreshPagesList)
                document.RefreshPages();
            }
          }
        }
      }
    }
    #region Interface Styling
    /// <summary>
    /// defines the initial skin styles
    /// </summary>
    private void InitStyles()
    {
      brdBorder.Style = SkinManager.UserSkin["RoundedContainerBorderStyle"] as Style;
      tabMainContainer.Style = SkinManager.UserSkin["DocumentsTabControlStyle"] as Style;
      footerBorderTabControl.Style = SkinManager.UserSkin["RoundedFooterBorderStyle"] as Style;
      footerBorderSecondColor.Style = SkinManager.UserSkin["RoundedFooterSecondBorderStyle"] as Style;
      togglePages.Style = SkinManager.UserSkin["ViewToolBarToggleButtonStyle"] as Style;
      toggleProperties.Style = SkinManager.UserSkin["ViewToolBarToggleButtonStyle"] as Style;
      togglePreview.Style = SkinManager.UserSkin["ViewToolBarRadioButtonStyle"] as Style;
      toggleDesign.Style = SkinManager.UserSkin["ViewToolBarRadioButtonStyle"] as Style;
      btnGeneratePreview.Style = SkinManager.UserSkin["ToolBarButtonStyle"] as Style;

      imgTogglePagesIcon.Style = SkinManager.UserSkin["SmallToolBarIconHeightWidth"] as Style;
      imgTogglePropertiesIcon.Style = SkinManager.UserSkin["SmallToolBarIconHeightWidth"] as Style;
      imgTogglePreviewIcon.Style = SkinManager.UserSkin["SmallToolBarIconHeightWidth"] as Style;
      imgToggleDesignIcon.Style = SkinManager.UserSkin["SmallToolBarIconHeightWidth"] as Style;
      imgGeneratePreviewIcon.Style = SkinManager.UserSkin["SmallToolBarIconHeightWidth"] as Style;

      imgTogglePagesIcon.Source = new BitmapImage(new Uri(SkinManager.Icons["Pages"].ToString(), UriKind.RelativeOrAbsolute));
      imgTogglePropertiesIcon.Source = new BitmapImage(new Uri(SkinManager.Icons["Properties"].ToString(), UriKind.RelativeOrAbsolute));
      imgTogglePreviewIcon.Source = new BitmapImage(new Uri(SkinManager.Icons["Preview"].ToString(), UriKind.RelativeOrAbsolute));
      imgToggleDesignIcon.Source = new BitmapImage(new Uri(SkinManager.Icons["Design"].ToString(), UriKind.RelativeOrAbsolute));
      imgGeneratePreviewIcon.Source = new BitmapImage(new Uri(SkinManager.Icons["Refresh"].ToString(), UriKind.RelativeOrAbsolute));
    }
    #endregion
    /// <summary>
    /// Trims header of the document tab to 10 characters.
    /// </summary>
    /// <param name="header"> The header.</param>
    string TrimHeader(string header)
    {
      // Remove(len - (len - 10), len - 10) is Remove(10, len - 10), which keeps the first 10
      // characters. A 20-character title becomes 10 characters plus "...", 13 in all. Titles of 13
      // characters or fewer come back unchanged, since trimming would not shorten them.
      if (!string.IsNullOrEmpty(header) && header.Length > 13)
      {
        return header.Remove(header.Length - (header.Length - 10), header.Length - 10) + "...";
      }
      return header;
    }

    void DocToOpenSwitchPage(Guid pageId, Guid documentId)
    {
      SetActivePage(documentId, pageId);
    }
    
    /// <summary>
    /// Handles the SelectionChanged event of the tabMainContainer control.
    /// </summary>
    private void TabMainContainerSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (tabMainContainer.SelectedItem != null)
      {
        // The tab that lost the selection may already be gone from openedDocuments, because
        // ClearTabOnClose drops the entry before removing the tab. The ContainsKey check covers
        // that case.
        if (e.RemovedItems.Count > 0 && openedDocuments.ContainsKey(((TabItem)e.RemovedItems[0]).Name))
          openedDocuments[((TabItem)e.RemovedItems[0]).Name].MainCore.DeselectItem();

        // Every tab must be a key in openedDocuments before it becomes selected, or this indexer
        // throws KeyNotFoundException. OpenDocument therefore adds the dictionary entry before
        // adding the tab.
        ActiveDocument = openedDocuments[((TabItem)tabMainContainer.SelectedItem).Name];
        ActiveDocument.MainCore.SwitchTool(SelectedTool);

        wtbMainToolBar.IsEnabled = !ActiveDocument.IsPreviewImageOpen;
        wtbAdditionalToolBar.IsEnabled = !ActiveDocument.IsPreviewImageOpen;

        toggleProperties.IsEnabled = true;
        toggleProperties.IsChecked = ActiveDocument.LeftPanelMode == WebEditorLeftPanelMode.Properties;
        togglePages.IsEnabled = true;
        togglePages.IsChecked = ActiveDocument.LeftPanelMode == WebEditorLeftPanelMode.Pages;
        togglePreview.IsEnabled = true;
        togglePreview.IsChecked = ActiveDocument.IsPreviewImageOpen;
        // Design and preview are kept opposite; an indeterminate preview state counts as design
        // here.
        toggleDesign.IsChecked = !(togglePreview.IsChecked != null && togglePreview.IsChecked.Value);
        ToggleLeftPanel((togglePages.IsChecked != null && togglePages.IsChecked.Value), (toggleProperties.IsChecked != null && toggleProperties.IsChecked.Value), (togglePreview.IsChecked != null && togglePreview.IsChecked.Value), true);

        // Toggle all opened popups to the current document
        ToolBoxManager.ReconstructAllToolBoxes(ActiveDocument.MainCore);

        ActiveDocument.BuildPagesPanel();

        // Restores the zoom slider this document had when it was last active.
        wczMainZoom.ZoomFactor = ActiveDocument.ZoomSliderPosition;

        // The undo/redo buttons follow the stacks of the newly active document's active page.
        DocToOpenUndoStateChanged(ActiveDocument,
                                  !ActiveDocument.MainCore.UndoOperations.ContainsKey(ActiveDocument.ActivePage.ItemID) ||
                                  ActiveDocument.MainCore.UndoOperations[ActiveDocument.ActivePage.ItemID].Count == 0);
        DocToOpenRedoStateChanged(ActiveDocument,
                                  !ActiveDocument.MainCore.RedoOperations.ContainsKey(ActiveDocument.ActivePage.ItemID) ||
                                  ActiveDocument.MainCore.RedoOperations[ActiveDocument.ActivePage.ItemID].Count == 0);
      }
      else
      {
        // Popups close only when no tabs remain. The momentary null selection during
        // ClearTabOnClose's reset leaves them open.
        if (tabMainContainer.Items.Count == 0)
          ToolBoxManager.CloseAllPopups();
        ActiveDocument = null;
      }
    }

    /// <summary>
    /// Closes the tab when clicked close the button.
    /// </summary>
    private void NewTabClose(object sender, RoutedEventArgs e)
    {
      TryCloseTab(sender as TabItem);
    }

    /// <summary>
    /// The tab's Content must be a DocumentEditor. Without unsaved pages the tab closes at once.
    /// </summary>
    private void TryCloseTab(TabItem t)
    {
      DocumentEditor docEditor = (DocumentEditor)t.Content;
      List<WebEditorPage> unsavedPages = docEditor.GetUnsavedPages();
      if (unsavedPages.Count > 0)
      {
        var saveConfirm = new ConfirmationControl(Localization["/Dialogs/Save Document Before Close/Save Message"], PrintApplicationType.PrintEditor, ConfirmationType.YesNoCancel);
        PopupManager.OpenPopup(saveConfirm, Application.Current.RootVisual as UserControl, Localization["/Dialogs/Save Document Before Close/Save Title"]);
        // Yes saves with Close set and this document's ID in SaveOptions; the tab is not cleared
        // here. No closes without saving, and Cancel leaves the tab open. The unsaved page list is
        // the one taken when the dialog opened.
        saveConfirm.Yes += (s, e) =>
        {
          SaveOptions so = new SaveOptions() { Close = true, ItemID = docEditor.Document.ID };
          SaveDocumentChanges(docEditor, unsavedPages, so);
        };
        saveConfirm.Cancel += (s, e) => { };
        saveConfirm.No += (s, e) => ClearTabOnClose(t, docEditor);
      }
      else
      {
        ClearTabOnClose(t, docEditor);
      }
    }

    private void DocToOpenCloseEditor(Guid documentId)
    {
      CloseTab(documentId);
    }

    /// <summary>
    /// Clears the content of the tab
    /// </summary>
    /// <param name="tabItem">The tab item.</param>
    /// <param name="docEditor">The doc editor.</param>
    private void ClearTabOnClose(TabItem tabItem, DocumentEditor docEditor)
    {
      // PageClosed is raised once per page of the document, before its resources are released and
      // the tab is emptied.
      if (PageClosed != null)
        foreach (WebEditorPage page in docEditor.Pages)
          PageClosed(page.ItemID);

      docEditor.MainCore.ReleaseDocumentResources();
      tabItem.Content = null;
      openedDocuments.Remove(tabItem.Name);
      wcuMainUndoRedo.FadeRedo();
      wcuMainUndoRedo.FadeUndo();

      // Puts the view toggles into the no-document state; the selection handler re-enables them
      // once another tab becomes selected.
      toggleDesign.IsChecked = true;
      toggleProperties.IsEnabled = false;
      togglePages.IsEnabled = false;
      togglePreview.IsEnabled = false;
      btnGeneratePreview.IsEnabled = false;
      toggleProperties.IsChecked = false;
      togglePages.IsChecked = false;

      // This is cleared even when a background tab is closed; the selection reset below restores
      // it.
      ActiveDocument = null;

      tabMainContainer.Items.Remove(tabItem);
      // Removing a tab that is not selected raises no selection change, yet ActiveDocument was
      // cleared above. Setting the selection to null and back forces
      // TabMainContainerSelectionChanged to run again and restore ActiveDocument and the toggles.
      if (!tabItem.IsSelected)
      {
        object item = tabMainContainer.SelectedItem;
        tabMainContainer.SelectedItem = null;
        tabMainContainer.SelectedItem = item;
      }
    }

    /// <summary>
    /// Gets the document by id.
    /// </summary>
    /// <param name="documentId">The document id.</param>
    private DocumentEditor GetDocumentById(Guid documentId)
    {
      return openedDocuments.Values.SingleOrDefault(p => p.Document.ID == documentId);
    }

    private void DocToOpenRequestPageOpen(Guid pageId)
    {
      // Sends the active document's node ID, not the node of the editor that raised the request.
      if (RequestPageOpen != null)
        RequestPageOpen(pageId, ActiveDocument.MainCore.DocumentNode.ID);
    }
    
    private void WtbMainToolBarImagesTreeViewItemExpanded(TreeViewItem trvItem, bool needNodes, TreeViewControl treeView)
    {
      if (ImagesTreeViewItemExpanded != null) ImagesTreeViewItemExpanded(trvItem, needNodes, treeView);
    }

    private void WtbMainToolBarImagesTreeViewItemRefreshed(TreeViewItem trvItem, TreeViewControl treeView)
    {
      if (ImagesTreeViewItemRefreshed != null) ImagesTreeViewItemRefreshed(trvItem, treeView);
    }

    private void WtbMainToolBarLibraryTreeViewItemRefreshed(TreeViewItem trvItem, TreeViewControl treeView)
    {
      if (LibraryTreeViewItemRefreshed != null) LibraryTreeViewItemRefreshed(trvItem, treeView);
    }

    private void WtbMainToolBarLibraryTreeViewItemExpanded(TreeViewItem trvItem, bool needNodes, TreeViewControl treeView)
    {
      if (LibraryTreeViewItemExpanded != null) LibraryTreeViewItemExpanded(trvItem, needNodes, treeView);
    }
    
    private void WczMainUndoRedoExecuteRedo()
    {
      if (ActiveDocument != null)
        ActiveDocument.MainCore.InitiateRedo();
    }

    private void WczMainUndoRedoExecuteUndo()
    {
      if (ActiveDocument != null)
        ActiveDocument.MainCore.InitiateUndo();
    }

    private void DocToOpenRedoStateChanged(DocumentEditor docToOpen, bool stackEmpty)
    {
      // The unsaved marker is updated for any editor, but the shared undo/redo buttons change only
      // for the active one. stackEmpty is true when the page has no stack entry or an empty one.
      if (docToOpen.Parent is ClosableTabItem)
        (docToOpen.Parent as ClosableTabItem).ShowRedStar = docToOpen.HasUnsavedPages;

      if (docToOpen == ActiveDocument)
      {
        if (stackEmpty)
          wcuMainUndoRedo.FadeRedo();
        else
          wcuMainUndoRedo.UnFadeRedo();
      }
    }

    private void DocToOpenUndoStateChanged(DocumentEditor docToOpen, bool stackEmpty)
    {
      if (docToOpen.Parent is ClosableTabItem)
        (docToOpen.Parent as ClosableTabItem).ShowRedStar = docToOpen.HasUnsavedPages;

      if (docToOpen == ActiveDocument)
      {
        if (stackEmpty)
          wcuMainUndoRedo.FadeUndo();
        else
          wcuMainUndoRedo.UnFadeUndo();
      }
    }

    /// <summary>
    /// Tooltips are applied whichever editor raised the change.
    /// </summary>
    private void DocToOpenRedoTooltipChanged(string toolTip)
    {
      wcuMainUndoRedo.SetRedoToolTip(toolTip);
    }

    private void DocToOpenUndoTooltipChanged(string toolTip)
    {
      wcuMainUndoRedo.SetUndoToolTip(toolTip);
    }

    /// <summary>
    /// Saves the document's changed pages
    /// </summary>
    /// <param name="docEditor">The document to be saved.</param>
    /// <param name="unsavedPages">The unsaved pages.</param>
    /// <param name="saveOptions">The save options.</param>
    private void SaveDocumentChanges(DocumentEditor docEditor, IEnumerable<WebEditorPage> unsavedPages, SaveOptions saveOptions)
    {
      docEditor.PrepareForSaveAndPublish();

      PrintWebEditorDocument currentDocument = docEditor.Document;
      // Replaces the editor's own Document.Pages with only the unsaved pages. The document handed
      // to SaveDocument therefore carries just the changed pages, and the editor's Document keeps
      // that reduced list afterwards.
      currentDocument.Pages = new List<PrintWebEditorPage>();
      foreach (WebEditorPage p in unsavedPages)
      {
        currentDocument.Pages.Add(p.OriginalItem as PrintWebEditorPage);
      }

      SaveDocument(currentDocument, saveOptions);
    }

    /// <summary>
    /// Mains the core selected tool changed.
    /// </summary>
    /// <param name="tool">The tool.</param>
    private void MainCoreSelectedToolChanged(WebEditorSelectedTool tool)
    {
      // Only the main toolbar shows the tool chosen inside the document; SelectedTool is not
      // changed here.
      wtbMainToolBar.SelectTool(tool);
    }

    /// <summary>
    /// Handles the ToolChanged event of the wtbMainToolBar control.
    /// </summary>
    /// <param name="tool">The tool.</param>
    private void WtbMainToolBarToolChanged(string tool)
    {
      // Unknown tool names are ignored. SelectedTool is stored even with no document open, so
      // OpenPage and tab switches apply it to the next editor.
      switch (tool)
      {
        case "SelectToolBarMenu":
          if (ActiveDocument != null) ActiveDocument.MainCore.SwitchTool(WebEditorSelectedTool.SelectTool);
          SelectedTool = WebEditorSelectedTool.SelectTool;
          break;
        case "SelectImageToolBarMenu":
          if (ActiveDocument != null) ActiveDocument.MainCore.SwitchTool((WebEditorSelectedTool.SelectImageTool));
          SelectedTool = WebEditorSelectedTool.SelectImageTool;
          break;
        case "TextToolBarMenu":
          if (ActiveDocument != null) ActiveDocument.MainCore.SwitchTool(WebEditorSelectedTool.TextTool);
          SelectedTool = WebEditorSelectedTool.TextTool;
          break;
      }
    }

    private void DocToOpenEngageScrollZoom(sbyte zoomChange)
    {
      // Adds the signed step; ZoomFactor 5 with a change of -1 becomes 4.
      wczMainZoom.ZoomFactor += zoomChange;
    }

    /// <summary>
    /// Handles the ZoomValueChanged event of the wczMainZoom control.
    /// </summary>
    /// <param name="zoomFactor">The new zoom value.</param>
    /// <param name="zoomSliderPosition">Position of the zoom slider.</param>
    private void WczMainZoomZoomValueChanged(double zoomFactor, int zoomSliderPosition)
    {
      if (ActiveDocument != null)
      {
        // The slider position is stored per document, and the selection handler restores it on a
        // tab switch.
        ActiveDocument.ChangeZoomFactor(zoomFactor);
        ActiveDocument.ZoomSliderPosition = zoomSliderPosition;
      }
    }

    /// <summary>
    /// Handles the ContentLanguageChanged event of the GlobalVariables control.
    /// </summary>
    /// <param name="contentLanguage">The content language.</param>
    private void GlobalVariablesContentLanguageChanged(string contentLanguage)
    {
      // Toolboxes are rebuilt for the active document so they follow the new content language.
      if (ActiveDocument != null)
        ToolBoxManager.ReconstructAllToolBoxes(ActiveDocument.MainCore);
    }

    /// <summary>
    /// Handles the LeftPanelGridClosed event of the opened document.
    /// </summary>
    private void DocToOpenLeftPanelGridClosed()
    {
      toggleProperties.IsChecked = false;
      togglePages.IsChecked = false;
      ToggleLeftPanel(false, false, false, true);
    }

    /// <summary>
    /// Works out the left panel mode from the three toggle states. Properties wins over pages.
    /// Preview without pages forces Collapsed and unchecks properties. So pages with preview gives
    /// Pages, properties with preview gives Collapsed, and nothing checked gives Collapsed.
    /// ActiveDocument must be non-null.
    /// </summary>
    private void ToggleLeftPanel(bool pagesChecked, bool propertiesChecked, bool previewChecked, bool animate)
    {
      WebEditorLeftPanelMode mode = WebEditorLeftPanelMode.Collapsed;
      if (pagesChecked)
      {
        mode = WebEditorLeftPanelMode.Pages;
      }
      if (propertiesChecked)
      {
        mode = WebEditorLeftPanelMode.Properties;
      }

      if (previewChecked && !pagesChecked)
      {
        toggleProperties.IsChecked = false;
        mode = WebEditorLeftPanelMode.Collapsed;
      }

      ActiveDocument.ToggleLeftPanelGrid(mode, animate);
    }

    /// <summary>
    /// Handles the Click event of the toggleProperties button.
    /// </summary>
    private void TogglePropertiesClick(object sender, RoutedEventArgs e)
    {
      if (ActiveDocument == null) return;

      // Properties and pages are mutually exclusive; an indeterminate state counts as checked.
      if (toggleProperties.IsChecked == true || toggleProperties.IsChecked == null)
      {
        togglePages.IsChecked = false;
      }

      ToggleLeftPanel((togglePages.IsChecked == true || togglePages.IsChecked == null), (toggleProperties.IsChecked == true || toggleProperties.IsChecked == null), (togglePreview.IsChecked == true || togglePreview.IsChecked == null), true);
    }

    /// <summary>
    /// Handles the Click event of the togglePages button.
    /// </summary>
    private void TogglePagesClick(object sender, RoutedEventArgs e)
    {
      if (ActiveDocument == null) return;

      // Pages and properties are mutually exclusive; an indeterminate state counts as checked.
      if (togglePages.IsChecked == true || togglePages.IsChecked == null)
      {
        toggleProperties.IsChecked = false;
      }

      ToggleLeftPanel((togglePages.IsChecked == true || togglePages.IsChecked == null), (toggleProperties.IsChecked == true || toggleProperties.IsChecked == null), (togglePreview.IsChecked == true || togglePreview.IsChecked == null), true);
    }

    private void TogglePreviewImage(bool show, bool animate)
    {
      // Open popups fade out (opacity 1 to 0) when the preview is shown and back in when it is
      // hidden, over 300 ms or instantly.
      DoubleAnimation animation = new DoubleAnimation
      {
        Duration = new Duration(TimeSpan.FromMilliseconds(animate ? 300 : 0)),
        From = show ? 1 : 0,
        To = show ? 0 : 1
      };

      wtbMainToolBar.IsEnabled = !show;
      wtbAdditionalToolBar.IsEnabled = !show;
      // While the preview is shown, the toolbars are disabled and undo/redo is faded. On return,
      // each button is re-enabled only if the active page has entries on that stack.
      if (!show)
      {
        if (ActiveDocument.MainCore.UndoOperations.ContainsKey(ActiveDocument.ActivePage.ItemID) &&
            ActiveDocument.MainCore.UndoOperations[ActiveDocument.ActivePage.ItemID].Count > 0)
          wcuMainUndoRedo.UnFadeUndo();
        if (ActiveDocument.MainCore.RedoOperations.ContainsKey(ActiveDocument.ActivePage.ItemID) &&
            ActiveDocument.MainCore.RedoOperations[ActiveDocument.ActivePage.ItemID].Count > 0)
          wcuMainUndoRedo.UnFadeRedo();
      }
      else
      {
        wcuMainUndoRedo.FadeRedo();
        wcuMainUndoRedo.FadeUndo();
      }

      ToolBoxManager.AnimateAllOpenPopups(OpacityProperty, animation);

      ActiveDocument.TogglePreviewImage(show, animate);
      // Regenerating is offered only while the preview is shown.
      btnGeneratePreview.IsEnabled = show;
    }

    /// <summary>
    /// Handles the Checked event of the toggleDesign button.
    /// </summary>
    private void ToggleDesignChecked(object sender, RoutedEventArgs e)
    {
      if (ActiveDocument == null) return;

      // Animates only if the preview is open at the moment; otherwise the switch is immediate.
      TogglePreviewImage(false, ActiveDocument.IsPreviewImageOpen);

      ToggleLeftPanel(togglePages.IsChecked == true || togglePages.IsChecked == null, toggleProperties.IsChecked == true || toggleProperties.IsChecked == null, false, true);
      toggleProperties.IsEnabled = true;
      togglePages.IsEnabled = true;
    }

    /// <summary>
    /// Handles the Checked event of the togglePreview button.
    /// </summary>
    private void TogglePreviewChecked(object sender, RoutedEventArgs e)
    {
     if (ActiveDocument == null) return;

      // Without a preview, the view returns to design and the host is asked for one. With no
      // subscriber to GeneratePreview nothing happens, and the preview toggle stays checked.
      if (ActiveDocument.HasPreview)
      {
        CheckPreview();
      }
      else
      {
        if (GeneratePreview != null)
        {
          toggleDesign.IsChecked = true;
          GeneratePreview();
        }
      }
    }

    /// <summary>
    /// Checks the preview.
    /// </summary>
    private void CheckPreview()
    {
      if (ActiveDocument == null) return;

      // Animates only when the preview is not already open. The left panel keeps pages but drops
      // properties, and the properties toggle stays disabled until design view is chosen again.
      TogglePreviewImage(true, !ActiveDocument.IsPreviewImageOpen);

      if (ActiveDocument.LeftPanelMode != WebEditorLeftPanelMode.Collapsed)
      {
        ToggleLeftPanel((togglePages.IsChecked == true || togglePages.IsChecked == null), false, true, true);
      }
      toggleProperties.IsEnabled = false;
    }

    /// <summary>
    /// Handles Click event of the BtnGeneratePreviewClick.
    /// </summary>
    private void BtnGeneratePreviewClick(object sender, RoutedEventArgs e)
    {
      if (GeneratePreview != null)
        GeneratePreview();
    }
  }
}
