using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.UI.TreeView;
using Sitecore.PriveVo.Models.WebEditor;
using Sitecore.PriveVo.Models.WebEditor.Enums;
using Point = System.Windows.Point;

namespace Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor
{
    /// <summary>
    /// This delegate is used when the tree of the stock images tool box is requested.
    /// </summary>
    /// <param name="path">Id of the root of the requested tree.</param>
    /// <param name="selectedNodeId">Id of the selected node in tree.</param>
    public delegate void OnStockImagesTreeRequested(Guid path, Guid selectedNodeId);

    /// <summary>
    /// This delegate is used when the tree of the library tool box is requested.
    /// </summary>
    /// <param name="path">Id of the root of the requested tree.</param>
    /// <param name="selectedNodeId">Id of the selected node in tree.</param>
    public delegate void OnLibraryTreeRequested(Guid path, Guid selectedNodeId);

    /// <summary>
    /// This delegate is used whenever the tool selection in the WebEditor is changed.
    /// </summary>
    /// <param name="tool">The new <see cref="WebEditorSelectedTool"/>.</param>
    public delegate void OnSelectedToolChanged(WebEditorSelectedTool tool);

    /// <summary>
    /// This delegate is used whenever the selected item in the WebEditor is changed.
    /// </summary>
    /// <param name="item">The new selected <see cref="WebEditorItem">item</see>.</param>
    public delegate void OnSelectedItemChanged(WebEditorItem item);

    /// <summary>
    /// This delegate is used whenever the selected item in the WebEditor is deselected.
    /// </summary>
    /// <param name="item">The deselected <see cref="WebEditorItem">item</see>.</param>
    public delegate void OnItemDeselected(WebEditorItem item);

    /// <summary>
    /// This delegate is used whenever the page structure provider requests a snippet.
    /// It is required for ignoring the position of the canvas and adding undo-redo operation.
    /// </summary>
    /// <param name="offset">Offset for the point where the snippet should be placed. Requested by the structure provider to ignore the position of the canvas.</param>
    /// <param name="snippetId">The GUID of the desired snippet.</param>
    /// <param name="language">Language of the desired plot</param>
    public delegate void OnSnippetRequested(Point offset, Guid snippetId, string language);

    /// <summary>
    /// This delegate is used whenever the undo request refreshes a snippet.
    /// It is required for adding undo-redo operation.
    /// </summary>
    /// <param name="snippetId">The GUID of the desired snippet.</param>
    /// <param name="language">Language of the desired plot</param>
    public delegate void OnSnippetRefreshed(Guid snippetId, string language, Dictionary<Guid, Guid> dataItemIds, Dictionary<Guid, Guid> snippetItemIds);

    /// <summary>
    /// This delegate is used whenever the WebEditorController requests a toolbar.
    /// It is required for passing the type of the toolbar which shold be shown in the WebEditor tools area.
    /// </summary>
    /// <param name="toolbarType">Type of the toolbar which should be shown in the WebEditor tools area.</param>
    public delegate void OnToolbarRequested(PrintToolbar toolbarType);

    /// <summary>
    /// This delegate is used whenever the WebEditorController wants to redirct to the project manager.
    /// </summary>
    /// <param name="pageId">Id of the page of the current webeditor.</param>
    /// <param name="language">Language of the page.</param>
    public delegate void OnViewProjectManager(System.Guid pageId, string language);

    /// <summary>
    /// Signature of DocumentNodeRequested. RequestDocumentNode takes the same two arguments,
    /// documentId and language, so it can forward them unchanged. The tree, snippet and toolbar
    /// requests are different: their events carry other data than their Request methods receive.
    /// The answer comes back as a PrintTreeNode through DeliverDocumentNode, and ICore also exposes
    /// a DocumentNode property of that type.
    /// </summary>
    public delegate void OnDocumentNodeRequested(Guid documentId, string language);

    /// <summary>
    /// This delegate is raised when the selected web editor text box becomes changed.
    /// </summary>
    /// <param name="textBox">The new selected text box.</param>
    public delegate void OnSelectedWebEditorTextBoxChanged(WebEditorItem textBox);
    
    public interface ICore
    {
        #region Methods

        /// <summary>
        /// Requests a tree containing all stock images.
        /// </summary>
        /// <param name="toolbox">Toolbox, which requests the tree.</param>
        /// <param name="selectedNodeId">Id of the selected node in tree.</param>
        void RequestStockImagesTree(IToolBox toolbox, Guid selectedNodeId);

