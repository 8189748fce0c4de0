/*
 * Shows the metadata of one tree node, or of a bare list of meta items, as an editable Silverlight
 * form, and hands the edited values back to its host through events. The constructors choose a
 * template and layout from the node type. ConstructMeta then asks FieldsHelper for one input
 * control per MetaItem, and AddMetaItemControl places each control in a grid under its index as
 * control name. SaveClick reads the values back through GetValue using the same index names,
 * writes them into either the inputMeta list or InputNode.Meta, raises SaveMeta and then Close.
 * The control also hosts a workflow box, a project report tab that loads on first selection, a
 * page preview tab, and image and rich text editor popups whose save events flow back into the
 * form. Shared state includes InputNode, inputMeta, controlWidth, the change-tracking flag and the
 * cached due and start dates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Liquid;
using Sitecore.PriveVo.Models;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.ImageOperations;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Models.Meta;
using Sitecore.PriveVo.Models.Projects;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.UI.TreeView;
using Sitecore.PriveVo.Models.WebEditor;
using Sitecore.PriveVo.Models.Workflows;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.Converters;
using Sitecore.PriveVo.Silverlight.Controls.ProjectManager;
using Sitecore.PriveVo.Silverlight.Controls.PrintImageEditor;
using Sitecore.PriveVo.Silverlight.Controls.RichTextEditor;
using Sitecore.PriveVo.SkinManagement;
using Sitecore.PriveVo.WebServices.Proxy;

namespace Sitecore.PriveVo.Silverlight.Controls
{

    public partial class MetaControl : UserControl, IDialogControl, ILocalizable
    {
        #region Fields

        /// <summary>
        /// Height in pixels that the rich text edit strip slides open to. The mouse handlers in
        /// CreateRichTextBlock compare gridEdit.Height against it to tell an open strip (35) from a
        /// closed one (0).
        /// </summary>
        private const double DropDownRtbMenuHeight = 35;
        /// <summary>
        /// Width handed to FieldsHelper for every generated field. Although readonly, it is lowered
        /// to 300 inside the main constructor's switch, and that switch runs before ConstructMeta,
        /// so all fields of project-style nodes are built at the narrower width.
        /// </summary>
        private readonly int controlWidth = 450;
        /// <summary>
        /// Scroll provider for the outer scroll viewer. It is created from an automation peer on
        /// the first wheel event and cached afterwards.
        /// </summary>
        private IScrollProvider scrollProvider;
        /// <summary>
        /// Recomputed from the layout size in LayoutRootSizeChanged and then applied to
        /// tabProjectMeta.Height. It never drops below 80.
        /// </summary>
        private double tabControlMaxHeight = 450;
        /// <summary>
        /// When true, field change events are routed to InputMetaChanged. HasMetaChanged returns
        /// false whenever this is false, even if the changed flag has been set by the date or rich
        /// text paths.
        /// </summary>
        private readonly bool trackInputMetaChange;
        /// <summary>
        /// Set only by the constructors that take a meta list. When it is non-null, SaveClick
        /// writes the field values into this list and passes the list to SaveMeta, instead of
        /// updating InputNode.Meta.
        /// </summary>
        private readonly List<MetaItem> inputMeta;
        /// <summary>
        /// Each tab's scroll viewer gets its own cached provider, because a provider obtained from
        /// a peer scrolls only the viewer it was created for.
        /// </summary>
        private IScrollProvider tabScrollGeneralProvider;
        private IScrollProvider tabScrollPageCreatorProvider;
        private IScrollProvider tabScrollReportProvider;
        private IScrollProvider tabScrollSelectionsProvider;
        /// <summary>
        /// DateTime.MinValue means no date. Both fields are seeded by CreateDateTextBlock from
        /// fields named "due date" and "start date", updated in DpItemSelectedDateChanged, and
        /// compared in SaveClick before a node save.
        /// </summary>
        private DateTime dueDate = DateTime.MinValue;
        private DateTime startDate = DateTime.MinValue;
        /// <summary>
        /// Captured once from GlobalVariables at construction and sent with SaveMeta and to the
        /// preview control. A later change of the global language therefore does not change the
        /// language this dialog saves under.
        /// </summary>
        private readonly string contentLanguage;
        #endregion

        #region ScrollHelpers

        /// <summary>
        /// On the first wheel event, builds an automation peer for the sending ScrollViewer and
        /// caches its scroll pattern. ScrollHelper then scrolls by the wheel delta, and the event
        /// is marked handled so enclosing elements do not also react to it.
        /// </summary>
        private void MainScrollMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The peer lookup is done once per viewer. Later wheel events reuse the cached
            // provider.
            if (scrollProvider == null)
            {
                var scrollViewerPeer =
                    FrameworkElementAutomationPeer.CreatePeerForElement((ScrollViewer) sender) as
                    ScrollViewerAutomationPeer;
                if (scrollViewerPeer != null)
                {
                    scrollProvider = scrollViewerPeer.GetPattern(PatternInterface.Scroll) as IScrollProvider;
                }
            }

            // If no peer could be made, the provider stays null and is passed as null. The lookup
            // is then tried again on the next wheel event because the null check still passes.
            ScrollHelper.ScrollElement(scrollProvider, e);
            e.Handled = true;
        }

        /// <summary>
        /// Same lazy peer pattern as MainScrollMouseWheel, cached in its own field for the General
        /// tab viewer.
        /// </summary>
        private void TabScrollGeneralMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (tabScrollGeneralProvider == null)
            {
                var scrollViewerPeer =
                    FrameworkElementAutomationPeer.CreatePeerForElement((ScrollViewer) sender) as
                    ScrollViewerAutomationPeer;
                if (scrollViewerPeer != null)
                {
                    tabScrollGeneralProvider = scrollViewerPeer.GetPattern(PatternInterface.Scroll) as IScrollProvider;
                }
            }

            ScrollHelper.ScrollElement(tabScrollGeneralProvider, e);
            e.Handled = true;
        }

        /// <summary>
        /// Same lazy peer pattern, bound to the Selections tab viewer.
        /// </summary>
        private void TabScrollSelectionsMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (tabScrollSelectionsProvider == null)
            {
                var scrollViewerPeer =
                    FrameworkElementAutomationPeer.CreatePeerForElement((ScrollViewer) sender) as
                    ScrollViewerAutomationPeer;
                if (scrollViewerPeer != null)
                {
                    tabScrollSelectionsProvider =
                        scrollViewerPeer.GetPattern(PatternInterface.Scroll) as IScrollProvider;
                }
            }

            ScrollHelper.ScrollElement(tabScrollSelectionsProvider, e);
            e.Handled = true;
        }

        /// <summary>
        /// Same lazy peer pattern, bound to the page creator tab viewer.
        /// </summary>
        private void TabScrollPageCreatorMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (tabScrollPageCreatorProvider == null)
            {
                var scrollViewerPeer =
                    FrameworkElementAutomationPeer.CreatePeerForElement((ScrollViewer) sender) as
                    ScrollViewerAutomationPeer;
                if (scrollViewerPeer != null)
                {
                    tabScrollPageCreatorProvider =
                        scrollViewerPeer.GetPattern(PatternInterface.Scroll) as IScrollProvider;
                }
            }

            ScrollHelper.ScrollElement(tabScrollPageCreatorProvider, e);
            e.Handled = true;
        }

        /// <summary>
        /// Same lazy peer pattern, bound to the Report tab viewer.
        /// </summary>
        private void ReportScrollViewerMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (tabScrollReportProvider == null)
            {
                var scrollViewerPeer =
                    FrameworkElementAutomationPeer.CreatePeerForElement((ScrollViewer) sender) as
                    ScrollViewerAutomationPeer;
                if (scrollViewerPeer != null)
                {
                    tabScrollReportProvider = scrollViewerPeer.GetPattern(PatternInterface.Scroll) as IScrollProvider;
                }
            }

            ScrollHelper.ScrollElement(tabScrollReportProvider, e);
            e.Handled = true;
        }

        #endregion

        #region Constructors and EventHandlers

        /// <summary>
        /// Only loads the XAML. It adds no skin resources, leaves InputNode null and builds no
        /// fields.
        /// </summary>
        public MetaControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Main constructor for tree nodes. It lays out the form by node type, then either shows
        /// the add-language-version prompt or builds the meta fields and the workflow box. Change
        /// tracking is enabled only when the caller passes trackInputMetaChange.
        /// </summary>
        public MetaControl(PrintTreeNode inputNode, PrintApplicationType appType, PrintUser currentUser,
                           UserControl parentControl, bool trackInputMetaChange, string projectManagerID,
                           List<PrintApplicationType> loadedModules)
        {
            // The skin entries are added to Resources before InitializeComponent loads the XAML.
            InsertSkinStyles();
            InitializeComponent();
            contentLanguage = GlobalVariables.ContentLanguage;
            CurrentUser = currentUser;
            AppType = appType;
            ParentControl = parentControl;
            this.trackInputMetaChange = trackInputMetaChange;
            LoadedModules = loadedModules;
            // InitStyles and InitLanguage touch named XAML elements, so they have to follow
            // InitializeComponent. AppType is assigned first because Localization is looked up by
            // it.
            InitStyles();
            InitLanguage();
            // Assigned before the switch because InitProjectReport and LoadPreviewImage read
            // InputNode.
            InputNode = inputNode;
            // Chooses the description template and the layout per node type. Project-like types
            // show grdProjectMeta with its tabs and switch off the outer scroll bars, because each
            // tab has its own scroll viewer.
            switch (inputNode.NodeType)
            {
                case TreeNodeType.SavedProject:
                    cncItemDesc.Style = Resources["cctProject"] as Style;
                    btnSave.Visibility = Visibility.Collapsed;
                    stkButtons.MinWidth = 100D;
                    break;
                case TreeNodeType.SavedDocument:
                    cncItemDesc.Style = Resources["cctSavedDocument"] as Style;
                    break;
                case TreeNodeType.PrintModuleWebProject:
                    cncItemDesc.Style = Resources["cctPM"] as Style;
                    controlWidth = 300;
                    break;
                case TreeNodeType.Image:
                    // Images that are project nodes get the project layout with the image panel.
                    // Any other image node is cast to ImageTreeNode, so it must be one.
                    if (inputNode is ProjectTreeNode)
                    {
                        cncItemDesc.Style = Resources["cctPM"] as Style;
                        stkProjectImage.Visibility = Visibility.Visible;
                        cncProjectImage.Style = Resources["cctPMImage"] as Style;
                        cncProjectImage.Content = inputNode;
                        itcProjectCommands.Style = Resources["stlCommands"] as Style;
                        grdProjectMeta.Visibility = Visibility.Visible;
                        mainScroll.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
                        mainScroll.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                        controlWidth = 300;
                        tabSelections.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        // Only images stored in the database, marked for web and typed .jpg or
                        // .gif get the editable template and the command bar. The break leaves the
                        // switch early. Every other image, for example a database-stored .png,
                        // reaches the plain cctImage style below.
                        if (((ImageTreeNode) inputNode).IsStoredInDb)
                        {
                            if ((((ImageTreeNode) inputNode).IsForWeb) && ( inputNode.Type.ToLower() == (".jpg") || inputNode.Type.ToLower() == (".gif")))
                            {
                                cncItemDesc.Style = Resources["cctImageEdit"] as Style;

                                itcCommands.Visibility = Visibility.Visible;
                                itcCommands.Style = Resources["stlCommands"] as Style;
                                break;
                            }
                        }
                                    cncItemDesc.Style = Resources["cctImage"] as Style;
                    }
                    break;
                case TreeNodeType.DocumentVersion:
                case TreeNodeType.DocumentVersionLocked:
                    cncItemDesc.Style = Resources["cctMedia"] as Style;
                    // Media commands appear only for these three extensions. The comparison here
                    // does not lowercase the type, so ".MP3" gets no commands.
                    if (inputNode.Type == ".wmv" || inputNode.Type == ".wma" || inputNode.Type == ".mp3")
                    {
                        itcCommands.Visibility = Visibility.Visible;
                        itcCommands.Style = Resources["stlCommands"] as Style;
                    }
                    break;
                case TreeNodeType.Project:
                    cncItemDesc.Style = Resources["cctPM"] as Style;
                    grdProjectMeta.Visibility = Visibility.Visible;
                    mainScroll.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
                    mainScroll.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                    controlWidth = 300;
                    // Project nodes also get the report tab. It is created now, but its data loads
                    // only when the tab is selected.
                    InitProjectReport();
                    break;
                case TreeNodeType.Document:
                    cncItemDesc.Style = Resources["cctPM"] as Style;
                    grdProjectMeta.Visibility = Visibility.Visible;
                    mainScroll.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
                    mainScroll.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                    controlWidth = 300;
                    tabSelections.Visibility = Visibility.Collapsed;
                    InitProjectReport();
                    // The page editor button is shown only when the host has loaded the print
                    // editor module.
                    if (LoadedModules.Contains(PrintApplicationType.PrintEditor))
                    {
                        openPageEditor.Visibility = Visibility.Visible;
                    }
                    break;
                case TreeNodeType.Page:
                    {
                        cncItemDesc.Style = Resources["cctPM"] as Style;
                        grdProjectMeta.Visibility = Visibility.Visible;
                        mainScroll.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
                        mainScroll.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                        controlWidth = 300;
                        tabSelections.Visibility = Visibility.Collapsed;
                        tabPreview.Visibility = Visibility.Visible;
                        InitProjectReport();
                        // Sets up the preview tab content. LoadPreviewImage acts only for Page and
                        // language editor nodes.
                        LoadPreviewImage();
                        stkProjectImage.Visibility = Visibility.Visible;
                        cncProjectImage.Style = Resources["cctPMImage"] as Style;
                        cncProjectImage.Content = inputNode;
                        if (LoadedModules.Contains(PrintApplicationType.PrintEditor))
                        {
                            openPageEditor.Visibility = Visibility.Visible;
                        }
                    }
                    break;
                // Bad projects keep the default width of 450, and unlike the other project types
                // they get no report.
                case TreeNodeType.BadProject:
                    cncItemDesc.Style = Resources["cctPM"] as Style;
                    grdProjectMeta.Visibility = Visibility.Visible;
                    mainScroll.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
                    mainScroll.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                    tabSelections.Visibility = Visibility.Collapsed;
                    break;
            }

            cncItemDesc.Content = inputNode;
            // A node with no version in the current language gets no meta fields. Instead the
            // add-version panel is shown, Save is disabled, and Add Version is enabled only with
            // write permission.
            if (InputNode != null && !InputNode.HasLanguageVersion)
            {
                // A Silverlight element can have only one parent, so the panel has to be removed
                // from LayoutRoot before it is inserted into a meta grid.
                LayoutRoot.Children.Remove(stkAddVersion);
                if (InputNode is ProjectTreeNode)
                {
                    grdMetaContainerGeneral.Children.Insert(0, stkAddVersion);
                    tabSelections.IsEnabled = false;
                    tabPreview.IsEnabled = false;
                    tabReport.IsEnabled = false;
                }
                else
                {
                    grdMetaContainer.Children.Insert(0, stkAddVersion);
                    grdMetaContainer.Visibility = Visibility.Visible;
                }
                stkAddVersion.Visibility = Visibility.Visible;
                btnSave.IsEnabled = false;
                btnAddVersion.IsEnabled = InputNode.AllowWrite;
            }
            else
            {
                //construct meta
                if(InputNode.Meta != null)
                {
                    // The fields are built from MetaItem.CloneList of the node's meta, not from
                    // InputNode.Meta itself. PrepareSaveMeta later writes into InputNode.Meta by
                    // the same index positions.
                    var metaList = MetaItem.CloneList(InputNode.Meta);
                    ConstructMeta(metaList, InputNode.AllowWrite);
                }

                // For Document nodes the page editor button is moved out of the image panel and
                // appended as a row of the General grid, below the meta fields, which were already
                // added by ConstructMeta.
                if (openPageEditor.Visibility == Visibility.Visible && InputNode.NodeType == TreeNodeType.Document)
                {
                    stkProjectImage.Children.Remove(openPageEditor);
                    AddMetaItemControl(string.Empty, openPageEditor, 0);    
                }
                // The workflow box is shown only for nodes with a workflow. The command handler is
                // wired only when the current state has commands, and a missing state hides the
                // state panel.
                if (InputNode.Workflow != null)
                {
                    workBox.AppType = AppType;
                    workBox.InitLanguage();
                    workBox.Visibility = Visibility.Visible;
                    BottomGrid.ColumnDefinitions[0].MinWidth = 305;
                    workBox.WorkFlow = InputNode.WorkflowName;
                    workBox.InputeNodeID = InputNode.ID;
                    if (InputNode.WorkflowState != null)
                    {
                        workBox.WorkFlowState = InputNode.WorkflowStateName;
                        if (InputNode.WorkflowState.Commands != null)
                        {
                            workBox.BuildWorkflowComands(InputNode.WorkflowState.Commands);
                            workBox.ExecuteCommand += WorkBoxExecuteCommand;
                        }
                    }
                    else
                    {
                        workBox.ChangeStkStateVisibility(Visibility.Collapsed);
                    }
                }
                // Document nodes need both write and create permission to save. All other nodes
                // need only write permission.
                btnSave.IsEnabled = InputNode.NodeType == TreeNodeType.Document
                                        ? InputNode.AllowWrite && InputNode.AllowCreate
                                        : InputNode.AllowWrite;
            }
        }

        /// <summary>
        /// Constructor for an external meta list shown beside a node. CurrentUser, ParentControl
        /// and LoadedModules are left unset, fields are always writable, and trackInputMetaChange
        /// stays false. Because inputMeta is set, SaveClick returns the list rather than the node.
        /// </summary>
        public MetaControl(PrintTreeNode inputNode, List<MetaItem> inputMeta, PrintApplicationType appType)
        {
            InsertSkinStyles();
            InitializeComponent();
            contentLanguage = GlobalVariables.ContentLanguage;
            AppType = appType;
            InitStyles();
            InitLanguage();
            switch (inputNode.NodeType)
            {
                case TreeNodeType.SavedProject:
                    cncItemDesc.Style = Resources["cctProject"] as Style;
                    btnSave.Visibility = Visibility.Collapsed;
                    stkButtons.MinWidth = 100D;
                    break;
                case TreeNodeType.SavedDocument:
                    cncItemDesc.Style = Resources["cctSavedDocument"] as Style;
                    break;
                // In this constructor every image gets the plain cctImage style, with no command
                // bar.
                case TreeNodeType.Image:
                    cncItemDesc.Style = Resources["cctImage"] as Style;
                    break;
                case TreeNodeType.DocumentVersion:
                    cncItemDesc.Style = Resources["cctMedia"] as Style;
                    break;
                case TreeNodeType.DocumentVersionLocked:
                    cncItemDesc.Style = Resources["cctMedia"] as Style;
                    break;
            }
            cncItemDesc.Content = inputNode;
            InputNode = inputNode;
            this.inputMeta = inputMeta;
            if (this.inputMeta != null)
            {
                ConstructMeta(this.inputMeta, true);
            }
        }

        /// <summary>
        /// Constructor for a meta list with no node. Column 0 is collapsed and the description is
        /// removed. With InputNode null, AddMetaItemControl puts every field into grdMetaContainer.
        /// </summary>
        public MetaControl(List<MetaItem> inputMeta, PrintApplicationType appType)
        {
            InsertSkinStyles();
            InitializeComponent();
            contentLanguage = GlobalVariables.ContentLanguage;
            AppType = appType;
            InitStyles();
            InitLanguage();
            LayoutRoot.ColumnDefinitions[0].Width = new GridLength(0);
            LayoutRoot.Children.Remove(cncItemDesc);
            this.inputMeta = inputMeta;
            if (this.inputMeta != null)
            {
                ConstructMeta(this.inputMeta, true);
            }
        }

        /// <summary>
        /// Constructor for a local file. A thumbnail is shown in column 0 unless the extension is
        /// .eps or .psd (compared in lower case, so "photo.PSD" is skipped) or the extension is
        /// empty. Any exception while decoding also collapses the column.
        /// </summary>
        public MetaControl(List<MetaItem> inputMeta, FileInfo file, PrintApplicationType appType)
        {
            InsertSkinStyles();
            InitializeComponent();
            contentLanguage = GlobalVariables.ContentLanguage;
            AppType = appType;
            InitStyles();
            InitLanguage();
            LayoutRoot.Children.Remove(cncItemDesc);
            if (!file.Extension.ToLower().Equals(".eps") && !file.Extension.ToLower().Equals(".psd"))
            {
                if (!string.IsNullOrEmpty(file.Extension.Trim()))
                {
                    try
                    {
                        var image = new BitmapImage();
                        image.SetSource(file.OpenRead());
                        var imageControl = new Image();
                        stkItemDetails.Children.Add(imageControl);
                        // The thumbnail is bounded to 285 by 285 and keeps its aspect through the
                        // image's default stretch.
                        imageControl.MaxHeight = imageControl.MaxWidth = 285;
                        imageControl.HorizontalAlignment = HorizontalAlignment.Left;
                        imageControl.VerticalAlignment = VerticalAlignment.Top;
                        imageControl.Margin = new Thickness(20, 20, 0, 0);
                        imageControl.Source = image;
                    }
                    catch (Exception)
                    {
                        LayoutRoot.ColumnDefinitions[0].Width = new GridLength(0);
                    }
                }
                else
                {
                    LayoutRoot.ColumnDefinitions[0].Width = new GridLength(0);
                }
            }
            else
            {
                LayoutRoot.ColumnDefinitions[0].Width = new GridLength(0);
            }
            this.inputMeta = inputMeta;
            if (this.inputMeta != null)
            {
                ConstructMeta(this.inputMeta, true);
            }
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// Copies skin entries into this control's Resources under shorter keys.
        /// ResourceDictionary.Add throws on a key that already exists, so this may run only once
        /// per instance, which is how each constructor calls it.
        /// </summary>
        private void InsertSkinStyles()
        {
            Resources.Add("SmallIconHW", SkinManager.UserSkin["SmallIconHeightWidth"]);
            Resources.Add("TextBlockS", SkinManager.UserSkin["TextBlockStyle"]);
            Resources.Add("TextBlockMetaS", SkinManager.UserSkin["TextBlockMetaStyle"]);
            Resources.Add("ImgBordesBrush", SkinManager.UserSkin["ControlItemHoverSelectedColor"]);
            Resources.Add("ButtonS", SkinManager.UserSkin["ButtonStyle"]);
        }

        /// <summary>
        /// Each caption is replaced only when its key exists in the localization dictionary. A
        /// missing key leaves the text from the XAML.
        /// </summary>
        private void InitLanguage()
        {
            if (Localization.ContainsKey("/Buttons/Save"))
            {
                btnSave.Content = Localization["/Buttons/Save"];
            }
            if (Localization.ContainsKey("/Buttons/Cancel"))
            {
                btnCancel.Content = Localization["/Buttons/Cancel"];
            }
            if (Localization.ContainsKey("/Buttons/Add Version"))
            {
                btnAddVersion.Content = Localization["/Buttons/Add Version"];
            }
            if (Localization.ContainsKey("/User Interface/Meta/No Language Version"))
            {
                lblAddVersion.Text = Localization["/User Interface/Meta/No Language Version"];
            }
            if (Localization.ContainsKey("/User Interface/Meta/File Type"))
            {
                txtFileType.Text = Localization["/User Interface/Meta/File Type"];
            }
            if (Localization.ContainsKey("/User Interface/Meta/Dimensions"))
            {
                txtDimensions.Text = Localization["/User Interface/Meta/Dimensions"];
            }
            if (Localization.ContainsKey("/User Interface/Meta/Size"))
            {
                txtSize.Text = Localization["/User Interface/Meta/Size"];
            }
            if (Localization.ContainsKey("/User Interface/Meta/Page Width"))
            {
                txtPageWidth.Text = Localization["/User Interface/Meta/Page Width"];
            }
            if (Localization.ContainsKey("/User Interface/Meta/Page Height"))
            {
                txtPageHeight.Text = Localization["/User Interface/Meta/Page Height"];
            }
            if (Localization.ContainsKey("/User Interface/Meta/Description"))
            {
                txtDescription.Text = Localization["/User Interface/Meta/Description"];
            }
            if (Localization.ContainsKey("/User Interface/Meta/Tabs/General"))
            {
                tabGeneral.Header = Localization["/User Interface/Meta/Tabs/General"];
            }
            if (Localization.ContainsKey("/User Interface/Meta/Tabs/Selections"))
            {
                tabSelections.Header = Localization["/User Interface/Meta/Tabs/Selections"];
            }
            if (Localization.ContainsKey("/User Interface/Meta/Tabs/Preview"))
            {
                tabPreview.Header = Localization["/User Interface/Meta/Tabs/Preview"];
            }

            // The Open button's text and its tooltip share one localization key.
            if (Localization.ContainsKey("/Buttons/Open"))
            {
                txtPageEditorButtonText.Text = Localization["/Buttons/Open"];
                openPageEditor.SetValue(ToolTipService.ToolTipProperty, Localization["/Buttons/Open"]);
            }

            if (Localization.ContainsKey("/User Interface/Meta/Tabs/Report"))
            {
                tabReport.Header = Localization["/User Interface/Meta/Tabs/Report"];
            }
        }

        /// <summary>
        /// Replaces any previous report control with a new one bound to the current user and to
        /// ParentControl, and forwards its snippet clicks. It also subscribes to tab selection so
        /// that the report data is requested lazily, and hands the control InputNode.
        /// </summary>
        private void InitProjectReport()
        {
            //create the report meta control
            stkMetaContainerReport.Children.Clear();
            projectReportControl = new ProjectReportControl(CurrentUser)
                                       {
                                           ParentControl = ParentControl
                                       };
            projectReportControl.SnippetClick += ProjectReportControlSnippetClick;
            stkMetaContainerReport.Children.Add(projectReportControl);
            tabReport.Visibility = Visibility.Visible;
            tabProjectMeta.SelectionChanged += TabProjectMetaSelectionChanged;
            projectReportControl.InitReport(InputNode);
        }

        /// <summary>
        /// Re-raises the report's snippet click to this control's own subscribers.
        /// </summary>
        private void ProjectReportControlSnippetClick(PrintTreeNode sender)
        {
            if(SnippetClick!=null)
            {
                SnippetClick(sender);
            }
        }

        /// <summary>
        /// Starts loading the report only the first time the Report tab is selected and the report
        /// is not yet loaded. It shows a loading overlay and issues the async service call. The
        /// result is not received here; the public InitProjectReport(list) overload passes the list
        /// into the report control.
        /// </summary>
        private void TabProjectMetaSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // ReportLoaded stops later selections of the tab from requesting the report again.
            if (tabReport.IsSelected && projectReportControl != null && !projectReportControl.ReportLoaded)
            {
                PopupManager.InitiateRefresh(ParentControl ?? this,
                                             Localization.ContainsKey("/Dialogs/Refresh/Loading")
                                                 ? Localization["/Dialogs/Refresh/Loading"]
                                                 : String.Empty);
                ServiceHelper.PrintService.GetProjectReportAsync(InputNode.ID, CurrentUser.UserName, CurrentUser.UserId, GlobalVariables.ContentLanguage);
            }
        }

        /// <summary>
        /// Sets the changed flag and ignores its arguments, so any event whose signature fits can
        /// be routed here. Only ResetMetaChanged clears the flag.
        /// </summary>
        private void InputMetaChanged(object sender, EventArgs e)
        {
            if (!inputMetaChanged)
            {
                inputMetaChanged = true;
            }
        }

        /// <summary>
        /// Creates one control per meta item, named by its list index. GetValue later finds each
        /// control by the same index string, so the list that is saved must have the same order and
        /// count as the list built here. Meta types not listed in the switch get no control, and
        /// their index is skipped.
        /// </summary>
        private void ConstructMeta(List<MetaItem> metaList, bool allowWrite)
        {
            for (var i = 0; i < metaList.Count; i++)
            {
                switch (metaList[i].MetaType)
                {
                    case MetaItemType.Checkbox:
                        CreateCheckBox(metaList[i], i,allowWrite);
                        break;
                    case MetaItemType.Lookup:
                        CreateComboBox(metaList[i], i, allowWrite);
                        break;
                    case MetaItemType.Richtext:
                        CreateRichTextBlock(metaList[i], i, allowWrite);
                        break;
                    case MetaItemType.Memo:
                        CreateMultilineTextBlock(metaList[i], i, allowWrite);
                        break;
                    case MetaItemType.Text:
                    case MetaItemType.Password:
                        CreateTextBlock(metaList[i], i, allowWrite);
                        break;
                    case MetaItemType.Datetime:
                        CreateDateTextBlock(metaList[i], i, allowWrite);
                        break;
                    case MetaItemType.Multilist:
                        CreateMultiSelect(metaList[i], i, allowWrite);
                        break;
                    case MetaItemType.Checklist:
                        CreateCheckList(metaList[i], i, allowWrite);
                        break;
                    case MetaItemType.DropTree:
                        CreateDropTree(metaList[i], i, allowWrite);
                        break;
                    case MetaItemType.TreeList:
                        CreateTreeList(metaList[i], i, allowWrite);
                        break;
                }
            }
        }

        /// <summary>
        /// Lays out a label and a control. A ColumnIdx of 0 gives one row with the label
        /// right-aligned in column 0 and the control in column 1. Any other value is treated as 1
        /// and gives two rows, with the label on the first and the control beneath it in column 0.
        /// For project nodes, index 0 goes to the General grid and index 1 to the Selections grid;
        /// every other node uses grdMetaContainer.
        /// </summary>
        private void AddMetaItemControl(string label, FrameworkElement controlItem, int idx)
        {
            if (idx != 0) idx = 1;
            Grid grid;
            if(InputNode != null && InputNode is ProjectTreeNode)
            {
                grid = idx == 0 ? grdMetaContainerGeneral : grdMetaContainerSelections;
            }
            else
            {
                grid = grdMetaContainer;
                grdMetaContainer.Visibility = Visibility.Visible;
            }
            // The label copies the control's visibility, so a hidden field leaves no orphan label.
            var textBox = new TextBlock
                              {
                                  Text = label,
                                  Style = SkinManager.UserSkin["TextBlockStyle"] as Style,
                                  HorizontalAlignment = idx == 0 ? HorizontalAlignment.Right : HorizontalAlignment.Left,
                                  Visibility = controlItem.Visibility
                              };
            controlItem.HorizontalAlignment = HorizontalAlignment.Left;
            if (controlItem.Visibility == Visibility.Visible)
            {
                textBox.Margin = new Thickness(0, 10, 0, 0);
                // Visible controls get a margin of (10,10) in the side-by-side layout and (0,5) in
                // the stacked layout.
                controlItem.Margin = new Thickness(10 - 10*idx, 10 - 5*idx, 0, 0);
            }
            // Appends idx+1 auto-height rows. Example: a grid with 3 rows and idx 1 gains rows 3
            // and 4. The label goes to row 5-1-1 = 3 and the control to row 4, column 0.
            for (var i = 0; i <= idx; i++)
            {
                var rowDef = new RowDefinition
                                 {
                                     Height = new GridLength(0, GridUnitType.Auto)
                                 };
                grid.RowDefinitions.Add(rowDef);
            }
            grid.Children.Add(textBox);
            Grid.SetRow(textBox, (grid.RowDefinitions.Count - 1) - idx);
            Grid.SetColumn(textBox, 0);
            grid.Children.Add(controlItem);
            Grid.SetRow(controlItem, grid.RowDefinitions.Count -1);
            Grid.SetColumn(controlItem, 1-idx);
        }

        /// <summary>
        /// Checkboxes are added with an empty label.
        /// </summary>
        private void CreateCheckBox(MetaItem metaToAdd, int name, bool allowWrite)
        {
           var chk = FieldsHelper.CreateCheckBox(metaToAdd, name, allowWrite, controlWidth);
            if (trackInputMetaChange)
            {
                chk.Click += InputMetaChanged;
            }
            AddMetaItemControl(string.Empty, chk, metaToAdd.ColumnIdx);
        }

        /// <summary>
        /// Builds the drop tree with the current user. Its selection event is adapted to
        /// InputMetaChanged only when tracking is on.
        /// </summary>
        private void CreateDropTree(MetaItem metaToAdd, int name, bool allowWrite)
        {
            var dt = FieldsHelper.CreateDropTree(metaToAdd, name, allowWrite, controlWidth, CurrentUser);
            if (trackInputMetaChange)
            {
                dt.SelectedItemChanged += DropTreeSelectedItemChanged;
            }
            AddMetaItemControl(metaToAdd.DisplayName, dt, metaToAdd.ColumnIdx);
        }

        /// <summary>
        /// Adapter from the drop tree's single-argument event to InputMetaChanged.
        /// </summary>
        private void DropTreeSelectedItemChanged(PrintTreeNode newSelection)
        {
            InputMetaChanged(null, null);
        }

        /// <summary>
        /// The logout handler is always wired, whether or not tracking is on, so a logout raised by
        /// the selector reaches this control's Logout event.
        /// </summary>
        private void CreateTreeList(MetaItem metaItem, int name, bool allowWrite)
        {
            var dataTreeSelector = FieldsHelper.CreateTreeList(metaItem, name, allowWrite, CurrentUser);
            dataTreeSelector.Logout += DataItemsSelectorLogout;
            if (trackInputMetaChange)
            {
                dataTreeSelector.SelectionChanged += InputMetaChanged;
            }
            AddMetaItemControl(metaItem.DisplayName, dataTreeSelector, metaItem.ColumnIdx);
        }

        private void CreateTextBlock(MetaItem metaToAdd, int name, bool allowWrite)
        {
            var textBox = FieldsHelper.CreateTextBlock(metaToAdd, name, allowWrite, controlWidth);
            if (trackInputMetaChange)
            {
                textBox.TextChanged += InputMetaChanged;
            }
            AddMetaItemControl(metaToAdd.DisplayName, textBox, metaToAdd.ColumnIdx);
        }

        /// <summary>
        /// FieldsHelper returns the picker and the parsed date. Fields whose Name is "due date" or
        /// "start date", in any case, seed the cached dates and always get the change handler, even
        /// without tracking, so that the range check in SaveClick sees the user's edits.
        /// </summary>
        private void CreateDateTextBlock(MetaItem metaToAdd, int name, bool allowWrite)
        {
            DateTime dt;
            DatePicker dpItem = FieldsHelper.CreateDateTextBlock(metaToAdd, name, allowWrite, out dt);
            if (metaToAdd.Name.ToLower() == "due date")
            {
                dueDate = dt;
            }

            if (metaToAdd.Name.ToLower() == "start date")
            {
                startDate = dt;
            }

            if (trackInputMetaChange || metaToAdd.Name.ToLower() == "due date" || metaToAdd.Name.ToLower() == "start date")
            {
                dpItem.SelectedDateChanged += DpItemSelectedDateChanged;
            }
            AddMetaItemControl(metaToAdd.DisplayName, dpItem, metaToAdd.ColumnIdx);
        }

        /// <summary>
        /// Uses the picker's Tag as the meta name and treats a cleared picker as DateTime.MinValue.
        /// Due and start dates update their cache and mark a change. Any other date is handled only
        /// with tracking on: its MetaItem is found by exact Name, the stored ticks are compared
        /// with the selection, and if they differ the new ticks are written straight into that
        /// MetaItem.
        /// </summary>
        private void DpItemSelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is DatePicker)
            {
                var dp = (DatePicker) sender;
                if (((DatePicker) sender).Tag != null)
                {
                    var dtSelected = DateTime.MinValue;
                    if (dp.SelectedDate != null)
                    {
                        dtSelected = dp.SelectedDate.Value;
                    }

                    switch (((DatePicker) sender).Tag.ToString().ToLower())
                    {
                        case "due date":
                            if (dueDate != dtSelected)
                            {
                                dueDate = dtSelected;
                                InputMetaChanged(sender, e);
                            }
                            // Due and start dates return here, so they never reach the tracked
                            // write-back below. The changed flag they set counts only if tracking
                            // is on, through HasMetaChanged.
                            return;
                        case "start date":
                            if (startDate != dtSelected)
                            {
                                startDate = dtSelected;
                                InputMetaChanged(sender, e);
                            }
                            return;
                    }

                    if (trackInputMetaChange == false)
                    {
                        return;
                    }
                    {
                        var dtInput = DateTime.MinValue;
                        MetaItem metaItem = null;
                        var name = ((DatePicker) sender).Tag.ToString();
                        // The external list has priority. Only without it is the node's own meta
                        // searched, and the write-back then lands in InputNode.Meta.
                        if(inputMeta!=null)
                        {
                            metaItem = inputMeta.FirstOrDefault(t => t.Name == name);
                        }
                        else if(InputNode!=null && InputNode.Meta!=null)
                        {
                            metaItem = InputNode.Meta.FirstOrDefault(t => t.Name == name);    
                        }

                        if(metaItem==null)
                        {
                            return;
                        }

                        // An empty or non-numeric Value makes long.Parse throw, which is swallowed
                        // and leaves dtInput at MinValue. Any selected date then counts as a
                        // change and is written back.
                        try
                        {
                            dtInput = new DateTime(long.Parse(metaItem.Value));
                        }
                        catch
                        {
                        }

                        if (dtInput != dtSelected)
                        {
                            metaItem.Value = dtSelected.Ticks.ToString();
                            InputMetaChanged(sender, e);
                        }
                    }
            
                }
            }
        }

        /// <summary>
        /// Memo fields become multi-line text boxes that report changes through TextChanged when
        /// tracking is on.
        /// </summary>
        private void CreateMultilineTextBlock(MetaItem metaToAdd, int name, bool allowWrite)
        {
            var txtBlock = FieldsHelper.CreateMultilineTextBlock(metaToAdd, name, allowWrite, controlWidth);
            if (trackInputMetaChange)
            {
                txtBlock.TextChanged += InputMetaChanged;
            }
            AddMetaItemControl(metaToAdd.DisplayName, txtBlock, metaToAdd.ColumnIdx);
        }

        /// <summary>
        /// The combo box is placed in a horizontal StackPanel, and the panel, not the combo, is
        /// registered as the grid cell.
        /// </summary>
        private void CreateComboBox(MetaItem metaToAdd, int name, bool allowWrite)
        {
            var cmb = FieldsHelper.CreateComboBox(metaToAdd, name, allowWrite, controlWidth);
            var stk = new StackPanel {Orientation = Orientation.Horizontal};
            stk.Children.Add(cmb);
            if (trackInputMetaChange)
            {
                cmb.SelectionChanged += InputMetaChanged;
            }
            AddMetaItemControl(metaToAdd.DisplayName, stk, metaToAdd.ColumnIdx);
        }

        /// <summary>
        /// Change tracking for multi-selects listens to the view model's SelectedItems collection
        /// rather than to a control event.
        /// </summary>
        private void CreateMultiSelect(MetaItem metaToAdd, int name, bool allowWrite)
        {
            var mlSelector = FieldsHelper.CreateMultiSelect(metaToAdd, name, allowWrite, controlWidth, this, false, false, Localization);
            if (trackInputMetaChange)
            {
                mlSelector.ViewModel.SelectedItems.CollectionChanged += InputMetaChanged;
            }
            AddMetaItemControl(metaToAdd.DisplayName, mlSelector, metaToAdd.ColumnIdx);
        }

        /// <summary>
        /// The check list's selection handler is wired whether or not tracking is on, because it
        /// also keeps each source item's IsSelected flag in step with the list.
        /// </summary>
        private void CreateCheckList(MetaItem metaToAdd, int name, bool allowWrite)
        {
            var lb = FieldsHelper.CreateCheckList(metaToAdd, name, allowWrite, controlWidth);
            lb.SelectionChanged += LbSourceSelectionChanged;
            AddMetaItemControl(metaToAdd.DisplayName, lb, metaToAdd.ColumnIdx);
        }

        /// <summary>
        /// Copies the ListBox selection into MetaSourceItem.IsSelected, so every item in the list
        /// must be a MetaSourceItem. It then marks a change.
        /// </summary>
        private void LbSourceSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems != null)
            {
                foreach (MetaSourceItem item in e.RemovedItems)
                {
                    item.IsSelected = false;
                }
            }
            if (e.AddedItems != null)
            {
                foreach (MetaSourceItem item in e.AddedItems)
                {
                    item.IsSelected = true;
                }
            }
            InputMetaChanged(sender, e);
        }

        /// <summary>
        /// Shows rich text as a RichTextBlock in a 115 pixel scroll viewer inside a bordered
        /// canvas. With write access, a strip holding an Edit button sits at height 0 over the top
        /// of the canvas and slides open when the pointer enters the top 35 pixels.
        /// </summary>
        private void CreateRichTextBlock(MetaItem metaToAdd, int name, bool allowWrite)
        {
            var rtf = new RichTextBlock
                          {
                              Background = new SolidColorBrush(Colors.Transparent),
                              VerticalAlignment = VerticalAlignment.Top,
                              HorizontalAlignment = HorizontalAlignment.Left
                          };
            List<PrintWebEditorTextStyle> styleList;
            // The meta value is converted to RtfXml by RichTextHelper before loading.
            rtf.Load(Format.RtfXml, RichTextHelper.GenerateRtbXmlContent(metaToAdd.Value, null, null, out styleList));
            // Errors raised later while loading content are shown in an error box rather than
            // thrown.
            rtf.LoadError += (s, e) =>
                                
                               MessageBoxControl.Show(Localization["/Captions/Error"], e.Content, this, MessageBoxType.Error, AppType);
                             
            // The index name is shared with the Edit button's Tag. ButtonEditRtbFieldClick and
            // RichTextEditorSave both find this block again through LayoutRoot.FindName.
            rtf.Name = name.ToString();
            // Two pixels narrower than the border, which leaves room for its 1 pixel stroke on
            // each side.
            rtf.Width = controlWidth - 2;
            rtf.TextWrapping = TextWrapping.Wrap;
            var rtfBorder = new Border
                                {
                                    BorderBrush = SkinManager.UserSkin["ControlBorderBrush"] as Brush,
                                    BorderThickness = new Thickness(1),
                                    CornerRadius = new CornerRadius(2),
                                    Width = controlWidth
                                };
            var container = new Canvas { Height = 115, Width = controlWidth };
            // The edit strip starts collapsed at height 0 and is animated between 0 and
            // DropDownRtbMenuHeight.
            var gridEdit = new Grid { Height = 0, Width = rtf.Width };

            if (allowWrite)
            {
                var rtfEditBorder = new Border
                                        {
                                            Background =
                                                SkinManager.UserSkin["ControlBackgroundBrush"] as
                                                Brush,
                                            BorderBrush =
                                                SkinManager.UserSkin["ControlBorderBrush"] as Brush,
                                            BorderThickness = new Thickness(0, 0, 0, 1),
                                            VerticalAlignment = VerticalAlignment.Stretch,
                                            HorizontalAlignment = HorizontalAlignment.Stretch,
                                            Opacity = 0.5
                                        };
                // The translucent background sits behind the button inside the strip.
                Canvas.SetZIndex(rtfEditBorder, -1);
                var stkp = new StackPanel {Orientation = Orientation.Horizontal, VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Left};
                var imgBtnEdit = new Image
                                     {
                                         Style =
                                             SkinManager.UserSkin["SmallIconHeightWidth"] as Style,
                                         VerticalAlignment = VerticalAlignment.Center,
                                         HorizontalAlignment = HorizontalAlignment.Center,
                                         Source =
                                             new BitmapImage(
                                             new Uri(SkinManager.Icons["Edit"].ToString(),
                                                     UriKind.RelativeOrAbsolute))
                                     };

                var txtbEdit = new TextBlock
                                   {
                                       Style = SkinManager.UserSkin["TextBlockStyle"] as Style,
                                       Margin = new Thickness(5, 0, 0, 0),
                                       Text = Localization["/Buttons/Rich Text Editor"]
                                   };
                stkp.Children.Add(imgBtnEdit);
                stkp.Children.Add(txtbEdit);
                var btnEdit = new Button
                                  {
                                      Style =
                                          SkinManager.UserSkin["ButtonStyle"] as Style,
                                      HorizontalAlignment = HorizontalAlignment.Left,
                                      VerticalAlignment = VerticalAlignment.Center,
                                      VerticalContentAlignment = VerticalAlignment.Top,
                                      HorizontalContentAlignment = HorizontalAlignment.Left,
                                      Height = 25,
                                      Margin = new Thickness(5),
                                      Tag = name.ToString()
                                  };
                btnEdit.Click += ButtonEditRtbFieldClick;
                btnEdit.Content = stkp;
                gridEdit.Children.Add(rtfEditBorder);
                gridEdit.Children.Add(btnEdit);
            }
            var scrllvwr = new ScrollViewer
                               {
                                   Style = SkinManager.UserSkin["ScrollViewerStyle"] as Style,
                                   Background = new SolidColorBrush(Colors.White),
                                   Foreground = new SolidColorBrush(Colors.Black),
                                   HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden,
                                   VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                                   Height = 115,
                                   Width = rtf.Width,
                                   Content = rtf
                               };
            container.Children.Add(scrllvwr);
            rtfBorder.Child = container;
            if (allowWrite)
            {
                container.Children.Add(gridEdit);
                container.MouseLeave += (s, e) =>
                                            {
                                                // Closes the strip only when it is fully open. If
                                                // the pointer leaves while an animation is still
                                                // running, nothing happens.
                                                if (Math.Abs(gridEdit.Height - DropDownRtbMenuHeight) < double.Epsilon)
                                                {
                                                    var anim = new DoubleAnimation
                                                                   {
                                                                       From = DropDownRtbMenuHeight,
                                                                       To = 0,
                                                                       Duration =
                                                                           new Duration(
                                                                           TimeSpan.FromMilliseconds(
                                                                           400))
                                                                   };
                                                    AnimationHelpers.BeginAnimation(gridEdit,
                                                                                    FrameworkElement.HeightProperty,
                                                                                    anim);
                                                }
                                            };
                container.MouseMove += (s, e) =>
                                           {
                                               // Example: with the pointer at Y=20 and the strip
                                               // closed, the strip opens from 0 to 35 over 400 ms.
                                               // At Y=60 with the strip open, it closes. At exactly
                                               // Y=35, or mid-animation, neither branch runs.
                                               if (e.GetPosition(container).Y < DropDownRtbMenuHeight &&
                                                   (int)
                                                   Math.Round(gridEdit.Height) == 0)
                                               {
                                                   var anim = new DoubleAnimation
                                                                  {
                                                                      From = 0,
                                                                      To = DropDownRtbMenuHeight,
                                                                      Duration =
                                                                          new Duration(
                                                                          TimeSpan.FromMilliseconds(
                                                                          400))
                                                                  };
                                                   AnimationHelpers.BeginAnimation(gridEdit,
                                                                                   FrameworkElement.HeightProperty, anim);
                                               }
                                               else if (e.GetPosition(container).Y > DropDownRtbMenuHeight &&
                                                        Math.Abs(gridEdit.Height - DropDownRtbMenuHeight) <
                                                        double.Epsilon)
                                               {
                                                   var anim = new DoubleAnimation
                                                                  {
                                                                      From = DropDownRtbMenuHeight,
                                                                      To = 0,
                                                                      Duration =
                                                                          new Duration(
                                                                          TimeSpan.FromMilliseconds(
                                                                          400))
                                                                  };
                                                   AnimationHelpers.BeginAnimation(gridEdit,
                                                                                   FrameworkElement.HeightProperty, anim);
                                               }
                                           };
            }
            if (trackInputMetaChange)
            {
                rtf.TextChanged += InputMetaChanged;
            }
            AddMetaItemControl(metaToAdd.DisplayName, rtfBorder, metaToAdd.ColumnIdx);
        }

        /// <summary>
        /// Finds the rich text block named by the button's Tag and opens the editor popup on its
        /// current content.
        /// </summary>
        private void ButtonEditRtbFieldClick(object sender, RoutedEventArgs e)
        {
            var rtb =
                LayoutRoot.FindName(((Button) sender).Tag.ToString()) as RichTextBlock;

            if (rtb != null)
            {
                EditRichText(rtb.Name, rtb.RichText);
            }
        }

        /// <summary>
        /// Picks the same grid AddMetaItemControl used: for project nodes, ColumnIdx 0 means
        /// General and anything else means Selections. FieldsHelper then reads the control named
        /// valueContaineID. isValid false means the caller should abandon the save.
        /// </summary>
        private List<string> GetValue(MetaItem metaItem, string valueContaineID, out bool isValid)
        {
            var grd = grdMetaContainer;
            if (InputNode != null && InputNode is ProjectTreeNode)
            {
                grd = metaItem.ColumnIdx == 0 ? grdMetaContainerGeneral : grdMetaContainerSelections;
            }
            return FieldsHelper.GetValue(metaItem, valueContaineID, grd, out isValid, Localization, AppType,
                                  DataItemsSelectorLogout);
        }

        /// <summary>
        /// Re-raises a logout coming from a data selector.
        /// </summary>
        private void DataItemsSelectorLogout()
        {
            if (Logout != null)
            {
                Logout();
            }
        }

        /// <summary>
        /// Saves by one of two paths. With an external list, each control's value is copied into
        /// inputMeta, SaveMeta receives the list, and the dialog closes. With a node, due and start
        /// dates are checked and PrepareSaveMeta updates InputNode.Meta before SaveMeta receives
        /// the node. In both paths, the first invalid field returns silently and the dialog stays
        /// open. The sender and event arguments are not used, which lets OnEnter pass nulls.
        /// </summary>
        internal void SaveClick(object sender, RoutedEventArgs e)
        {
            if (inputMeta != null)
            {
                for (var metaPropertyCounter = 0; metaPropertyCounter < inputMeta.Count; metaPropertyCounter++)
                {
                    bool isValid;
                    var value = GetValue(inputMeta[metaPropertyCounter], metaPropertyCounter.ToString(),
                                         out isValid);
                    if(!isValid)
                    {
                        return;
                    }
                    if (value != null)
                    {
                        switch (inputMeta[metaPropertyCounter].MetaType)
                        {
                            case MetaItemType.Lookup:
                                // value[0] holds the selected index as text ("2" becomes 2) and
                                // value[1] holds the item value. A null entry keeps the previous
                                // one.
                                inputMeta[metaPropertyCounter].SelectedIndex = value[0] != null
                                                                                   ? Convert.ToInt32(value[0])
                                                                                   : inputMeta[metaPropertyCounter].
                                                                                         SelectedIndex;
                                inputMeta[metaPropertyCounter].Value = value[1] ??
                                                                       inputMeta[metaPropertyCounter].Value;
                                break;
                            case MetaItemType.Multilist:
                            case MetaItemType.Checklist:
                            case MetaItemType.TreeList:
                                // The previous selection is replaced as a whole. Each returned
                                // string becomes both the ID and the Name of a new MetaSourceItem.
                                inputMeta[metaPropertyCounter].SelectedValues = new List<MetaSourceItem>();
                                foreach (var item in value)
                                {
                                    var itemMeta = new MetaSourceItem
                                                       {
                                                           ID = item,
                                                           Name = item
                                                       };
                                    inputMeta[metaPropertyCounter].SelectedValues.Add(itemMeta);
                                }
                                break;
                            default:
                                inputMeta[metaPropertyCounter].Value = value[0] ?? inputMeta[metaPropertyCounter].Value;
                                break;
                        }
                    }
                }
                if (SaveMeta != null)
                {
                    //CALLBACK
                    SaveMeta(inputMeta, contentLanguage);
                }

                Close();
            }
            else
            {
                if (InputNode != null)
                {
                    // Checked only when both dates are set. Example: a start on the 10th and a due
                    // date on the 5th gives the warning and nothing is saved.
                    if (dueDate != DateTime.MinValue && startDate != DateTime.MinValue && dueDate < startDate)
                    {
                        MessageBoxControl.Show(Localization["/Captions/Warning"], Localization["/Messages/Due Date After Start Date"], Application.Current.RootVisual as UserControl, MessageBoxType.Warning, AppType);
                        return;
                    }
                    // When InputNode.Meta is null, nothing is saved and the dialog stays open.
                    if (InputNode.Meta != null && PrepareSaveMeta())
                    {
                        // The flag is cleared before the callback, so HasMetaChanged already reads
                        // false while SaveMeta subscribers run.
                        ResetMetaChanged();
                        if (SaveMeta != null)
                        {
                            //CALLBACK
                            SaveMeta(InputNode, contentLanguage);
                        }
                        //close control
                        Close();
                    }
                }
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// SaveMeta receives either the List&lt;MetaItem&gt; or the PrintTreeNode, depending on
        /// which SaveClick path ran. OnClosing is raised by Close.
        /// </summary>
        public event SaveClickDelegate SaveMeta;
        public event OnOpenPageEditor OpenPageEditor;
        public event OnAddVersion AddVersion;
        public event OnCommandCheck ExecuteCommand;
        public event OnImageEditorSaveDelegate ImageEditorSaved;
        public event OnWorkflowStart WorkflowStart;
        public event ProjectReportControl.OnSnippetClick SnippetClick;
        public event OnLogout Logout;
        public event CloseHandler OnClosing;

        public PrintTreeNode InputNode { get; set; }
        public PrintUser CurrentUser { get; set; }
        public Guid ParentNodeID { get; set; }
        public PrintApplicationType AppType { get; set; }

        /// <summary>
        /// These flags are set by the matching Init methods and are never cleared in this control.
        /// </summary>
        public bool MetaToolbarLoaded { get; set; }
        public bool ImageEditorToolbarLoaded { get; set; }
        public bool UndoRedoToolbarLoaded { get; set; }
        public bool RichTextEditorToolbarLoaded { get; set; }

        public List<PrintToolBarItem> ImageEditToolbar { get; set; }
        public PrintToolBarItem UndoRedoToolbar { get; set; }
        public List<PrintToolBarItem> ImageMetaToolbar { get; set; }
        public PrintToolBarItem RichTextEditorToolbar { get; set; }
        public string ImageHandler { get; set; }
        public bool CropFixed { get; set; }
        public double CropWidth { get; set; }
        public double CropHeight { get; set; }
        public List<PrintApplicationType> LoadedModules { get; set; }

        /// <summary>
        /// Looked up on every access from the root visual's dictionary for the current AppType, and
        /// null when that AppType has no entry. The root visual must implement ILocalizableRoot, or
        /// the cast throws.
        /// </summary>
        public Dictionary<string, string> Localization
        {
            get
            {
                return ((ILocalizableRoot) Application.Current.RootVisual).Localizations.ContainsKey(AppType)
                           ?((ILocalizableRoot) Application.Current.RootVisual).Localizations[AppType]
                           :null;
            }
        }

        public UserControl ParentControl { get; set; }

        /// <summary>
        /// Closing only raises OnClosing. Removing the dialog is left to the subscribers.
        /// </summary>
        public void Close()
        {
            if (OnClosing != null)
            {
                OnClosing();
            }
        }

        /// <summary>
        /// A preview result is matched first against the preview tab, by node ID and by language
        /// ignoring case. An empty image parameter is passed to the preview as true. A non-empty
        /// result for this Page node, with the same ID and the same language (compared with ==),
        /// also updates the node's PreviewImage.
        /// </summary>
        public void RebindPreview(string previewImageParam, PreviewID pID, string errorMessage)
        {
            if (previewImage != null && pID.ID == previewImage.CurrentNode.ID &&
                pID.Language.Equals(previewImage.ContentLanguage, StringComparison.InvariantCultureIgnoreCase))
            {
                previewImage.RebindPreview(string.IsNullOrEmpty(previewImageParam), errorMessage);
            }
            if (!string.IsNullOrEmpty(previewImageParam) && InputNode != null &&
                InputNode.NodeType == TreeNodeType.Page && InputNode.ID == pID.ID &&
                InputNode.Language == pID.Language)
            {
                InputNode.PreviewImage = previewImageParam;
                // Switching to another style and back makes the Style property actually change
                // even when cctPMImage is already applied, so the template is applied again with
                // the updated node.
                cncProjectImage.Style = Resources["cctPM"] as Style;
                cncProjectImage.Style = Resources["cctPMImage"] as Style;
                cncProjectImage.Content = InputNode;
            }
        }

        /// <summary>
        /// For image nodes, the first "Edit" item has its IsEnabled ANDed with write permission.
        /// This changes the toolbar object passed in. Project nodes bind the toolbar to the project
        /// command bar and other nodes to the normal one. With no InputNode, nothing is bound but
        /// MetaToolbarLoaded is still set.
        /// </summary>
        public void InitMetaToolbar(List<PrintToolBarItem> toolbar)
        {
            MetaToolbarLoaded = true;
            if (InputNode != null && InputNode.NodeType == TreeNodeType.Image)
            {
                foreach (var item in toolbar)
                {
                    if (item.Command == "Edit")
                    {
                        item.IsEnabled &= InputNode.AllowWrite;
                        break;
                    }
                }
            }
            if (InputNode != null)
            {
                if (InputNode is ProjectTreeNode)
                {
                    itcProjectCommands.ItemsSource = toolbar;
                }
                else
                {
                    itcCommands.ItemsSource = toolbar;
                }
            }
        }

        /// <summary>
        /// Passes report data into the report control. That control exists only after
        /// InitProjectReport() has run in the constructor for Project, Document or Page nodes.
        /// </summary>
        public void InitProjectReport(List<PrintReportItem> list)
        {
            projectReportControl.InitProjectReport(list);
        }

        #endregion

        #region EventHandlers


        /// <summary>
        /// Enter saves only while the Save button is visible, which is never the case for saved
        /// projects.
        /// </summary>
        public void OnEnter()
        {
            if (btnSave.Visibility == Visibility.Visible)
            {
                SaveClick(null, null);
            }
        }

        /// <summary>
        /// Cancel clears the changed flag and closes. Field values are not copied back into any
        /// meta list here.
        /// </summary>
        private void BtnCancelClick(object sender, RoutedEventArgs e)
        {
            ResetMetaChanged();
            Close();
        }

        /// <summary>
        /// Re-raises the workflow box's start request.
        /// </summary>
        private void WorkBoxWorkflowStart(Guid itemID)
        {
            if (WorkflowStart != null)
            {
                WorkflowStart(itemID);
            }
        }

        /// <summary>
        /// Re-raises a workflow command chosen in the workflow box.
        /// </summary>
        private void WorkBoxExecuteCommand(Guid itemID, PrintWorkflowCommand command)
        {
            if (ExecuteCommand != null)
            {
                ExecuteCommand(itemID, command);
            }
        }

        #endregion

        #region ImagePanelActions

        /// <summary>
        /// Stores the toolbar that EditRichText later passes to each new rich text editor.
        /// </summary>
        public void InitRichTextEditorToolbar(PrintToolBarItem toolbar)
        {
            RichTextEditorToolbarLoaded = true;
            RichTextEditorToolbar = toolbar;
        }

        /// <summary>
        /// Stores the tool boxes that EditImage later gives to the image editor.
        /// </summary>
        public void InitImageEditorToolbar(List<PrintToolBarItem> toolbar)
        {
            ImageEditorToolbarLoaded = true;
            ImageEditToolbar = toolbar;
        }

        /// <summary>
        /// Stores the undo/redo bar that EditImage passes on. It stays null until this is called.
        /// </summary>
        public void InitUndoRedoToolbar(PrintToolBarItem toolbar)
        {
            UndoRedoToolbarLoaded = true;
            UndoRedoToolbar = toolbar;
        }

        /// <summary>
        /// The command name comes from the button's Tag. Only "Edit" does anything.
        /// </summary>
        private void BtnCommandClick(object sender, RoutedEventArgs e)
        {
            var command = ((Button) sender).Tag.ToString();
            if (command == "Edit")
            {
                EditImage();
            }
        }

        /// <summary>
        /// Only image nodes open the editor. It receives the stored toolbars and the crop settings,
        /// and its Save is routed to ImageEditorSave.
        /// </summary>
        private void EditImage()
        {
            //open image editor
            if (InputNode is ImageTreeNode)
            {
                var editor = new ImageEditorControl(AppType);

                editor.AddToolBoxes(ImageEditToolbar);
                editor.AddUndoRedoToolBar(UndoRedoToolbar);
                editor.OpenImage(InputNode as ImageTreeNode, CropFixed, CropWidth, CropHeight);
                editor.Save += ImageEditorSave;
                PopupManager.OpenPopup(editor, Application.Current.RootVisual as UserControl, Localization["/User Interface/Image Editor/Title"], true, true);
            }
        }

        /// <summary>
        /// An edit session that produced no operations raises nothing.
        /// </summary>
        private void ImageEditorSave(Operation[] ops)
        {
            if (ImageEditorSaved != null && InputNode != null && ops != null && ops.Length > 0)
            {
                ImageEditorSaved(InputNode, ops);
            }
        }

        #endregion

        #region Rich Text Editor

        /// <summary>
        /// Any exception while building or opening the editor is shown as an error, and an editor
        /// that was already created is closed.
        /// </summary>
        private void EditRichText(string controlName, string xml)
        {
            RichTextEditor.RichTextEditor editor = null;
            try
            {
                editor = new RichTextEditor.RichTextEditor(controlName, xml, AppType);
                editor.BuildToolBar(RichTextEditorToolbar);
                editor.Save += RichTextEditorSave;
                PopupManager.OpenPopup(editor, Application.Current.RootVisual as UserControl, Localization["/User Interface/Rich Text Editor Title"]);
            }
            catch (Exception ex)
            {
                MessageBoxControl.Show(Localization["/Captions/Error"], ex.Message, this, MessageBoxType.Error, AppType);
                if (editor != null)
                {
                    editor.Close();
                }
            }
        }

        /// <summary>
        /// Keeps the block's current content and loads the edited XML. If loading fails, the old
        /// content is restored and no change is flagged.
        /// </summary>
        private void RichTextEditorSave(string controlName, string xml)
        {
            var rtf = LayoutRoot.FindName(controlName) as RichTextBlock;

            if (rtf != null)
            {
                var oldValue = rtf.Save(Format.RtfXml, RichTextSaveOptions.InnerText);
                try
                {
                    rtf.Load(Format.RtfXml, xml);
                    InputMetaChanged(rtf, null);
                }
                catch (Exception)
                {
                    rtf.Load(Format.RtfXml, oldValue);
                }
            }
        }

        #endregion

        #region PreviewImage

        /// <summary>
        /// Created once per control and reused by LoadPreviewImage.
        /// </summary>
        private PreviewImageControl previewImage;

        /// <summary>
        /// Only language editor and Page nodes get a preview. A second call only updates the
        /// language of the existing preview control.
        /// </summary>
        private void LoadPreviewImage()
        {
            if (InputNode.NodeType == TreeNodeType.PrintModuleWebProjectLanguageEditor || InputNode.NodeType == TreeNodeType.Page)
            {
                if (previewImage == null)
                {
                    previewImage = new PreviewImageControl(contentLanguage)
                                       {
                                           CurrentNode = InputNode,
                                           HorizontalAlignment = HorizontalAlignment.Stretch,
                                           VerticalAlignment = VerticalAlignment.Stretch
                                       };
                    previewImage.GeneratePreview += PrvImageGeneratePreview;
                    tabPreview.Content = previewImage;
                }
                else
                {
                    previewImage.ContentLanguage = contentLanguage;
                }
            }
        }

        /// <summary>
        /// Previews need a project node with a master document, otherwise a warning is shown. The
        /// user first picks a resolution. The loading overlay and the async request follow that
        /// choice, carrying a PreviewID of the same ID and language, which is the shape
        /// RebindPreview matches against.
        /// </summary>
        private void PrvImageGeneratePreview(Guid itemID, string lang)
        {
            if (InputNode != null && InputNode is ProjectTreeNode && ((ProjectTreeNode) InputNode).MasterID != Guid.Empty)
            {
                var cr = new ChooseResolutionControl(PrintApplicationType.PrintExplorer);
                cr.ResolutionSelected += useHighRes =>
                                             {
                                                 PopupManager.InitiateRefresh(ParentControl ?? this,
                                                                              Localization["/Dialogs/Refresh/Loading"]);
                                                 ServiceHelper.PrintService.GetPreviewImageAsync(itemID.ToString(),
                                                                                       CurrentUser.UserName,
                                                                                       CurrentUser.UserSessionId.ToString(),
                                                                                       lang,
                                                                                       useHighRes, CurrentUser.UserId,
                                                                                       new List<object>
                                                                                           {
                                                                                               new PreviewID(
                                                                                                   itemID, lang), false
                                                                                           });
                                             };
                PopupManager.OpenPopup(cr, ParentControl ?? this, Localization["/Dialogs/Choose Resolution/Title"], true);
            }
            else
            {
                MessageBoxControl.Show(Localization["/Captions/Warning"], Localization["/User Interface/Editor Control/No Document Master"], Application.Current.RootVisual as UserControl, MessageBoxType.Warning, AppType);
            }
        }

        /// <summary>
        /// Uses the same master document check as the preview. The editor itself is opened by the
        /// OpenPageEditor subscribers.
        /// </summary>
        private void OpenPageEditorClick(object sender, RoutedEventArgs e)
        {
            if (InputNode != null && InputNode is ProjectTreeNode && ((ProjectTreeNode)InputNode).MasterID != Guid.Empty)
            {
                if (OpenPageEditor != null)
                {
                    OpenPageEditor(InputNode as ProjectTreeNode);
                }
            }
            else
            {
                MessageBoxControl.Show(Localization["/Captions/Warning"], Localization["/User Interface/Editor Control/No Document Master"], Application.Current.RootVisual as UserControl, MessageBoxType.Warning, AppType);
            }
        }

        #endregion

        #region RootSizeChanged

        private ProjectReportControl projectReportControl;
        /// <summary>
        /// Set by InputMetaChanged and cleared by ResetMetaChanged. It is read only through
        /// HasMetaChanged.
        /// </summary>
        private bool inputMetaChanged;

        /// <summary>
        /// Resizes the tabs only on a real size change while the project layout is shown. The
        /// height is the new height minus 20 minus the larger of the workflow box height and 25,
        /// but never below 80. Example: 400 with a 30 pixel box gives 350, and 100 with no box
        /// gives 55, which is raised to 80. The report width is max(400, width - 50), so 600 gives
        /// 550 and 300 gives 400.
        /// </summary>
        private void LayoutRootSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (Math.Abs(e.NewSize.Height - e.PreviousSize.Height) > double.Epsilon ||
                Math.Abs(e.NewSize.Width - e.PreviousSize.Width) > double.Epsilon)
            {
                if (grdProjectMeta.Visibility == Visibility.Visible)
                {
                    tabControlMaxHeight = e.NewSize.Height - 20 -
                                          (workBox.ActualHeight > 25 ? workBox.ActualHeight : 25);
                    if (tabControlMaxHeight < 80)
                    {
                        tabControlMaxHeight = 80;
                    }
                    tabProjectMeta.Height = Math.Floor(tabControlMaxHeight);
                    if (projectReportControl != null)
                    {
                        projectReportControl.Width = Math.Max(400, e.NewSize.Width - 50);
                    }
                }
            }
        }


        private void ImageImageOpened(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// A failed image load is replaced by the skin's no-preview icon.
        /// </summary>
        private void ImageImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            if (sender is Image)
            {
                (sender as Image).Source =
                    new BitmapImage(new Uri(SkinManager.Icons["NoPreview"].ToString(),
                                            UriKind.RelativeOrAbsolute));
            }
        }

        #endregion

        #region Report

        /// <summary>
        /// Uses the current global content language, not the language captured at construction.
        /// </summary>
        private void BtnAddVersionClick(object sender, RoutedEventArgs e)
        {
            if (AddVersion != null && InputNode != null)
            {
                AddVersion(InputNode.ID, GlobalVariables.ContentLanguage);
            }
        }

        public delegate void OnAddVersion(Guid nodeID, string selectedLanguage);

        public delegate void OnCommandCheck(Guid itemID, PrintWorkflowCommand command);

        public delegate void OnImageEditorSaveDelegate(PrintTreeNode node, Operation[] ops);

        public delegate void OnLogout();

        public delegate void OnOpenPageEditor(ProjectTreeNode treeNode);

        public delegate void OnWorkflowStart(Guid itemID);

        /// <summary>
        /// result is either the edited meta list or the node; see SaveClick.
        /// </summary>
        public delegate void SaveClickDelegate(object result, string selectedLanguage);


        /// <summary>
        /// True only when tracking is on and some field has reported a change since the last reset.
        /// </summary>
        public bool HasMetaChanged()
        {
            return trackInputMetaChange && inputMetaChanged;
        }

        public void ResetMetaChanged()
        {
            inputMetaChanged = false;
        }

        /// <summary>
        /// Lets a host save without the dialog. The language is always filled in, while the node is
        /// returned only when every field is valid.
        /// </summary>
        public bool PrepareSaveMeta(out PrintTreeNode inputNode, out string selectedLanguage)
        {
            inputNode = null;
            selectedLanguage = contentLanguage;
            if (InputNode != null && InputNode.Meta!=null && PrepareSaveMeta())
            {
                inputNode = InputNode;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies each control's value into InputNode.Meta by index, and requires Meta to be
        /// non-null. The first invalid field returns false, and items before it have already been
        /// overwritten.
        /// </summary>
        internal bool PrepareSaveMeta()
        {
            for (var metaPropertyCounter = 0; metaPropertyCounter < InputNode.Meta.Count; metaPropertyCounter++)
            {
                bool isValid;
                var value = GetValue(InputNode.Meta[metaPropertyCounter], metaPropertyCounter.ToString(),
                                     out isValid);
                if(!isValid)
                {
                    return false;
                }
                if (value != null)
                {
                    switch (InputNode.Meta[metaPropertyCounter].MetaType)
                    {
                        case MetaItemType.Lookup:
                            // Guarded by the list length. Example: ["3", null] sets the index to 3
                            // and keeps the old Value.
                            InputNode.Meta[metaPropertyCounter].SelectedIndex = value.Count > 0 && value[0] != null
                                                                                   ? Convert.ToInt32(value[0])
                                                                                   : InputNode.Meta[metaPropertyCounter].
                                                                                         SelectedIndex;
                            InputNode.Meta[metaPropertyCounter].Value = value.Count > 1 && value[1] != null
                                                                            ? value[1]
                                                                            : InputNode.Meta[metaPropertyCounter].Value;
                            break;
                        case MetaItemType.Multilist:
                        case MetaItemType.Checklist:
                        case MetaItemType.TreeList:
                            // Unlike SaveClick, only the ID is set on the new selection items.
                            InputNode.Meta[metaPropertyCounter].SelectedValues = new List<MetaSourceItem>();
                            foreach (var item in value)
                            {
                                var itemMeta = new MetaSourceItem
                                                   {
                                                       ID = item
                                                   };
                                InputNode.Meta[metaPropertyCounter].SelectedValues.Add(itemMeta);
                            }
                            break;
                        default:
                            InputNode.Meta[metaPropertyCounter].Value = value.Count > 0 && value[0] != null
                                                                            ? value[0]
                                                                            : InputNode.Meta[metaPropertyCounter].Value;
                            break;
                    }
                }
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Applies the skin styles to named XAML elements, so it must follow InitializeComponent.
        /// </summary>
        private void InitStyles()
        {
            mainScroll.Style = SkinManager.UserSkin["ScrollViewerStyle"] as Style;
            generalScrollViewer.Style = SkinManager.UserSkin["ScrollViewerStyle"] as Style;
            selectionsScrollViewer.Style = SkinManager.UserSkin["ScrollViewerStyle"] as Style;
            reportScrollViewer.Style = SkinManager.UserSkin["ScrollViewerStyle"] as Style;
            txtFileType.Style = SkinManager.UserSkin["TextBlockMetaStyle"] as Style;
            txtDimensions.Style = SkinManager.UserSkin["TextBlockMetaStyle"] as Style;
            txtSize.Style = SkinManager.UserSkin["TextBlockMetaStyle"] as Style;
            txtPageWidth.Style = SkinManager.UserSkin["TextBlockMetaStyle"] as Style;
            txtPageHeight.Style = SkinManager.UserSkin["TextBlockMetaStyle"] as Style;
            txtDescription.Style = SkinManager.UserSkin["TextBlockMetaStyle"] as Style;
            txtIDNumber.Style = SkinManager.UserSkin["TextBlockMetaStyle"] as Style;
            lblAddVersion.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
            btnAddVersion.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
            btnSave.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
            btnCancel.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
            tabProjectMeta.Style = SkinManager.UserSkin["TabControlStyle"] as Style;
            tabGeneral.Style = SkinManager.UserSkin["TabItemStyle"] as Style;
            tabSelections.Style = SkinManager.UserSkin["TabItemStyle"] as Style;
            tabPreview.Style = SkinManager.UserSkin["TabItemStyle"] as Style;
            tabReport.Style = SkinManager.UserSkin["TabItemStyle"] as Style;
        }
    }

}
