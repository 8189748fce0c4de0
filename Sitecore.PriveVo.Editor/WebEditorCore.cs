/*
 * Holds the editing state of a page-based document editor: the selection, the current tool,
 * layers, colours, text and table styles, embedded fonts, and one undo stack and one redo stack
 * per page. Outside data arrives in request/deliver pairs: a Request method stores the asking
 * toolbox in toolBoxRequestors and raises an event, and the host later calls the matching Deliver
 * method, which stores the result and rebuilds that toolbox. The Generate methods fill the
 * document dictionaries from loaded lists. GenerateRichTextBoxTextStyles and
 * GenerateRichTextBoxTableStyles look up colours and fonts as they build each style, so colours
 * and fonts have to be generated before them. Each edit pushes a group of operations onto the
 * active page's undo stack through AddUndoOperation, and SavedUndoIDs compared with GetUndoID
 * tells whether a page has changed since its last save. Selecting attaches move, resize, rotate or
 * frame behaviors and raises the z-index, and deselecting removes them and restores it.
 */
namespace Sitecore.PriveVo.Editor {
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.IO;
  using System.Linq;
  using System.Text;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Documents;
  using System.Windows.Interactivity;
  using System.Windows.Media;
  using System.Windows.Media.Imaging;
  using WriteableBitmap = global::Silverlight.Media.Imaging.WriteableBitmap;
  using Liquid;
  using Sitecore.PriveVo.Editor.Common;
  using Sitecore.PriveVo.Editor.Controls;
  using Sitecore.PriveVo.Editor.CoreItems;
  using Sitecore.PriveVo.Editor.DrawingItems;
  using Sitecore.PriveVo.Models.Enums;
  using Sitecore.PriveVo.Models.Interfaces;
  using Sitecore.PriveVo.Models.UI;
  using Sitecore.PriveVo.Models.UI.TreeView;
  using Sitecore.PriveVo.Models.WebEditor;
  using Sitecore.PriveVo.Models.WebEditor.Enums;
  using Sitecore.PriveVo.Silverlight.Controls;
  using Sitecore.PriveVo.Silverlight.Controls.Common;
  using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;
  using Sitecore.PriveVo.Silverlight.Controls.Interactivity;
  using Sitecore.PriveVo.SkinManagement;

  /// <summary>
  /// Built around one DocumentEditor host, whose ActivePage, Pages, Document, canvas and undo/redo
  /// button state it reads and drives. Many members index per-page dictionaries with the active
  /// page's ItemID, so a page must be active before any undo, redo or tooltip call.
  /// </summary>
  public class WebEditorCore : ICore, ILocalizable {
    #region Fields

    /// <summary>
    /// Cache returned by RichTextStyles. It is rebuilt from RichTextBoxTextStyles whenever the two
    /// counts differ.
    /// </summary>
    private Dictionary<string, RichTextBoxStyle> currentRichTextStyles;

    /// <summary>
    /// Cache returned by RichTableStyles. It is rebuilt from RichTextBoxTableStyles whenever the
    /// two counts differ.
    /// </summary>
    private Dictionary<string, RichTextBoxTableStyle> currentRichTableStyles;

    /// <summary>
    /// Maps fixed keys ("RequestStockImagesTree", "RequestLibraryTree", "RequestActivePage",
    /// "RequestLayers", "RequestToolbar") to the toolbox that gets rebuilt when the matching data
    /// comes back. Each key holds one toolbox, and a later request replaces the earlier one.
    /// </summary>
    private Dictionary<string, IToolBox> toolBoxRequestors;

    #endregion Fields

    #region PropertyImplementation

    /// <summary>
    /// Gets or sets the selected item.
    /// </summary>
    public WebEditorItem SelectedItem { get; set; }

    /// <summary>
    /// Read by ChangeDataItem to find the item whose data source changes. While it is null,
    /// ChangeDataItem returns at once.
    /// </summary>
    public PrintWebEditorItem SelectedStructureItem { get; set; }

    /// <summary>
    /// Filled by SelectItems before each item is selected, so that SelectItem sees a count above
    /// one and clears SelectedItem. DeselectItem empties it.
    /// </summary>
    public List<WebEditorItem> SelectedItems { get; set; }

    /// <summary>
    /// Gets or sets the highlighted item.
    /// </summary>
    public WebEditorItem FramedItem { get; set; }

    /// <summary>
    /// Gets or sets the Tool that is present in the document editor.
    /// </summary>
    public WebEditorSelectedTool SelectedTool { get; set; }

    /// <summary>
    /// Key into the root visual's Localizations in the Localization property. Also passed on to the
    /// message box in ChangeImage.
    /// </summary>
    public PrintApplicationType AppType { get; set; }

    /// <summary>
    /// Gets or sets the main document container.
    /// </summary>
    public Canvas DocumentContainer { get; set; }

    /// <summary>
    /// This property stores the newly got tree. It's not stored in the ToolBox in order to have the same 
    /// Tree all around. This means that if a node is expanded in one toolbox, it will be expanded in all of them.
    /// </summary>
    public PrintTree StockImagesTree { get; set; }

    /// <summary>
    /// This property stores the newly got tree. It's not stored in the ToolBox in order to have the same 
    /// Tree all around. This means that if a node is expanded in one toolbox, it will be expanded in all of them.
    /// </summary>
    public PrintTree LibraryTree { get; set; }

    /// <summary>
    /// Gets the current page.
    /// </summary>
    public WebEditorItem ActivePage {
      // Read from the host on every access, so it always follows the page the host currently
      // shows.
      get { return UCDocumentEditorHost.ActivePage; }
    }

    /// <summary>
    /// Set by DeliverDocumentNode just before the host is told that the node has arrived.
    /// </summary>
    public PrintTreeNode DocumentNode { get; set; }

    /// <summary>
    /// Gets or sets the text box that is being edited.
    /// </summary>
    public WebEditorItem SelectedTextBox { get; set; }

    public double MinImageScaleFactor { get; set; }

    public double MaxImageScaleFactor { get; set; }

    public bool RestrictMinHeight { get; set; }

    public double MinHeightScaleFactor { get; set; }

    public double MinHeightValue { get; set; }

    public bool RestrictMaxHeight { get; set; }

    public double MaxHeightScaleFactor { get; set; }

    public double MaxHeightValue { get; set; }

    public bool RestrictMinWidth { get; set; }

    public double MinWidthScaleFactor { get; set; }

    public double MinWidthValue { get; set; }

    public bool RestrictMaxWidth { get; set; }

    public double MaxWidthScaleFactor { get; set; }

    public double MaxWidthValue { get; set; }

    /// <summary>
    /// Copied into every new ResizeBehavior and MoveBehavior by AddBehaviors. UpdateSnapEnabled
    /// changes it and also pushes the new value into the behaviors already attached.
    /// </summary>
    public bool Snap { get; set; }

    /// <summary>
    /// Set to 10000 in the constructor.
    /// </summary>
    public double DefaultMaxItemSize { get; set; }

    /// <summary>
    /// Gets or sets the colors list provided by the document.
    /// </summary>
    public Dictionary<string, WebEditorSwatch> DocumentColors { get; set; }

    /// <summary>
    /// Gets or sets the character styles list provided by the document.
    /// </summary>
    public Dictionary<string, WebEditorTextStyle> DocumentCharacterStyles { get; set; }

    /// <summary>
    /// Gets or sets the paragraph styles list provided by the document.
    /// </summary>
    public Dictionary<string, WebEditorTextStyle> DocumentParagraphStyles { get; set; }

    /// <summary>
    /// Gets or sets the table styles list provided by the document.
    /// </summary>
    public Dictionary<string, WebEditorTableStyle> DocumentTableStyles { get; set; }

    /// <summary>
    /// Gets or sets the table styles list provided by the document.
    /// </summary>
    public Dictionary<string, RichTextBoxTableStyle> RichTextBoxTableStyles { get; set; }

    /// <summary>
    /// Gets or sets the text styles list provided by the document.
    /// </summary>
    public Dictionary<string, RichTextBoxStyle> RichTextBoxTextStyles { get; set; }

    /// <summary>
    /// Gets the combined list of character styles and paragraph styles.
    /// </summary>
    public Dictionary<string, RichTextBoxStyle> RichTextStyles {
      // Rebuilds the cache only when it does not exist yet or its count differs from
      // RichTextBoxTextStyles. For example, when AddNewStyle grows the source from 3 entries to 4,
      // the next read clears the cache and copies all 4. Within this class, entries are only added
      // through AddRichTextBoxTextStyle, which never replaces a key, so growth in the count is
      // what reveals new styles.
      get {
        if (this.currentRichTextStyles == null || this.currentRichTextStyles.Count != this.RichTextBoxTextStyles.Count) {
          if (this.currentRichTextStyles != null) {
            this.currentRichTextStyles.Clear();
          } else {
            this.currentRichTextStyles = new Dictionary<string, RichTextBoxStyle>();
          }

          // Copying from a single dictionary keeps the keys unique, so Add cannot throw here after
          // the Clear above.
          foreach (KeyValuePair<string, RichTextBoxStyle> kvp in this.RichTextBoxTextStyles) {
            this.currentRichTextStyles.Add(kvp.Key, kvp.Value);
          }
        }

        return this.currentRichTextStyles;
      }
    }

    /// <summary>
    /// Gets the table styles list composed from the document tableStyles.
    /// </summary>
    public Dictionary<string, RichTextBoxTableStyle> RichTableStyles {
      // Same count-based rebuild as RichTextStyles, applied to table styles.
      // AddRichTextBoxTableStyle only ever adds new keys.
      get {
        if (this.currentRichTableStyles == null || this.currentRichTableStyles.Count != this.RichTextBoxTableStyles.Count) {
          if (this.currentRichTableStyles != null) {
            this.currentRichTableStyles.Clear();
          } else {
            this.currentRichTableStyles = new Dictionary<string, RichTextBoxTableStyle>();
          }

          foreach (KeyValuePair<string, RichTextBoxTableStyle> kvp in this.RichTextBoxTableStyles) {
            this.currentRichTableStyles.Add(kvp.Key, kvp.Value);
          }
        }

        return this.currentRichTableStyles;
      }
    }

    /// <summary>
    /// Gets or sets the Dictionary of embbeded fonts and their representation inside the RichTextBox.
    /// </summary>
    public Dictionary<string, FontSource> DocumentEmbeddedFonts { get; set; }

    /// <summary>
    /// Gets or sets a List of Stream arrays that represent the list of fonts stream provided by the document.
    /// </summary>
    public List<Stream> DocumentFontsStreams { get; set; }

    /// <summary>
    /// Gets or sets the collection of <see cref="WebEditorLayer"/> items of the document.
    /// </summary>
    public ObservableCollection<WebEditorLayer> DocumentLayersObservable { get; set; }

    /// <summary>
    /// Gets or sets selected paragraph or character style from the content.
    /// </summary>
    public string StylesToolboxSelectedDocumentStyle { get; set; }

    /// <summary>
    /// Gets or sets a stack of operation groups indexed by the page viwed.
    /// </summary>
    public Dictionary<Guid, Stack<List<WebEditorUndoRedoOperation<WebEditorItem>>>> UndoOperations { get; set; }

    /// <summary>
    /// Gets or sets a stack of operation groups indexed by the page viwed.
    /// </summary>
    public Dictionary<Guid, Stack<List<WebEditorUndoRedoOperation<WebEditorItem>>>> RedoOperations { get; set; }

    /// <summary>
    /// Gets or sets the ID of the last undo operation at the time of the last save, indexed by page.
    /// </summary>
    public Dictionary<Guid, Guid> SavedUndoIDs { get; set; }

