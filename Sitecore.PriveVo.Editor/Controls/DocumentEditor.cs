/*
 * Hosts one print document for editing: it creates a WebEditorCore from the document and the size
 * limits passed in, opens every page onto the main canvas, and keeps the left panel (page list or
 * property grid) and the preview image in step with that state. Pages, the canvas children and
 * MainCore's undo, redo and saved-ID maps are keyed or indexed by page, and OpenPage and
 * ClearDeletedPages update all of them together. RefreshPages dims the page list and asks MainCore
 * for the document node. DeliverDocumentNode then rebuilds the list from that node and drops open
 * pages that no longer appear in it. Page switches, closing, zoom and undo/redo state are not
 * decided here; they are raised as events for the host to handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Sitecore.PriveVo.Editor.Common;
using Sitecore.PriveVo.Editor.DrawingItems;
using Sitecore.PriveVo.Models;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.UI.TreeView;
using Sitecore.PriveVo.Models.WebEditor;
using Sitecore.PriveVo.Silverlight.Controls;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;
using Sitecore.PriveVo.Silverlight.Controls.Converters;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Editor.Controls
{
    public partial class DocumentEditor : UserControl, ILocalizable
    {
        #region Delegates

        /// <summary>
        /// Signature of RedoTooltipChanged; carries the text passed to SetRedoToolTip.
        /// </summary>
        public delegate void RedoTooltip(string toolTip);

        /// <summary>
        /// Signature of EngageScrollZoom; ScrollViewerMouseWheel passes -1, 0 or 1 from the sign of
        /// the wheel delta, not the delta itself.
        /// </summary>
        public delegate void ScrollZoom(sbyte zoomChange);

        /// <summary>
        /// Signature of UndoStateChanged; ChangeUndoState passes this editor so a host with several
        /// editors can tell which one changed.
        /// </summary>
        public delegate void UndoChanged(DocumentEditor docToOpen, bool isStackEmpty);

        /// <summary>
        /// Signature of RedoStateChanged; ChangeRedoState passes this editor and whether its redo
        /// stack is empty.
        /// </summary>
        public delegate void RedoChanged(DocumentEditor docToOpen, bool isStackEmpty);

        /// <summary>
        /// Signature of UndoTooltipChanged; carries the text passed to SetUndoToolTip.
        /// </summary>
        public delegate void UndoTooltip(string toolTip);
        
        /// <summary>
        /// Signature of RequestPageOpen; RbPageItemClick passes the clicked page ID and leaves the
        /// actual opening to the subscriber.
        /// </summary>
        public delegate void OnRequestPageOpen(Guid pageID);

        /// <summary>
        /// Signature of CloseEditor; raised with Document.ID when the document has no pages left to
        /// show.
        /// </summary>
        public delegate void OnEditorClose(Guid documentID);

        /// <summary>
        /// Signature of SwitchPage; ClearDeletedPages passes the first surviving open page and the
        /// document ID after the active page was deleted.
        /// </summary>
        public delegate void OnPageSwitch(Guid pageID, Guid documentID);

        /// <summary>
        /// Signature of LeftPanelGridClosed, raised by the left panel's close button.
        /// </summary>
        public delegate void OnLeftPanelGridClosed();

        #endregion

        #region Constants

        /// <summary>
        /// Lower bound for the left panel width in Pages mode; used when opening the panel, when
        /// dragging the resize thumb and as the floor for MaxWidth.
        /// </summary>
        private const double LeftPanelPagesMinWidth = 143;
        #endregion

        #region Dependency Properties

        /// <summary>
        /// Registered without metadata, so there is no change callback; the PreviewImage CLR setter
        /// holds all the logic, and a direct SetValue or binding on this property skips it.
        /// </summary>
        public static readonly DependencyProperty PreviewImageProperty = DependencyProperty.Register("PreviewImage", typeof(BitmapImage), typeof(DocumentEditor), null);

        /// <summary>
        /// Only the PreviewImage setter and TogglePreviewImage write this value; the CLR wrapper
        /// below is read-only.
        /// </summary>
        public static readonly DependencyProperty HasPreviewProperty = DependencyProperty.Register("HasPreview", typeof(bool), typeof(DocumentEditor), null);

        /// <summary>
        /// Set by ToggleLeftPanelGrid to one of the two leftPanelHeaders entries.
        /// </summary>
        public static readonly DependencyProperty LeftPanelHeaderTitleProperty = DependencyProperty.Register("LeftPanelHeaderTitle", typeof(string), typeof(DocumentEditor), null);

        #endregion

        #region Private Fields

        /// <summary>
        /// Index 0 is the Pages title and index 1 the Properties title; InitLanguage overwrites
        /// both with localized text when a localization exists.
        /// </summary>
        private readonly string[] leftPanelHeaders = { "pages", "properties" };

        /// <summary>
        /// Not a constant: ToggleLeftPanelGrid raises it to the property grid's measured width plus
        /// 30 once that grid has a non-zero width.
        /// </summary>
        private double leftPanelPropertiesMinWidth = 240;

        /// <summary>
        /// Scroll provider for the page list, created on the first mouse wheel event and reused
        /// afterwards.
        /// </summary>
        private IScrollProvider scrollProvider;

        /// <summary>
        /// Scroll provider for the property grid, created on the first mouse wheel event over it
        /// and reused afterwards.
        /// </summary>
        private IScrollProvider propertyGridScrollProvider;

        /// <summary>
        /// Last panel width that was at or above the current mode's minimum, captured at the start
        /// of ToggleLeftPanelGrid so reopening the panel restores it; starts at 0, so the first
        /// opening uses the mode minimum.
        /// </summary>
        private double leftPanelActualWidthbeforeCollapsing;
        #endregion

        #region Properties

        /// <summary>
        /// Looks up this editor's strings by appType in the root visual's localization table;
        /// returns null when that table has no entry for the type, which InitLanguage checks for.
        /// </summary>
        public Dictionary<string, string> Localization
        {
            get
            {
                return ((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(this.appType) ? ((ILocalizableRoot)Application.Current.RootVisual).Localizations[this.appType] : null;
            }
        }

        /// <summary>
        /// Worked cases: a non-null image hides the error and makes HasPreview true; null with
        /// ShowPreviewError true shows the error, filling in a default text only if none is set,
        /// and HasPreview stays true; null with ShowPreviewError false keeps the error hidden,
        /// HasPreview becomes false and the flag is reset to true.
        /// </summary>
        public BitmapImage PreviewImage
        {
            get { return (BitmapImage)this.GetValue(PreviewImageProperty); }
            set
            {
                // Every assignment starts from a hidden error, so an earlier failure does not
                // carry over to a new image.
                this.errorMessage.Visibility = Visibility.Collapsed;

                if (value == null)
                {
                    if (this.ShowPreviewError)
                    {
                        this.errorMessage.Visibility = Visibility.Visible;
                        if (string.IsNullOrEmpty(this.errorMessage.Text))
                        {
                            this.errorMessage.Text = this.Localization["/Messages/Generate Preview Failed Error"];
                        }
                    }
                    
                    // The suppression is one-shot: setting ShowPreviewError to false hides the
                    // error for only the next null assignment.
                    this.ShowPreviewError = true;
                }

                this.SetValue(PreviewImageProperty, value);

                // Computed after both the value and the error visibility are final, so a failed
                // preview still counts as something to show.
                this.SetValue(HasPreviewProperty, this.PreviewImage != null || this.errorMessage.Visibility == Visibility.Visible);
            }
        }

        public bool HasPreview
        {
            get { return (bool)this.GetValue(HasPreviewProperty); }
        }

        public string LeftPanelHeaderTitle
        {
            get { return (string)this.GetValue(LeftPanelHeaderTitleProperty); }
            set { this.SetValue(LeftPanelHeaderTitleProperty, value); }
        }

        public bool ShowPreviewError { get; set; }

        public PrintWebEditorDocument Document { get; set; }

        public int ZoomSliderPosition { get; set; }

        public WebEditorLeftPanelMode LeftPanelMode { get; set; }

        public bool IsPreviewImageOpen { get; set; }

        public WebEditorCore MainCore { get; set; }

        public string CurrentUserName { get; set; }

        public WebEditorPage ActivePage { get; set; }

        public double ViewPortWidth
        {
            get { return this.scrMainScroll.ViewportWidth; }
        }

        public double ViewPortHeight
        {
            get { return this.scrMainScroll.ViewportHeight; }
        }

        public List<WebEditorPage> Pages { get; set; }

        /// <summary>
        /// True as soon as MainCore reports any open page as changed; uses the same test as
        /// GetUnsavedPages.
        /// </summary>
        public bool HasUnsavedPages
        {
            get
            {
                return this.Pages.FirstOrDefault(o => this.MainCore.IsPageChanged(o)) != null;
            }
        }

        #endregion

        #region Private fields
        /// <summary>
        /// Key into the root visual's localization table and also handed to MainCore.
        /// </summary>
        private PrintApplicationType appType;

        /// <summary>
        /// ID of the page last clicked in the page list, stored before RequestPageOpen is raised.
        /// </summary>
        private Guid selectedPageID;
        #endregion
        #region Constructors / Loaders

        /// <summary>
        /// Only loads the markup; Pages, MainCore and Document stay null, so members that use them
        /// need the full constructor.
        /// </summary>
        public DocumentEditor()
        {
            this.InitializeComponent();
        }

        public DocumentEditor(PrintWebEditorDocument document, string currentUserName, PrintApplicationType appType,
            bool fullContent,
            double minImageScaleFactor, double maxImageScaleFactor, bool restrictMinHeight, double minHeightScaleFactor,
            double minHeightValue,
            bool restrictMaxHeight, double maxHeightScaleFactor, double maxHeightValue, bool restrictMinWidth,
            double minWidthScaleFactor, double minWidthValue, bool restrictMaxWidth, double maxWidthScaleFactor,
            double maxWidthValue, bool snap, bool showGuides, bool showGridlines, bool showMargins,
            PrintTreeNode documentNode)
        {
            // Skin resources are added before InitializeComponent, so these keys are already in
            // Resources when the markup is loaded.
            this.InsertSkinStyles();

            this.InitializeComponent();

            // Created before the document check, so Pages is never null after this constructor,
            // even for a null document.
            this.Pages = new List<WebEditorPage>();

            this.CurrentUserName = currentUserName;

            this.appType = appType;

            // Needs appType, set just above, because Localization is looked up by it.
            this.InitLanguage();

            this.InitStyles();

            // With a null document only styles and text are set up; MainCore and Document stay
            // null.
            if (document != null)
            {
                this.Document = document;

                // The four size limits arrive in millimetres and are stored in pixels; the scale
                // factors and restrict flags are passed on unchanged.
                this.MainCore = new WebEditorCore(this) { AppType = appType, DocumentNode = documentNode, MinImageScaleFactor = minImageScaleFactor, MaxImageScaleFactor = maxImageScaleFactor, RestrictMinHeight = restrictMinHeight, MinHeightScaleFactor = minHeightScaleFactor, MinHeightValue = WebEditorGlobalMethods.ConvertMillimetersToPixels(minHeightValue), RestrictMaxHeight = restrictMaxHeight, MaxHeightScaleFactor = maxHeightScaleFactor, MaxHeightValue = WebEditorGlobalMethods.ConvertMillimetersToPixels(maxHeightValue), RestrictMinWidth = restrictMinWidth, MinWidthScaleFactor = minWidthScaleFactor, MinWidthValue = WebEditorGlobalMethods.ConvertMillimetersToPixels(minWidthValue), RestrictMaxWidth = restrictMaxWidth, MaxWidthScaleFactor = maxWidthScaleFactor, MaxWidthValue = WebEditorGlobalMethods.ConvertMillimetersToPixels(maxWidthValue) };

                // These two handlers switch the property grid between the selected item and the
                // active page.
                this.MainCore.SelectedItemChanged += this.MainCoreSelectedItemChanged;
                this.MainCore.ItemDeselected += this.MainCoreItemDeselected;

                // All document-level resources are handed to MainCore before any page is created
                // in the loop below.
                this.MainCore.GenerateLayers(this.Document.Layers);

                this.MainCore.GenerateColors(this.Document.Colors);

                this.MainCore.GenerateCharacterStyles(this.Document.CharacterStyles);

                this.MainCore.GenerateParagraphStyles(this.Document.ParagraphStyles);

                this.MainCore.GenerateTableStyles(this.Document.TableStyles);

                this.MainCore.GenerateEmbeddedFonts(this.Document.EmbeddedFonts);

                // Runs after MainCore has taken the fonts; because Document refers to the same
                // object, its EmbeddedFonts list is empty from here on.
                document.EmbeddedFonts.Clear();

                // Runs after the character, paragraph and table styles above have been loaded into
                // MainCore.
                this.MainCore.GenerateRichTextBoxTextStyles();

                this.MainCore.GenerateRichTextBoxTableStyles();

                // Set the size of the cnvMain
                this.cnvMain.Width = WebEditorGlobalMethods.ConvertMillimetersToPixels(this.Document.PageWidth) + 2 *
                                      WebEditorGlobalMethods.ConvertMillimetersToPixels(this.Document.Bleed);
                // Like the width, the height is the page size plus bleed on both edges; for
                // example a 297 mm page with 3 mm bleed gives the pixel height of 303 mm, and
                // pages are later placed at the bleed offset.
                this.cnvMain.Height = WebEditorGlobalMethods.ConvertMillimetersToPixels(this.Document.PageHeight) + 2 *
                                       WebEditorGlobalMethods.ConvertMillimetersToPixels(this.Document.Bleed);

                // Init Sticky Notes Styles and Layers
                MainCore.InitStickyNotesStylesAndLayers();

                // Create Pages
                foreach (var t in this.Document.Pages)
                {
                    // Each call uses keepActivePage false, so every page hides the one before it
                    // and the last page of Document.Pages ends up active.
                    this.OpenPage(t, fullContent);
                }

                // Only dims the page list and asks for the document node; the list itself is built
                // later by BuildPagesPanel.
                this.RefreshPages();

                // The property grid shows the active page until MainCoreSelectedItemChanged binds
                // it to a selected item.
                this.grdPropertyLayout.DataContext = this.ActivePage;
                this.MainCore.DocumentContainer = this.cnvMain;

                // ActivePage is only set by the loop above, so these lines need Document.Pages to
                // contain at least one page.
                this.tbGridColumnWidth.Value = WebEditorGlobalMethods.ConvertPixelsToMillimeters(this.ActivePage.GridColumnWidth);
                this.tbGridColumnWidth.Minimum = 1;
                // Grid spacing can be at most half the page size; a 210 mm wide page allows
                // columns up to 105 mm.
                this.tbGridColumnWidth.Maximum = this.Document.PageWidth / 2;

                this.tbGridRowHeight.Value = WebEditorGlobalMethods.ConvertPixelsToMillimeters(this.ActivePage.GridRowHeight);
                this.tbGridRowHeight.Minimum = 1;
                this.tbGridRowHeight.Maximum = this.Document.PageHeight / 2;

                // X and Y are in millimetres, limited to plus or minus 5000.
                this.tbX.Minimum = -5000;
                this.tbX.Maximum = 5000;

                this.tbY.Minimum = -5000;
                this.tbY.Maximum = 5000;

                // The wide range lets any typed angle through; TbAngleValueChanged then wraps it
                // into 0 to 360.
                this.tbAngle.Minimum = Int16.MinValue;
                this.tbAngle.Maximum = Int16.MaxValue;

                // Snap strength is kept between 0.2 and 0.5.
                this.tbSnapStrength.Minimum = 0.2d;
                this.tbSnapStrength.Maximum = 0.5d;

                // Set Properties specific to the page
                this.ckbSnap.IsChecked = snap;
                // SetActivePageGridProperties reads these check boxes again on every page switch,
                // so their state applies to every page opened later.
                this.ckbShowGrid.IsChecked = showGridlines;
                this.ckbShowGuides.IsChecked = showGuides;
                this.ckbShowMargins.IsChecked = showMargins;
            }
        }

        #endregion

        #region Events

        public event ScrollZoom EngageScrollZoom;

        public event OnLeftPanelGridClosed LeftPanelGridClosed;

        public event UndoChanged UndoStateChanged;

        public event RedoChanged RedoStateChanged;

        public event RedoTooltip RedoTooltipChanged;

        public event UndoTooltip UndoTooltipChanged;

        public event OnRequestPageOpen RequestPageOpen;

        public event OnEditorClose CloseEditor;

        public event OnPageSwitch SwitchPage;

        #endregion

        #region Public Methods

        /// <summary>
        /// Switches among pages that are already open without reloading any of them. If no open
        /// page has this ID, every page is hidden and ActivePage keeps pointing at the old, now
        /// hidden page.
        /// </summary>
        public void OpenPage(Guid pageID)
        {
            if (this.ActivePage != null)
            {
                // The selection on the page being left is cleared before any page changes
                // visibility.
                this.ActivePage.Core.DeselectItem();
            }

            foreach (var p in this.Pages)
            {
                if (p.ItemID != pageID)
                {
                    // Hide Page
                    AnimationHelpers.BeginAnimation(p, OpacityProperty, new DoubleAnimation { From = 1, To = 0, Duration = new Duration(TimeSpan.FromMilliseconds(200)) });
                    p.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // Active Page
                    p.Visibility = Visibility.Visible;
                    AnimationHelpers.BeginAnimation(p, OpacityProperty, new DoubleAnimation { From = 0, To = 1, Duration = new Duration(TimeSpan.FromSeconds(1)) });
                    // ActivePage is set before the helpers below, because both read it.
                    this.ActivePage = p;
                    this.SetActivePageGridProperties();
                    this.SetActivePageRadioButton();
                    // Places the page at the bleed offset so the bleed area of cnvMain surrounds
                    // it on all sides.
                    Canvas.SetLeft(this.ActivePage, WebEditorGlobalMethods.ConvertMillimetersToPixels(this.Document.Bleed));
                    Canvas.SetTop(this.ActivePage, WebEditorGlobalMethods.ConvertMillimetersToPixels(this.Document.Bleed));
                }
            }
        }

        /// <summary>
        /// Opens the page as the new active page.
        /// </summary>
        public void OpenPage(PrintWebEditorPage page, bool fullContent)
        {
            this.OpenPage(page, fullContent, false);
        }

        /// <summary>
        /// Builds a new WebEditorPage from the page data. A page already open under the same ID is
        /// replaced at the same index in both Pages and cnvMain.Children, so the two lists must
        /// stay in the same order. With keepActivePage true the page is reloaded in the background,
        /// and it only becomes visible again if it was the active page.
        /// </summary>
        public void OpenPage(PrintWebEditorPage page, bool fullContent, bool keepActivePage)
        {
            if (this.ActivePage != null && !keepActivePage)
            {
                this.ActivePage.Core.DeselectItem();
                AnimationHelpers.BeginAnimation(this.ActivePage, OpacityProperty, new DoubleAnimation { From = 1, To = 0, Duration = new Duration(TimeSpan.FromSeconds(200)) });
                this.ActivePage.Visibility = Visibility.Collapsed;
            }

            // New pages are inserted at index 0; opening A, B and C in that order gives Pages C,
            // B, A.
            var pageIndex = 0;

            if (this.Pages.SingleOrDefault(o => o.ItemID == page.ID) != null)
            {
                // SingleOrDefault throws if two open pages share an ID, so at most one page per ID
                // may be open.
                pageIndex = this.Pages.IndexOf(this.Pages.SingleOrDefault(o => o.ItemID == page.ID));
                this.Pages.RemoveAt(pageIndex);
                // Removes the canvas child at the same index as the list entry, which relies on
                // Pages and cnvMain.Children being in the same order.
                this.cnvMain.Children.RemoveAt(pageIndex);
            }

            var newPage = new WebEditorPage(page, this.Document.Bleed, this.Document.PageHeight, this.Document.PageWidth, this.MainCore);

            this.Pages.Insert(pageIndex, newPage);

            // Indexer assignment replaces any earlier entry, so a reopened page starts with empty
            // undo and redo history and a SavedUndoIDs value of Guid.Empty.
            this.MainCore.UndoOperations[newPage.ItemID] = new Stack<List<WebEditorUndoRedoOperation<WebEditorItem>>>();
            this.MainCore.RedoOperations[newPage.ItemID] = new Stack<List<WebEditorUndoRedoOperation<WebEditorItem>>>();
            this.MainCore.SavedUndoIDs[newPage.ItemID] = Guid.Empty;

            this.cnvMain.Children.Insert(pageIndex, newPage);

            if (!keepActivePage)
            {
                this.ActivePage = newPage;
                this.SetActivePageGridProperties();
                this.SetActivePageRadioButton();

                Canvas.SetLeft(newPage, WebEditorGlobalMethods.ConvertMillimetersToPixels(this.Document.Bleed));
                Canvas.SetTop(newPage, WebEditorGlobalMethods.ConvertMillimetersToPixels(this.Document.Bleed));
                // Animate Page Opening
                AnimationHelpers.BeginAnimation(this.ActivePage, OpacityProperty, new DoubleAnimation { From = 0, To = 1, Duration = new Duration(TimeSpan.FromSeconds(1)) });
            }
            else
            {
                // ActivePage still refers to the page object that was removed above, so only its
                // ItemID is compared here.
                if (this.ActivePage != null)
                {
                    if (this.ActivePage.ItemID != newPage.ItemID)
                    {
                        // Keep the reopened page hidden
                        newPage.Visibility = Visibility.Collapsed;
                        // Opacity is also reset to 0, so a later OpenPage by ID fades the page in
                        // from fully transparent.
                        newPage.Opacity = 0;
                    }
                    else
                    {
                        // The reloaded page was the active one, so switching by ID makes
                        // ActivePage point at the new object and shows it.
                        this.OpenPage(newPage.ItemID);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the changed pages in the order of Pages, using the same MainCore test as
        /// HasUnsavedPages.
        /// </summary>
        public List<WebEditorPage> GetUnsavedPages()
        {
            var pageList = new List<WebEditorPage>();
            foreach (var page in this.Pages)
            {
                if (this.MainCore.IsPageChanged(page))
                {
                    pageList.Add(page);
                }
            }

            return pageList;
        }
        /// <summary>
        /// Compares the open pages with the page nodes in the page list; when ItemsSource is not a
        /// List of PrintTreeNode, nothing is removed. A page missing from the list leaves the
        /// canvas and its undo, redo and saved-ID entries are dropped. Afterwards: if the active
        /// page was deleted and others remain, SwitchPage is raised with the first one; if none
        /// remain, CloseEditor is raised; in every other case only a warning is shown.
        /// </summary>
        public void ClearDeletedPages()
        {
            bool needUpdateActivePage = false, pagesChanged = false;
            var openedNotDeletedPages = new List<WebEditorPage>();

            var treeNodes = this.itcPagesContainer.ItemsSource as List<PrintTreeNode>;

            foreach (var openedPage in this.Pages)
            {
                // SingleOrDefault throws if two nodes in the page list share an ID.
                if (treeNodes != null && treeNodes.SingleOrDefault(p => p.ID.Equals(openedPage.ItemID)) == null)
                {
                    if (this.ActivePage == openedPage)
                    {
                        this.ActivePage.Core.DeselectItem();
                        needUpdateActivePage = true;
                    }

                    if (openedPage == null) // Prevent rare NRE
                        continue;
                    openedPage.Visibility = Visibility.Collapsed;
                    this.cnvMain.Children.Remove(openedPage);

                    this.MainCore.UndoOperations.Remove(openedPage.ItemID);
                    this.MainCore.RedoOperations.Remove(openedPage.ItemID);
                    this.MainCore.SavedUndoIDs.Remove(openedPage.ItemID);

                    pagesChanged = true;
                }
                else
                {
                    openedNotDeletedPages.Add(openedPage);
                }
            }

            // Surviving pages keep their order, so the list stays in step with the remaining
            // canvas children.
            this.Pages = openedNotDeletedPages;

            if (pagesChanged)
            {
                if (needUpdateActivePage)
                {
#pragma warning disable 618
                    if (this.Pages.Count > 0)
                    {
                        if (this.SwitchPage != null)
                        {
                            // This method does not change ActivePage itself; the SwitchPage
                            // subscriber is expected to open the page it is given.
                            this.SwitchPage(this.Pages[0].ItemID, this.Document.ID);
                            MessageBoxControl.Show(
                                                this.Localization["/Captions/Warning"],
                                                this.Localization["/Messages/Editor Control/Deleted Active Page Switch To Next Open Page"],
                                                Application.Current.RootVisual as UserControl, MessageBoxType.Warning, PrintApplicationType.PrintEditor);
                        }
                    }
                    else if (this.CloseEditor != null)
                    {
                        MessageBoxControl.Show(
                                                this.Localization["/Captions/Warning"],
                                                this.Localization["/Messages/Editor Control/Deleted Active Page Close Document"],
                                                Application.Current.RootVisual as UserControl, MessageBoxType.Warning, PrintApplicationType.PrintEditor);
                        this.CloseEditor(this.Document.ID);
                    }
#pragma warning restore 618
                }
                else
                {
                    MessageBoxControl.Show(
                                            this.Localization["/Captions/Warning"],
                                            this.Localization["/Messages/Editor Control/Deleted Pages"],
                                            Application.Current.RootVisual as UserControl, MessageBoxType.Warning, PrintApplicationType.PrintEditor);
                }
            }
        }

        /// <summary>
        /// Rebuilds the page list from MainCore.DocumentNode. A document with no page nodes is
        /// closed (when a CloseEditor subscriber exists) and nothing else happens; otherwise the
        /// open pages are checked against the new list.
        /// </summary>
        public void DeliverDocumentNode()
        {
#pragma warning disable 618
            this.BuildPagesPanel();

            if (this.itcPagesContainer.Items.Count == 0)
            {
                if (this.CloseEditor != null)
                {
                    MessageBoxControl.Show(
                                            this.Localization["/Captions/Warning"],
                                            this.Localization["/Messages/Editor Control/Close Deleted Document No Pages"],
                                            Application.Current.RootVisual as UserControl, MessageBoxType.Warning, PrintApplicationType.PrintEditor);
                    this.CloseEditor(this.Document.ID);
                }

                // Returns even without a CloseEditor subscriber, so ClearDeletedPages never runs
                // on an empty page list.
                return;
            }

            this.ClearDeletedPages();
#pragma warning restore 618
        }

        /// <summary>
        /// Passes this single page to MainCore to prepare for save and publish.
        /// </summary>
        public void PrepareForSaveAndPublish(WebEditorPage page)
        {
            this.MainCore.PrepareForSavePublish(page);
        }

        /// <summary>
        /// Passes the preparation for save and publish on to MainCore with no page argument.
        /// </summary>
        public void PrepareForSaveAndPublish()
        {
            this.MainCore.PrepareForSavePublish();
        }

        /// <summary>
        /// Scales the canvas evenly on both axes, then centres the view. The transform is applied
        /// before ScrollableWidth and ScrollableHeight are read; with 800 px of scrollable width
        /// the view moves to offset 400.
        /// </summary>
        public void ChangeZoomFactor(double zoomFactor)
        {
            this.CanvasScale.ScaleX = zoomFactor;
            this.CanvasScale.ScaleY = zoomFactor;
            this.cnvMainTrans.ApplyLayoutTransform();
            this.scrMainScroll.ScrollToHorizontalOffset(this.scrMainScroll.ScrollableWidth / 2);
            this.scrMainScroll.ScrollToVerticalOffset(this.scrMainScroll.ScrollableHeight / 2);
        }

        /// <summary>
        /// Invokes the event directly, so a subscriber has to be attached before this is called.
        /// </summary>
        public void ChangeUndoState(bool isStackEmpty)
        {
            this.UndoStateChanged(this, isStackEmpty);
        }

        /// <summary>
        /// Invokes the event directly, so a subscriber has to be attached before this is called.
        /// </summary>
        public void ChangeRedoState(bool isStackEmpty)
        {
            this.RedoStateChanged(this, isStackEmpty);
        }

        /// <summary>
        /// Invokes the event directly, so a subscriber has to be attached before this is called.
        /// </summary>
        public void SetUndoToolTip(string toolTip)
        {
            this.UndoTooltipChanged(toolTip);
        }

        /// <summary>
        /// Invokes the event directly, so a subscriber has to be attached before this is called.
        /// </summary>
        public void SetRedoToolTip(string toolTip)
        {
            this.RedoTooltipChanged(toolTip);
        }

        /// <summary>
        /// Animates the left panel width to the target for panelMode. Pages opens to the larger of
        /// the saved width and 143. Properties opens to the largest of the saved width, the grid
        /// width plus 30 and the stored minimum. Collapsed and Hidden both go to 0. For example,
        /// with a saved width of 200 Pages opens at 200, and with nothing saved it opens at 143.
        /// </summary>
        public void ToggleLeftPanelGrid(WebEditorLeftPanelMode panelMode, bool animate)
        {
            // With animate false the duration is zero, so the width jumps straight to its target.
            var animation = new DoubleAnimation { Duration = new Duration(TimeSpan.FromMilliseconds(animate ? 300 : 0)) };

            if (this.LeftPanelMode != WebEditorLeftPanelMode.Collapsed)
            {
                // The width is saved only while it meets the current mode's minimum, so a panel
                // caught mid-animation or narrower than allowed does not overwrite the remembered
                // width.
                if ((this.LeftPanelMode == WebEditorLeftPanelMode.Pages && this.LeftPanelGridLayout.Width >= LeftPanelPagesMinWidth) ||
                    (this.LeftPanelMode == WebEditorLeftPanelMode.Properties && this.LeftPanelGridLayout.Width >= this.leftPanelPropertiesMinWidth))
                {
                    this.leftPanelActualWidthbeforeCollapsing = this.LeftPanelGridLayout.Width;
                }
            }

            switch (panelMode)
            {
                case WebEditorLeftPanelMode.Collapsed:
                    animation.From = this.LeftPanelGridLayout.Width;
                    animation.To = 0;
                    break;

                case WebEditorLeftPanelMode.Pages:
                    this.LeftPanelHeaderTitle = this.leftPanelHeaders[0];
                    animation.From = this.LeftPanelGridLayout.Width;
                    animation.To = Math.Max(this.leftPanelActualWidthbeforeCollapsing, LeftPanelPagesMinWidth);
                    break;

                case WebEditorLeftPanelMode.Properties:
                    this.LeftPanelHeaderTitle = this.leftPanelHeaders[1];
                    // ActualWidth is 0 before the property grid has been laid out; in that case
                    // the previous minimum is kept.
                    if (Math.Abs(this.grdPropertyLayout.ActualWidth - 0.0d) > double.Epsilon)
                    {
                        this.leftPanelPropertiesMinWidth = this.grdPropertyLayout.ActualWidth + 30;
                    }

                    animation.From = this.LeftPanelGridLayout.Width;
                    animation.To = Math.Max(this.leftPanelActualWidthbeforeCollapsing, Math.Max(this.grdPropertyLayout.ActualWidth + 30, this.leftPanelPropertiesMinWidth));
                    break;

                case WebEditorLeftPanelMode.Hidden:
                    animation.From = this.LeftPanelGridLayout.Width;
                    animation.To = 0;
                    break;
            }

            AnimationHelpers.BeginAnimation(this.LeftPanelGridLayout, FrameworkElement.WidthProperty, animation);

            // Hidden shrinks the panel but keeps LeftPanelMode, unlike Collapsed, so the same
            // content is still selected when the panel is shown again.
            if (panelMode != WebEditorLeftPanelMode.Hidden)
            {
                this.LeftPanelMode = panelMode;
            }

            // Exactly one content grid is visible in Pages or Properties mode; in Collapsed mode
            // both are hidden.
            this.grdPropertyLayout.Visibility = this.LeftPanelMode == WebEditorLeftPanelMode.Properties ? Visibility.Visible : Visibility.Collapsed;
            this.grdPagesLayout.Visibility = this.LeftPanelMode == WebEditorLeftPanelMode.Pages ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Shows either the canvas or the preview image, never both. When the preview is closed
        /// while an error is showing, the error is hidden and HasPreview is recomputed from the
        /// image alone.
        /// </summary>
        public void TogglePreviewImage(bool show, bool animate)
        {
            this.cnvMain.Visibility = show ? Visibility.Collapsed : Visibility.Visible;
            this.imgPreview.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            if (!show && this.errorMessage.Visibility == Visibility.Visible)
            {
                // We've just closed an op image
                this.errorMessage.Visibility = Visibility.Collapsed;
                this.SetValue(HasPreviewProperty, this.PreviewImage != null);
            }

            this.IsPreviewImageOpen = show;
        }

        /// <summary>
        /// Pages sit two levels below the document node, so the grandchildren are flattened; a node
        /// with two children holding 3 and 2 pages gives 5 entries. pageButtons is emptied because
        /// setting a new ItemsSource creates new radio buttons, which add themselves again in
        /// RbPageItemLoaded. Also reads ActivePage through SetActivePageGridProperties.
        /// </summary>
        public void BuildPagesPanel()
        {
            // Create HashSet of all the pages in doc
            if (this.MainCore.DocumentNode != null)
            {
                var childrenList = new List<PrintTreeNode>();

                foreach (var childItem in this.MainCore.DocumentNode.Children)
                {
                    childrenList.AddRange(childItem.Children);
                }

                this.itcPagesContainer.ItemsSource = childrenList;
                this.pageButtons.Clear();
                this.ClosePagesRefresh();
                this.SetActivePageGridProperties();
            }
        }

        /// <summary>
        /// Replaces whatever toolbar is shown; a null toolbar or null ChildItems leaves the toolbar
        /// empty.
        /// </summary>
        public void BuildPagesToolbar(PrintToolBarItem toolbar)
        {
            this.stkToolbar.Children.Clear();
            if (toolbar != null && toolbar.ChildItems != null)
            {
                var toolbarItem = new ItemsControl { Style = this.Resources["stlToolBarGroup"] as Style, ItemsSource = toolbar.ChildItems };
                this.stkToolbar.Children.Add(toolbarItem);
            }
        }

        /// <summary>
        /// Needs MainCore.DocumentNode to be set; the overlay from StartPagesRefresh stays until
        /// BuildPagesPanel runs ClosePagesRefresh.
        /// </summary>
        public void RefreshPages()
        {
            this.StartPagesRefresh();
            this.MainCore.RequestDocumentNode(this.MainCore.DocumentNode.ID, this.MainCore.DocumentNode.Language);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Lets the left panel take up to half the control's width but never less than the current
        /// mode's minimum; at 400 px in Pages mode the limit is 200, and at 200 px it is 143.
        /// </summary>
        private void UserControlSizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.LeftPanelGridLayout.MaxWidth = Math.Max(this.LeftPanelMode == WebEditorLeftPanelMode.Pages ? LeftPanelPagesMinWidth : this.leftPanelPropertiesMinWidth, e.NewSize.Width / 2);
        }

        /// <summary>
        /// Does nothing when no localization exists for appType, leaving the default headers and
        /// the markup text in place.
        /// </summary>
        private void InitLanguage()
        {
#pragma warning disable 618
            if (this.Localization != null)
#pragma warning restore 618
            {
#pragma warning disable 618
                // Replaces the default header texts that ToggleLeftPanelGrid later copies into
                // LeftPanelHeaderTitle.
                this.leftPanelHeaders[0] = this.Localization["/User Interface/Editor Control/Pages Grid Header"];
                this.leftPanelHeaders[1] = this.Localization["/User Interface/Editor Control/Property Grid Header"];
                this.lblSnap.Text = this.Localization["/User Interface/Editor Control/Snap"];
                this.lblShowGrid.Text = this.Localization["/User Interface/Editor Control/Show Grid"];
                this.lblShowGuides.Text = this.Localization["/User Interface/Editor Control/Show Guides"];
                this.lblShowMargins.Text = this.Localization["/User Interface/Editor Control/Show Margins"];
                this.lblMarginInside.Text = this.Localization["/User Interface/Editor Control/Margin Inside"];
                this.lblMarginOutside.Text = this.Localization["/User Interface/Editor Control/Margin Outside"];
                this.lblMarginTop.Text = this.Localization["/User Interface/Editor Control/Margin Top"];
                this.lblMarginBottom.Text = this.Localization["/User Interface/Editor Control/Margin Bottom"];
                this.lblGridColumnWidth.Text = this.Localization["/User Interface/Editor Control/Grid Column Width"];
                this.lblGridRowHeight.Text = this.Localization["/User Interface/Editor Control/Grid Row Height"];
                this.lblWidth.Text = this.Localization["/User Interface/Editor Control/Width"];
                this.lblHeight.Text = this.Localization["/User Interface/Editor Control/Height"];
                this.lblX.Text = this.Localization["/User Interface/Editor Control/X"];
                this.lblY.Text = this.Localization["/User Interface/Editor Control/Y"];
                this.lblAngle.Text = this.Localization["/User Interface/Editor Control/Angle"];
                this.lblSnapStrength.Text = this.Localization["/User Interface/Editor Control/Snap Strength"];
#pragma warning restore 618
            }
        }

        /// <summary>
        /// Applies skin styles to named elements, so it has to run after InitializeComponent has
        /// created them.
        /// </summary>
        private void InitStyles()
        {
            this.scrMainScroll.Style = SkinManager.UserSkin["ScrollViewerStyle"] as Style;
            this.tbmResizeThumb.Style = SkinManager.UserSkin["GridSizeThumb"] as Style;
            this.btnClose.Style = SkinManager.UserSkin["CloseButtonStyle"] as Style;
            this.tbWidth.Style = this.tbHeight.Style = SkinManager.UserSkin["TextBoxStyle"] as Style;
            this.txtLoading.Style = this.errorMessage.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
            foreach (var checkBox in new[] { this.ckbSnap, this.ckbShowGrid, this.ckbShowGuides, this.ckbShowMargins })
            {
                checkBox.Style = SkinManager.UserSkin["CheckBoxStyle"] as Style;
            }

            foreach (var upDown in new[] { this.tbX, this.tbY, this.tbAngle, this.tbSnapStrength, this.tbGridColumnWidth, this.tbGridRowHeight, this.tbMarginTop, this.tbMarginBottom, this.tbMarginInside, this.tbMarginOutside })
            {
                upDown.Style = SkinManager.UserSkin["NumericUpDownStyle"] as Style;
            }

            foreach (var label in new[] { this.lblX, this.lblY, this.lblWidth, this.lblHeight, this.lblAngle, this.lblSnap, this.lblSnapStrength, this.lblShowGrid, this.lblGridColumnWidth, this.lblGridRowHeight, this.lblShowGuides, this.lblShowMargins, this.lblMarginTop, this.lblMarginBottom, this.lblMarginInside, this.lblMarginOutside })
            {
                label.Style = SkinManager.UserSkin["TextBlockMetaStyle"] as Style;
            }
        }

        /// <summary>
        /// ResourceDictionary.Add throws on a key that already exists, so this may run only once
        /// per instance, which the constructor does.
        /// </summary>
        private void InsertSkinStyles()
        {
            this.Resources.Add("ScrollViewerStyle", SkinManager.UserSkin["ScrollViewerStyle"]);
            this.Resources.Add("ItemButtonStyle", SkinManager.UserSkin["ToolBarButtonStyle"]);
            this.Resources.Add("SmallToolBarIconHeightWidth", SkinManager.UserSkin["SmallToolBarIconHeightWidth"]);
            this.Resources.Add("ListViewRadioItemStyle", SkinManager.UserSkin["ListViewRadioItemStyle"]);
            this.Resources.Add("TextBlockMetaS", SkinManager.UserSkin["TextBlockMetaStyle"]);
            this.Resources.Add("TextBlockS", SkinManager.UserSkin["TextBlockStyle"]);
            this.Resources.Add("SmallIconHeightWidth", SkinManager.UserSkin["SmallIconHeightWidth"]);
        }

        /// <summary>
        /// A deselection always returns the property grid to the active page.
        /// </summary>
        private void MainCoreItemDeselected(WebEditorItem item)
        {
            this.ClearPropertyGrid();
        }

        /// <summary>
        /// A null item is handled like a deselection. Otherwise size and position are editable
        /// except while the text tool is active, the angle additionally needs CanRotate, the grid
        /// is bound to the item and the view scrolls to it.
        /// </summary>
        private void MainCoreSelectedItemChanged(WebEditorItem item)
        {
            if (item == null)
            {
                this.ClearPropertyGrid();
            }
            else
            {
                this.tbWidth.IsEnabled = this.tbHeight.IsEnabled = this.tbX.IsEnabled = this.tbY.IsEnabled = this.MainCore.SelectedTool != WebEditorSelectedTool.TextTool;
                this.tbAngle.IsEnabled = item.CanRotate && this.MainCore.SelectedTool != WebEditorSelectedTool.TextTool;
                this.grdPropertyLayout.DataContext = item;
                this.scrMainScroll.ScrollIntoView(item);
            }
        }

        /// <summary>
        /// Shows the active page's settings and disables every field that only applies to an item.
        /// </summary>
        private void ClearPropertyGrid()
        {
            this.grdPropertyLayout.DataContext = this.ActivePage;
            this.tbWidth.IsEnabled = this.tbHeight.IsEnabled = this.tbX.IsEnabled = this.tbY.IsEnabled = this.tbAngle.IsEnabled = false;
        }

        /// <summary>
        /// Applies the three display check boxes to the active page and loads its grid, snap and
        /// margin values into the property grid. Needs a non-null ActivePage.
        /// </summary>
        private void SetActivePageGridProperties()
        {

            // An indeterminate check box (IsChecked null) counts as checked, here and for guides
            // and margins below.
            if (this.ckbShowGrid.IsChecked == true || !this.ckbShowGrid.IsChecked.HasValue)
            {
                this.ActivePage.ShowGrid();
            }
            else
            {
                this.ActivePage.HideGrid();
            }

            if (this.ckbShowGuides.IsChecked == true || !this.ckbShowGuides.IsChecked.HasValue)
            {
                this.ActivePage.ShowGuides();
            }
            else
            {
                this.ActivePage.HideGuides();
            }

            if (this.ckbShowMargins.IsChecked == true || !this.ckbShowMargins.IsChecked.HasValue)
            {
                this.ActivePage.ShowMargins();
            }
            else
            {
                this.ActivePage.HideMargins();
            }
            // Get the index of the page from the items. The first and all odd pages are right pages.

#pragma warning disable 618
            var pageIndex = this.itcPagesContainer.Items.IndexOf(this.itcPagesContainer.Items.SingleOrDefault(o => (o as PrintTreeNode).ID == this.ActivePage.ItemID));
#pragma warning restore 618

            this.tbGridColumnWidth.Value = WebEditorGlobalMethods.ConvertPixelsToMillimeters(this.ActivePage.GridColumnWidth);
            this.tbGridRowHeight.Value = WebEditorGlobalMethods.ConvertPixelsToMillimeters(this.ActivePage.GridRowHeight);
            this.tbSnapStrength.Value = this.ActivePage.SnapStrength;
            // On pages at even positions in the page list (index 1, 3, ...) the inside and outside
            // values are shown swapped: for the second page, tbMarginInside shows MarginOutside. A
            // page missing from the list (index -1) is shown without swapping;
            // SetInsideOutSideMargins applies the same rule when writing.
            this.tbMarginInside.Value = pageIndex != -1 && (pageIndex + 1) % 2 == 0 ? WebEditorGlobalMethods.ConvertPixelsToMillimeters(this.ActivePage.MarginOutside) : WebEditorGlobalMethods.ConvertPixelsToMillimeters(this.ActivePage.MarginInside);
            this.tbMarginOutside.Value = pageIndex != -1 && (pageIndex + 1) % 2 == 0 ? WebEditorGlobalMethods.ConvertPixelsToMillimeters(this.ActivePage.MarginInside) : WebEditorGlobalMethods.ConvertPixelsToMillimeters(this.ActivePage.MarginOutside);
            this.tbMarginBottom.Value = WebEditorGlobalMethods.ConvertPixelsToMillimeters(this.ActivePage.MarginBottom);
            this.tbMarginTop.Value = WebEditorGlobalMethods.ConvertPixelsToMillimeters(this.ActivePage.MarginTop);

            // Nothing can be changed without write access
            this.tbGridColumnWidth.IsEnabled = this.ActivePage.OriginalItem.AllowWrite;
            this.tbGridRowHeight.IsEnabled = this.ActivePage.OriginalItem.AllowWrite;
            this.tbSnapStrength.IsEnabled = this.ActivePage.OriginalItem.AllowWrite;
            // Margin fields also need Show Margins to be checked; an indeterminate state leaves
            // them disabled here even though the margins are shown.
            this.tbMarginInside.IsEnabled = this.tbMarginOutside.IsEnabled = this.tbMarginBottom.IsEnabled = this.tbMarginTop.IsEnabled = this.ActivePage.OriginalItem.AllowWrite && this.ckbShowMargins.IsChecked == true;
        }

        // Toggle the snap checkbox.
        private void CkbSnapChecked(object sender, RoutedEventArgs e)
        {
            // With snap on, the X and Y arrows step by one grid cell in millimetres; a 5 mm column
            // width makes X move in 5 mm steps.
            this.MainCore.UpdateSnapEnabled(true);
            this.tbX.Increment = this.tbGridColumnWidth.Value;
            this.tbY.Increment = this.tbGridRowHeight.Value;
        }

        private void CkbSnapUnchecked(object sender, RoutedEventArgs e)
        {
            // Back to 1 mm steps when snap is off.
            this.MainCore.UpdateSnapEnabled(false);
            this.tbX.Increment = 1;
            this.tbY.Increment = 1;
        }

        private void CkbShowMarginsUnchecked(object sender, RoutedEventArgs e)
        {
            // Hidden margins cannot be edited, whatever the write access.
            this.ActivePage.HideMargins();
            this.tbMarginBottom.IsEnabled = this.tbMarginInside.IsEnabled = this.tbMarginTop.IsEnabled = this.tbMarginOutside.IsEnabled = false;
        }

        private void CkbShowMarginsChecked(object sender, RoutedEventArgs e)
        {
            // The margins are shown first, but the fields are only enabled when the page allows
            // writing.
            this.ActivePage.ShowMargins();
            if (this.ActivePage.OriginalItem.AllowWrite)
            {
                this.tbMarginBottom.IsEnabled = this.tbMarginInside.IsEnabled = this.tbMarginTop.IsEnabled = this.tbMarginOutside.IsEnabled = true;
            }
        }

        private void CkbShowGridChecked(object sender, RoutedEventArgs e)
        {
            this.ActivePage.ShowGrid();
        }

        private void CkbShowGridUnchecked(object sender, RoutedEventArgs e)
        {
            this.ActivePage.HideGrid();
        }

        private void CkbShowGuidesChecked(object sender, RoutedEventArgs e)
        {
            this.ActivePage.ShowGuides();
        }

        private void CkbShowGuidesUnchecked(object sender, RoutedEventArgs e)
        {
            this.ActivePage.HideGuides();
        }

        /// <summary>
        /// Stores the width in pixels on the page and, while snap is checked, keeps the X step
        /// equal to the new column width; an indeterminate snap box changes no step.
        /// </summary>
        private void TbGridColumnWidthValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            this.ActivePage.GridColumnWidth = WebEditorGlobalMethods.ConvertMillimetersToPixels(this.tbGridColumnWidth.Value);
            if (this.ckbSnap.IsChecked != null)
            {
                if (this.ckbSnap.IsChecked.Value)
                {
                    this.tbX.Increment = this.tbGridColumnWidth.Value;
                }
            }
        }

        private void TbGridRowHeightValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Same as the column handler, for row height and the Y step.
            this.ActivePage.GridRowHeight = WebEditorGlobalMethods.ConvertMillimetersToPixels(e.NewValue);
            if (this.ckbSnap.IsChecked != null)
            {
                if (this.ckbSnap.IsChecked.Value)
                {
                    this.tbY.Increment = this.tbGridRowHeight.Value;
                }
            }
        }

        /// <summary>
        /// Commits the typed width, read in millimetres and converted to pixels. Values that match
        /// the current width after rounding to two decimals are ignored; otherwise the width is
        /// clamped to MinWidth and MaxWidth. Text that does not parse is replaced by the item's
        /// current Width formatted with two decimals.
        /// </summary>
        private void SetWidth()
        {
            double newValue;
            if (double.TryParse(this.tbWidth.Text, out newValue))
            {
                newValue = WebEditorGlobalMethods.ConvertMillimetersToPixels(newValue);
                if (this.MainCore.SelectedItem != null && Math.Abs(Math.Round(newValue, 2) - Math.Round(this.MainCore.SelectedItem.Width, 2)) > double.Epsilon)
                {
                    if (newValue >= this.MainCore.SelectedItem.MaxWidth)
                    {
                        this.MainCore.SelectedItem.Resize(this.MainCore.SelectedItem.MaxWidth, this.MainCore.SelectedItem.Height);
                    }
                    else if (newValue <= this.MainCore.SelectedItem.MinWidth)
                    {
                        this.MainCore.SelectedItem.Resize(this.MainCore.SelectedItem.MinWidth, this.MainCore.SelectedItem.Height);
                    }
                    else
                    {
                        this.MainCore.SelectedItem.Resize(newValue, this.MainCore.SelectedItem.Height);
                    }

                    this.scrMainScroll.ScrollIntoView(this.MainCore.SelectedItem);
                }
            }
            else
            {
                if (this.MainCore.SelectedItem != null)
                {
                    this.tbWidth.Text = this.MainCore.SelectedItem.Width.ToString("N2");
                    this.scrMainScroll.ScrollIntoView(this.MainCore.SelectedItem);
                }
            }
        }

        /// <summary>
        /// Commits the typed height the same way as SetWidth, clamped to MinHeight and MaxHeight.
        /// </summary>
        private void SetHeight()
        {
            double newValue;
            if (double.TryParse(this.tbHeight.Text, out newValue))
            {
                newValue = WebEditorGlobalMethods.ConvertMillimetersToPixels(newValue);
                if (this.MainCore.SelectedItem != null && Math.Abs(Math.Round(newValue, 2) - Math.Round(this.MainCore.SelectedItem.Height, 2)) > double.Epsilon)
                {
                    if (newValue >= this.MainCore.SelectedItem.MaxHeight)
                    {
                        this.MainCore.SelectedItem.Resize(this.MainCore.SelectedItem.Width, this.MainCore.SelectedItem.MaxHeight);
                    }
                    else if (newValue <= this.MainCore.SelectedItem.MinHeight)
                    {
                        this.MainCore.SelectedItem.Resize(this.MainCore.SelectedItem.Width, this.MainCore.SelectedItem.MinHeight);
                    }
                    else
                    {
                        this.MainCore.SelectedItem.Resize(this.MainCore.SelectedItem.Width, newValue);
                    }

                    this.scrMainScroll.ScrollIntoView(this.MainCore.SelectedItem);
                }
            }
            else
            {
                if (this.MainCore.SelectedItem != null)
                {
                    this.tbHeight.Text = this.MainCore.SelectedItem.Height.ToString("N2");
                    this.scrMainScroll.ScrollIntoView(this.MainCore.SelectedItem);
                }
            }
        }

        /// <summary>
        /// Enter commits the width at once; leaving the box also commits it.
        /// </summary>
        private void TbWidthKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                this.SetWidth();
            }
        }

        /// <summary>
        /// Commits on focus loss; an unchanged value is ignored by SetWidth.
        /// </summary>
        private void TbWidthLostFocus(object sender, RoutedEventArgs e)
        {
            this.SetWidth();
        }

        /// <summary>
        /// Commits on focus loss; an unchanged value is ignored by SetHeight.
        /// </summary>
        private void TbHeightLostFocus(object sender, RoutedEventArgs e)
        {
            this.SetHeight();
        }

        /// <summary>
        /// Enter commits the height at once; leaving the box also commits it.
        /// </summary>
        private void TbHeightKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                this.SetHeight();
            }
        }

        /// <summary>
        /// Moves by the difference between the box and the item's position; with the item at 10 mm
        /// and the box at 15 mm it moves 5 mm (converted to pixels) to the right. Equal values
        /// cause no move.
        /// </summary>
        private void TbXValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.MainCore.SelectedItem != null && Math.Abs(this.tbX.Value - this.MainCore.SelectedItem.Xmm) > double.Epsilon)
            {
                this.MainCore.SelectedItem.Move(true, WebEditorGlobalMethods.ConvertMillimetersToPixels(this.tbX.Value - this.MainCore.SelectedItem.Xmm), 0);
                this.scrMainScroll.ScrollIntoView(this.MainCore.SelectedItem);
            }
        }

        /// <summary>
        /// Same as the X handler, moving vertically by the millimetre difference converted to
        /// pixels.
        /// </summary>
        private void TbYValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.MainCore.SelectedItem != null && Math.Abs(this.tbY.Value - this.MainCore.SelectedItem.Ymm) > double.Epsilon)
            {
                this.MainCore.SelectedItem.Move(true, 0, WebEditorGlobalMethods.ConvertMillimetersToPixels(this.tbY.Value - this.MainCore.SelectedItem.Ymm));
                this.scrMainScroll.ScrollIntoView(this.MainCore.SelectedItem);
            }
        }

        /// <summary>
        /// Wraps out-of-range angles into 0 to 360: -30 becomes 330 and 725 becomes 5. The rotation
        /// is passed as an integer, so 12.7 becomes 12, and equal angles cause no rotation.
        /// </summary>
        private void TbAngleValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (e.NewValue < 0 || e.NewValue >= 360)
            {
                this.tbAngle.Value = (360 + (e.NewValue % 360)) % 360;
            }

            if (this.MainCore.SelectedItem != null && this.MainCore.SelectedItem.CanRotate && Math.Abs(this.tbAngle.Value - this.MainCore.SelectedItem.Angle) > double.Epsilon)
            {
                this.MainCore.SelectedItem.Rotate((int)this.tbAngle.Value);
                this.scrMainScroll.ScrollIntoView(this.MainCore.SelectedItem);
            }
        }

        /// <summary>
        /// Snap strength is stored on the page as entered, without conversion.
        /// </summary>
        private void TbSnapStrengthValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            this.ActivePage.SnapStrength = this.tbSnapStrength.Value;
        }

        /// <summary>
        /// Passes the sender on because the inside or outside meaning depends on the box and on the
        /// page position.
        /// </summary>
        private void TbMarginInsideValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            this.SetInsideOutSideMargins(this.tbMarginInside.Value, sender);
        }

        /// <summary>
        /// Passes the sender on because the inside or outside meaning depends on the box and on the
        /// page position.
        /// </summary>
        private void TbMarginOutsideValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            this.SetInsideOutSideMargins(this.tbMarginOutside.Value, sender);
        }

        /// <summary>
        /// Stored on the page in pixels.
        /// </summary>
        private void TbMarginTopValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            this.ActivePage.MarginTop = WebEditorGlobalMethods.ConvertMillimetersToPixels(this.tbMarginTop.Value);
        }

        /// <summary>
        /// Stored on the page in pixels.
        /// </summary>
        private void TbMarginBottomValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            this.ActivePage.MarginBottom = WebEditorGlobalMethods.ConvertMillimetersToPixels(this.tbMarginBottom.Value);
        }

        /// <summary>
        /// Creates the scroll provider from the sender's automation peer on first use; once the
        /// cached provider's type is ScrollViewerAutomationPeer no new peer is created. Scrolling
        /// itself is done by ScrollHelper.
        /// </summary>
        private void PropertyGridScrollViewerMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Sensor and react to presets of the input device 
            if (this.propertyGridScrollProvider == null
                || this.propertyGridScrollProvider.GetType() != typeof(ScrollViewerAutomationPeer))
            {
                if (sender is UIElement)
                {
                    // Do the handling for the scroll manually.  For this, we have to get access to IScrollProvider  implementation 
                    var scrollViewerPeer = (ScrollViewerAutomationPeer)FrameworkElementAutomationPeer.CreatePeerForElement(
                                                     sender as UIElement);
                    if (scrollViewerPeer != null)
                    {
                        this.propertyGridScrollProvider = scrollViewerPeer.GetPattern(PatternInterface.Scroll) as IScrollProvider;
                    }
                }
            }

            // SCroll
            ScrollHelper.ScrollElement(this.propertyGridScrollProvider, e);
        }

        /// <summary>
        /// Ctrl turns the wheel into a zoom request, Alt scrolls sideways and no modifier scrolls
        /// vertically. With a delta of 120 and no modifier, an offset of 500 becomes 380. Other
        /// modifier combinations do nothing, but the event is still marked handled.
        /// </summary>
        private void ScrollViewerMouseWheel(object sender, MouseWheelEventArgs e)
        {
            switch (Keyboard.Modifiers)
            {
                case ModifierKeys.Control:
                    {
                        // ZOOM
                        if (e.Delta < 0)
                        {
                            this.EngageScrollZoom(-1);
                        }
                        else if (e.Delta > 0)
                        {
                            this.EngageScrollZoom(1);
                        }
                        else
                        {
                            this.EngageScrollZoom(0);
                        }

                        break;
                    }

                case ModifierKeys.Alt:
                    {
                        // HORIZONTAL SCROLL
                        ((ScrollViewer)sender).ScrollToHorizontalOffset(((ScrollViewer)sender).HorizontalOffset + e.Delta);
                        break;
                    }

                case ModifierKeys.None:
                    {
                        // VERTICAL SCROLL
                        ((ScrollViewer)sender).ScrollToVerticalOffset(((ScrollViewer)sender).VerticalOffset - e.Delta);
                        break;
                    }
            }

            // Marks the event handled in every case, so no default wheel scrolling runs after this
            // handler.
            e.Handled = true;
        }

        /// <summary>
        /// Only reports the click; closing the panel is left to the LeftPanelGridClosed subscriber.
        /// </summary>
        private void BtnCloseClick(object sender, RoutedEventArgs e)
        {
            if (this.LeftPanelGridClosed != null)
            {
                this.LeftPanelGridClosed();
            }
        }

        /// <summary>
        /// Resizes only while the new width stays below MaxWidth. Dropping below the mode's minimum
        /// sets the width to that minimum and releases mouse capture, which ends the drag; a 150 px
        /// Pages panel dragged by -20 stops at 143.
        /// </summary>
        private void TbmResizeThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            if (this.LeftPanelGridLayout.ActualWidth + e.HorizontalChange < this.LeftPanelGridLayout.MaxWidth)
            {
                if (this.LeftPanelMode == WebEditorLeftPanelMode.Pages && this.LeftPanelGridLayout.ActualWidth + e.HorizontalChange < LeftPanelPagesMinWidth)
                {
                    this.LeftPanelGridLayout.Width = LeftPanelPagesMinWidth;
                    this.tbmResizeThumb.ReleaseMouseCapture();
                }
                else if (this.LeftPanelMode == WebEditorLeftPanelMode.Properties && this.LeftPanelGridLayout.ActualWidth + e.HorizontalChange < this.leftPanelPropertiesMinWidth)
                {
                    this.LeftPanelGridLayout.Width = this.leftPanelPropertiesMinWidth;
                    this.tbmResizeThumb.ReleaseMouseCapture();
                }
                else
                {
                    this.LeftPanelGridLayout.Width += e.HorizontalChange;
                }
            }
        }

        /// <summary>
        /// A loaded preview removes any error and its text, so the next failure's text is filled in
        /// again.
        /// </summary>
        private void PreviewImageImageOpened(object sender, RoutedEventArgs e)
        {
            this.errorMessage.Visibility = Visibility.Collapsed;
            this.errorMessage.Text = string.Empty;
        }

        /// <summary>
        /// Shows the error only while ShowPreviewError is true.
        /// </summary>
        private void PreviewImageImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            if (this.ShowPreviewError)
            {
                this.errorMessage.Visibility = Visibility.Visible;
                this.errorMessage.Text = this.Localization["/Messages/Generate Preview Failed No Image"];
            }
        }

        /// <summary>
        /// Removes a tooltip whose text is empty, so the button has no tooltip at all.
        /// </summary>
        private void BtnToolBarItemLoaded(object sender, RoutedEventArgs e)
        {
            if (sender != null && sender is Button && ToolTipService.GetToolTip(sender as Button) != null && string.IsNullOrEmpty(ToolTipService.GetToolTip(sender as Button).ToString()))
            {
                ToolTipService.SetToolTip(sender as Button, null);
            }
        }

        /// <summary>
        /// The button's Tag picks the action; only Refresh is handled.
        /// </summary>
        private void BtnToolBarItemClick(object sender, RoutedEventArgs e)
        {
            if (sender != null && sender is Button && ((Button)sender).Tag != null)
            {
#pragma warning disable 618
                switch (((Button)sender).Tag.ToString())
#pragma warning restore 618
                {
                    case "Refresh":
                        this.RefreshPages();
                        break;
                }
            }
        }

        /// <summary>
        /// Only records the page and asks the RequestPageOpen subscriber; the page opens only if
        /// that subscriber calls OpenPage.
        /// </summary>
        private void RbPageItemClick(object sender, RoutedEventArgs e)
        {
            if (sender is WebEditorPageRadioButton)
            {
                this.selectedPageID = (Guid)((WebEditorPageRadioButton)sender).Tag;

                if (this.RequestPageOpen != null)
                {
                    this.RequestPageOpen(this.selectedPageID);
                }
            }
        }

        /// <summary>
        /// Writes a margin edit back in pixels using the same parity rule as
        /// SetActivePageGridProperties: on the second page the outside box sets MarginInside and
        /// the inside box sets MarginOutside. When the active page is not in the page list, nothing
        /// is written.
        /// </summary>
        private void SetInsideOutSideMargins(double value, object sender)
        {
            // Get the index of the page from the items. The first and all odd pages are right pages.
#pragma warning disable 618
            var pageIndex = this.itcPagesContainer.Items.IndexOf(this.itcPagesContainer.Items.SingleOrDefault(o => (o as PrintTreeNode).ID == this.ActivePage.ItemID));
#pragma warning restore 618

            if (pageIndex != -1)
            {
                if ((pageIndex + 1) % 2 == 0)
                {
                    if (sender == this.tbMarginOutside)
                    {
                        this.ActivePage.MarginInside = WebEditorGlobalMethods.ConvertMillimetersToPixels(value);
                    }
                    else if (sender == this.tbMarginInside)
                    {
                        this.ActivePage.MarginOutside = WebEditorGlobalMethods.ConvertMillimetersToPixels(value);
                    }
                }
                else
                {
                    if (sender == this.tbMarginOutside)
                    {
                        this.ActivePage.MarginOutside = WebEditorGlobalMethods.ConvertMillimetersToPixels(value);
                    }
                    else if (sender == this.tbMarginInside)
                    {
                        this.ActivePage.MarginInside = WebEditorGlobalMethods.ConvertMillimetersToPixels(value);
                    }
                }
            }
        }

        /// <summary>
        /// Marks a page button as active when its Tag text equals activePageID, checks it and
        /// scrolls the page list to it. Write access is only read for ProjectTreeNode data; the Tag
        /// must not be null.
        /// </summary>
        private void SetPageRadioButton(WebEditorPageRadioButton radiobuttonPageItem, string activePageID)
        {
            if (radiobuttonPageItem != null)
            {
                if (radiobuttonPageItem.DataContext is ProjectTreeNode)
                {
                    radiobuttonPageItem.IsEditablePage = (((BasePrintItem)radiobuttonPageItem.DataContext)).AllowWrite;
                }

                radiobuttonPageItem.IsActivePage = radiobuttonPageItem.Tag.ToString() == activePageID;

                if (radiobuttonPageItem.IsActivePage)
                {
                    radiobuttonPageItem.IsChecked = true;
                    var scrollViewer = this.itcPagesContainer.GetScrollHost();
                    scrollViewer.ScrollIntoView(radiobuttonPageItem);
                }
            }
        }

        /// <summary>
        /// Uses Guid.Empty as the ID when there is no active page, so no button is marked active.
        /// </summary>
        private void SetActivePageRadioButton()
        {
            var activePageID = this.ActivePage == null ? Guid.Empty.ToString() : this.ActivePage.ItemID.ToString();

            foreach (WebEditorPageRadioButton radiobuttonPageItem in this.pageButtons)
            {
                this.SetPageRadioButton(radiobuttonPageItem, activePageID);
            }
        }
        #endregion

        #region Events Handlers

        /// <summary>
        /// Holds every page button that has loaded since the last BuildPagesPanel, so page switches
        /// can mark the active one again.
        /// </summary>
        private readonly List<WebEditorPageRadioButton> pageButtons = new List<WebEditorPageRadioButton>();

        /// <summary>
        /// A newly loaded button is marked against the current active page before it is stored.
        /// </summary>
        private void RbPageItemLoaded(object sender, RoutedEventArgs e)
        {
            var activePageID = this.ActivePage == null ? Guid.Empty.ToString() : this.ActivePage.ItemID.ToString();
            this.SetPageRadioButton(sender as WebEditorPageRadioButton, activePageID);
            this.pageButtons.Add(sender as WebEditorPageRadioButton);
        }

        /// <summary>
        /// A thumbnail that fails to load is replaced with the skin's NoPreview icon.
        /// </summary>
        private void ImageImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            if (sender is Image)
            {
                (sender as Image).Source = new BitmapImage(new Uri(SkinManager.Icons["NoPreview"].ToString(), UriKind.RelativeOrAbsolute));
            }
        }

        /// <summary>
        /// A failed button image is removed instead of being replaced.
        /// </summary>
        private void ButtonImageImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            if (sender is Image)
            {
                (sender as Image).Source = null;
            }
        }

        /// <summary>
        /// Same lazy scroll-provider setup as the property grid handler, for the page list.
        /// </summary>
        private void PagesScrollViewerMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Sensor and react to presets of the input device
            if (this.scrollProvider == null || this.scrollProvider.GetType() != typeof(ScrollViewerAutomationPeer))
            {
                if (sender != null)
                {
                    // Do the handling for the scroll manually.  For this, we have to get access to IScrollProvider  implementation
                    var scrollViewerPeer = (ScrollViewerAutomationPeer)FrameworkElementAutomationPeer.CreatePeerForElement((UIElement)sender);
                    if (scrollViewerPeer != null)
                    {
                        this.scrollProvider = scrollViewerPeer.GetPattern(PatternInterface.Scroll) as IScrollProvider;
                    }
                }
            }

            // SCroll
            ScrollHelper.ScrollElement(this.scrollProvider, e);
        }

        /// <summary>
        /// Dims the page list to 0.1, blocks clicks on it and shows the loading text;
        /// ClosePagesRefresh undoes this.
        /// </summary>
        private void StartPagesRefresh()
        {
            this.grdPagesLayout.IsHitTestVisible = false;
            this.grdPagesLayout.Opacity = 0.1;
            this.txtLoading.Visibility = Visibility.Visible;
            this.txtLoading.Opacity = 1;
            this.txtLoading.IsHitTestVisible = true;
        }

        /// <summary>
        /// Called from BuildPagesPanel, which runs this only when DocumentNode is set.
        /// </summary>
        private void ClosePagesRefresh()
        {
            this.grdPagesLayout.IsHitTestVisible = true;
            this.grdPagesLayout.Opacity = 1;
            this.txtLoading.Visibility = Visibility.Collapsed;
        }
        #endregion
    }
}
