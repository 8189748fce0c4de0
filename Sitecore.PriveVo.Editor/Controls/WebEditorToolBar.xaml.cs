/*
 * Builds an editor toolbar from a PrintToolBarItem tree and turns clicks on its buttons into tool
 * changes and tool box popups. BuildToolBar has to run first: it records the host editor and fills
 * stkMainContainer with radio groups, toggle groups or docked expanders. The button handlers later
 * read WebEditorHost to reach the active document and its tool box manager. Radio buttons report
 * their Tag text through ToolChanged, while toggle buttons open or close a popup tool box chosen
 * by the Command of the PrintToolBarItem held in their Tag. Expand and refresh events from the
 * image and library tree views are passed outward through this control's own events.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Sitecore.PriveVo.Editor.ToolBoxes;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Silverlight.Controls;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Editor.Controls
{
    public partial class WebEditorToolBar : UserControl
    {
        #region Custom events

        /// <summary>
        /// The string is the Tag text of the radio button that became checked, for example
        /// "TextToolBarMenu".
        /// </summary>
        public delegate void OnToolChange(string tool);

        /// <summary>
        /// Raised only from BtnItemRadioChecked, and only when the checked radio button has a
        /// non-null Tag.
        /// </summary>
        public event OnToolChange ToolChanged;

        /// <summary>
        /// Re-raises expand events from every images tool box this toolbar creates, whether that
        /// box opens as a toggle popup or inside a docked expander.
        /// </summary>
        public event WebEditorImagesToolBox.ImageTreeViewExpand ImagesTreeViewItemExpanded;

        public event WebEditorImagesToolBox.ImageTreeViewItemRefresh ImagesTreeViewItemRefreshed;

        /// <summary>
        /// Library events are forwarded only from library tool boxes opened through a toggle
        /// button, because docked expanders never create a library tool box.
        /// </summary>
        public event WebEditorLibraryToolBox.LibraryTreeViewExpand LibraryTreeViewItemExpanded;

        public event WebEditorLibraryToolBox.LibraryTreeViewItemRefresh LibraryTreeViewItemRefreshed;

        #endregion

        #region Fields

        /// <summary>
        /// Set by BuildToolBar. The toggle, unchecked and expander handlers dereference it to reach
        /// ActiveDocument and ToolBoxManager, so they rely on BuildToolBar having run first.
        /// </summary>
        public WebEditorControl WebEditorHost { get; set; }

        /// <summary>
        /// Registered with null metadata, so there is no change callback and the default title is
        /// null.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle", typeof(string), typeof(WebEditorToolBar), null);
        public string HeaderTitle
        {
            get { return (string)GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        #endregion

        public WebEditorToolBar()
        {
            // InsertStyles must come after InitializeComponent because it assigns styles to
            // mainBorder, headerBorder and headerTitle, which exist only once the markup is
            // loaded.
            InitializeComponent();
            InsertStyles();
        }

        #region Methods

        /// <summary>
        /// Each call clears the container first, so calling it again replaces the toolbar instead
        /// of appending to it. A null group leaves the toolbar empty, but the host is still
        /// recorded.
        /// </summary>
        public void BuildToolBar(PrintToolBarItem toolBarGroup, WebEditorControl webEditorHost)
        {
            WebEditorHost = webEditorHost;
            stkMainContainer.Children.Clear();

            if(toolBarGroup == null)
            {
                return;
            }

            // Only the direct children of the group are examined. Each child's Command picks the
            // layout, and that child's own children become the buttons. A child with any other
            // Command is skipped and adds nothing.
            foreach (PrintToolBarItem subGroup in toolBarGroup.ChildItems)
            {
                switch (subGroup.Command)
                {
                    case "RadioButtonList":
                        // The look of the group's items comes from a style in this control's own
                        // Resources, and the items are the sub group's children.
                        var radioButtonList = new ItemsControl
                                                  {
                                                      Style = Resources["stlToolBarRadioGroup"] as Style,
                                                      ItemsSource = subGroup.ChildItems
                                                  };
                        stkMainContainer.Children.Add(radioButtonList);
                        break;
                    case "ToggleButtonList":
                        var toggleButtonList = new ItemsControl
                                                   {
                                                       Style =
                                                           Resources["stlToolBarToggleGroup"] as Style,
                                                       ItemsSource = subGroup.ChildItems
                                                   };
                        stkMainContainer.Children.Add(toggleButtonList);
                        break;
                    // Docked lists are not ItemsControls. Each child becomes an expander in a
                    // vertical stack at least 200 wide, and its content is built later by
                    // WebEditorExpanderToolBoxOnExpanded.
                    case "DockedButtonList":
                        var stackPanel = new StackPanel
                                       {
                                           Orientation = Orientation.Vertical,
                                           MinWidth = 200
                                       };
                        foreach (var childItem in subGroup.ChildItems)
                        {
                            var expander = new WebEditorExpanderToolBox(childItem);
                            expander.OnExpanded += WebEditorExpanderToolBoxOnExpanded;
                            stackPanel.Children.Add(expander);
                        }
                        stkMainContainer.Children.Add(stackPanel);
                        break;
                }
            }
        }

        /// <summary>
        /// Searches every visual descendant of the container for the first radio button whose Tag
        /// text matches the requested tool, then checks it. An enum value with no case leaves
        /// checkedButton null, and so does a button that is not yet in the visual tree, so the call
        /// then changes nothing.
        /// </summary>
        public void SelectTool(WebEditorSelectedTool tool)
        {
            RadioButton checkedButton = null;

            switch (tool)
            {
                case WebEditorSelectedTool.SelectTool:
                    checkedButton =
                        stkMainContainer.GetVisualDescendants().FirstOrDefault(o => o is RadioButton && ((o as RadioButton).Tag).ToString() == "SelectToolBarMenu") as RadioButton;
                    break;
                case WebEditorSelectedTool.SelectImageTool:
                    checkedButton =
                        stkMainContainer.GetVisualDescendants().FirstOrDefault(o => o is RadioButton && ((o as RadioButton).Tag).ToString() == "SelectImageToolBarMenu") as RadioButton;
                    break;
                case WebEditorSelectedTool.TextTool:
                    checkedButton =
                        stkMainContainer.GetVisualDescendants().FirstOrDefault(o => o is RadioButton && ((o as RadioButton).Tag).ToString() == "TextToolBarMenu") as RadioButton;
                    break;
            }

            if (checkedButton != null)
            {
                checkedButton.IsChecked = true;
            }
        }

        #endregion

        #region UI stuff

        /// <summary>
        /// The styles come from the user's skin rather than from this control's resources.
        /// </summary>
        private void InsertStyles()
        {
            mainBorder.Style = SkinManager.UserSkin["RoundedContainerBorderStyle"] as Style;
            // CornerRadius is a struct, so the property hands back a copy. The copy is edited and
            // then assigned back, which leaves the skin's top corners and squares off the bottom
            // two.
            CornerRadius mainBorderCornerRadius = mainBorder.CornerRadius;
            mainBorderCornerRadius.BottomLeft = mainBorderCornerRadius.BottomRight = 0;
            mainBorder.CornerRadius = mainBorderCornerRadius;
            headerBorder.Style = SkinManager.UserSkin["RoundedHeaderBorderStyle"] as Style;
            headerBorderSecondColor.Style = SkinManager.UserSkin["RoundedHeaderSecondBorderStyle"] as Style;
            headerTitle.Style = SkinManager.UserSkin["HeaderTextBlockStyle"] as Style;
        }

        /// <summary>
        /// Fills a docked expander when it opens, but only for the layers and image stock commands.
        /// Any other command leaves the expander's content as it was. For images, the tool box's
        /// tree events are hooked so they reach this control's ImagesTreeView events.
        /// </summary>
        private void WebEditorExpanderToolBoxOnExpanded(WebEditorExpanderToolBox sender, PrintToolBarItem toolbar)
        {
            ToolBoxContainer toolBoxContainer = null;

            // Only do something if there is an open document
            if (WebEditorHost.ActiveDocument == null)
            {
                return;
            }

            switch (toolbar.Command)
            {
                case "LayersToolBarMenu":
                    toolBoxContainer = new WebEditorToolBoxContainer(new WebEditorLayersToolBox(WebEditorHost.ActiveDocument.MainCore), toolbar.Title);
                    break;
                case "ImageStockToolBarMenu":
                    var toolbox = new WebEditorImagesToolBox(WebEditorHost.ActiveDocument.MainCore);
                    toolbox.TreeViewItemExpanded += WebEditorImagesToolBoxTreeViewItemExpanded;
                    toolbox.TreeViewItemRefreshed += WebEditorImagesToolBoxTreeViewItemRefreshed;
                    toolBoxContainer = new WebEditorToolBoxContainer(toolbox, toolbar.Title);
                    break;
            }

            if (toolBoxContainer != null)
            {
                sender.InitContent(toolBoxContainer);
            }
        }

        #endregion

        #region Button events

        #region Radio button events

        /// <summary>
        /// A sender that is not a radio button, or one whose Tag is null, raises nothing. The Tag
        /// is passed to listeners as text.
        /// </summary>
        private void BtnItemRadioChecked(object sender, RoutedEventArgs e)
        {
            if (ToolChanged != null)
            {
                if (sender != null && sender is RadioButton && (sender as RadioButton).Tag != null)
                {
                    ToolChanged.Invoke((sender as RadioButton).Tag.ToString());
                }
            }
        }

        #endregion Radio button events

        #region Toggle button events

        /// <summary>
        /// Without an open document, the button is unchecked at once so that it does not stay
        /// pressed.
        /// </summary>
        private void BtnItemToggleChecked(object sender, RoutedEventArgs e)
        {
            // Only do something if there is an open document
            if (WebEditorHost.ActiveDocument != null)
            {
                if (sender != null && sender is ToggleButton)
                {
                    // If the manager reports this button's tool box as hidden, that popup is
                    // reopened and no new tool box is built.
                    if (WebEditorHost.ToolBoxManager.CheckForHiddenToolbox(sender as ToggleButton))
                    {
                        WebEditorHost.ToolBoxManager.OpenHiddenPopup(sender as ToggleButton);
                        return;
                    }

                    // Both locals are assigned inside each case that uses them.
                    ToolBoxContainer toolBoxContainer;
                    WebEditorImagesToolBox toolbox;

                    // The Tag is cast to PrintToolBarItem, so toggle buttons are expected to carry
                    // one. A Command with no case opens nothing and leaves the button checked.
                    switch (((PrintToolBarItem)(sender as ToggleButton).Tag).Command)
                    {
                        case "LayersToolBarMenu":
                            // Each container also receives the toggle button, and
                            // BtnItemToggleUnchecked later hands that same button to ClosePopup.
                            toolBoxContainer = new WebEditorToolBoxContainer(new WebEditorLayersToolBox(WebEditorHost.ActiveDocument.MainCore), ((PrintToolBarItem)(sender as ToggleButton).Tag).Title, (ToggleButton)sender);
                            WebEditorHost.ToolBoxManager.OpenPopup(toolBoxContainer);
                            break;
                        case "SwatchesToolBarMenu":
                            toolBoxContainer = new WebEditorToolBoxContainer(new WebEditorColorsToolBox(WebEditorHost.ActiveDocument.MainCore), ((PrintToolBarItem)(sender as ToggleButton).Tag).Title, (ToggleButton)sender);
                            WebEditorHost.ToolBoxManager.OpenPopup(toolBoxContainer);
                            break;
                        case "ParagraphsToolBarMenu":
                            toolBoxContainer = new WebEditorToolBoxContainer(new WebEditorStylesToolBox((sender as ToggleButton).Tag as PrintToolBarItem, WebEditorHost.ActiveDocument.MainCore), ((PrintToolBarItem)(sender as ToggleButton).Tag).Title, (ToggleButton)sender);
                            WebEditorHost.ToolBoxManager.OpenPopup(toolBoxContainer);
                            break;
                        case "ImageStockToolBarMenu":
                            toolbox = new WebEditorImagesToolBox(WebEditorHost.ActiveDocument.MainCore);
                            toolbox.TreeViewItemExpanded += WebEditorImagesToolBoxTreeViewItemExpanded;
                            toolbox.TreeViewItemRefreshed +=  WebEditorImagesToolBoxTreeViewItemRefreshed;
                            toolBoxContainer = new WebEditorToolBoxContainer(toolbox, ((PrintToolBarItem)(sender as ToggleButton).Tag).Title, (ToggleButton)sender);
                            WebEditorHost.ToolBoxManager.OpenPopup(toolBoxContainer);
                            break;
                        case "ToolBarImageAlignment":
                            toolBoxContainer = new WebEditorToolBoxContainer(new WebEditorAlignmentToolBox((sender as ToggleButton).Tag as PrintToolBarItem, WebEditorHost.ActiveDocument.MainCore), ((PrintToolBarItem)(sender as ToggleButton).Tag).Title, (ToggleButton)sender);
                            WebEditorHost.ToolBoxManager.OpenPopup(toolBoxContainer);
                            break;
                        case "NotesToolBarMenu":
                            // Notes open no popup. A sticky note is added and the button is
                            // unchecked again, so it behaves like a push button. With no active
                            // page, nothing is added and the button stays checked.
                            if (WebEditorHost.ActiveDocument.ActivePage != null)
                            {
                                WebEditorHost.ActiveDocument.MainCore.AddStickyNote();
                                (sender as ToggleButton).IsChecked = false;
                            }
                            break;
                        // The library tool box's tree events are hooked so they reach
                        // LibraryTreeViewItemExpanded and LibraryTreeViewItemRefreshed.
                        case "LibraryToolBarMenu":
                            var webEditorLibraryToolBox = new WebEditorLibraryToolBox(WebEditorHost.ActiveDocument.MainCore);
                            webEditorLibraryToolBox.TreeViewItemExpanded += WebEditorLibraryToolBoxTreeViewItemExpanded;
                            webEditorLibraryToolBox.TreeViewItemRefreshed += WebEditorLibraryToolBoxTreeViewItemRefreshed;
                            toolBoxContainer = new WebEditorToolBoxContainer(webEditorLibraryToolBox, ((PrintToolBarItem)(sender as ToggleButton).Tag).Title, (ToggleButton)sender);
                            WebEditorHost.ToolBoxManager.OpenPopup(toolBoxContainer);
                            break;
                        case "PageStructureToolBarMenu":
                            var structureToolbox = new WebEditorStructureToolBox(WebEditorHost.ActiveDocument.MainCore);
                            toolBoxContainer = new WebEditorToolBoxContainer(structureToolbox, ((PrintToolBarItem)(sender as ToggleButton).Tag).Title, (ToggleButton)sender);
                            WebEditorHost.ToolBoxManager.OpenPopup(toolBoxContainer);
                            break;
                        case "RichTextEditorMenu":
                            var richTextEdit = new WebEditorRichTextEditToolBox(WebEditorHost.ActiveDocument.MainCore);
                            toolBoxContainer = new WebEditorToolBoxContainer(richTextEdit, ((PrintToolBarItem)(sender as ToggleButton).Tag).Title, (ToggleButton)sender);
                            WebEditorHost.ToolBoxManager.OpenPopup(toolBoxContainer);
                            break;
                    }
                }
            }
            else
            {
                if (sender != null && sender is ToggleButton)
                {
                    (sender as ToggleButton).IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Forwards the arguments unchanged, and does nothing when no one has subscribed. The other
        /// three forwarders below work the same way.
        /// </summary>
        private void WebEditorLibraryToolBoxTreeViewItemRefreshed(TreeViewItem trvItem, TreeViewControl treeView)
        {
            if (LibraryTreeViewItemRefreshed != null)
            {
                LibraryTreeViewItemRefreshed(trvItem, treeView);
            }
        }

        private void WebEditorLibraryToolBoxTreeViewItemExpanded(TreeViewItem trvItem, bool needNodes, TreeViewControl treeView)
        {
            if (LibraryTreeViewItemExpanded != null)
            {
                LibraryTreeViewItemExpanded(trvItem, needNodes, treeView);
            }
        }

        private void WebEditorImagesToolBoxTreeViewItemExpanded(TreeViewItem trvItem, bool needNodes, TreeViewControl treeView)
        {
            if (ImagesTreeViewItemExpanded != null)
            {
                ImagesTreeViewItemExpanded(trvItem, needNodes, treeView);
            }
        }

        private void WebEditorImagesToolBoxTreeViewItemRefreshed(TreeViewItem trvItem, TreeViewControl treeView)
        {
            if (ImagesTreeViewItemRefreshed != null)
            {
                ImagesTreeViewItemRefreshed(trvItem, treeView);
            }
        }

        /// <summary>
        /// The manager receives only the button, the same object each toggle case passed to its
        /// WebEditorToolBoxContainer.
        /// </summary>
        private void BtnItemToggleUnchecked(object sender, RoutedEventArgs e)
        {
            if (sender != null && sender is ToggleButton)
            {
                WebEditorHost.ToolBoxManager.ClosePopup(sender as ToggleButton);
            }
        }

        /// <summary>
        /// A tooltip whose text is empty is removed, so a button without tooltip text shows no
        /// empty tooltip box. Non-toggle senders are ignored.
        /// </summary>
        private void BtnItemLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is ToggleButton)
            {
                if (ToolTipService.GetToolTip(sender as ToggleButton) != null &&
                string.IsNullOrEmpty(ToolTipService.GetToolTip(sender as ToggleButton).ToString()))
                {
                    ToolTipService.SetToolTip(sender as ToggleButton, null);
                }
            }
        }

        #endregion Toggle button events

        #endregion
    }
}