    /// <summary>
    /// Gets the localized texts for the current application type.
    /// </summary>
    public Dictionary<string, string> Localization {
      get {
        // Casts the root visual to ILocalizableRoot, so the cast throws if the root does not
        // implement it. Returns null when there are no texts for AppType, so callers that index
        // the result need AppType to be present.
        if (((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(AppType)) {
          return ((ILocalizableRoot)Application.Current.RootVisual).Localizations[AppType];
        }

        return null;
      }
    }

    #endregion PropertyImplementation

    #region Events

    /// <summary>
    /// Occurs when stock images tree is requested.
    /// </summary>
    public event OnStockImagesTreeRequested StockImagesTreeRequested;
    /// <summary>
    /// Occurs when library item tree is requested.
    /// </summary>
    public event OnLibraryTreeRequested LibraryTreeRequested;
    
    /// <summary>
    /// Occurs when the selected item is changed inside the document editor.
    /// </summary>
    public event OnSelectedItemChanged SelectedItemChanged;

    /// <summary>
    /// Occurs when the selected tool is changed inside the document editor.
    /// </summary>
    public event OnSelectedToolChanged SelectedToolChanged;

    /// <summary>
    /// Occurs when the selected item is deselected inside the document editor.
    /// </summary>
    public event OnItemDeselected ItemDeselected;

    /// <summary>
    /// Occurs when snippet is requested.
    /// </summary>
    public event OnSnippetRequested SnippetRequested;

    /// <summary>
    /// Occurs when snippet should be refreshed.
    /// </summary>
    public event OnSnippetRefreshed SnippetRefreshed;

    /// <summary>
    /// Occurs when toolbar is requested.
    /// </summary>
    public event OnToolbarRequested ToolbarRequested;

    /// <summary>
    /// Occurs when project manager is being invoked.
    /// </summary>
    public event OnViewProjectManager OpenProjectManager;

    /// <summary>
    /// Occurs when document node is requested.
    /// </summary>
    public event OnDocumentNodeRequested DocumentNodeRequested;

    /// <summary>
    /// Occurs when the selected text box is changed.
    /// </summary>
    public event OnSelectedWebEditorTextBoxChanged SelectedWebEditorTextBoxChanged;

    #endregion Events

    #region ConstructorAndHelpers

    /// <summary>
    /// Creates every collection up front, so that the Generate, Add and Select methods can run
    /// without null checks. The undo and redo dictionaries start empty with room for 50 pages; that
    /// number is an initial capacity, not a limit. A page's stacks are created lazily by
    /// AddUndoOperation and InitiateUndo.
    /// </summary>
    public WebEditorCore(DocumentEditor documentEditorHost) {
      this.UCDocumentEditorHost = documentEditorHost;
      this.UndoOperations = new Dictionary<Guid, Stack<List<WebEditorUndoRedoOperation<WebEditorItem>>>>(50);
      this.RedoOperations = new Dictionary<Guid, Stack<List<WebEditorUndoRedoOperation<WebEditorItem>>>>(50);
      this.SavedUndoIDs = new Dictionary<Guid, Guid>();
      this.DocumentLayersObservable = new ObservableCollection<WebEditorLayer>();
      this.DocumentParagraphStyles = new Dictionary<string, WebEditorTextStyle>();
      this.DocumentColors = new Dictionary<string, WebEditorSwatch>();
      this.DocumentCharacterStyles = new Dictionary<string, WebEditorTextStyle>();
      this.DocumentTableStyles = new Dictionary<string, WebEditorTableStyle>();
      this.DocumentEmbeddedFonts = new Dictionary<string, FontSource>();
      this.DocumentFontsStreams = new List<Stream>();
      this.RichTextBoxTextStyles = new Dictionary<string, RichTextBoxStyle>();
      this.RichTextBoxTableStyles = new Dictionary<string, RichTextBoxTableStyle>();
      this.SelectedItems = new List<WebEditorItem>();
      this.toolBoxRequestors = new Dictionary<string, IToolBox>();
      this.DefaultMaxItemSize = 10000;
    }

    /// <summary>
    /// Set only by the constructor. Almost every method reaches the document, pages and canvas
    /// through it.
    /// </summary>
    private DocumentEditor UCDocumentEditorHost { get; set; }

    #endregion ConstructorAndHelpers

    #region Methods

    /// <summary>
    /// Goes to the Project Manager.
    /// </summary>
    public void GoToPm(Guid pageId, string language) {
      // Only raises OpenProjectManager with the page and language, and does nothing when no
      // handler is attached.
      if (this.OpenProjectManager != null) {
        this.OpenProjectManager(pageId, language);
      }
    }

    /// <summary>
    /// Stores the toolbox before raising the event, so a handler that delivers the tree at once
    /// still finds the requester. Sends the open document's ID with the node to preselect.
    /// </summary>
    public void RequestStockImagesTree(IToolBox toolbox, Guid selectedNodeId) {
      this.toolBoxRequestors["RequestStockImagesTree"] = toolbox;
      if (this.StockImagesTreeRequested != null) {
        this.StockImagesTreeRequested(this.UCDocumentEditorHost.Document.ID, selectedNodeId);
      }
    }

    /// <summary>
    /// Keeps the tree on the core so every toolbox shares the same node expansion. Only the most
    /// recent requester is rebuilt; with no requester the tree is just stored.
    /// </summary>
    public void DeliverStockImagesTree(PrintTree tree) {
      this.StockImagesTree = tree;
      if (this.toolBoxRequestors.ContainsKey("RequestStockImagesTree") && this.toolBoxRequestors["RequestStockImagesTree"] != null) {
        this.toolBoxRequestors["RequestStockImagesTree"].Reconstruct(this);
      }
    }

    /// <summary>
    /// Same pattern as RequestStockImagesTree, under its own key, so a library request does not
    /// overwrite the stock images requester.
    /// </summary>
    public void RequestLibraryTree(IToolBox toolbox, Guid selectedNodeId) {
      this.toolBoxRequestors["RequestLibraryTree"] = toolbox;
      if (this.LibraryTreeRequested != null) {
        this.LibraryTreeRequested(this.UCDocumentEditorHost.Document.ID, selectedNodeId);
      }
    }

    /// <summary>
    /// Stores the shared library tree and rebuilds only the toolbox that last requested it.
    /// </summary>
    public void DeliverLibraryTree(PrintTree tree) {
      this.LibraryTree = tree;
      if (this.toolBoxRequestors.ContainsKey("RequestLibraryTree") && this.toolBoxRequestors["RequestLibraryTree"] != null) {
        this.toolBoxRequestors["RequestLibraryTree"].Reconstruct(this);
      }
    }

    /// <summary>
    /// Registers the page structure toolbox under "RequestActivePage".
    /// ReconstructPageStructureToolBox rebuilds it after snippet, note, data item and save changes.
    /// </summary>
    public void SetPageStructureToolBox(IToolBox toolbox) {
      this.toolBoxRequestors["RequestActivePage"] = toolbox;
    }

    /// <summary>
    /// Does nothing until SetPageStructureToolBox has registered a toolbox.
    /// </summary>
    public void ReconstructPageStructureToolBox() {
      if (this.toolBoxRequestors.ContainsKey("RequestActivePage") && this.toolBoxRequestors["RequestActivePage"] != null) {
        this.toolBoxRequestors["RequestActivePage"].Reconstruct(this);
      }
    }

    /// <summary>
    /// Registers the layers toolbox that ReconstructDocumentLayersToolBox rebuilds, for example
    /// after adding a snippet creates new layers.
    /// </summary>
    public void SetDocumentLayersToolBox(IToolBox toolbox) {
      this.toolBoxRequestors["RequestLayers"] = toolbox;
    }

    public void ReconstructDocumentLayersToolBox() {
      if (this.toolBoxRequestors.ContainsKey("RequestLayers") && this.toolBoxRequestors["RequestLayers"] != null) {
        this.toolBoxRequestors["RequestLayers"].Reconstruct(this);
      }
    }

    /// <summary>
    /// Only raises DocumentNodeRequested. The answer comes back through DeliverDocumentNode.
    /// </summary>
    public void RequestDocumentNode(Guid documentId, string language) {
      if (this.DocumentNodeRequested != null) {
        this.DocumentNodeRequested(documentId, language);
      }
    }

    /// <summary>
    /// Stores the node first, because the host's DeliverDocumentNode takes no argument and can only
    /// find the node through this property.
    /// </summary>
    public void DeliverDocumentNode(PrintTreeNode documentNode) {
      this.DocumentNode = documentNode;
      this.UCDocumentEditorHost.DeliverDocumentNode();
    }

    /// <summary>
    /// Records the requester before raising the event, like the tree requests, so a synchronous
    /// delivery reaches it.
    /// </summary>
    public void RequestToolbar(IToolBox toolbox, PrintToolbar type) {
      this.toolBoxRequestors["RequestToolbar"] = toolbox;
      if (this.ToolbarRequested != null) {
        this.ToolbarRequested(type);
      }
    }

    /// <summary>
    /// Hands the toolbar to BuildToolbar rather than Reconstruct. With no requester registered the
    /// toolbar is dropped.
    /// </summary>
    public void DeliverToolbar(PrintToolBarItem toolbar) {
      if (this.toolBoxRequestors.ContainsKey("RequestToolbar") && this.toolBoxRequestors["RequestToolbar"] != null) {
        this.toolBoxRequestors["RequestToolbar"].BuildToolbar(toolbar);
      }
    }

    /// <summary>
    /// Requests the snippet.
    /// </summary>
    /// <param name="offset">The offset.</param>
    /// <param name="snippetId">The snippet id.</param>
    public void RequestSnippet(Point offset, Guid snippetId) {
      // The offset travels out with the request and comes back in DeliverSnippet, where it places
      // the snippet. The document's language is added so the snippet can be fetched in that
      // language.
      if (this.SnippetRequested != null) {
        this.SnippetRequested(offset, snippetId, this.UCDocumentEditorHost.Document.Language);
      }
    }

    /// <summary>
    /// Delivers the snippet.
    /// </summary>
    /// <param name="offset">The offset.</param>
    /// <param name="snippet">The snippet.</param>
    public void DeliverSnippet(Point offset, PrintWebEditorItem snippet) {
      // Grants every permission flag on the snippet tree before it is added, so its items can be
      // selected and edited.
      this.ActivateSnippet(snippet);
      // The argument order built here, [0] snippet, [1] hosted items, [2] item state, is the
      // layout that UpdateOperationStackAfterSave and UndoRedoActionInverter read by index.
      WebEditorUndoRedoOperation<WebEditorItem> addSnippetOperation = new WebEditorUndoRedoOperation<WebEditorItem> {
        OperationType = WebEditorUndoRedoOperationType.AddSnippet,
        ManagedItem = this.UCDocumentEditorHost.ActivePage
      };
      addSnippetOperation.ValueArguments.Add(snippet);
      // The count is taken before adding, so that layers created while the snippet is placed can
      // be detected at the end.
      var currentLayersCount = this.DocumentLayersObservable.Count;
      this.UCDocumentEditorHost.ActivePage.AddSnippet(offset, snippet);
      // Each layer is assigned its own IsLocked and IsVisible values so those setters run again
      // after the snippet's items exist. The loop relies on the setters doing their work on every
      // assignment.
      foreach (var layer in this.DocumentLayersObservable) {
        layer.IsLocked = layer.IsLocked;
        layer.IsVisible = layer.IsVisible;
      }

      // The hosted items and the state are read only after AddSnippet, because the hosted elements
      // exist only from then on.
      addSnippetOperation.ValueArguments.Add(this.UCDocumentEditorHost.ActivePage.GetHostedItems(snippet));
      addSnippetOperation.ValueArguments.Add(snippet.ItemState);
      List<WebEditorUndoRedoOperation<WebEditorItem>> ops = new List<WebEditorUndoRedoOperation<WebEditorItem>> { addSnippetOperation };
      // Passing false marks this as a new action, so the page's redo stack is cleared.
      this.AddUndoOperation(ops, false);
      // Switching to the tool already in use deselects and reapplies hit-testability to every
      // hosted item, including the ones just added.
      this.SwitchTool(this.SelectedTool);
      this.ReconstructPageStructureToolBox();
      // The layers toolbox is rebuilt only when the snippet actually added layers.
      if (currentLayersCount != this.DocumentLayersObservable.Count) {
        this.ReconstructDocumentLayersToolBox();
      }
    }

    /// <summary>
    /// Sets five permission flags to true on the item and, recursively, on each entry of its Items.
    /// Images inside image frames are not visited here, unlike in SetItemState.
    /// </summary>
    public void ActivateSnippet(PrintWebEditorItem snippet) {
      snippet.AllowCreate = snippet.AllowDelete = snippet.AllowRead = snippet.AllowRename = snippet.AllowWrite = true;
      foreach (PrintWebEditorItem item in snippet.Items) {
        this.ActivateSnippet(item);
      }
    }

    /// <summary>
    /// Hands the refreshed snippet straight to the active page. No undo operation is recorded.
    /// </summary>
    public void RefreshSnippet(PrintWebEditorItem snippet) {
      this.UCDocumentEditorHost.ActivePage.RefreshSnippet(snippet);
    }

    /// <summary>
    /// The undo operation is recorded before anything is changed, so the state stored at [2] is the
    /// one the snippet had before deletion. The argument layout is the same as in DeliverSnippet.
    /// </summary>
    public void DeleteSnippet(PrintWebEditorItem snippet) {
      WebEditorUndoRedoOperation<WebEditorItem> deleteSnippetOperation = new WebEditorUndoRedoOperation<WebEditorItem> {
        OperationType = WebEditorUndoRedoOperationType.DeleteSnippet,
        ManagedItem = this.UCDocumentEditorHost.ActivePage
      };
      deleteSnippetOperation.ValueArguments.Add(snippet);
      deleteSnippetOperation.ValueArguments.Add(this.UCDocumentEditorHost.ActivePage.GetHostedItems(snippet));
      deleteSnippetOperation.ValueArguments.Add(snippet.ItemState);
      List<WebEditorUndoRedoOperation<WebEditorItem>> ops = new List<WebEditorUndoRedoOperation<WebEditorItem>> { deleteSnippetOperation };
      this.AddUndoOperation(ops, false);
      // Marks the whole subtree Deleted first and only then removes the hosted elements from the
      // page.
      this.SetItemState(snippet, PrintWebEditorItemState.Deleted);
      this.UCDocumentEditorHost.ActivePage.DeleteHostedItems(snippet);
      // Deselects because the selected item may be one of the elements just removed.
      this.DeselectItem();
      this.ReconstructPageStructureToolBox();
    }

    /// <summary>
    /// Sets the state on the item, the images of an image frame and all nested Items. The Type
    /// check and the type test must both hold before the frame's Images are visited.
    /// </summary>
    public void SetItemState(PrintWebEditorItem item, PrintWebEditorItemState state) {
      item.ItemState = state;
      if (item.Type == PrintWebEditorItemType.ImageFrame && item is PrintWebEditorImageFrame) {
        foreach (PrintWebEditorItem image in (item as PrintWebEditorImageFrame).Images) {
          this.SetItemState(image, state);
        }
      }

      foreach (PrintWebEditorItem subitem in item.Items) {
        this.SetItemState(subitem, state);
      }
    }

    /// <summary>
    /// A page is skipped only when the save status has an entry for it equal to -1; pages missing
    /// from the status map are treated as saved. For example, with statuses {A: 0, B: -1}, pages A
    /// and C are updated and B keeps its old IDs and saved marker. Both stacks are indexed
    /// directly, so each updated page needs undo and redo entries.
    /// </summary>
    public void UpdateDocumentAfterSave(Dictionary<Guid, Guid> insertedItemIDs, Dictionary<Guid, int> savePagesStatus) {
      foreach (WebEditorPage page in this.UCDocumentEditorHost.Pages) {
        if (!savePagesStatus.ContainsKey(page.ItemID) || savePagesStatus[page.ItemID] != -1) {
          page.UpdateInsertedItems(insertedItemIDs);
          this.UpdateOperationStackAfterSave(this.UndoOperations[page.ItemID], insertedItemIDs);
          this.UpdateOperationStackAfterSave(this.RedoOperations[page.ItemID], insertedItemIDs);
          // Records the top undo ID as the saved point, so IsPageChanged reports the page
          // unchanged until its undo stack moves again.
          this.SavedUndoIDs[page.ItemID] = this.GetUndoID(page.ItemID);
        }
      }

      this.ReconstructPageStructureToolBox();
    }

    /// <summary>
    /// Updates inserted items on the given page, but the stacks and saved marker of the active
    /// page, so the caller is expected to pass the active page.
    /// </summary>
    public void UpdateDocumentAfterSave(Dictionary<Guid, Guid> insertedItemIDs, WebEditorPage page) {
      page.UpdateInsertedItems(insertedItemIDs);
      this.UpdateOperationStackAfterSave(this.UndoOperations[this.ActivePage.ItemID], insertedItemIDs);
      this.UpdateOperationStackAfterSave(this.RedoOperations[this.ActivePage.ItemID], insertedItemIDs);
      this.SavedUndoIDs[this.ActivePage.ItemID] = this.GetUndoID(this.ActivePage.ItemID);
      this.ReconstructPageStructureToolBox();
    }

    /// <summary>
    /// Makes sure that the 'Text' and 'Sticky' paragraph styles are defined.
    /// </summary>
    public void InitStickyNotesStylesAndLayers() {
      // Matches "text" case-insensitively. SingleOrDefault throws when two paragraph styles share
      // that lowered name. A missing style is created through the host's MainCore, which puts it
      // into the style dictionaries and the rich text styles.
      PrintWebEditorTextStyle paragraphStyleText = this.UCDocumentEditorHost.Document.ParagraphStyles.SingleOrDefault(p => p.Name.ToLower() == "text");
      if (paragraphStyleText == null) {
        paragraphStyleText = new PrintWebEditorTextStyle {
          Bullets = false,
          Case = "Normal",
          EmbeddedFontsReference = string.Empty,
          FontColor = "Black",
          FontFamily = "Verdana",
          FontSize = 10.0d,
          FontStyle = "Regular",
          HorizontalAlignment = "left",
          LeftIndent = 0.0d,
          LetterSpacing = 0.0d,
          LineHeight = 12.0d,
          Name = "Text",
          Position = "Normal",
          RightIndent = 0.0d,
          Strikethrough = false,
          Type = PrintWebEditorTextStyleType.Paragraph,
          Underline = false
        };
        this.UCDocumentEditorHost.MainCore.AddNewStyle(paragraphStyleText, true);
      }

      // The same check for "Sticky", which new sticky notes reference in their content. This style
      // differs from "Text" only in its 12 point font size.
      PrintWebEditorTextStyle paragraphStyleSticky = this.UCDocumentEditorHost.Document.ParagraphStyles.SingleOrDefault(p => p.Name.ToLower() == "sticky");
      if (paragraphStyleSticky == null) {
        paragraphStyleSticky = new PrintWebEditorTextStyle {
          Bullets = false,
          Case = "Normal",
          EmbeddedFontsReference = string.Empty,
          FontColor = "Black",
          FontFamily = "Verdana",
          FontSize = 12.0d,
          FontStyle = "Regular",
          HorizontalAlignment = "left",
          LeftIndent = 0.0d,
          LetterSpacing = 0.0d,
          LineHeight = 12.0d,
          Name = "Sticky",
          Position = "Normal",
          RightIndent = 0.0d,
          Strikethrough = false,
          Type = PrintWebEditorTextStyleType.Paragraph,
          Underline = false
        };
        this.UCDocumentEditorHost.MainCore.AddNewStyle(paragraphStyleSticky, true);
      }
    }

    /// <summary>
    /// Adds the layers that were previously defined in the UI data source to the Layers ToolBox.
    /// </summary>
    /// <param name="sitecoreLayers">A list of all the items that represent layers</param>
    public void GenerateLayers(List<PrintWebEditorLayer> sitecoreLayers) {
      // Skips layers without a name and names that are already present (case-sensitive). Layers
      // loaded here go only into the observable collection, not into the document's Layers.
      foreach (var layer in sitecoreLayers) {
        if (!string.IsNullOrEmpty(layer.Name) && this.DocumentLayersObservable.SingleOrDefault(p => p.Name == layer.Name) == null) {
          this.DocumentLayersObservable.Add(new WebEditorLayer(layer));
        }
      }
      
      // Make sure the 'Default' and 'Notes' layers exist
      this.GetLayer("Default");
      // Makes sure "Notes", the layer new sticky notes use, exists. GetLayer creates a missing
      // layer through AddLayer, so it also lands in the document's Layers.
      this.GetLayer("Notes");
    }

    /// <summary>
    /// Adds the colors that were previously defined in the UI data source to the Colors ToolBox.
    /// </summary>
    /// <param name="swatchesList">A list of all the items that contain swatches</param>
    public void GenerateColors(List<PrintWebEditorSwatch> swatchesList) {
      // The first swatch with a given name wins, and later duplicates are ignored. "Transparent"
      // is added only when the document does not define it.
      foreach (PrintWebEditorSwatch swatch in swatchesList) {
        if (!this.DocumentColors.ContainsKey(swatch.Name)) {
          this.DocumentColors.Add(swatch.Name, new WebEditorSwatch(swatch));
        }
      }

      if (!this.DocumentColors.ContainsKey("Transparent")) {
        this.DocumentColors.Add("Transparent", new WebEditorSwatch { Name = "Transparent", RealColor = Colors.Transparent });
      }
    }

    /// <summary>
    /// Adds the character styles that were previously defined in the UI data source to the Styles ToolBox.
    /// </summary>
    /// <param name="stylesList">A list of all the items that contain Character styles</param>
    public void GenerateCharacterStyles(List<PrintWebEditorTextStyle> stylesList) {
      foreach (PrintWebEditorTextStyle style in stylesList) {
        // The key is the numeric value of the style type, an underscore and the name. For example,
        // a style whose Type converts to 0 and whose name is Body gets the key "0_Body".
        // AddNewStyle builds the same key, so both paths de-duplicate the same way.
        string sWebEditorTextStyleId = (int)style.Type + "_" + style.Name;
        if (!this.DocumentCharacterStyles.ContainsKey(sWebEditorTextStyleId)) {
          this.DocumentCharacterStyles.Add(sWebEditorTextStyleId, new WebEditorTextStyle(sWebEditorTextStyleId, style));
        }
      }
    }

    /// <summary>
    /// Adds the paragraph styles that were previously defined in the UI data source to the Styles ToolBox.
    /// </summary>
    /// <param name="stylesList">A list of all the items that contain Paragraph styles</param>
    public void GenerateParagraphStyles(List<PrintWebEditorTextStyle> stylesList) {
      // Same keying as the character styles, so a paragraph and a character style with the same
      // name get different keys whenever their type values differ.
      foreach (PrintWebEditorTextStyle style in stylesList) {
        string sWebEditorTextStyleId = (int)style.Type + "_" + style.Name;
        if (!this.DocumentParagraphStyles.ContainsKey(sWebEditorTextStyleId)) {
          this.DocumentParagraphStyles.Add(sWebEditorTextStyleId, new WebEditorTextStyle(sWebEditorTextStyleId, style));
        }
      }
    }

    /// <summary>
    /// Adds the table styles that were previously defined in the UI data source to the Styles ToolBox.
    /// </summary>
    /// <param name="stylesList">A list of all the items that contain Table styles</param>
    public void GenerateTableStyles(List<PrintWebEditorTableStyle> stylesList) {
      // Table styles follow the same key scheme. The first style seen for a key is kept.
      foreach (PrintWebEditorTableStyle style in stylesList) {
        string sWebEditorTableStyleId = ((int)style.Type) + "_" + style.Name;
        if (!this.DocumentTableStyles.ContainsKey(sWebEditorTableStyleId)) {
          this.DocumentTableStyles.Add(sWebEditorTableStyleId, new WebEditorTableStyle(sWebEditorTableStyleId, style));
        }
      }
    }

    /// <summary>
    /// Wraps each font's bytes in a MemoryStream. The stream is added to DocumentFontsStreams even
    /// when the key already exists, so ReleaseDocumentResources can close it. Any failure is
    /// swallowed, so one bad font does not stop the rest from loading.
    /// </summary>
    public void GenerateEmbeddedFonts(Dictionary<string, PrintWebEditorEmbbededFontSource> fontsDictionary) {
      foreach (var font in fontsDictionary) {
        try {
          Stream fontStream = new MemoryStream(font.Value.FontSource);
          if (!this.DocumentEmbeddedFonts.ContainsKey(font.Key)) {
            this.DocumentEmbeddedFonts.Add(font.Key, new FontSource(fontStream));
          }

          this.DocumentFontsStreams.Add(fontStream);
        } catch {
        }
      }
    }

    /// <summary>
    /// Character styles are converted first and paragraph styles second. AddRichTextBoxTextStyle
    /// skips keys it already has, so for the same key the earlier style wins. Colours and embedded
    /// fonts are looked up during conversion, so they must be generated beforehand.
    /// </summary>
    public void GenerateRichTextBoxTextStyles() {
      foreach (KeyValuePair<string, WebEditorTextStyle> textStyle in this.DocumentCharacterStyles) {
        this.AddRichTextBoxTextStyle(textStyle);
      }

      foreach (KeyValuePair<string, WebEditorTextStyle> paragraphStyle in this.DocumentParagraphStyles) {
        this.AddRichTextBoxTextStyle(paragraphStyle);
      }
    }

    /// <summary>
    /// Converts each document table style, taking border colours from DocumentColors, so the
    /// colours must be loaded first.
    /// </summary>
    public void GenerateRichTextBoxTableStyles() {
      foreach (KeyValuePair<string, WebEditorTableStyle> style in this.DocumentTableStyles) {
        this.AddRichTextBoxTableStyle(style);
      }
    }

    /// <summary>
    /// Adds a layer to the layers collection.
    /// </summary>
    /// <param name="layer">The Layer.</param>
    /// <returns>True if the layer is added and false if the layer already exists.</returns>
    public bool AddLayer(WebEditorLayer layer) {
      // Adds to the observable collection and to the document's Layers together, and returns false
      // without changes when a layer with the same name exists.
      if (this.DocumentLayersObservable.SingleOrDefault(p => p.Name == layer.Name) == null) {
        this.DocumentLayersObservable.Add(layer);
        this.UCDocumentEditorHost.Document.Layers.Add(layer.OriginalLayer);
        return true;
      }

      return false;
    }

    /// <summary>
    /// Adds a new character or paragraph style to the Styles ToolBox.
    /// </summary>
    /// <param name="newStyle">The style that will be added</param>
    /// <param name="persist">Whether the style should be persisted in the server</param>
    public void AddNewStyle(PrintWebEditorTextStyle newStyle, bool persist) {
      // Builds the same type-and-name key as the Generate methods. A type other than Paragraph or
      // Character matches neither case, yet the style is still added to RichTextBoxTextStyles
      // below.
      string sWebEditorTextStyleId = ((int)newStyle.Type) + "_" + newStyle.Name;
      WebEditorTextStyle wets = new WebEditorTextStyle(sWebEditorTextStyleId, newStyle);
      switch (newStyle.Type) {
        case PrintWebEditorTextStyleType.Paragraph:
          if (!this.DocumentParagraphStyles.ContainsKey(sWebEditorTextStyleId)) {
            this.DocumentParagraphStyles.Add(sWebEditorTextStyleId, wets);
          }
          break;
        case PrintWebEditorTextStyleType.Character:
          if (!this.DocumentCharacterStyles.ContainsKey(sWebEditorTextStyleId)) {
            this.DocumentCharacterStyles.Add(sWebEditorTextStyleId, wets);
          }
          break;
      }

      // An existing key is left untouched there, so adding a style twice keeps the first converted
      // version.
      this.AddRichTextBoxTextStyle(new KeyValuePair<string, WebEditorTextStyle>(sWebEditorTextStyleId, wets));
    }

    /// <summary>
    /// Adds a new sticky note.
    /// </summary>
    public void AddStickyNote() {
      // Returns silently on a page the user cannot write to, without recording any undo operation.
      if (!this.UCDocumentEditorHost.ActivePage.OriginalItem.AllowWrite) {
        return;
      }

      // The note starts in state New, 40 wide and 15 high at (30, 30), on the "Notes" layer, with
      // empty rich text that uses the "Sticky" paragraph style. The creator is the host's current
      // user.
      PrintWebEditorStickyNote stickyNote = new PrintWebEditorStickyNote {
        ID = Guid.NewGuid(),
        Name = "Note",
        Type = PrintWebEditorItemType.StickyNote,
        ItemState = PrintWebEditorItemState.New,
        IconPath = SkinManager.Icons["StickyIcon"].ToString(),
        Height = 15,
        Width = 40,
        X = 30,
        Y = 30,
        Background = "Yellow",
        LayerName = "Notes",
        AllowWrite = true,
        AllowDelete = true,
        ZIndex = 0,
        CreatedDate = DateTime.Now,
        Creator = this.UCDocumentEditorHost.CurrentUserName,
        Text = { Content = "<ParagraphStyle Style=\"Sticky\"></ParagraphStyle>", ContentType = PrintWebEditorContentType.RichText, AllowWrite = true, AllowDelete = true }
      };
      // Recorded as AddSnippet, so undo, redo and the post-save state update handle a note like a
      // snippet, with the same argument layout.
      WebEditorUndoRedoOperation<WebEditorItem> addNoteOperation = new WebEditorUndoRedoOperation<WebEditorItem> {
        OperationType = WebEditorUndoRedoOperationType.AddSnippet,
        ManagedItem = this.UCDocumentEditorHost.ActivePage,
      };

      addNoteOperation.ValueArguments.Add(stickyNote);
      // The note's hosted elements are read only after the page has added it.
      this.UCDocumentEditorHost.ActivePage.AddStickyNote(stickyNote);
      addNoteOperation.ValueArguments.Add(this.UCDocumentEditorHost.ActivePage.GetHostedItems(stickyNote));
      addNoteOperation.ValueArguments.Add(stickyNote.ItemState);
  
      List<WebEditorUndoRedoOperation<WebEditorItem>> ops = new List<WebEditorUndoRedoOperation<WebEditorItem>> { addNoteOperation };
      this.AddUndoOperation(ops, false);

      this.ReconstructPageStructureToolBox();
    }

    /// <summary>
    /// Prepares the document for saving or publishing.
    /// </summary>
    /// <param name="previewImage">Returns a byte array with a snapshot of the document.</param>
    public void PrepareForSavePublish(out byte[] previewImage) {
      // Deselects before the snapshot so that selection behaviors and the raised z-order are not
      // captured. Afterwards only the single SelectedItem is reselected; after a multi-selection
      // that value is null and nothing is reselected.
      WebEditorItem itemToReselect = this.SelectedItem;
      this.DeselectItem();
      this.PrepareForSavePublish();
      // Renders the main canvas at half scale in both directions. The pixels are packed by
      // WriteableBitmapToByteArray.
      WriteableBitmap wb = new WriteableBitmap(this.UCDocumentEditorHost.cnvMain, new ScaleTransform { ScaleX = 0.5d, ScaleY = 0.5d });
      previewImage = this.WriteableBitmapToByteArray(wb);
      this.SelectItem(itemToReselect, false);
    }

    /// <summary>
    /// Prepares the document for saving or publishing.
    /// </summary>
    public void PrepareForSavePublish() {
      // Walks every page tree so each item runs its save preparations, parents before children.
      foreach (WebEditorPage page in this.UCDocumentEditorHost.Pages) {
        this.PreperationCrawler(page);
      }
    }

    /// <summary>
    /// Prepares a specific page for saving or publishing.
    /// </summary>
    public void PrepareForSavePublish(WebEditorPage page) {
      // Prepares a single page tree, the same walk as above for one page.
      this.PreperationCrawler(page);
    }

    /// <summary>
    /// Used to associate a new data item to a certain web editor item(snippet).
    /// </summary>
    /// <param name="treeNode">The current node input. For the moment only work with data sources</param>
    public void ChangeDataItem(PrintTreeNode treeNode) {
      // Works only for tree nodes of item type, with a structure item selected and a page active;
      // in every other case it returns without effect.
      if (treeNode.NodeType != TreeNodeType.Item || this.SelectedStructureItem == null || this.UCDocumentEditorHost.ActivePage == null) {
        return;
      }

      PrintWebEditorItem parentItem = null;
      // Finds the top-level page item that owns the change. A snippet is matched by ID among the
      // page's top-level items. Documents, pages and sticky notes have no owner. Any other item
      // type is looked for in the direct Items of each top-level item, one level deep only, and
      // the first container found wins.
      switch (this.SelectedStructureItem.Type) {
        case PrintWebEditorItemType.Snippet:
          parentItem = this.UCDocumentEditorHost.ActivePage.OriginalItem.Items.SingleOrDefault(h => h.ID == this.SelectedStructureItem.ID);
          break;
        case PrintWebEditorItemType.Document:
        case PrintWebEditorItemType.Page:
        case PrintWebEditorItemType.StickyNote:
          break;
        default:
          foreach (PrintWebEditorItem item in this.UCDocumentEditorHost.ActivePage.OriginalItem.Items) {
            if (item.Items.Contains(this.SelectedStructureItem)) {
              parentItem = item;
              break;
            }
          }
          break;
      }

      // Nothing is changed or recorded when no owner was found or the owner is not writable.
      if (parentItem != null && parentItem.AllowWrite) {
        WebEditorUndoRedoOperation<WebEditorItem> changeDataItem = new WebEditorUndoRedoOperation<WebEditorItem> {
          OperationType = WebEditorUndoRedoOperationType.ChangeDataItem,
          ManagedItem = this.UCDocumentEditorHost.ActivePage
        };

        // Maps each item key to its current data item, the value restored on undo.
        var currentDataItemIDs = new Dictionary<Guid, Guid>();

        // Maps each item key to the data item it should get, the value applied now and on redo.
        var newDataItemIDs = new Dictionary<Guid, Guid>();

        // Maps master IDs to instance IDs for items still in state New, so the keys can be moved
        // to saved IDs after a save.
        var itemIDs = new Dictionary<Guid, Guid>();

        this.CollectDataItems(parentItem, treeNode.ID, currentDataItemIDs, newDataItemIDs, itemIDs);
        // For an unsaved owner the master ID is the key, and its DataItemID is cleared on the item
        // itself.
        Guid itemID = parentItem.ID;
        if (parentItem.ItemState == PrintWebEditorItemState.New) {
          itemID = parentItem.MasterItemID;
          parentItem.DataItemID = Guid.Empty;
        }

        // Overwrites the owner's own entry, while its descendants keep the tree node's ID from
        // CollectDataItems.
        newDataItemIDs[itemID] = Guid.Empty;
        // Argument order [0] owner, [1] current, [2] new, [3] master-to-instance map, as read by
        // UpdateOperationStackAfterSave and UndoRedoActionInverter.
        changeDataItem.ValueArguments.Add(parentItem);
        changeDataItem.ValueArguments.Add(currentDataItemIDs);
        changeDataItem.ValueArguments.Add(newDataItemIDs);
        changeDataItem.ValueArguments.Add(itemIDs);
        List<WebEditorUndoRedoOperation<WebEditorItem>> operations = new List<WebEditorUndoRedoOperation<WebEditorItem>> { changeDataItem };
        this.AddUndoOperation(operations, false);
        // Applied after the undo operation is stored, so the recorded current values are the ones
        // from before the change.
        this.SetDataItem(parentItem, newDataItemIDs, itemIDs);
        this.ReconstructPageStructureToolBox();
      }
    }

    /// <summary>
    /// Collects the data items that will be modified.
    /// </summary>
    /// <param name="snippetItem">The snippet item.</param>
    /// <param name="dataItemId">The data item id.</param>
    /// <param name="currentDataItemIds">The current data item ids.</param>
    /// <param name="newDataItemIds">The new data item ids.</param>
    /// <param name="itemIds">The item ids.</param>
    private void CollectDataItems(PrintWebEditorItem snippetItem, Guid dataItemId, Dictionary<Guid, Guid> currentDataItemIds, Dictionary<Guid, Guid> newDataItemIds, Dictionary<Guid, Guid> itemIds) {
      // Unsaved items are keyed by MasterItemID and recorded in itemIds. Items that are not
      // writable are left out of both data maps, but their children are still visited.
      // Dictionary.Add throws when two items produce the same key.
      Guid itemID = snippetItem.ID;
      if (snippetItem.ItemState == PrintWebEditorItemState.New) {
        itemID = snippetItem.MasterItemID;
        itemIds.Add(snippetItem.MasterItemID, snippetItem.ID);
      }

      if (snippetItem.AllowWrite) {
        currentDataItemIds.Add(itemID, snippetItem.DataItemID);
        newDataItemIds.Add(itemID, dataItemId);
      }

      // Both the images of an image frame and its Items are visited, matching the traversal in
      // SetItemState.
      if (snippetItem.Type == PrintWebEditorItemType.ImageFrame && snippetItem is PrintWebEditorImageFrame) {
        foreach (PrintWebEditorItem image in (snippetItem as PrintWebEditorImageFrame).Images) {
          this.CollectDataItems(image, dataItemId, currentDataItemIds, newDataItemIds, itemIds);
        }
      }

      foreach (PrintWebEditorItem item in snippetItem.Items) {
        this.CollectDataItems(item, dataItemId, currentDataItemIds, newDataItemIds, itemIds);
      }
    }

    /// <summary>
    /// Sets the new data items.
    /// </summary>
    /// <param name="snippet">The snippet.</param>
    /// <param name="dataItemIds">The data item ids.</param>
    /// <param name="snippetItemIds">The snippet item ids.</param>
    public void SetDataItem(PrintWebEditorItem snippet, Dictionary<Guid, Guid> dataItemIds, Dictionary<Guid, Guid> snippetItemIds) {
      // Raises SnippetRefreshed only for snippets, with the master ID for unsaved ones. The event
      // is invoked without a null check, so a handler has to be attached before this runs for a
      // snippet.
      Guid masterID = snippet.ItemState == PrintWebEditorItemState.New ? snippet.MasterItemID : snippet.ID;
      if (snippet.Type == PrintWebEditorItemType.Snippet) {
        this.SnippetRefreshed(masterID, this.UCDocumentEditorHost.Document.Language, dataItemIds, snippetItemIds);
      }
    }

    /// <summary>
    /// Handles the images sent from the toolBox.
    /// </summary>
    /// <param name="imageToSet">The new image received from ToolBox</param>
    public void ChangeImage(ImageTreeNode imageToSet) {
      // Does nothing without a selection.
      if (this.SelectedItem == null) {
        return;
      }

      WebEditorItem itemToModify = this.SelectedItem;
      bool assignDataItem = false;
      // Only images and image frames are checked for AllowAssignDataItem. When it is set, an error
      // message is shown and the image is left unchanged.
      if (this.SelectedItem.Type == PrintWebEditorItemType.ImageFrame || this.SelectedItem.Type == PrintWebEditorItemType.Image) {
        assignDataItem = this.SelectedItem.OriginalItem.AllowAssignDataItem;
      }

      if (assignDataItem) {
        MessageBoxControl.Show(this.Localization["/Captions/Error"], this.Localization["/Messages/Editor Control/Cannot Assign Image"], this.UCDocumentEditorHost, MessageBoxType.Error, this.AppType);
        return;
      }

      // For a frame, the change goes to its first hosted element. The as-cast yields null when
      // that element is not a WebEditorImage, and then nothing happens.
      if (this.SelectedItem.Type == PrintWebEditorItemType.ImageFrame && this.SelectedItem.HostedItems.Count > 0) {
        itemToModify = this.SelectedItem.HostedItems[0] as WebEditorImage;
      }

      // Check if we have an image selected
      if (itemToModify != null && itemToModify.Type == PrintWebEditorItemType.Image) {
        // Captures the current image source, reference and original size so that undo can put them
        // back.
        ImageTreeNode oldImage = new ImageTreeNode {
          HighResFilePath = (itemToModify.OriginalItem as PrintWebEditorImage).HighResSrc,
          LowResFilePath = (itemToModify.OriginalItem as PrintWebEditorImage).LowResSrc,
          ID = (itemToModify.OriginalItem as PrintWebEditorImage).MediaReference,
          HightResUrl = (itemToModify.OriginalItem as PrintWebEditorImage).HighResUrl,
          LowResUrl = (itemToModify.OriginalItem as PrintWebEditorImage).LowResUrl,
          OriginalWidth = (int)itemToModify.OriginalItem.OriginalWidth,
          OriginalHeight = (int)itemToModify.OriginalItem.OriginalHeight
        };

        // Arguments [0] width, [1] height, [2] old image, the same layout UndoRedoActionInverter
        // builds for ChangeImage.
        WebEditorUndoRedoOperation<WebEditorItem> undoOperation = new WebEditorUndoRedoOperation<WebEditorItem> {
          OperationType = WebEditorUndoRedoOperationType.ChangeImage,
          ManagedItem = itemToModify
        };

        undoOperation.ValueArguments.Add(itemToModify.Width);
        undoOperation.ValueArguments.Add(itemToModify.Height);
        undoOperation.ValueArguments.Add(oldImage);
        List<WebEditorUndoRedoOperation<WebEditorItem>> ops = new List<WebEditorUndoRedoOperation<WebEditorItem>> { undoOperation };
        this.AddUndoOperation(ops, false);
        (itemToModify as WebEditorImage).ChangeImage(imageToSet);
      }
    }

    /// <summary>
    /// Passes the alignment to the selected item and records no undo operation.
    /// </summary>
    public void ChangeAlignement(Alignment alignment) {
      if (this.SelectedItem != null) {
        this.SelectedItem.ChangeAlignment(alignment);
      }
    }

    /// <summary>
    /// Changes the color of the selected item background to the selected swatch.
    /// </summary>
    /// <param name="newColor">The new color.</param>
    public void ChangeItemColor(WebEditorSwatch newColor) {
      // ChangeBackGroundColor returns the previous colour name. A null return records no undo
      // operation.
      if (this.SelectedItem != null) {
        string oldColor = this.SelectedItem.ChangeBackGroundColor(newColor);
        if (oldColor != null) {
          WebEditorUndoRedoOperation<WebEditorItem> undoOperation = new WebEditorUndoRedoOperation<WebEditorItem> {
            OperationType = WebEditorUndoRedoOperationType.ChangeBackground,
            ManagedItem = this.SelectedItem
          };

          // A previous value that parses to a colour with any non-zero channel is stored as an
          // ad-hoc swatch named by that raw value. Otherwise an empty, "None" or unknown name
          // becomes a transparent "None" swatch, and a known name becomes the document's own
          // swatch. UndoRedoActionInverter repeats the same three-way choice.
          Color oldColorValue = ColorReflector.HexColor(oldColor);
          if (oldColorValue.A != 0 || oldColorValue.R != 0 || oldColorValue.G != 0 || oldColorValue.B != 0) {
            WebEditorSwatch oldSwatch = new WebEditorSwatch {
              Name = oldColor,
              RealColor = oldColorValue
            };
            undoOperation.ValueArguments.Add(oldSwatch);
          } else if (!this.DocumentColors.ContainsKey(oldColor) || oldColor == string.Empty || oldColor == "None") {
            var transparentColor = new WebEditorSwatch {
              Name = "None",
              RealColor = Colors.Transparent
            };
            undoOperation.ValueArguments.Add(transparentColor);
          } else {
            undoOperation.ValueArguments.Add(this.DocumentColors[oldColor]);
          }


          List<WebEditorUndoRedoOperation<WebEditorItem>> ops = new List<WebEditorUndoRedoOperation<WebEditorItem>> { undoOperation };
          // Pushed through the host's MainCore rather than this instance directly.
          this.UCDocumentEditorHost.MainCore.AddUndoOperation(ops, false);
        }
      }
    }

    /// <summary>
    /// Removes the item.
    /// </summary>
    /// <param name="itemToRemove">The item to remove.</param>
    public void RemoveItem(WebEditorItem itemToRemove) {
      // Deselects first so no behaviors stay on the element being detached. The element is removed
      // from its parent container, and its model is removed from the top-level Items of every
      // document page that has the same ID. No undo operation is recorded.
      this.DeselectItem();
      itemToRemove.ParentContainer.RemoveHostedItem(itemToRemove);
      foreach (PrintWebEditorPage page in this.UCDocumentEditorHost.Document.Pages) {
        var foundItemToRemove = page.Items.SingleOrDefault(p => p.ID == itemToRemove.OriginalItem.ID);
        if (foundItemToRemove != null) {
          page.Items.Remove(foundItemToRemove);
          this.ReconstructPageStructureToolBox();
        }
      }
    }

    /// <summary>
    /// Selects items with the specified IDs.
    /// </summary>
    /// <param name="itemIDs">The list of IDs.</param>
    public void SelectItems(List<Guid> itemIDs) {
      // Looks only among the active page's hosted elements that can be selected. Each element is
      // cast to WebEditorItem and then read, so every hosted element there must be one.
      List<WebEditorItem> itemsToSelect = this.UCDocumentEditorHost.ActivePage.HostedItems.Select(o => o as WebEditorItem).Where(h => itemIDs.Contains(h.ItemID) && h.CanSelect).ToList();
      this.SelectItems(itemsToSelect);
    }

    /// <summary>
    /// Selects a single item in the editor
    /// </summary>
    /// <param name="item">The item to select.</param>
    public void SelectItem(PrintWebEditorItem item) {
      // Takes the first element with the item's ID. When none matches, null is passed on, which
      // only clears the selection and raises SelectedItemChanged with null.
      var itemToSelect = this.UCDocumentEditorHost.ActivePage.HostedItems.Select(o => o as WebEditorItem).FirstOrDefault(h => h.ItemID == item.ID);
      this.SelectItem(itemToSelect, false);
    }

    /// <summary>
    /// Selects all the passed items.
    /// </summary>
    public void SelectItems(List<WebEditorItem> items) {
      // A null list is ignored, while an empty list still switches to the select tool and clears
      // the selection. SelectedItems is filled before any item is selected, so with two or more
      // items each SelectItem call sees the multi-selection, builds behaviors for a group and ends
      // with SelectedItem null.
      if (items != null) {
        this.SwitchTool(WebEditorSelectedTool.SelectTool);
        this.DeselectItem();

        this.SelectedItems.AddRange(items);

        foreach (WebEditorItem item in items) {
          this.SelectItem(item, true);
        }
      }
    }

    /// <summary>
    /// Selects the item.
    /// </summary>
    /// <param name="itemToSelect">The item to select and whether it's a multiple selection.</param>
    public void SelectItem(WebEditorItem itemToSelect, bool multipleSelect) {
      // A single selection replaces the current one; a multiple selection adds to it.
      if (!multipleSelect) {
        this.DeselectItem();
      }

      // Only items that can be selected and whose model is writable are selected. The selected
      // element is raised to one above the highest z-index on the active page, for example 6 when
      // the others sit at 0, 3 and 5. DeselectItem restores the stored ZIndex later.
      if (itemToSelect != null && itemToSelect.CanSelect && itemToSelect.OriginalItem.AllowWrite) {
        // Get the max Z-Index
        int maxZIndex = this.UCDocumentEditorHost.ActivePage.HostedItems.Count > 0 ? this.UCDocumentEditorHost.ActivePage.HostedItems.Max(o => Canvas.GetZIndex(o)) : 0;
        var selectedItem = itemToSelect;
        // With the image tool an image or QR code is selected itself and gets behaviors, while its
        // parent frame is raised and outlined with a fixed frame behavior. Clicking a frame
        // selects its first hosted element instead. A frame with no hosted element stays
        // unselected.
        if (this.SelectedTool == WebEditorSelectedTool.SelectImageTool) {
          if (selectedItem is WebEditorImage || selectedItem is WebEditorQrCode) {
            this.SelectedItem = itemToSelect;
            this.AddBehaviors(this.SelectedItem);
            Canvas.SetZIndex(itemToSelect.ParentContainer, maxZIndex + 1);
            if (Interaction.GetBehaviors(itemToSelect.ParentContainer).FirstOrDefault(o => o is ImageFrameBehavior) == null) {
              Interaction.GetBehaviors(itemToSelect.ParentContainer).Add(new ImageFrameBehavior { CanUpdatePosition = false });
              this.FramedItem = itemToSelect.ParentContainer;
            }
          } else if (selectedItem is WebEditorImageFrame && selectedItem.HostedItems.Count > 0) {
            this.SelectedItem = (selectedItem as WebEditorImageFrame).HostedItems[0] as WebEditorItem;
            this.AddBehaviors(this.SelectedItem);
            Canvas.SetZIndex(itemToSelect, maxZIndex + 1);
            if (Interaction.GetBehaviors(itemToSelect).FirstOrDefault(o => o is ImageFrameBehavior) == null) {
              Interaction.GetBehaviors(itemToSelect).Add(new ImageFrameBehavior { CanUpdatePosition = false });
              this.FramedItem = itemToSelect;
            }
          }
        } else if (this.SelectedTool == WebEditorSelectedTool.TextTool) {
          // The text tool accepts only text frames and sticky notes. They get a TextFrameBehavior
          // and no move or resize behaviors. A text frame whose rich text content is writable also
          // becomes the selected text box.
          if (selectedItem.Type == PrintWebEditorItemType.TextFrame || selectedItem.Type == PrintWebEditorItemType.StickyNote) {
            this.SelectedItem = itemToSelect;
            if (this.SelectedItem.Type == PrintWebEditorItemType.TextFrame && (this.SelectedItem.OriginalItem as PrintWebEditorTextFrame).Text.ContentType == PrintWebEditorContentType.RichText
              && (this.SelectedItem.OriginalItem as PrintWebEditorTextFrame).Text.AllowWrite) {
              this.ChangeSelectedRichTextBox(this.SelectedItem);
            }

            if (Interaction.GetBehaviors(itemToSelect).FirstOrDefault(o => o is TextFrameBehavior) == null) {
              Interaction.GetBehaviors(itemToSelect).Add(new TextFrameBehavior());
            }

            Canvas.SetZIndex(itemToSelect, maxZIndex + 1);
          }
        } else if (this.SelectedTool == WebEditorSelectedTool.SelectTool) {
          if (selectedItem is WebEditorImageFrame) {
            WebEditorItem image = (selectedItem as WebEditorImageFrame).HostedItems.FirstOrDefault() as WebEditorItem;
            this.SelectedItem = itemToSelect;
            if (!multipleSelect && image != null) {
              if (Interaction.GetBehaviors(image).FirstOrDefault(o => o is ImageFrameBehavior) == null) {
                Interaction.GetBehaviors(image).Add(new ImageFrameBehavior { CanUpdatePosition = true });
                this.FramedItem = image;
              }
            }
          } else if (selectedItem is WebEditorImage || selectedItem is WebEditorQrCode) {
            this.SelectedItem = itemToSelect.ParentContainer;
            if (!multipleSelect) {
              if (Interaction.GetBehaviors(itemToSelect).FirstOrDefault(o => o is ImageFrameBehavior) == null) {
                Interaction.GetBehaviors(itemToSelect).Add(new ImageFrameBehavior { CanUpdatePosition = true });
                this.FramedItem = itemToSelect;
              }
            }
          } else {
            this.SelectedItem = itemToSelect;
          }

          // Behaviors and z-index go to SelectedItem, which can be the parent frame rather than
          // the element that was clicked.
          this.AddBehaviors(this.SelectedItem);
          Canvas.SetZIndex(this.SelectedItem, maxZIndex + 1);
        }

        // In a multi-selection no single item stays selected, so handlers receive null.
        if (this.SelectedItems.Count > 1) {
          this.SelectedItem = null;
        }
      }

      // Raised on every call, even when nothing was selected.
      if (this.SelectedItemChanged != null) {
        this.SelectedItemChanged(this.SelectedItem);
      }
    }

    /// <summary>
    /// Deselects the item.
    /// </summary>
    public void DeselectItem() {
      // Detaches the selected text box and clears any text selection before removing behaviors,
      // and then restores the stored z-index. Images and QR codes also have their frame's z-index
      // restored.
      if (this.SelectedItem != null) {
        if (this.SelectedItem is WebEditorTextBox) {
          this.ChangeSelectedRichTextBox(null);
        }

        // The casts expect text frames to be WebEditorTextBox and sticky notes to be
        // WebEditorStickyNote; any other element type would leave a null here.
        if (this.SelectedItem.Type == PrintWebEditorItemType.TextFrame) {
          (this.SelectedItem as WebEditorTextBox).ClearTextSelection();
        }

        if (this.SelectedItem.Type == PrintWebEditorItemType.StickyNote) {
          (this.SelectedItem as WebEditorStickyNote).ClearTextSelection();
        }

        this.ClearBehaviors(this.SelectedItem);
        if (this.SelectedItem.Type == PrintWebEditorItemType.QRCode || this.SelectedItem.Type == PrintWebEditorItemType.Image) {
          Canvas.SetZIndex(this.SelectedItem.ParentContainer, this.SelectedItem.ParentContainer.ZIndex);
        }

        Canvas.SetZIndex(this.SelectedItem, this.SelectedItem.ZIndex);
        // SelectedItem is cleared before ItemDeselected is raised, so handlers receive null.
        this.SelectedItem = null;
        if (this.ItemDeselected != null) {
          this.ItemDeselected(this.SelectedItem);
        }
      }

      // Items of a multi-selection get their z-index restored and their behaviors removed one by
      // one. Only plain images also restore their frame here.
      this.SelectedItems.ForEach(target =>
      {
        if (target.Type == PrintWebEditorItemType.Image) {
          Canvas.SetZIndex(target.ParentContainer, target.ParentContainer.ZIndex);
        }

        Canvas.SetZIndex(target, target.ZIndex);
        this.ClearBehaviors(target);
      });

      this.SelectedItems.Clear();
    }

    /// <summary>
    /// Shows all the items from a certain layer
    /// </summary>
    /// <param name="layer">The layer with the items that should be shown</param>
    public void ShowLayer(WebEditorLayer layer) {
      // Deselects before the change so no selected item keeps its behaviors while its layer is
      // shown, hidden, locked or unlocked. The same applies to the three methods below.
      this.DeselectItem();
      layer.IsVisible = true;
    }

    /// <summary>
    /// Hides all the items from a certain layer
    /// </summary>
    /// <param name="layer">The layer with the items that should be hidden</param>
    public void HideLayer(WebEditorLayer layer) {
      // Only the layer's flag is set here; whatever acts on the layer's items is left to the
      // IsVisible setter.
      this.DeselectItem();
      layer.IsVisible = false;
    }

    /// <summary>
    /// Locks all the items from a certain layer
    /// </summary>
    /// <param name="layer">The layer with the items that should be locked</param>
    public void LockLayer(WebEditorLayer layer) {
      // Deselects first, then relies on the IsLocked setter to act on the layer's items.
      this.DeselectItem();
      layer.IsLocked = true;
    }

    /// <summary>
    /// Unlocks all the items from a certain layer
    /// </summary>
    /// <param name="layer">The layer with the items that should be unlocked</param>
    public void UnLockLayer(WebEditorLayer layer) {
      // Same order as LockLayer, with the flag cleared.
      this.DeselectItem();
      layer.IsLocked = false;
    }

    /// <summary>
    /// Gets a layer by name if it exists. If it doesn't exist, this function creates a new one
    /// </summary>
    /// <param name="layerName">The layer name</param>
    /// <returns>The found or newly created layer.</returns>
    public WebEditorLayer GetLayer(string layerName) {
      // A null or empty name falls back to "Default".
      if (string.IsNullOrEmpty(layerName)) {
        layerName = "Default";
      }

      WebEditorLayer resultLayer = this.DocumentLayersObservable.SingleOrDefault(p => p.Name == layerName);
      if (resultLayer == null) {
        // A new layer goes above the document's existing layers: with z-indexes 1, 2 and 4 it gets
        // 5, and with no layers it gets 1.
        int maxZIndex = 0;
        if (this.UCDocumentEditorHost.Document.Layers.Count > 0) {
          maxZIndex = this.UCDocumentEditorHost.Document.Layers.Max(o => o.ZIndex);
        }

        PrintWebEditorLayer newLayer = new PrintWebEditorLayer {
          Name = layerName,
          IsLocked = false,
          IsVisible = true,
          IsPrintable = true,
          ZIndex = maxZIndex + 1,
        };
        resultLayer = new WebEditorLayer(newLayer);
        // Cannot return false here, since the same name lookup just found nothing.
        this.AddLayer(resultLayer);
      }

      return resultLayer;
    }

    /// <summary>
    /// Get the undo tooltip based on the last operation.
    /// </summary>
    /// <returns>The undo operation tooltip.</returns>
    public string GetUndoToolTip() {
      // Lists every operation in the active page's undo stack, newest group first. The page must
      // already have an undo entry, or the lookup throws.
      return this.GetToolTip(this.UndoOperations[this.ActivePage.ItemID]);
    }

    /// <summary>
    /// Get the redo tooltip based on the last operation.
    /// </summary>
    /// <returns>The redo operation tooltip.</returns>
    public string GetRedoToolTip() {
      // Lists the active page's redo stack in the same way and has the same need for an existing
      // entry.
      return this.GetToolTip(this.RedoOperations[this.ActivePage.ItemID]);
    }

    /// <summary>
    /// With operationForRedo false the call is a new user action, which empties the active page's
    /// redo stack. The host's redo state is set with true, the value InitiateRedo passes once its
    /// stack is empty, and the undo state gets false, the opposite of what InitiateUndo passes when
    /// its stack empties.
    /// </summary>
    public void AddUndoOperation(List<WebEditorUndoRedoOperation<WebEditorItem>> undoOperations, bool operationForRedo) {
      if (!operationForRedo) {
        if (this.RedoOperations.ContainsKey(this.ActivePage.ItemID)) {
          this.RedoOperations[this.ActivePage.ItemID].Clear();
        }

        this.UCDocumentEditorHost.ChangeRedoState(true);
      }

      // The page's undo stack is created on first use.
      if (!this.UndoOperations.ContainsKey(this.ActivePage.ItemID)) {
        this.UndoOperations[this.ActivePage.ItemID] = new Stack<List<WebEditorUndoRedoOperation<WebEditorItem>>>();
      }

      this.UndoOperations[this.ActivePage.ItemID].Push(undoOperations);
      this.UCDocumentEditorHost.ChangeUndoState(false);
    }

    /// <summary>
    /// Initiates the undo operation.
    /// </summary>
    public void InitiateUndo() {
      // Deselects first, because undone operations may move or remove the selected item. The
      // active page needs an undo entry.
      this.DeselectItem();
      if (this.UndoOperations[this.ActivePage.ItemID].Count > 0) {
        var operationList = this.UndoOperations[this.ActivePage.ItemID].Pop();
        
        if (!this.RedoOperations.ContainsKey(this.ActivePage.ItemID)) { 
          this.RedoOperations[this.ActivePage.ItemID] = new Stack<List<WebEditorUndoRedoOperation<WebEditorItem>>>();
        }
        
        // The inverted copy must be built before the undo is applied, because it reads the item's
        // current values. For example, with an item moved from (10, 10) to (50, 20), the popped
        // group holds (10, 10), the copy records (50, 20) for redo, and then the manager restores
        // (10, 10).
        this.RedoOperations[this.ActivePage.ItemID].Push(this.UndoRedoActionInverter(operationList));
        this.UCDocumentEditorHost.ChangeRedoState(false);
        WebEditorUndoRedoOperationManager.UndoOperation(operationList);
      }

      // Checked even when nothing was popped, so an empty stack always sets the host's undo state.
      if (this.UndoOperations[this.ActivePage.ItemID].Count <= 0) {
        this.UCDocumentEditorHost.ChangeUndoState(true);
      }
    }

    /// <summary>
    /// Mirror of InitiateUndo. It indexes the redo stack directly, so the active page needs a redo
    /// entry.
    /// </summary>
    public void InitiateRedo() {
      this.DeselectItem();
      if (this.RedoOperations[this.ActivePage.ItemID].Count > 0) {
        var operationList = this.RedoOperations[this.ActivePage.ItemID].Pop();

        // Passing true keeps the remaining redo groups, and the copy records the current values
        // before the redo changes them.
        this.AddUndoOperation(this.UndoRedoActionInverter(operationList), true);
        this.UCDocumentEditorHost.ChangeUndoState(false);
        WebEditorUndoRedoOperationManager.UndoOperation(operationList, true);
      }

      if (this.RedoOperations[this.ActivePage.ItemID].Count <= 0) {
        this.UCDocumentEditorHost.ChangeRedoState(true);
      }
    }

    /// <summary>
    /// Returns the ID of the first operation in the top group. Guid.Empty is returned when the page
    /// has no stack, an empty stack or an empty top group. UndoRedoActionInverter copies IDs, so
    /// undoing and then redoing brings back the same top ID.
    /// </summary>
    public Guid GetUndoID(Guid pageID) {
      if (this.UndoOperations.ContainsKey(pageID) && this.UndoOperations[pageID] != null && this.UndoOperations[pageID].Count > 0) {
        var operationList = this.UndoOperations[pageID].Peek();
        
        if (operationList.Count > 0) {
          return operationList[0].ID;
        }
      }

      return Guid.Empty;
    }

    /// <summary>
    /// A null page counts as unchanged.
    /// </summary>
    public bool IsPageChanged(WebEditorPage page) {
      if (page == null) {
        return false;
      }

      // A page with no saved marker is compared as Guid.Empty, which GetUndoID also returns for an
      // empty history.
      Guid savedUndoID = Guid.Empty;
      if (this.SavedUndoIDs.ContainsKey(page.ItemID))
        savedUndoID = this.SavedUndoIDs[page.ItemID];

      // When the undo position matches the saved one, the page is still changed if a text box
      // reports TextChanged. For example: saved at top A, an edit pushes B and the page is
      // changed; undoing B brings A back to the top, and only text edits then count.
      if (savedUndoID == this.GetUndoID(page.ItemID)) {
        return page.HostedItems.FirstOrDefault(richtext => richtext is WebEditorTextBox && (richtext as WebEditorTextBox).TextChanged) != null;
      }

      return true;
    }

    /// <summary>
    /// Updates the Snap property in the behaviors.
    /// </summary>
    /// <param name="enabled">True if the snap behaviour is enabled, false otherwise.</param>
    public void UpdateSnapEnabled(bool enabled) {
      // Stores the flag for behaviors created later. The behaviors already attached are updated as
      // well, except under the text tool.
      this.Snap = enabled;
      if (this.SelectedTool != WebEditorSelectedTool.TextTool) {
        if (this.SelectedItem != null) {
          ResizeBehavior resizeBehavior = Interaction.GetBehaviors(this.SelectedItem).FirstOrDefault(o => o is ResizeBehavior) as ResizeBehavior;
          if (resizeBehavior != null) {
            resizeBehavior.IsSnapEnabled = enabled;
          }

          MoveBehavior moveBehavior = Interaction.GetBehaviors(this.SelectedItem).FirstOrDefault(o => o is MoveBehavior) as MoveBehavior;
          if (moveBehavior != null) {
            moveBehavior.IsSnapEnabled = enabled;
          }
        } else if (this.SelectedItems.Count > 1) {
          this.SelectedItems.ForEach(target =>
          {
            ResizeBehavior resizeBehavior = Interaction.GetBehaviors(target).FirstOrDefault(o => o is ResizeBehavior) as ResizeBehavior;
            if (resizeBehavior != null) {
              resizeBehavior.IsSnapEnabled = enabled;
            }

            MoveBehavior moveBehavior = Interaction.GetBehaviors(target).FirstOrDefault(o => o is MoveBehavior) as MoveBehavior;
            if (moveBehavior != null) {
              moveBehavior.IsSnapEnabled = enabled;
            }
          });
        }
      }
    }

    /// <summary>
    /// Updates the Snap Strength property in the behaviors.
    /// </summary>
    /// <param name="snapStrength">The new snap strength.</param>
    public void UpdateSnapStrength(double snapStrength) {
      // The strength is not stored on the core. Behaviors created later take SnapStrength from
      // their page.
      if (this.SelectedTool != WebEditorSelectedTool.TextTool) {
        if (this.SelectedItem != null) {
          ResizeBehavior resizeBehavior = Interaction.GetBehaviors(this.SelectedItem).FirstOrDefault(o => o is ResizeBehavior) as ResizeBehavior;
          if (resizeBehavior != null) {
            resizeBehavior.SnapStrength = snapStrength;
          }

          MoveBehavior moveBehavior = Interaction.GetBehaviors(this.SelectedItem).FirstOrDefault(o => o is MoveBehavior) as MoveBehavior;
          if (moveBehavior != null) {
            moveBehavior.SnapStrength = snapStrength;
          }
        } else if (this.SelectedItems.Count > 1) {
          this.SelectedItems.ForEach(target =>
          {
            ResizeBehavior resizeBehavior = Interaction.GetBehaviors(target).FirstOrDefault(o => o is ResizeBehavior) as ResizeBehavior;
            if (resizeBehavior != null) {
              resizeBehavior.SnapStrength = snapStrength;
            }

            MoveBehavior moveBehavior = Interaction.GetBehaviors(target).FirstOrDefault(o => o is MoveBehavior) as MoveBehavior;
            if (moveBehavior != null) {
              moveBehavior.SnapStrength = snapStrength;
            }
          });
        }
      }
    }

    /// <summary>
    /// Updates the snap coordinates when guides get changed.
    /// </summary>
    public void UpdateSnapCoordinates() {
      // Rebuilds the guide lists from each selected item's own page. This is needed because
      // behaviors keep the lists they were given when created.
      if (this.SelectedTool != WebEditorSelectedTool.TextTool) {
        if (this.SelectedItem != null) {
          ResizeBehavior resizeBehavior = Interaction.GetBehaviors(this.SelectedItem).FirstOrDefault(o => o is ResizeBehavior) as ResizeBehavior;
          if (resizeBehavior != null) {
            resizeBehavior.HorizontalSnapCoordinates = this.GenerateHorizontalSnapPoints((WebEditorPage)this.SelectedItem.Page);
            resizeBehavior.VerticalSnapCoordinates = this.GenerateVerticalSnapPoints((WebEditorPage)this.SelectedItem.Page);
          }

          MoveBehavior moveBehavior = Interaction.GetBehaviors(this.SelectedItem).FirstOrDefault(o => o is MoveBehavior) as MoveBehavior;
          if (moveBehavior != null) {
            moveBehavior.HorizontalSnapCoordinates = this.GenerateHorizontalSnapPoints((WebEditorPage)this.SelectedItem.Page);
            moveBehavior.VerticalSnapCoordinates = this.GenerateVerticalSnapPoints((WebEditorPage)this.SelectedItem.Page);
          }
        } else if (this.SelectedItems.Count > 1) {
          this.SelectedItems.ForEach(target =>
          {
            ResizeBehavior resizeBehavior = Interaction.GetBehaviors(target).FirstOrDefault(o => o is ResizeBehavior) as ResizeBehavior;
            if (resizeBehavior != null) {
              resizeBehavior.HorizontalSnapCoordinates = this.GenerateHorizontalSnapPoints((WebEditorPage)target.Page);
              resizeBehavior.VerticalSnapCoordinates = this.GenerateVerticalSnapPoints((WebEditorPage)target.Page);
            }

            MoveBehavior moveBehavior = Interaction.GetBehaviors(target).FirstOrDefault(o => o is MoveBehavior) as MoveBehavior;
            if (moveBehavior != null) {
              moveBehavior.HorizontalSnapCoordinates = this.GenerateHorizontalSnapPoints((WebEditorPage)target.Page);
              moveBehavior.VerticalSnapCoordinates = this.GenerateVerticalSnapPoints((WebEditorPage)target.Page);
            }
          });
        }
      }
    }

    /// <summary>
    /// Releases any kind of document resources.
    /// </summary>
    public void ReleaseDocumentResources() {
      // Closes each font stream and ignores failures, then clears fonts, undo and redo stacks and
      // saved markers. Styles, colours and layers are kept.
      foreach (Stream fontStream in this.DocumentFontsStreams) {
        try {
          fontStream.Close();
        } catch {
        }
      }

      this.DeselectItem();
      this.DocumentFontsStreams.Clear();
      this.DocumentEmbeddedFonts.Clear();
      this.UndoOperations.Clear();
      this.RedoOperations.Clear();
      this.SavedUndoIDs.Clear();
    }

    /// <summary>
    /// Switches the tool in the document editor.
    /// </summary>
    /// <param name="selectedTool">The tool type to switch to</param>
    public void SwitchTool(WebEditorSelectedTool selectedTool) {
      // Deselects before switching, so behaviors from the old tool are removed.
      this.DeselectItem();
      this.SelectedTool = selectedTool;
      switch (selectedTool) {
        // The text tool turns off hit testing on every top-level hosted item of every page. Any
        // other tool turns it back on. Nested elements are not visited.
        case WebEditorSelectedTool.TextTool:
          foreach (WebEditorPage page in this.UCDocumentEditorHost.Pages) {
            foreach (WebEditorItem item in page.HostedItems) {
              item.HitTestibilityDisable();
            }
          }

          break;
        default:
          foreach (WebEditorPage page in this.UCDocumentEditorHost.Pages) {
            foreach (WebEditorItem item in page.HostedItems) {
              item.HitTestibilityEnable();
            }
          }
          break;
      }

      if (this.SelectedToolChanged != null) {
        this.SelectedToolChanged(this.SelectedTool);
      }
    }

    /// <summary>
    /// Brings recorded operations in line with what the save made persistent. Add and delete
    /// operations get their stored state [2] set to Changed, unless their item [0] is currently
    /// Deleted; a null item also gets Changed.
    /// </summary>
    private void UpdateOperationStackAfterSave(IEnumerable<List<WebEditorUndoRedoOperation<WebEditorItem>>> operatonsStack, Dictionary<Guid, Guid> insertedItemIDs) {
      foreach (List<WebEditorUndoRedoOperation<WebEditorItem>> ops in operatonsStack) {
        foreach (WebEditorUndoRedoOperation<WebEditorItem> op in ops.Where(t => t.OperationType == WebEditorUndoRedoOperationType.AddSnippet || t.OperationType == WebEditorUndoRedoOperationType.DeleteSnippet)) {
          PrintWebEditorItem pwet = op.ValueArguments[0] as PrintWebEditorItem;
          if (pwet == null || pwet.ItemState != PrintWebEditorItemState.Deleted) {
            op.ValueArguments[2] = PrintWebEditorItemState.Changed;
          }
        }

        // Data item operations are rewritten only when the save actually inserted items.
        if (insertedItemIDs.Count != 0) {
          foreach (WebEditorUndoRedoOperation<WebEditorItem> op in ops.Where(t => t.OperationType == WebEditorUndoRedoOperationType.ChangeDataItem)) {
            Dictionary<Guid, Guid> currentIDs, newIDs, itemIDs;
            currentIDs = op.ValueArguments[1] as Dictionary<Guid, Guid>;
            newIDs = op.ValueArguments[2] as Dictionary<Guid, Guid>;
            itemIDs = op.ValueArguments[3] as Dictionary<Guid, Guid>;

            if (itemIDs != null && itemIDs.Count > 0) {
              IEnumerable<KeyValuePair<Guid, Guid>> updatedKeysAndValues = itemIDs.Where(t => insertedItemIDs.ContainsKey(t.Value));
              foreach (KeyValuePair<Guid, Guid> kvp in updatedKeysAndValues) {
                if (currentIDs.ContainsKey(kvp.Key)) {
                  Guid oldValue = currentIDs[kvp.Key];
                  currentIDs.Remove(kvp.Key);
                  currentIDs.Add(insertedItemIDs[kvp.Value], oldValue);
                }

                if (newIDs.ContainsKey(kvp.Key)) {
                  Guid oldValue = newIDs[kvp.Key];
                  newIDs.Remove(kvp.Key);
                  newIDs.Add(insertedItemIDs[kvp.Value], oldValue);
                }
              }

              op.ValueArguments[1] = currentIDs;
              op.ValueArguments[2] = newIDs;
              // The handled entries are dropped from a new map, so a later save does not move them
              // again.
              op.ValueArguments[3] = itemIDs.Where(t => !insertedItemIDs.ContainsKey(t.Value)).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            }
          }
        }
      }
    }

    /// <summary>
    /// The font colour comes from DocumentColors by name, with black when the name is unknown. Case
    /// "all", in any letter case, turns on upper case. An empty font family becomes Arial. The
    /// embedded font is used only when its reference key exists. All background brushes are
    /// transparent. Existing keys are not replaced.
    /// </summary>
    private void AddRichTextBoxTextStyle(KeyValuePair<string, WebEditorTextStyle> style) {
      SolidColorBrush fontColor = !this.DocumentColors.ContainsKey(style.Value.ParentStyle.FontColor) ?
           new SolidColorBrush(Colors.Black) : new SolidColorBrush(this.DocumentColors[style.Value.ParentStyle.FontColor].RealColor);
      if (!this.RichTextBoxTextStyles.ContainsKey(style.Key)) {
        this.RichTextBoxTextStyles.Add(style.Key, new RichTextBoxStyle(style.Key, style.Value.ParentStyle.Case.ToLower() == "all",
        style.Value.LineHeight, !string.IsNullOrEmpty(style.Value.ParentStyle.FontFamily) ? style.Value.ParentStyle.FontFamily : "Arial",
        this.DocumentEmbeddedFonts.ContainsKey(style.Value.EmbeddedFontsReference) ? this.DocumentEmbeddedFonts[style.Value.EmbeddedFontsReference] : null,
        style.Value.FontSize, new SolidColorBrush(Colors.Transparent), fontColor, new SolidColorBrush(Colors.Transparent),
        new SolidColorBrush(Colors.Transparent), style.Value.FontWeight, style.Value.FontStyle, null,
        style.Value.HorizontalAlignment, style.Value.RichTextSpecialFormatting, style.Value.TextBlockPlusEffect,
        BorderEffect.None, ShadowEffect.None, new Thickness(0), VerticalAlignment.Bottom));
      }
    }

    /// <summary>
    /// The border colour comes from DocumentColors, with black as the fallback. The same brush and
    /// a uniform thickness of BorderWeight are passed for both border arguments.
    /// </summary>
    private void AddRichTextBoxTableStyle(KeyValuePair<string, WebEditorTableStyle> style) {
      SolidColorBrush borderColor = !this.DocumentColors.ContainsKey(style.Value.ParentStyle.BorderColor) ?
           new SolidColorBrush(Colors.Black) : new SolidColorBrush(this.DocumentColors[style.Value.ParentStyle.BorderColor].RealColor);

      if (!this.RichTextBoxTableStyles.ContainsKey(style.Key)) {
        this.RichTextBoxTableStyles.Add(style.Key, new RichTextBoxTableStyle(style.Key, new SolidColorBrush(Colors.Transparent),
          new SolidColorBrush(Colors.Transparent), new SolidColorBrush(Colors.Transparent), borderColor, new Thickness(style.Value.BorderWeight),
          borderColor, new Thickness(style.Value.BorderWeight), 0d));
      }
    }

    /// <summary>
    /// Depth-first walk: each item prepares itself before its hosted children. Hosted elements that
    /// are not WebEditorItem are skipped.
    /// </summary>
    private void PreperationCrawler(WebEditorItem itemToCraw) {
      itemToCraw.ExecuteSavePreparations();
      foreach (UIElement hostedItem in itemToCraw.HostedItems) {
        if (hostedItem is WebEditorItem) {
          this.PreperationCrawler(hostedItem as WebEditorItem);
        }
      }
    }

    /// <summary>
    /// Transforms a WriteableBitmap into an array of bytes, prefixed by its width and height.
    /// </summary>
    /// <param name="bitmap">The bitmap.</param>
    /// <returns>The bitmap size followed by its pixels as bytes.</returns>
    private byte[] WriteableBitmapToByteArray(WriteableBitmap bitmap) {
      // The output starts with a 4-byte header, followed by 4 bytes per pixel. A 400 by 300 bitmap
      // gives 120000 pixels and 4 + 480000 = 480004 bytes.
      int extraBytes = 4;
      long len = bitmap.PixelWidth * bitmap.PixelHeight;
      long fileSize = len * 4 + extraBytes;
      byte[] arr = new byte[fileSize];
      long counter = 0;
      // Width and height are each written as two bytes, high byte first. A width of 300 becomes 1
      // and 44, since 300 / 256 = 1 and 300 % 256 = 44. Sizes above 65535 lose their upper bits.
      arr[counter++] = (byte)((bitmap.PixelWidth / 256) & 0x000000FF);
      arr[counter++] = (byte)((bitmap.PixelWidth % 256) & 0x000000FF);
      arr[counter++] = (byte)((bitmap.PixelHeight / 256) & 0x000000FF);
      arr[counter++] = (byte)((bitmap.PixelHeight % 256) & 0x000000FF);
      for (int i = 0; i < len; i++) {
        // Each pixel's int is split into its four bytes, most significant byte first.
        arr[counter++] = (byte)(bitmap.Pixels[i] >> 24 & 0xFF);
        arr[counter++] = (byte)(bitmap.Pixels[i] >> 16 & 0xFF);
        arr[counter++] = (byte)(bitmap.Pixels[i] >> 8 & 0xFF);
        arr[counter++] = (byte)(bitmap.Pixels[i] & 0xFF);
      }

      return arr;
    }

    /// <summary>
    /// Changes the selected RichTextBox.
    /// </summary>
    /// <param name="rtb">The new selected RichTextBox.</param>
    private void ChangeSelectedRichTextBox(WebEditorItem rtb) {
      // Called with null on deselect, so subscribers also learn when no text box is active.
      this.SelectedTextBox = rtb;
      if (this.SelectedWebEditorTextBoxChanged != null) {
        this.SelectedWebEditorTextBoxChanged(rtb);
      }
    }

    /// <summary>
    /// Adds the behaviors such as resize, move and rotate.
    /// </summary>
    /// <param name="item">The item the behaviors are for.</param>
    private void AddBehaviors(WebEditorItem item, bool alwaysResizeProportionally = false) {
      // Each behavior is added only if the item does not already have one. Resize and rotate get
      // the multi-selection flag from the count at the moment they are attached. The snap flag
      // comes from the core and the snap strength from the item's page. No caller here passes
      // alwaysResizeProportionally, so it stays false.
      if (Interaction.GetBehaviors(item).FirstOrDefault(o => o is ResizeBehavior) == null) {
        Interaction.GetBehaviors(item).Add(new ResizeBehavior(this.SelectedItems.Count > 1) {
          HorizontalSnapCoordinates = this.GenerateHorizontalSnapPoints((WebEditorPage)item.Page),
          VerticalSnapCoordinates = this.GenerateVerticalSnapPoints((WebEditorPage)item.Page),
          IsSnapEnabled = this.Snap,
          SnapStrength = ((WebEditorPage)item.Page).SnapStrength,
          AlwaysResizeProportionally = alwaysResizeProportionally
        });
      }

      // Rotation is offered only to items that allow it.
      if (item.CanRotate) {
        if (Interaction.GetBehaviors(item).FirstOrDefault(o => o is RotateBehavior) == null) {
          Interaction.GetBehaviors(item).Add(new RotateBehavior(this.SelectedItems.Count > 1));
        }
      }
      
      if (Interaction.GetBehaviors(item).FirstOrDefault(o => o is MoveBehavior) == null) {
        Interaction.GetBehaviors(item).Add(new MoveBehavior {
          HorizontalSnapCoordinates = this.GenerateHorizontalSnapPoints((WebEditorPage)item.Page),
          VerticalSnapCoordinates = this.GenerateVerticalSnapPoints((WebEditorPage)item.Page),
          IsSnapEnabled = this.Snap,
          SnapStrength = ((WebEditorPage)item.Page).SnapStrength
        });
      }
    }

    /// <summary>
    /// Clears the behaviors of the given item.
    /// </summary>
    /// <param name="item">The item.</param>
    private void ClearBehaviors(WebEditorItem item) {
      // Removes the move, resize, rotate and text behaviors from the item. It also removes the
      // frame behavior from FramedItem, whichever item was passed, and leaves FramedItem set.
      if (item != null) {
        ResizeBehavior resizeBehavior = Interaction.GetBehaviors(item).FirstOrDefault(o => o is ResizeBehavior) as ResizeBehavior;
        MoveBehavior moveBehavior = Interaction.GetBehaviors(item).FirstOrDefault(o => o is MoveBehavior) as MoveBehavior;
        RotateBehavior rotateBehavior = Interaction.GetBehaviors(item).FirstOrDefault(o => o is RotateBehavior) as RotateBehavior;
        TextFrameBehavior textBehavior = Interaction.GetBehaviors(item).FirstOrDefault(o => o is TextFrameBehavior) as TextFrameBehavior;
        if (moveBehavior != null) {
          Interaction.GetBehaviors(item).Remove(moveBehavior);
        }

        if (resizeBehavior != null) {
          Interaction.GetBehaviors(item).Remove(resizeBehavior);
        }

        if (rotateBehavior != null) {
          Interaction.GetBehaviors(item).Remove(rotateBehavior);
        }

        if (textBehavior != null) {
          Interaction.GetBehaviors(item).Remove(textBehavior);
        }

        if (this.FramedItem != null) {
          ImageFrameBehavior framedBehavior = Interaction.GetBehaviors(this.FramedItem).FirstOrDefault(o => o is ImageFrameBehavior) as ImageFrameBehavior;
          if (framedBehavior != null) {
            Interaction.GetBehaviors(this.FramedItem).Remove(framedBehavior);
          }
        }
      }
    }

    /// <summary>
    /// Gets the ToolTip for a list of operation groups.
    /// </summary>
    /// <param name="operationsStack">A list of operation groups.</param>
    /// <returns>The tooltip text.</returns>
    private string GetToolTip(IEnumerable<List<WebEditorUndoRedoOperation<WebEditorItem>>> operationsStack) {
      // Flattens the groups in stack order, top first, and joins the operation type names with
      // line breaks and none at the end. A stack with [Move] on top of [Resize, Rotate] yields
      // "Move", "Resize", "Rotate" on three lines.
      List<string> resultList = new List<string>();
      StringBuilder sb = new StringBuilder();
      foreach (List<WebEditorUndoRedoOperation<WebEditorItem>> operations in operationsStack) {
        foreach (WebEditorUndoRedoOperation<WebEditorItem> operation in operations) {
          resultList.Add(operation.OperationType.ToString());
        }
      }

      int nrOfItems = 0;
      foreach (string item in resultList) {
        sb.Append(item);
        nrOfItems++;
        if (nrOfItems < resultList.Count) {
          sb.Append(Environment.NewLine);
        }
      }

      return sb.ToString();
    }

    /// <summary>
    /// Prepares operation to be added to the redo stack;
    /// </summary>
    private List<WebEditorUndoRedoOperation<WebEditorItem>> UndoRedoActionInverter(IEnumerable<WebEditorUndoRedoOperation<WebEditorItem>> operationsList) {
      // Builds the opposite-direction group by reading the managed item's current values, not the
      // stored ones, so it must run before the popped group is applied. The ID is copied so
      // GetUndoID sees the same group ID again. Operation types not listed below get no arguments.
      List<WebEditorUndoRedoOperation<WebEditorItem>> redoOperations = new List<WebEditorUndoRedoOperation<WebEditorItem>>();
      foreach (WebEditorUndoRedoOperation<WebEditorItem> operation in operationsList) {
        WebEditorUndoRedoOperation<WebEditorItem> undoOperation = new WebEditorUndoRedoOperation<WebEditorItem>();
        redoOperations.Add(undoOperation);
        undoOperation.ManagedItem = operation.ManagedItem;
        undoOperation.OperationType = operation.OperationType;
        undoOperation.ID = operation.ID;
        switch (operation.OperationType) {
          case WebEditorUndoRedoOperationType.Move:
            undoOperation.ValueArguments.Add(operation.ManagedItem.X);
            undoOperation.ValueArguments.Add(operation.ManagedItem.Y);
            break;
          case WebEditorUndoRedoOperationType.Rotate:
            undoOperation.ValueArguments.Add(operation.ManagedItem.Angle);
            break;
          case WebEditorUndoRedoOperationType.Resize:
            undoOperation.ValueArguments.Add(operation.ManagedItem.X);
            undoOperation.ValueArguments.Add(operation.ManagedItem.Y);
            undoOperation.ValueArguments.Add(operation.ManagedItem.Width);
            undoOperation.ValueArguments.Add(operation.ManagedItem.Height);
            break;
          case WebEditorUndoRedoOperationType.UpdateMTF:
            undoOperation.ValueArguments.Add((operation.ManagedItem as WebEditorTextBox).GetRichText());
            break;
          case WebEditorUndoRedoOperationType.ChangeBackground:
            // For QR codes the colour that changes is the foreground, otherwise the background.
            // The same three-way swatch choice as in ChangeItemColor follows.
            var oldBackground = operation.ManagedItem.Type == PrintWebEditorItemType.QRCode ? operation.ManagedItem.OriginalItem.Foreground : operation.ManagedItem.OriginalItem.Background;
            Color oldColorValue = ColorReflector.HexColor(oldBackground);
            if (oldColorValue.A != 0 || oldColorValue.R != 0 || oldColorValue.G != 0 || oldColorValue.B != 0) {
              WebEditorSwatch oldSwatch = new WebEditorSwatch {
                Name = oldBackground,
                RealColor = oldColorValue
              };
              undoOperation.ValueArguments.Add(oldSwatch);
            } else if (!this.DocumentColors.ContainsKey(oldBackground) || oldBackground == string.Empty || oldBackground == "None") {
              var transparentColor = new WebEditorSwatch {
                Name = "None",
                RealColor = Colors.Transparent
              };
              undoOperation.ValueArguments.Add(transparentColor);
            } else {
              undoOperation.ValueArguments.Add(this.DocumentColors[oldBackground]);
            }
            
            break;
          case WebEditorUndoRedoOperationType.ChangeImage:
            ImageTreeNode oldImage = new ImageTreeNode {
              HighResFilePath = (operation.ManagedItem.OriginalItem as PrintWebEditorImage).HighResSrc,
              LowResFilePath = (operation.ManagedItem.OriginalItem as PrintWebEditorImage).LowResSrc,
              ID = (operation.ManagedItem.OriginalItem as PrintWebEditorImage).MediaReference,
              HightResUrl = (operation.ManagedItem.OriginalItem as PrintWebEditorImage).HighResUrl,
              LowResUrl = (operation.ManagedItem.OriginalItem as PrintWebEditorImage).LowResUrl,
              OriginalWidth = (int)operation.ManagedItem.OriginalItem.OriginalWidth,
              OriginalHeight = (int)operation.ManagedItem.OriginalItem.OriginalHeight
            };
            undoOperation.ValueArguments.Add(operation.ManagedItem.Width);
            undoOperation.ValueArguments.Add(operation.ManagedItem.Height);
            undoOperation.ValueArguments.Add(oldImage);
            break;
          // Snippet, note and data item operations copy their stored arguments unchanged, so both
          // directions share the same objects. UndoOperation is told the direction by its second
          // argument.
          case WebEditorUndoRedoOperationType.AddSnippet:
          case WebEditorUndoRedoOperationType.DeleteSnippet:
            undoOperation.ValueArguments.Add(operation.ValueArguments[0]);
            undoOperation.ValueArguments.Add(operation.ValueArguments[1]);
            undoOperation.ValueArguments.Add(operation.ValueArguments[2]);
            break;
          case WebEditorUndoRedoOperationType.ChangeDataItem:
            undoOperation.ValueArguments.Add(operation.ValueArguments[0]);
            undoOperation.ValueArguments.Add(operation.ValueArguments[1]);
            undoOperation.ValueArguments.Add(operation.ValueArguments[2]);
            undoOperation.ValueArguments.Add(operation.ValueArguments[3]);
            break;
        }
      }

      return redoOperations;
    }

    /// <summary>
    /// Builds the sorted y positions a move or resize can snap to. It starts with MinValue and
    /// MaxValue, then adds both bleed edges, both margins, the horizontal guides, the grid rows
    /// below the height, and the height itself. With height 100 and row height 25 the grid adds 0,
    /// 25, 50 and 75. GridRowHeight must be positive, or the loop never reaches the height. Margin
    /// and edge values may appear twice.
    /// </summary>
    private List<double> GenerateHorizontalSnapPoints(WebEditorPage page) {
      List<double> guideList = new List<double>();
      guideList.Clear();
      guideList.Add(double.MinValue);
      guideList.Add(-(page.Bleed));
      guideList.Add(page.Height - page.MarginBottom);
      guideList.Add(page.MarginTop);
      foreach (double guide in page.HorizontalGuides) {
        double value = guide;
        if (!guideList.Contains(value)) {
          guideList.Add(value);
        }
      }

      for (double i = 0; i < page.Height; i += page.GridRowHeight) {
        if (!guideList.Contains(i)) {
          guideList.Add(i);
        }
      }

      guideList.Add(page.Height);
      guideList.Add(page.Height + page.Bleed);
      guideList.Add(double.MaxValue);
      guideList.Sort();
      return guideList;
    }

    /// <summary>
    /// The same construction for x positions, using MarginOutside as the left margin and Width
    /// minus MarginInside as the right one. GridColumnWidth must be positive for the grid loop to
    /// end.
    /// </summary>
    private List<double> GenerateVerticalSnapPoints(WebEditorPage page) {
      List<double> guideList = new List<double>();
      guideList.Clear();
      guideList.Add(double.MinValue);
      guideList.Add(-(page.Bleed));
      guideList.Add(page.Width - page.MarginInside);
      guideList.Add(page.MarginOutside);
      foreach (double guide in page.VerticalGuides) {
        double value = guide;
        if (!guideList.Contains(value)) {
          guideList.Add(value);
        }
      }

      for (double i = 0; i < page.Width; i += page.GridColumnWidth) {
        if (!guideList.Contains(i)) {
          guideList.Add(i);
        }
      }

      guideList.Add(page.Width);
      guideList.Add(page.Width + page.Bleed);
      guideList.Add(double.MaxValue);
      guideList.Sort();
      return guideList;
    }
    #endregion
  }
}
