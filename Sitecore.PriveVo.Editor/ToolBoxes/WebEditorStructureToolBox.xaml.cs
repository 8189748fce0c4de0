/*
 * Shows the active page's item structure as a tree and keeps the tree's selection and the core's
 * selected item in step, in both directions. Selecting a node updates the toolbar's enabled
 * commands and pushes the selection to the core. A core selection change moves the tree to the
 * same item, and the coreItemChanged flag stops that move from being pushed back. Refresh, Delete
 * and PM commands reach ContextMenuItemClick from the context menu and from toolbar buttons
 * through their Tag. A refresh dims the box and shows a loading text until Reconstruct rebuilds
 * the tree.
 */
namespace Sitecore.PriveVo.Editor.ToolBoxes
{
    using Silverlight.Controls;
    using Silverlight.Controls.Common;
    using Silverlight.Controls.Common.WebEditor;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Effects;
    using Microsoft.Windows;
    using System.Linq;

    using Sitecore.PriveVo.Models;
    using Sitecore.PriveVo.Editor.Controls;
    using Sitecore.PriveVo.Models.Enums;
    using Sitecore.PriveVo.Models.Interfaces;
    using Sitecore.PriveVo.Models.UI;
    using Sitecore.PriveVo.Models.WebEditor;
    using Sitecore.PriveVo.Models.WebEditor.Enums;
    using SkinManagement;

    public partial class WebEditorStructureToolBox : UserControl, IToolBox, ILocalizable
    {
        /// <summary>
        /// Set by BuildToolbar; SetToolBarEnabled walks its ChildItems on every node selection, so
        /// it expects BuildToolbar to have run before any node is selected.
        /// </summary>
        PrintToolBarItem toolbar;

        /// <summary>
        /// True while the tree selection is being changed on the core's behalf. The tree's
        /// selection handler reads it to skip notifying the core, then resets it to false.
        /// </summary>
        bool coreItemChanged;

        /// <summary>
        /// Only loads the markup: no core, skin resources, event handlers or toolbar request are
        /// set up.
        /// </summary>
        public WebEditorStructureToolBox()
        {
            InitializeComponent();
        }

        public WebEditorStructureToolBox(ICore core)
        {
            // Skin resources are added before InitializeComponent so they already exist in
            // Resources when the markup is loaded.
            InsertSkinStyles();
            Core = core;

            InitializeComponent();
            SetStyles();
            SetLanguage();
            structureTreeView.SelecteNodeChanged += StructureTreeViewSelecteNodeChanged;
            structureTreeView.ContextMenu.ItemClick += ContextMenuItemClick;
            Core.RequestToolbar(this, PrintToolbar.WebEditorStructureToolBox);

            // The box is dimmed before Reconstruct; CloseRefresh runs only when Reconstruct
            // actually builds the tree.
            StartRefresh();
            Reconstruct(Core);
        }

        #region ILocalizable Members

