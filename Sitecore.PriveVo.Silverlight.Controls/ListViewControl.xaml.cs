/*
 * Shows the children of one tree node as thumbnails, a details list or a data grid, or opens a
 * MetaControl editor for a single item, and passes the user's actions on through its public
 * events. Callers set the skin-dependent properties and toolbars, then call Reconstruct with a
 * node; Reconstruct picks the view from the node type and ChangeView rebuilds the container inside
 * mainScrollBorder. The search panel feeds SearchPanelSearch, which keeps the criteria so a later
 * Reconstruct on a search node can repeat the search. The editor's events are bound in
 * AttachMetaEvents and unbound in DettachMetaEvents, and are raised again as this control's
 * events.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.ImageOperations;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Models.Projects;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.UI.TreeView;
using Sitecore.PriveVo.Models.Workflows;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.Search;
using Sitecore.PriveVo.SkinManagement;


namespace Sitecore.PriveVo.Silverlight.Controls
{
  public partial class ListViewControl : UserControl, ILocalizable
  {
    /// <summary>
    /// Id of the item last chosen by click or grid selection, or taken from the editor's input node
    /// when the editor closes with no parent id; exposed through SelectedItemID.
    /// </summary>
    private Guid selectedItemID;
    /// <summary>
    /// Id of the search node last shown, so an editor opened from search results can name it as its
    /// parent and return there.
    /// </summary>
    private Guid searchNodeID;
    /// <summary>
    /// Set when the grid's current cell changes with a row selected; DtgContainerSelectionChanged
    /// acts only while it is set and then clears it.
    /// </summary>
    private bool buttonClicked;
    /// <summary>
    /// Scroll pattern cached by the mouse wheel handlers; ChangeView clears it so the next wheel
    /// event builds it from the new container.
    /// </summary>
    private IScrollProvider scrollProvider;
    /// <summary>
    /// Editor for a single item; null until Reconstruct first reaches a node type with no list
    /// view, and replaced each time that happens.
    /// </summary>
    private MetaControl itemMetaPresenter;

    private UserControl parentControl;
    private PrintApplicationType appType;

    private List<TreeNodeType> searchNodeType;

    /// <summary>
    /// Node whose ChildNodes feed the current view; swapped by both Reconstruct overloads.
    /// </summary>
    private PrintTreeNode item = new PrintTreeNode();
    /// <summary>
    /// View to use for list nodes; search and saved-document nodes show the grid without changing
    /// this value.
    /// </summary>
    public ViewType View = ViewType.Thumbnails;

    /// <summary>
    /// Raised with an item id when the user picks an item and no SelectNode handler is attached;
    /// the flag tells whether the list holds search results.
    /// </summary>
    public delegate void ItemSelect(Guid sender, bool search);
    public event ItemSelect SelectItem;

    /// <summary>
    /// Preferred over SelectItem: when a handler is attached, it gets the whole node instead of the
    /// id.
    /// </summary>
    public delegate void NodeSelect(PrintTreeNode sender, bool search);
    public event NodeSelect SelectNode; 

    public delegate void SaveMeta(object item, string selectedLanguage);
    public event SaveMeta SaveItemMeta;

    public delegate void OnOpenPageEditor(ProjectTreeNode treeNode);
    public event OnOpenPageEditor OpenPageEditor;

    public delegate void OnAddVersion(Guid nodeID, string contentLanguage);
    public event OnAddVersion AddVersion;

    public delegate void OnImageEditorSave(PrintTreeNode node, Operation[] ops);
    public event OnImageEditorSave ImageEditorSave;

    public delegate void ExecuteWorkflowCommand(Guid id, PrintWorkflowCommand command);
    public event ExecuteWorkflowCommand OnExecuteWorkflowCommand;

    public delegate void OnWorkflowStart(Guid itemID);
    public event OnWorkflowStart WorkflowStart;

    public delegate void OnNotifyMetaChanged(MetaControl itemMetaPresenter);
    public event OnNotifyMetaChanged NotifyMetaChanged;

    public delegate void OnLogout();
    public event OnLogout Logout;

    public delegate void SearchFinished(SearchCriteria searchCriteria, List<PrintTreeNode> result);
    public event SearchFinished OnSearchFinished;

        public PrintUser CurrentUser { get; set; }
        /// <summary>
        /// Setting the parent also hands it to the search panel, so searchPanel must already exist;
        /// set this only after construction.
        /// </summary>
        public UserControl ParentControl
        {
            get { return parentControl; }
            set
            {
                parentControl = value;
                searchPanel.ParentControl = value;
            }
        }
        /// <summary>
        /// Also picks the localization set returned by Localization and is copied to the search
        /// panel.
        /// </summary>
        public PrintApplicationType AppType
        {
            get { return appType; }
            set
            {
                appType = value;
                searchPanel.AppType = appType;
            }
        }
    public string ImageHandler { get; set; }
    public List<PrintApplicationType> LoadedModules { get; set; }
    public List<PrintGridColumn> GridColumns { get; set; }
    public List<PrintToolBarItem> MetaToolbar { get; set; }
    public List<PrintToolBarItem> ImageEditorToolbar { get; set; }
    public PrintToolBarItem UndoRedoToolbar { get; set; }
    public PrintToolBarItem RichTextEditorToolbar { get; set; }
        /// <summary>
        /// Node types the search panel may look for; copied to the panel when set.
        /// </summary>
        public List<TreeNodeType> SearchNodeType
        {
            get { return searchNodeType; }
            set
            {
                searchNodeType = value;
                searchPanel.SearchNodeType = value;
            }
        }
    public SearchCriteria LastSearchCriteria { get; set; }
    public List<PrintTreeNode> SearchList { get; set; }
    public bool IsSearch { get; set; }
    public bool TrackItemMetaChange { get; set; }

    public Guid SelectedItemID
    {
      get
      {
        return selectedItemID;
      }
    }

        /// <summary>
        /// Skin styles go into Resources before InitializeComponent so the XAML can resolve them
        /// while it loads.
        /// </summary>
        public ListViewControl()
        {
        InsertSkinStyles();
            InitializeComponent();
            // Remove from visual tree
        grdMainWrapper.Children.Remove(dtgContainer);

        // Both handlers are added once per instance; each constructor wires them itself.
        searchPanel.Search += SearchPanelSearch;
        pvToolBar.ItemCheck += PvToolBarItemCheck;

        SetStyles();
       
        }
        /// <summary>
        /// Same as the parameterless constructor, but GridColumns is set first so the Grid view can
        /// be built.
        /// </summary>
        public ListViewControl(List<PrintGridColumn> gridColumns)
        {            
            GridColumns = gridColumns;
            InsertSkinStyles();
            InitializeComponent();
            // Remove from visual tree
            grdMainWrapper.Children.Remove(dtgContainer);

      searchPanel.Search += SearchPanelSearch;
      pvToolBar.ItemCheck += PvToolBarItemCheck;

            SetStyles();
        }
        
    /// <summary>
    /// Shows the given node's children straight away in the given view; SetStyles is not called on
    /// this path.
    /// </summary>
    public ListViewControl(PrintTreeNode item, ViewType view)
    {            
      InsertSkinStyles();
      View = view;
      this.item = item;
      InitializeComponent();
      // ChangeView replaces itcContainer, so the ItemsSource set on the next line lands on the new
      // control.
      ChangeView();            

      itcContainer.ItemsSource = this.item.ChildNodes;
      searchPanel.Search += SearchPanelSearch;
      pvToolBar.ItemCheck += PvToolBarItemCheck;
    }

    /// <summary>
    /// Any exception while localizing is swallowed; when Localization is null, indexing it throws
    /// here and the tooltip stays as it was.
    /// </summary>
    public void InitLanguage()
    {
      try
      {
        searchPanel.InitLanguage();

        if (!string.IsNullOrEmpty(Localization["/Buttons/Search"]))
        {
          searchExpander.SetExpanderButtonToolTip(Localization["/Buttons/Search"]);
        }
      }
      catch { }
    }
    /// <summary>
    /// Looks up the strings for AppType in the root visual's localization table and returns null
    /// when there is no entry for it.
    /// </summary>
    public Dictionary<string, string> Localization
    {
      get
      {
        if (((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(AppType))
        {
          return ((ILocalizableRoot)Application.Current.RootVisual).Localizations[AppType];
        }

        return null;
      }
    }

    /// <summary>
    /// The Init*Toolbar methods only store the toolbars; InitMetaToolbars passes them to each new
    /// editor.
    /// </summary>
    public void InitMetaToolbar(List<PrintToolBarItem> toolbar)
    {
      MetaToolbar = toolbar;            
    }

    public void InitImageEditorToolbar(List<PrintToolBarItem> toolbar)
    {
      ImageEditorToolbar = toolbar;
    }

    public void InitUndoRedoToolbar(PrintToolBarItem toolbar)
    {
      UndoRedoToolbar = toolbar;
    }

    public void InitRichTextEditorToolbar(PrintToolBarItem toolbar)
    {
      RichTextEditorToolbar = toolbar;
    }

    /// <summary>
    /// Does nothing until an editor has been created.
    /// </summary>
    public void InitProjectReport(List<PrintReportItem> list)
    {
      if (itemMetaPresenter != null)
      {
        itemMetaPresenter.InitProjectReport(list);
      }
    }

    public void BuilViewMenuToolBar(List<PrintToolBarItem> list)
    {
      pvToolBar.BuildToolBar(list);
    }

    // ******************************************************************************************
    // Public Properties

    public ThumbnailViewType ThumbnailView
    {
      get;
      set;
    }
    public bool CropFixed
    {
      get;
      set;
    }
    public double CropWidth
    {
      get;
      set;
    }
    public double CropHeight
    {
      get;
      set;
    }

    // ******************************************************************************************
    // Public Methods
    public void HideSearchDates()
    {
      // Hides the date fields and switches to the shorter expander style so the panel fits without
      // them.
      searchPanel.HideSearchDates();
      searchExpander.Style = SkinManager.UserSkin["LowHeightExpanderStyle"] as Style;
    }

    
        /// <summary>
        /// Changes the node and the view without the meta checks or editor handling of
        /// Reconstruct(PrintTreeNode).
        /// </summary>
        public void Reconstruct(PrintTreeNode itemParam, ViewType view)
        {

            View = view;
            item = itemParam;
            ChangeView();
        }

        public void ShowSearch(bool show)
        {
            searchExpander.IsExpanded = show;
        }

        public void ChangeView(ViewType view)
        {
            View = view;
            ChangeView();
        }
    
    
    // ******************************************************************************************
    // Private Methods

    private void SetStyles()
    {
      // Thumbnail style depends on ThumbnailView, so set that property before construction for it
      // to apply here.
      itcContainer.Style = GetThumbnailStyle();
      brdBorder.Style = SkinManager.UserSkin["RoundedContainerBorderStyle"] as Style;
      headerBorder.Style = SkinManager.UserSkin["RoundedHeaderBorderStyle"] as Style;
      headerBorderSecondColor.Style = SkinManager.UserSkin["RoundedHeaderSecondBorderStyle"] as Style;
      footerBorder.Style = SkinManager.UserSkin["RoundedFooterBorderStyle"] as Style;
      footerBorderSecondColor.Style = SkinManager.UserSkin["RoundedFooterSecondBorderStyle"] as Style;
      searchExpander.Style = SkinManager.UserSkin["ExpanderStyle"] as Style;
      mainScrollBorder.BorderBrush = SkinManager.UserSkin["SeparatorSecondBorderBrush"] as SolidColorBrush;
      pvToolBar.Background = footerBorder.Background;
    }

    private void InsertSkinStyles()
    {
      // Adds under fixed keys; the keys must not already be in Resources.
      Resources.Add("ScrollViewerStyle", SkinManager.UserSkin["ScrollViewerStyle"]);
      Resources.Add("MetaTextB", SkinManager.UserSkin["MetaTextBrush"]);
      Resources.Add("ShadowEffectC", (Color)SkinManager.UserSkin["ShadowEffectColor"]);
      Resources.Add("ListViewItemStyle", SkinManager.UserSkin["ListViewItemStyle"]);
      Resources.Add("TextBlockMetaS", SkinManager.UserSkin["TextBlockMetaStyle"]);
      Resources.Add("TextBlockS", SkinManager.UserSkin["TextBlockStyle"]);    
    }

    /// <summary>
    /// Any ThumbnailView value outside the three cases gets the images style.
    /// </summary>
    private Style GetThumbnailStyle()
    {
      switch (ThumbnailView)
      {
        case ThumbnailViewType.Images:
          return Resources["stlThimbnailsImages"] as Style;
        case ThumbnailViewType.Projects:
          return Resources["stlThimbnailsProjects"] as Style;
        case ThumbnailViewType.SavedDocuments:
          return Resources["stlThimbnailsSavedDocs"] as Style;
      }

      return Resources["stlThimbnailsImages"] as Style;
    }
    /// <summary>
    /// Only the thumbnail and details cases rebuild itcContainer; when GridColumns is null the Grid
    /// case leaves the current content in place, though the cached scroll pattern is still cleared.
    /// </summary>
    private void ChangeView()
    {      
      scrollProvider = null;
      switch (View)
      {
        case ViewType.Thumbnails:
          // Thumbnail view selected          
          grdMainWrapper.Children.Remove(itcContainer);
          grdMainWrapper.Children.Remove(dtgContainer);

          // Grid handlers are removed before another view is shown so a hidden grid no longer
          // raises selections.
          dtgContainer.SelectionChanged -= DtgContainerSelectionChanged;                        
          dtgContainer.CurrentCellChanged -= DtgContainerCurrentCellChanged;
          dtgContainer.MouseWheel -= DtgContainerMouseWheel;
          buttonClicked = false;

          // A new ItemsControl is built each time instead of reusing the old one, then placed as
          // the only child of mainScrollBorder.
          itcContainer = new ItemsControl();
          itcContainer.Style = GetThumbnailStyle();
          itcContainer.ItemsSource = item.ChildNodes;

          mainScrollBorder.Child = itcContainer;

          pvToolBar.SelectedItem = "Thumbs";

          break;

        case ViewType.Details:
          // Details view selected          

          grdMainWrapper.Children.Remove(itcContainer);
          grdMainWrapper.Children.Remove(dtgContainer);

          dtgContainer.SelectionChanged -= DtgContainerSelectionChanged;          
          dtgContainer.CurrentCellChanged -= DtgContainerCurrentCellChanged;
          dtgContainer.MouseWheel -= DtgContainerMouseWheel;
          buttonClicked = false;

          itcContainer = new ItemsControl();
          // Pages nodes get their own details template; every other node type uses stlDetails.
          switch (item.NodeType)
          {
            case TreeNodeType.Pages:
              itcContainer.Style = Resources["stlPagesDetails"] as Style;
              break;
            default:
              itcContainer.Style = Resources["stlDetails"] as Style;
              break;
          }

          itcContainer.ItemsSource = item.ChildNodes;

          mainScrollBorder.Child = itcContainer;

          pvToolBar.SelectedItem = "Details";

          break;

        case ViewType.Grid:
          // Grid view selected                                
          if (GridColumns != null)
          {
            buttonClicked = false;

            grdMainWrapper.Children.Remove(itcContainer);
            grdMainWrapper.Children.Remove(dtgContainer);

            // The grid is rebuilt from GridColumns each time and gets a fresh set of handlers.
            dtgContainer = DataGridConstructor.GetGrid(SkinManager.UserSkin["DataGridStyle"] as Style, GridColumns);
            dtgContainer.ItemsSource = item.ChildNodes;
            mainScrollBorder.Child = dtgContainer;
            dtgContainer.SelectionChanged += DtgContainerSelectionChanged;
            dtgContainer.CurrentCellChanged += DtgContainerCurrentCellChanged;
            dtgContainer.MouseWheel += DtgContainerMouseWheel;
            // The toolbar's marked button follows the view shown, which for search and saved
            // documents can differ from View.
            pvToolBar.SelectedItem = "Grid";
          }
         
          break;
      }
    }

    private void PvToolBarItemCheck(string command)
    {
      // Matching ignores case; any other command is ignored.
      switch (command.ToLower())
      {          
        case "thumbs":
          ChangeView(ViewType.Thumbnails);
          break;
        case "details":
          ChangeView(ViewType.Details);
          break;
        case "grid":
          ChangeView(ViewType.Grid);
          break;
      }
    }

    /// <summary>
    /// Checks for unsaved edits before item is replaced, so NotifyMetaChanged reports the editor
    /// that is about to be dropped.
    /// </summary>
    public void Reconstruct(PrintTreeNode itemParam)
    {      
      //first check if current meta where changed, and notify on this changes
      CheckMetaChangedAndNotify();

      item = itemParam;
      searchPanel.InputNode = item;
      switch (itemParam.NodeType)
      {
        // List-type nodes: any open editor is unhooked and removed, and its parent id points to
        // this node.
        case TreeNodeType.ProjectImages:
        case TreeNodeType.Pages:
        case TreeNodeType.Images:
        case TreeNodeType.Library:
          // remove meta, if it is needed
          IsSearch = false;
          if (itemMetaPresenter != null)
          {
            itemMetaPresenter.ParentNodeID = item.ID;
            DettachMetaEvents();
            grdMainWrapper.Children.Remove(itemMetaPresenter);
          }
          
          ChangeView();
          pvToolBar.Visibility = Visibility.Visible;
          break;

        // For a search node with saved criteria, the search is run again and its results replace
        // the node's children.
        case TreeNodeType.Search:
          // set search node as node to be returned with meta's parent
          searchNodeID = item.ID;
          IsSearch = true;
          // remove meta, if it is needed
          if (itemMetaPresenter != null)
          {
            itemMetaPresenter.ParentNodeID = item.ID;
            DettachMetaEvents();
            grdMainWrapper.Children.Remove(itemMetaPresenter);
          }

          if (LastSearchCriteria != null)
          {
            searchPanel.LastSearchCriteria = LastSearchCriteria;
            List<PrintTreeNode> searchNodes = SearchForItem(LastSearchCriteria);
            item.ChildNodes = searchNodes;
          }

          // show the results in the grid, keeping the selected view
          ViewType view = View;
          View = ViewType.Grid;
          ChangeView();
          View = view;
          pvToolBar.Visibility = Visibility.Visible;
          break;

        case TreeNodeType.SavedDocument:
          IsSearch = false;
          if (itemMetaPresenter != null)
          {
            itemMetaPresenter.ParentNodeID = item.ID;
            DettachMetaEvents();
            grdMainWrapper.Children.Remove(itemMetaPresenter);
          }

          // Saved documents always show as a grid, keeping View for later nodes in the same way.
          ViewType previousView = View;
          View = ViewType.Grid;
          ChangeView();
          View = previousView;
          pvToolBar.Visibility = Visibility.Visible;
          break;

        // Any other node type is edited on its own: a new MetaControl replaces the list view and
        // the view toolbar is hidden.
        default:
          grdMainWrapper.Children.Remove(itemMetaPresenter);

          itemMetaPresenter = new MetaControl(item, AppType, CurrentUser, this, TrackItemMetaChange, string.Empty, LoadedModules) { ImageHandler = ImageHandler };

          // Crop settings only apply to single images.
          if (item.NodeType == TreeNodeType.Image)
          {
            itemMetaPresenter.CropFixed = CropFixed;
            itemMetaPresenter.CropWidth = CropWidth;
            itemMetaPresenter.CropHeight = CropHeight;
          }

          InitMetaToolbars(item);
          // The editor's parent is the search node when the item came from search results,
          // otherwise the item's tree parent; IsSearch is cleared after it is used.
          itemMetaPresenter.ParentNodeID = IsSearch ? searchNodeID : item.ParentID;
          IsSearch = false;
          AttachMetaEvents();

          itemMetaPresenter.Margin = new Thickness(0);
          mainScrollBorder.Child = itemMetaPresenter;
          pvToolBar.Visibility = Visibility.Collapsed;
          break;
      }
    }

        #region Search & Metatags Additions (Method Attaching Events Added)

        /// <summary>
        /// The meta toolbar goes only to Image editors; the other toolbars go to any editor that
        /// has not loaded them yet and only when they were supplied.
        /// </summary>
        private void InitMetaToolbars(PrintTreeNode itemParam)
        {
            if (itemMetaPresenter != null)
            {
                switch (itemParam.NodeType)
                {
                    case TreeNodeType.Image:
                        if (MetaToolbar != null)
                            itemMetaPresenter.InitMetaToolbar(MetaToolbar);
                        break;
                }

                if (itemMetaPresenter != null && !itemMetaPresenter.ImageEditorToolbarLoaded && ImageEditorToolbar != null)

                    itemMetaPresenter.InitImageEditorToolbar(ImageEditorToolbar);
            }

            if (itemMetaPresenter != null && !itemMetaPresenter.UndoRedoToolbarLoaded && UndoRedoToolbar != null)
                itemMetaPresenter.InitUndoRedoToolbar(UndoRedoToolbar);

            if (itemMetaPresenter != null && !itemMetaPresenter.RichTextEditorToolbarLoaded && RichTextEditorToolbar != null)
                itemMetaPresenter.InitRichTextEditorToolbar(RichTextEditorToolbar);
        }

    

    #endregion

    // Check if Latest Version of Meta
    // Should used by hand
    internal void CheckMetaChangedAndNotify()
    {
      // Fires only when tracking is on, an editor exists, it reports changes and a handler is
      // attached; resetting afterwards keeps a second call from reporting the same changes.
      if (TrackItemMetaChange && itemMetaPresenter != null && itemMetaPresenter.HasMetaChanged() && NotifyMetaChanged != null)
      {
        NotifyMetaChanged(itemMetaPresenter);
        itemMetaPresenter.ResetMetaChanged();
      }
    }

    /// <summary>
    /// Release connected to parent control objects - executors
    /// These will prevent object for release
    /// </summary>
    public void ReleaseExecute()
    {
      // Removes the command handler that the other handlers here leave attached, so the editor no
      // longer refers to this control through it.
      itemMetaPresenter.ExecuteCommand -= ItemMetaPresenterExecuteCommand;
    }

    public void RebindPreview(string previewImage, ProjectManager.PreviewID pID, string errorMessage)
    {
      if (itemMetaPresenter != null)
      {
        itemMetaPresenter.RebindPreview(previewImage, pID, errorMessage);
      }
    }

    internal void SaveClick()
    {
      if (itemMetaPresenter != null)
      {
        // Runs the editor's save handler directly, with a placeholder sender and empty args.
        itemMetaPresenter.SaveClick(new object(), new RoutedEventArgs());
      }
    }

    

    /// <summary>
    /// Returns SearchList whenever it is set; otherwise, for a search not in root, searches below
    /// criteria.SelectedNode; in other cases the result is null.
    /// </summary>
    private List<PrintTreeNode> SearchForItem(SearchCriteria criteria)
    {
      List<PrintTreeNode> resultList = null;

      if (SearchList != null)
        return SearchList;

      if (criteria.SearchInRoot)
      {
        // search in root                
        if (SearchList != null)
          resultList = SearchHelper.MatchList(SearchList, criteria);
      }
      else if (criteria.SelectedNode != null)
      {
        //search only in selected tree
        resultList = SearchHelper.FindNodes(criteria.SelectedNode, criteria);
      }

      return resultList;
    }

    /// <summary>
    /// Handles search press.
    /// </summary>
    /// <param name="sender"> The sender. </param>
    /// <param name="e"> The <see cref="SearchEventArgs"/> instance containing the event data. </param>
    private void SearchPanelSearch(object sender, SearchEventArgs e)
    {
      // The current node becomes the search scope, so a search started on a Search node runs
      // against that node.
      LastSearchCriteria = e.SearchCriteria;
      LastSearchCriteria.SelectedNode = item;

      if (item.NodeType == TreeNodeType.Search && LastSearchCriteria != null)
      {
        searchNodeID = item.ID;
        IsSearch = true;
        // Clearing the cached list makes SearchForItem run a fresh search instead of returning
        // earlier results.
        SearchList = null;
        searchPanel.LastSearchCriteria = LastSearchCriteria;
        List<PrintTreeNode> searchNodes = SearchForItem(LastSearchCriteria);
        item.ChildNodes = searchNodes;

        // show the results in the grid, keeping the selected view
        ViewType view = View;
        View = ViewType.Grid;
        ChangeView();
        View = view;
      }

      // Raised after every search with the criteria and a null result, whatever type the current
      // node is.
      if (OnSearchFinished != null)
      {
        OnSearchFinished(LastSearchCriteria, null);
      }
    }

    /// <summary>
    /// Must stay matched with DettachMetaEvents handler for handler, or an old editor stays bound
    /// to this control.
    /// </summary>
    private void AttachMetaEvents()
    {
      itemMetaPresenter.ExecuteCommand += ItemMetaPresenterExecuteCommand;
      itemMetaPresenter.SaveMeta += ItemMetaPresenterSaveMeta;
      itemMetaPresenter.OpenPageEditor += ItemMetaPresenterOpenPageEditor;
      itemMetaPresenter.AddVersion += ItemMetaPresenterAddVersion;
      itemMetaPresenter.ImageEditorSaved += ItemMetaPresenterImageEditorSave;
      itemMetaPresenter.OnClosing += ItemMetaPresenterCanceled;
      itemMetaPresenter.WorkflowStart += ItemMetaPresenterWorkflowStart;
      itemMetaPresenter.Logout += ItemMetaPresenterLogout;
    }

    private void DettachMetaEvents()
    {
      itemMetaPresenter.ExecuteCommand -= ItemMetaPresenterExecuteCommand;
      itemMetaPresenter.SaveMeta -= ItemMetaPresenterSaveMeta;
      itemMetaPresenter.OpenPageEditor -= ItemMetaPresenterOpenPageEditor;
      itemMetaPresenter.AddVersion -= ItemMetaPresenterAddVersion;
      itemMetaPresenter.ImageEditorSaved -= ItemMetaPresenterImageEditorSave;
      itemMetaPresenter.OnClosing -= ItemMetaPresenterCanceled;
      itemMetaPresenter.WorkflowStart -= ItemMetaPresenterWorkflowStart;
      itemMetaPresenter.Logout -= ItemMetaPresenterLogout;
    }

    private void ItemMetaPresenterLogout()
    {
      if (Logout != null)
        Logout();
    }

    private void ItemMetaPresenterImageEditorSave(PrintTreeNode node, Operation[] ops)
    {
      if (ImageEditorSave != null)
      {
        ImageEditorSave(node, ops);
      }
    }

    // On cancel in meta control
    private void ItemMetaPresenterCanceled()
    {
      // After closing the editor, selects its parent node; when it has none, falls back to the
      // parent of the node it was editing.
      DettachMetaEvents();
      grdMainWrapper.Children.Remove(itemMetaPresenter);
      if (itemMetaPresenter.ParentNodeID != Guid.Empty)
      {
        SelectItem(itemMetaPresenter.ParentNodeID, IsSearch);
      }
      else
      {
        // try to get parent from input node
        if (itemMetaPresenter.InputNode != null)
        {
          selectedItemID = itemMetaPresenter.InputNode.ParentID;
          SelectItem(selectedItemID, IsSearch);
        }
      }      
    }

    // On workflow start in meta control
    private void ItemMetaPresenterWorkflowStart(Guid itemID)
    {
      if (WorkflowStart != null)
      {
        WorkflowStart(itemID);
      }
    }

    /// <summary>
    /// Only four handlers are removed here; ExecuteCommand, OpenPageEditor, AddVersion and Logout
    /// stay attached to the editor.
    /// </summary>
    private void ItemMetaPresenterExecuteCommand(Guid id, PrintWorkflowCommand command)
    {
      itemMetaPresenter.SaveMeta -= ItemMetaPresenterSaveMeta;
      itemMetaPresenter.ImageEditorSaved -= ItemMetaPresenterImageEditorSave;
      itemMetaPresenter.OnClosing -= ItemMetaPresenterCanceled;
      itemMetaPresenter.WorkflowStart -= ItemMetaPresenterWorkflowStart;
      grdMainWrapper.Children.Remove(itemMetaPresenter);
      if (OnExecuteWorkflowCommand != null)
      {
        OnExecuteWorkflowCommand(id, command);
      }
    }

    private void ItemMetaPresenterSaveMeta(object sender, string selectedLanguage)
    {
      // The editor is unhooked and removed before SaveItemMeta is raised.
      DettachMetaEvents();
      grdMainWrapper.Children.Remove(itemMetaPresenter);     
      if (SaveItemMeta != null)
      {
        SaveItemMeta(sender, selectedLanguage);
      }      
    }

    private void ItemMetaPresenterOpenPageEditor(ProjectTreeNode treeNode)
    {
      if (OpenPageEditor != null)
      {
        OpenPageEditor(treeNode);
      }
    }

    private void ItemMetaPresenterAddVersion(Guid nodeID, string contentLanguage)
    {
      if (AddVersion != null)
      {
        AddVersion(nodeID, contentLanguage);
      }
    }

    /// <summary>
    /// Each item button carries its PrintTreeNode in Tag; SelectNode is raised when it has a
    /// handler, otherwise SelectItem with the id.
    /// </summary>
    private void ItemClick(object sender, RoutedEventArgs e)
    {
      selectedItemID = ((PrintTreeNode)((Button)sender).Tag).ID;
      if (SelectNode != null)
        SelectNode((PrintTreeNode)((Button)sender).Tag, IsSearch);
      else if (SelectItem != null)
        SelectItem(selectedItemID, IsSearch);
    }

    /// <summary>
    /// A selection only counts after CurrentCellChanged has set the flag, so a selection change
    /// made without that cell change does not select an item.
    /// </summary>
    private void DtgContainerSelectionChanged(object sender, SelectionChangedEventArgs e)
    {

      // Do Select on click only. So we are preventing double selection or single selection change (prevent highlight clicked row with another color as selected)      
      if (buttonClicked)
      {
        selectedItemID = ((PrintTreeNode)((DataGrid)sender).SelectedItem).ID;
        if (SelectNode != null)
          SelectNode((PrintTreeNode)((DataGrid)sender).SelectedItem, IsSearch);
        else if (SelectItem != null)
          SelectItem(selectedItemID, IsSearch);
        buttonClicked = false;
      }
    }

    private void DtgContainerCurrentCellChanged(object sender, EventArgs e)
    {      
      // SelectedIndex of -1 means no row is selected, which leaves the flag unset.
      if (((DataGrid)sender).SelectedIndex != -1)
      {        
        buttonClicked = true;
      }
    }

    private void DtgContainerMouseWheel(object sender, MouseWheelEventArgs e)
    {
      // The cached scroll pattern is used only when its runtime type matches the grid peer type;
      // otherwise a new peer is made for dtgContainer.
      if (scrollProvider == null || scrollProvider.GetType() != typeof(DataGridAutomationPeer))
      {
        DataGridAutomationPeer peer = FrameworkElementAutomationPeer.CreatePeerForElement(dtgContainer) as DataGridAutomationPeer;

        if (peer != null)
        {
          scrollProvider = peer.GetPattern(PatternInterface.Scroll) as IScrollProvider;
        }
      }

      ScrollHelper.ScrollElement(scrollProvider, e);
    }

    /// <summary>
    /// Assumes each image sits in a StackPanel inside a Grid whose second child is the loading
    /// indicator; the indicator is removed once a source is present.
    /// </summary>
    private void ImageLoaded(object sender, RoutedEventArgs e)
    {
      if (((Image)sender).Source != null)
      {
        if (((Grid)((StackPanel)((Image)sender).Parent).Parent).Children.Count > 1)
        {                    
          // remove loading indicator  
          ((Grid)((StackPanel)((Image)sender).Parent).Parent).Children.RemoveAt(1);
        }
      }
    }

    /// <summary>
    /// Images that fail to load show the skin's no-preview icon instead.
    /// </summary>
    private void ImageImageFailed(object sender, ExceptionRoutedEventArgs e)
    {
      if (sender is Image)
      {
        (sender as Image).Source = new BitmapImage(new Uri(SkinManager.Icons["NoPreview"].ToString(), UriKind.RelativeOrAbsolute));
      }
    }

    /// <summary>
    /// The list follows the border's width on every change but its height only in the details view.
    /// </summary>
    private void MainScrollBorderSizeChanged(object sender, SizeChangedEventArgs e)
    {      
      // keep size
      if (e.NewSize.Width != e.PreviousSize.Width)
      {
        itcContainer.Width = e.NewSize.Width;
      }

      if (e.NewSize.Height != e.PreviousSize.Height && View == ViewType.Details)
      {
        itcContainer.Height = e.NewSize.Height;
      }
    }

    /// <summary>
    /// Builds the scroll pattern from the scroll viewer that raised the event when the cached one
    /// does not match this peer type, then scrolls by the wheel delta.
    /// </summary>
    private void ScrollViewerMouseWheel(object sender, MouseWheelEventArgs e)
    {
      if (scrollProvider == null || scrollProvider.GetType() != typeof(ScrollViewerAutomationPeer))
      {
        ScrollViewerAutomationPeer peer = FrameworkElementAutomationPeer.CreatePeerForElement(sender as ScrollViewer) as ScrollViewerAutomationPeer;

        if (peer != null)
        {
          scrollProvider = peer.GetPattern(PatternInterface.Scroll) as IScrollProvider;
        }
      }

      ScrollHelper.ScrollElement(scrollProvider, e);
    }
  }
}