        /// <summary>
        /// Requests a tree containing all library images and plots.
        /// </summary>
        /// <param name="toolbox">Toolbox, which requests the tree.</param>
        /// <param name="selectedNodeId">Id of the selected node in tree.</param>
        void RequestLibraryTree(IToolBox toolbox, Guid selectedNodeId);

        /// <summary>
        /// Publishes the current page structure toolbox to the subscribers.
        /// </summary>
        /// <param name="toolbox">Toolbox, wich provides the page structure.</param>
        void SetPageStructureToolBox(IToolBox toolbox);
        
        /// <summary>
        /// Publishes the current document layers toolbox to the subscribers.
        /// </summary>
        /// <param name="toolbox">Toolbox, wich provides the document layers.</param>
        void SetDocumentLayersToolBox(IToolBox toolbox);

        /// <summary>
        /// Requests a specific snippet.
        /// </summary>
        /// <param name="offset">Position where the snippet should be placed.</param>
        /// <param name="snippetId">Id of the desired snippet.</param>
        void RequestSnippet(Point offset, Guid snippetId);

        /// <summary>
        /// Requests a specific toolbar.
        /// </summary>
        /// <param name="toolbox">Toolbox, which requests the toolbar.</param>
        /// <param name="type">Type of the toolbar.</param>
        void RequestToolbar(IToolBox toolbox, PrintToolbar type);

        /// <summary>
        /// Starts the document node exchange and returns nothing; the node arrives through
        /// DeliverDocumentNode. Unlike RequestSnippet, the language is passed in explicitly here
        /// and matches the OnDocumentNodeRequested signature. This signature gives no guarantee
        /// that DocumentNode has changed by the time the call returns.
        /// </summary>
        void RequestDocumentNode(Guid documentId, string language);
        
        /// <summary>
        /// Delivers the stock images tree.
        /// </summary>
        /// <param name="tree">The stock images tree.</param>
        void DeliverStockImagesTree(PrintTree tree);

        /// <summary>
        /// Delivers the library images tree.
        /// </summary>
        /// <param name="tree">The library images tree.</param>
        void DeliverLibraryTree(PrintTree tree);

        /// <summary>
        /// Reconstructs the page structure tool box.
        /// </summary>
        void ReconstructPageStructureToolBox();

        /// <summary>
        /// Delivers a specific plot based on the given data.
        /// </summary>
        /// <param name="offset">The position where the snippet should be placed.</param>
        /// <param name="snippet">The snippet in its serialized form.</param>
        void DeliverSnippet(Point offset, PrintWebEditorItem snippet);

        /// <summary>
        /// Delivers a specific toolbar to the controller.
        /// </summary>
        /// <param name="toolbar">The toolbar to be delivered.</param>
        void DeliverToolbar(PrintToolBarItem toolbar);

        /// <summary>
        /// Delivers document node from the server.
        /// </summary>
        /// <param name="documentNode">The delivered document node.</param>
        void DeliverDocumentNode(PrintTreeNode documentNode);
        
        /// <summary>
        /// Updates document after save.
        /// </summary>
        /// <param name="insertedItemIDs">Inserted item id</param>
        /// <param name="savePagesStatus">The collection of save pages status.</param>
        void UpdateDocumentAfterSave(Dictionary<Guid, Guid> insertedItemIDs, Dictionary<Guid, int> savePagesStatus);

        #endregion

        #region Properties

        /// <summary>
        /// Occurs when a tree of stock images is requested.
        /// </summary>
        event OnStockImagesTreeRequested StockImagesTreeRequested;

        /// <summary>
        /// Occurs when a tree of library images is requested.
        /// </summary>
        event OnLibraryTreeRequested LibraryTreeRequested;
        
        /// <summary>
        /// Occurs when the selected item of the WebEditor is changed.
        /// </summary>
        event OnSelectedItemChanged SelectedItemChanged;

        /// <summary>
        /// Occurs when an item is deselected from the web editor.
        /// </summary>
        event OnItemDeselected ItemDeselected;

        /// <summary>
        /// Occurs when a snippet is requested.
        /// </summary>
        event OnSnippetRequested SnippetRequested;

        /// <summary>
        /// Occurs when a snippet is refreshed.
        /// </summary>
        event OnSnippetRefreshed SnippetRefreshed;

        /// <summary>
        /// Occurs when a toolbar is requested.
        /// </summary>
        event OnToolbarRequested ToolbarRequested;

        /// <summary>
        /// Occurs when project manager is open.
        /// </summary>
        event OnViewProjectManager OpenProjectManager;

        /// <summary>
        /// Occurs when a document node is requested from the server.
        /// </summary>
        event OnDocumentNodeRequested DocumentNodeRequested;