        public Dictionary<string, string> Localization
        {
            get { return ((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(Core.AppType) ? ((ILocalizableRoot)Application.Current.RootVisual).Localizations[Core.AppType] : null; }
        }

        #endregion
        #region IToolBox Members

        /// <summary>
        /// The window container
        /// </summary>		
        public ToolBoxContainer ToolBoxContainer { get; set; }

        /// <summary>
        /// The window's toggle button
        /// </summary>
        public System.Windows.Controls.Primitives.ToggleButton ToolbarButton { get; set; }

        public ICore Core { get; set; }

        public double DisplayHeight
        {
            get { return this.Height; }
            set { this.Height = value; }
        }

        public double DisplayWidth
        {
            get { return this.Width; }
            set { this.Width = value; }
        }

        public double DisplayMinWidth
        {
            get { return this.MinWidth; }
        }

        public double DisplayMinHeight
        {
            get { return this.MinHeight; }
        }

        /// <summary>
        /// Three outcomes. With no active page the tree is emptied. When the active page's language
        /// matches GlobalVariables.ContentLanguage, the tree is rebuilt and the loading overlay
        /// closes. When the language differs, nothing changes, so a loading overlay from
        /// StartRefresh stays up.
        /// </summary>
        public void Reconstruct(ICore core)
        {
            Core = core;

            core.SetPageStructureToolBox(this);

            if (core.ActivePage != null)
            {
                if (core.ActivePage.OriginalItem.Language == GlobalVariables.ContentLanguage)
                {
                    // Removing before adding keeps a single subscription per handler across
                    // repeated Reconstruct calls.
                    core.SelectedItemChanged -= CoreSelectedItemChanged;
                    core.ItemDeselected -= CoreItemDeselected;

                    core.SelectedItemChanged += CoreSelectedItemChanged;
                    core.ItemDeselected += CoreItemDeselected;

                    BuildTree(core.ActivePage.OriginalItem);

                    CloseRefresh();
                }
            }
            else
            {
                structureTreeView.Items.Clear();
            }
        }

        public void BuildToolbar(PrintToolBarItem toolBar)
        {
            this.toolbar = toolBar;
            BindToolbar(toolBar);
        }
        #endregion

        /// <summary>
        /// Command strings come from the tree's context menu and from toolbar button Tags. Delete
        /// acts only on the listed item types and only when the node's AllowDelete is set. PM opens
        /// the active page by its ID and original language.
        /// </summary>
        void ContextMenuItemClick(string command)
        {
            switch (command)
            {
                case "Refresh":
                    Refresh();
                    break;
                case "Delete":
                    if (structureTreeView.SelectedNode == null)
                        break;
                    switch (structureTreeView.SelectedNode.Type)
                    {
                        case PrintWebEditorItemType.Snippet:
                        case PrintWebEditorItemType.Text:
                        case PrintWebEditorItemType.Image:
                        case PrintWebEditorItemType.Line:
                        case PrintWebEditorItemType.ImageFrame:
                        case PrintWebEditorItemType.ParagraphPlain:
                        case PrintWebEditorItemType.ParagraphRich:
                        case PrintWebEditorItemType .Marker:
                        case PrintWebEditorItemType .BarcodeText:
                        case PrintWebEditorItemType .BarcodeFont:
                        case PrintWebEditorItemType .QRCode:
                            if (structureTreeView.SelectedNode.AllowDelete)
                            Core.DeleteSnippet(structureTreeView.SelectedNode);
                            break;
                        default:
                            break;
                    }
                    break;
                case "PM":
                    Core.GoToPm(Core.ActivePage.ItemID, Core.ActivePage.OriginalItem.Language);
                    break;
            }
        }

        void CoreSelectedItemChanged(WebEditorItem item)
        {
            // Acts only when the item is not null and the tree is not already on that ID. Setting
            // the flag first makes the resulting tree selection event skip calling back into the
            // core.
            if (item != null && (structureTreeView.SelectedNode == null || structureTreeView.SelectedNode.ID != item.ItemID))
            {
                coreItemChanged = true;
                structureTreeView.SelectItem(item.ItemID);
            }
        }

        private void CoreItemDeselected(WebEditorItem item)
        {
            // Clears the tree selection when the core deselects an item; the item argument is not
            // used.
            structureTreeView.SelectedTreeViewItem = null;
        }

        /// <summary>
        /// Rebuilds the tree from the page item, then picks which node to select. The default is
        /// the root's ID. If the previously selected node still exists in the new tree, it is kept.
        /// Otherwise, when its parent still exists, that parent is expanded and the root is
        /// selected.
        /// </summary>
        void BuildTree(PrintWebEditorItem tree)
        {
            structureTreeView.BuildTree(tree, null);

            Guid id = tree.ID;

            // Example: if node B under parent A was selected and B was deleted, FindNode(B) is
            // null and FindNode(A) succeeds. A is expanded and id stays the root's ID.
            if (structureTreeView.SelectedNode != null)
            {
                if (structureTreeView.FindNode(structureTreeView.SelectedNode.ID) != null)
                {
                    id = structureTreeView.SelectedNode.ID;
                }
                else if (structureTreeView.SelectedNodeParent != null)
                {
                    if (structureTreeView.FindNode(structureTreeView.SelectedNodeParent.ID) != null)
                    {
                        structureTreeView.ExpandAll(structureTreeView.FindNode(structureTreeView.SelectedNodeParent.ID));
                    }
                }
            }

            structureTreeView.SelectItem(id);

            DisplayWidth = Width;
        }

        private void StructureTreeViewSelecteNodeChanged(TreeViewItem selectedItem)
        {
            // Enables toolbar commands for the node's type before the selection is passed on to
            // the core.
            SetToolBarEnabled(selectedItem);

            if (!selectedItem.IsExpanded && selectedItem.HasItems)
            {
                selectedItem.IsExpanded = true;
            }

            // Computed before SelectedStructureItem is overwritten: it is true when there was no
            // previous structure item or the newly selected node has a different ID.
            bool isItemDisplayed = Core.SelectedStructureItem == null || Core.SelectedStructureItem.ID != ((PrintWebEditorItem)selectedItem.Tag).ID;

            Core.SelectedStructureItem = (PrintWebEditorItem)selectedItem.Tag;

            // This prevents an infanite loop between when the structure toolbox and content item toobox are refreshed
            if (!coreItemChanged)
            {
                if (isItemDisplayed)
                {
                    // A snippet is selected by selecting all its children's IDs. The handler is
                    // detached meanwhile, so the core's resulting SelectedItemChanged events do
                    // not move the tree off the snippet node.
                    if (((PrintWebEditorItem)selectedItem.Tag).Type == PrintWebEditorItemType.Snippet)
                    {
                        Core.SelectedItemChanged -= CoreSelectedItemChanged;
                        Core.SelectItems(Core.SelectedStructureItem.Items.Select(o => o.ID).ToList());
                        Core.SelectedItemChanged += CoreSelectedItemChanged;
                    }
                    else
                    {
                        Core.SelectItem(((PrintWebEditorItem)selectedItem.Tag));
                    }
                }
            }

            // Reset in every case, so only the one selection triggered by CoreSelectedItemChanged
            // is kept from reaching the core.
            coreItemChanged = false;
        }

        /// <summary>
        /// In every branch each command other than Delete is enabled. Delete is disabled only for
        /// item types outside the two listed groups. The toolbar is then rebound so the recreated
        /// buttons reflect the new IsEnabled values.
        /// </summary>
        private void SetToolBarEnabled(TreeViewItem selectedItem)
        {
            PrintWebEditorItem item = (PrintWebEditorItem)selectedItem.Tag;
            PrintWebEditorItemType type = item.Type;

            switch (type)
            {
                case PrintWebEditorItemType.Snippet:
                case PrintWebEditorItemType.Text:
                    foreach (PrintToolBarItem child in toolbar.ChildItems)
                    {
                        switch (child.Command)
                        {
                            case "Delete":
                                child.IsEnabled = true;
                                break;
                            default:
                                child.IsEnabled = true;
                                break;
                        }
                    }
                    break;
                case PrintWebEditorItemType.Image:
                case PrintWebEditorItemType.Line:
                case PrintWebEditorItemType.ImageFrame:
                case PrintWebEditorItemType.ParagraphPlain:
                case PrintWebEditorItemType.ParagraphRich:
                case PrintWebEditorItemType .Marker:
                case PrintWebEditorItemType .BarcodeText:
                case PrintWebEditorItemType .BarcodeFont:
                case PrintWebEditorItemType .QRCode:
                    foreach (PrintToolBarItem child in toolbar.ChildItems)
                    {
                        switch (child.Command)
                        {
                            case "Delete":
                                child.IsEnabled = true;
                                break;
                            default:
                                child.IsEnabled = true;
                                break;
                        }
                    }
                    break;
                default:
                    foreach (PrintToolBarItem child in toolbar.ChildItems)
                    {
                        switch (child.Command)
                        {
                            case "Delete":
                                child.IsEnabled = false;
                                break;
                            default:
                                child.IsEnabled = true;
                                break;
                        }
                    }
                    break;
            }

            this.BindToolbar(this.toolbar);
        }

        private void SetLanguage()
        {
            // Sets the loading overlay text from the localization entry for the refresh dialog
            // title.
            txtLoading.Text = Localization["/Dialogs/Refresh/Title"];
        }

        private void SetStyles()
        {
            toolbarBorder.Style = SkinManager.UserSkin["RoundedHeaderBorderStyle"] as Style;
            toolbarBorderSecondColor.Style = SkinManager.UserSkin["RoundedHeaderSecondBorderStyle"] as Style;
        }

        /// <summary>
        /// Copies skin entries into this control's resources under the local keys the markup uses.
        /// ResourceDictionary.Add throws on a duplicate key, so this runs once, from the
        /// constructor.
        /// </summary>
        private void InsertSkinStyles()
        {
            Resources.Add("ItemButtonStyle", SkinManager.UserSkin["ToolBarButtonStyle"]);
            Resources.Add("TextStyle", SkinManager.UserSkin["ToolBarTextBlockStyle"]);
            Resources.Add("SmallToolBarIconHeightWidth", SkinManager.UserSkin["SmallToolBarIconHeightWidth"]);
            Resources.Add("ListViewItemStyle", SkinManager.UserSkin["ListViewItemStyle"]);
            Resources.Add("ShadowEffectC", (Color)SkinManager.UserSkin["ShadowEffectColor"]);
            Resources.Add("TextBlockMetaS", SkinManager.UserSkin["TextBlockMetaStyle"]);
            Resources.Add("TextBlockS", SkinManager.UserSkin["TextBlockStyle"]);
            Resources.Add("TreeViewStyle", SkinManager.UserSkin["TreeViewStyle"]);
        }

        private void Refresh()
        {
            StartRefresh();

            Reconstruct(Core);
        }

        /// <summary>
        /// Makes the whole box ignore input and drop to 10% opacity while showing the loading text;
        /// CloseRefresh undoes the box-level changes.
        /// </summary>
        private void StartRefresh()
        {
            this.IsHitTestVisible = false;
            this.Opacity = 0.1;
            this.txtLoading.Visibility = System.Windows.Visibility.Visible;
            this.txtLoading.Opacity = 1;
            this.txtLoading.IsHitTestVisible = true;
        }

        private void CloseRefresh()
        {
            this.IsHitTestVisible = true;
            this.Opacity = 1.0;
            this.txtLoading.Visibility = System.Windows.Visibility.Collapsed;
        }

        #region Event Handlers

        /// <summary>
        /// Takes the first dragged selection as the source and the tree item under the drop point,
        /// measured against the root visual, as the target. The target is stored as the core's
        /// SelectedStructureItem before ChangeDataItem runs with the source's node.
        /// </summary>
        private void DragDropTargetDrop(object sender, Microsoft.Windows.DragEventArgs e)
        {
            ItemDragEventArgs args = (ItemDragEventArgs)e.Data.GetData(typeof(ItemDragEventArgs));

            SelectionCollection collection = args.Data as SelectionCollection;

            if (collection != null && collection.Count != 0)
            {
                TreeViewItem sourceItem = collection[0].Item as TreeViewItem;
                TreeViewItem targetItem = structureTreeView.FindElementAt<TreeViewItem>(e.GetPosition(Application.Current.RootVisual), structureTreeView);

                if (sourceItem != null && targetItem != null)
                {
                    Core.SelectedStructureItem = targetItem.Tag as PrintWebEditorItem;

                    Core.ChangeDataItem(sourceItem.Tag as PrintTreeNode);
                }
            }
        }
        
        private void DragDropTargetItemDragStarting(object sender, ItemDragEventArgs e)
        {
            // Every drag that starts in this drag source is cancelled and marked handled.
            e.Cancel = e.Handled = true;
        }
        #endregion

        /// <summary>
        /// Replaces the panel's contents with a new ItemsControl, styled by stlToolBarGroup, over
        /// the toolbar's ChildItems. A null toolbar or null ChildItems leaves the panel empty.
        /// </summary>
        private void BindToolbar(PrintToolBarItem toolBar)
        {
            this.stkToolbar.Children.Clear();

            if (toolBar != null && toolBar.ChildItems != null)
            {
                ItemsControl btnList = new ItemsControl() { Style = this.Resources["stlToolBarGroup"] as Style, ItemsSource = toolBar.ChildItems };
                this.stkToolbar.Children.Add(btnList);
            }
        }

        private void BtnItemClick(object sender, RoutedEventArgs e)
        {
            // The button's Tag holds the command name, so toolbar buttons and context menu items
            // share one command switch.
            if (sender != null && sender is Button && ((Button)sender).Tag != null)
            {
                this.ContextMenuItemClick(((Button)sender).Tag.ToString());
            }
        }

        private void BtnItemLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                if (ToolTipService.GetToolTip(sender as Button) != null)
                {
                    // Removes a tooltip whose text is empty, so hovering the button shows no blank
                    // tooltip.
                    if (string.IsNullOrEmpty(ToolTipService.GetToolTip(sender as Button).ToString()))
                    {
                        ToolTipService.SetToolTip(sender as Button, null);
                    }
                }
            }
        }

        private void ImageImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            if (sender != null)
            {
                Image img = (Image)sender;

                // Clears the source of an image that failed to load.
                img.Source = null;
            }
        }
    }
}