        /// <summary>
        /// Occurs when selected web editor text box is changed.
        /// </summary>
        event OnSelectedWebEditorTextBoxChanged SelectedWebEditorTextBoxChanged;

        /// <summary>
        /// The active selected page in the controller
        /// </summary>
        WebEditorItem ActivePage { get; }

        /// <summary>
        /// Gets or sets the document layers observable.
        /// </summary>
        /// <value>The document layers observable.</value>
        System.Collections.ObjectModel.ObservableCollection<WebEditorLayer> DocumentLayersObservable { get; set; }

        /// <summary>
        /// Gets or sets the colors in document.
        /// </summary>
        /// <value>The document colors.</value>
        Dictionary<string, WebEditorSwatch> DocumentColors { get; set; }

        /// <summary>
        /// Gets or sets the selected tool.
        /// </summary>
        /// <value>The selected tool.</value>
        WebEditorSelectedTool SelectedTool { get; set; }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>The selected item.</value>
        WebEditorItem SelectedItem { get; set; }

        /// <summary>
        /// Gets or sets the structure selected item.
        /// </summary>
        /// <value>The selected item.</value>
        PrintWebEditorItem SelectedStructureItem { get; set; }

        /// <summary>
        /// Gets or sets list of selected items.
        /// </summary>
        /// <value>The selected item.</value>
        List<WebEditorItem> SelectedItems { get; set; }

        /// <summary>
        /// Gets or sets the framed item.
        /// </summary>
        /// <value>The selected item.</value>
        WebEditorItem FramedItem { get; set; }

        /// <summary>
        /// Holds the stock images tree. Is assigned when the content editor has received its structure from the server.
        /// </summary>
        PrintTree StockImagesTree { get; set; }

        /// <summary>
        /// Holds the library images tree. Is assigned when the content editor has received its structure from the server.
        /// </summary>
        PrintTree LibraryTree { get; set; }

        /// <summary>
        /// Holds the name of the application. Is assigned when the content editor has received its structure from the server.
        /// </summary>
        PrintApplicationType AppType { get; set; }

        /// <summary>
        /// Canvas which holds and displayes the page structure inside the web editor.
        /// </summary>
        Canvas DocumentContainer { get; set; }

        /// <summary>
        /// Current minimum factor for image scaling.
        /// </summary>
        double MinImageScaleFactor { get; set; }

        /// <summary>
        /// Current maximum factor for image scaling.
        /// </summary>
        double MaxImageScaleFactor { get; set; }

        /// <summary>
        /// Document node.
        /// </summary>
        PrintTreeNode DocumentNode { get; set; }

        /// <summary>
        /// Selected web editor text box.
        /// </summary>
        WebEditorItem SelectedTextBox { get; set; }

        /// <summary>
        /// Restrict min height.
        /// </summary>
        bool RestrictMinHeight { get; set; }

        /// <summary>
        /// Min height scale factor.
        /// </summary>
        double MinHeightScaleFactor { get; set; }

        /// <summary>
        /// Min height value.
        /// </summary>
        double MinHeightValue { get; set; }

        /// <summary>
        /// Restrict max height.
        /// </summary>
        bool RestrictMaxHeight { get; set; }

        /// <summary>
        /// Max height scale factor.
        /// </summary>
        double MaxHeightScaleFactor { get; set; }

        /// <summary>
        /// Max height value.
        /// </summary>
        double MaxHeightValue { get; set; }

        /// <summary>
        /// Restrict min width.
        /// </summary>
        bool RestrictMinWidth { get; set; }

        /// <summary>
        /// Min width scale factor.
        /// </summary>
        double MinWidthScaleFactor { get; set; }

        /// <summary>
        /// Min width value.
        /// </summary>
        double MinWidthValue { get; set; }

        /// <summary>
        /// Restrict max width.
        /// </summary>
        bool RestrictMaxWidth { get; set; }

        /// <summary>
        /// Max width scale factor.
        /// </summary>
        double MaxWidthScaleFactor { get; set; }

        /// <summary>
        /// Max width value.
        /// </summary>
        double MaxWidthValue { get; set; }

        /// <summary>
        /// Gets or sets default max item size.
        /// </summary>
        double DefaultMaxItemSize { get; set; }

        #endregion

        /// <summary>
        /// Changes alignment of selected image.
        /// </summary>
        void ChangeAlignement(Alignment alignment);

        /// <summary>
        /// Adds undo operation to undo-redo manager.
        /// </summary>
        /// <param name="operationsList">List of undo operations</param>
        /// <param name="operationForRedo">Indicates whether operation should be added to redo queue</param>
        void AddUndoOperation(List<WebEditorUndoRedoOperation<WebEditorItem>> operationsList, bool operationForRedo);

        /// <summary>
        /// Deselects item.
        /// </summary>
        void DeselectItem();

        /// <summary>
        /// Gets redo tooltip
        /// </summary>
        string GetRedoToolTip();

        /// <summary>
        /// Gets undo tooltip.
        /// </summary>
        string GetUndoToolTip();

        /// <summary>
        /// Unlocks layer.
        /// </summary>
        /// <param name="webEditorLayer">Web editor layer.</param>
        void UnLockLayer(WebEditorLayer webEditorLayer);

        /// <summary>
        /// Locks layer.
        /// </summary>
        /// <param name="webEditorLayer">Web editor layer.</param>
        void LockLayer(WebEditorLayer webEditorLayer);

        /// <summary>
        /// Hides layer.
        /// </summary>
        /// <param name="webEditorLayer">Web editor layer.</param>
        void HideLayer(WebEditorLayer webEditorLayer);

        /// <summary>
        /// Shows layer.
        /// </summary>
        /// <param name="webEditorLayer">Web editor layer.</param>
        void ShowLayer(WebEditorLayer webEditorLayer);

        /// <summary>
        /// Gets layer by name.
        /// </summary>
        /// <param name="layerName">Name of layer to be requested.</param>
        /// <returns>Layer.</returns>
        WebEditorLayer GetLayer(string layerName);

        /// <summary>
        /// Removes item from web editor.
        /// </summary>
        /// <param name="item">Item to be removed.</param>
        void RemoveItem(WebEditorItem item);

        /// <summary>
        /// Changes color of specific item.
        /// </summary>
        /// <param name="webEditorSwatch">New color.</param>
        void ChangeItemColor(WebEditorSwatch webEditorSwatch);

        /// <summary>
        /// Changes image of specific item.
        /// </summary>
        /// <param name="imageTreeNode">The new image tree node.</param>
        void ChangeImage(ImageTreeNode imageTreeNode);

        /// <summary>
        /// Selects item with referenced ID.
        /// </summary>
        /// <param name="item">The item which will be selected.</param>
        void SelectItem(PrintWebEditorItem item);

        /// <summary>
        /// Selects items with referenced IDs.
        /// </summary>
        /// <param name="itemIDs">The list of all items that should be selected</param>
        void SelectItems(List<Guid> itemIDs);

        /// <summary>
        /// Selects item.
        /// </summary>
        /// <param name="item">Item to be selected.</param>
        void SelectItem(WebEditorItem item, bool multipleSelect);

        /// <summary>
        /// Switches tool to specific one.
        /// </summary>
        /// <param name="selectedTool">The selected tool.</param>
        void SwitchTool(WebEditorSelectedTool selectedTool);

        /// <summary>
        /// Changes data item.
        /// </summary>
        /// <param name="treeNode">The tree node that should be set as a data item of the selected snippet.</param>
        void ChangeDataItem(PrintTreeNode treeNode);

        /// <summary>
        /// Sets data item.
        /// </summary>
        /// <param name="item">Item that was dragged into the snippet placeholder.</param>
        /// <param name="dataItemIds">Dictionary that maps IDs of placeholders with their data item IDs.</param>
        /// <param name="snippetItemIds">Dictionary that maps IDs of placeholders with their snippet item IDs.</param>
        void SetDataItem(PrintWebEditorItem item, Dictionary<Guid, Guid> dataItemIds, Dictionary<Guid, Guid> snippetItemIds);

        /// <summary>
        /// Deletes snippet.
        /// </summary>
        /// <param name="item">WebEditorItem to be deleted.</param>
        void DeleteSnippet(PrintWebEditorItem item);

        /// <summary>
        /// Sets <see cref="PrintWebEditorItem"/> state.
        /// </summary>
        /// <param name="item">Web editor item.</param>
        /// <param name="state">State of item.</param>
        void SetItemState(PrintWebEditorItem item, PrintWebEditorItemState state);

        /// <summary>
        /// Goes to project manager.
        /// </summary>
        /// <param name="pageId">Id of the page of the current webeditor.</param>
        /// <param name="language">Language of the page.</param>
        void GoToPm(Guid pageId, string language);

        /// <summary>
        /// Updates snap coordinates.
        /// </summary>
        void UpdateSnapCoordinates();

        /// <summary>
        /// Sets snap strength.
        /// </summary>
        void UpdateSnapStrength(double snapStrength);
    }
}
