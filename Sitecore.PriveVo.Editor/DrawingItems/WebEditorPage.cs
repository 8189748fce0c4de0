/*
 * Builds and maintains one printable page of the web editor. Page size, margins, grid, guides and
 * bleed arrive in millimetres and are held in pixels as dependency properties, and overlay lines
 * for each are drawn on CanvasContainer. The constructor flattens the page's snippet children and
 * sticky notes, orders them by ZIndex, and turns each model item into a hosted WebEditorItem
 * subclass, adding text frames last. Changing grid, margin or snap values redraws the affected
 * lines, asks Core to refresh snapping, and sets PagePropertiesChanged until
 * ExecuteSavePreparations writes the values back in millimetres to OriginalItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.WebEditor;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Models.WebEditor.Enums;
using Sitecore.PriveVo.SkinManagement;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;

namespace Sitecore.PriveVo.Editor.DrawingItems
{
    /// <summary>
    /// Root item of the page: it is flagged as a page item, cannot rotate, and is passed as the
    /// owning page to every child editor item it creates.
    /// </summary>
    public class WebEditorPage : WebEditorItem
    {
        #region Constants
        /// <summary>
        /// Used as is to lift the border, margins, guides and grid above other canvas children, and
        /// negated to push the bleed fill below them.
        /// </summary>
        private const int MarginBleedZindex = 1000000;
        #endregion

        #region PrivateFields
        /// <summary>
        /// Dotted grid lines, created lazily by UpdateGridColumnWidth and UpdateGridRowHeight and
        /// kept afterwards; they are repositioned or collapsed rather than removed.
        /// </summary>
        private readonly List<Line> grid = new List<Line>();
        /// <summary>
        /// Vertical and horizontal guide lines built once by AddGuides; they are not rebuilt when
        /// the guide lists are replaced later.
        /// </summary>
        private readonly List<Line> guides = new List<Line>();
        /// <summary>
        /// The four margin lines are created once and only have their coordinates changed by
        /// UpdateMargin, so the same instances stay in CanvasContainer.
        /// </summary>
        private readonly Line marginOutside = new Line();
        private readonly Line marginInside = new Line();
        private readonly Line marginTop = new Line();
        private readonly Line marginBottom = new Line();
        /// <summary>
        /// Remembered so that grid lines created or moved while the grid is shown also come up
        /// visible.
        /// </summary>
        private bool isGridVisible;
        #endregion

        #region Constructors
        /// <summary>
        /// Height and Width must be set before the grid sizes, because setting GridColumnWidth and
        /// GridRowHeight fires their change callbacks, which build grid lines from the current page
        /// size.
        /// </summary>
        public WebEditorPage(PrintWebEditorPage page, double bleed, double pageHeight, double pageWidth, ICore core) : base(core)
        {
            Type = page.Type;
            IsPageItem = true;
            CanRotate = false;
            ItemID = page.ID;

            Height = WebEditorGlobalMethods.ConvertMillimetersToPixels(pageHeight);
            Width = WebEditorGlobalMethods.ConvertMillimetersToPixels(pageWidth);
            GridColumnWidth = WebEditorGlobalMethods.ConvertMillimetersToPixels(page.GridColumnWidth);
            GridRowHeight = WebEditorGlobalMethods.ConvertMillimetersToPixels(page.GridRowHeight);
            SnapStrength = page.SnapStrength;
            Bleed = WebEditorGlobalMethods.ConvertMillimetersToPixels(bleed);
            MarginBottom = WebEditorGlobalMethods.ConvertMillimetersToPixels(page.MarginBottom);
            MarginInside = WebEditorGlobalMethods.ConvertMillimetersToPixels(page.MarginInside);
            MarginOutside = WebEditorGlobalMethods.ConvertMillimetersToPixels(page.MarginOutside);
            MarginTop = WebEditorGlobalMethods.ConvertMillimetersToPixels(page.MarginTop);

            // Guide positions are converted element by element, so the lists held here are in
            // pixels like every other page measurement.
            VerticalGuides = page.VerticalGuides.Select(WebEditorGlobalMethods.ConvertMillimetersToPixels).ToList();
            HorizontalGuides = page.HorizontalGuides.Select(WebEditorGlobalMethods.ConvertMillimetersToPixels).ToList();

            // Guides, margins and border go to the top z-level and the bleed to the bottom, before
            // any content is added.
            AddGuides();
            AddMargins();
            AddBorder();
            AddBleed();


            CanvasContainer.Background = new SolidColorBrush(Colors.White);

            // Snippets are not hosted themselves: their child items are lifted onto the page,
            // together with the top-level sticky notes, and any other top-level item types are
            // ignored.
            var snippetList = page.Items.Where(t => t.Type == PrintWebEditorItemType.Snippet)
                .SelectMany(t => t.Items).ToList();
            snippetList.AddRange(page.Items.Where(t => t.Type == PrintWebEditorItemType.StickyNote));
            // The comparer captures the unsorted order, so items with equal ZIndex keep their
            // original relative order after the sort.
            var comparer = new SortPageItemsComparer(snippetList);
            snippetList.Sort(comparer);
            // Non-text items are added first and text frames second, so text frames are appended
            // to the hosted items after all other content.
            AddSnippetItems(0, 0, snippetList.Where(t => t.Type != PrintWebEditorItemType.TextFrame));
            AddSnippetItems(0, 0, snippetList.Where(t => t.Type == PrintWebEditorItemType.TextFrame));
            // The property assignments above have already fired the change callbacks, which set
            // this flag; it is cleared so a freshly loaded page does not count as modified.
            PagePropertiesChanged = false;
            OriginalItem = page;
        }
        #endregion

        #region Properties

        #region DependencyProperties
        /// <summary>
        /// Grid, snap and margin properties register change callbacks that redraw lines and mark
        /// the page changed; Bleed and the guide lists have none, so assigning them after
        /// construction redraws nothing.
        /// </summary>
        public static readonly DependencyProperty GridColumnWidthProperty = DependencyProperty.Register(
          "GridColumnWidth",
          typeof(double),
          typeof(WebEditorPage),
          new PropertyMetadata(GridColumnWidthChanged));

        public static readonly DependencyProperty GridRowHeightProperty = DependencyProperty.Register(
          "GridRowHeight",
          typeof(double),
          typeof(WebEditorPage),
          new PropertyMetadata(GridRowHeightChanged));

        public static readonly DependencyProperty SnapStrengthProperty = DependencyProperty.Register(
          "SnapStrength",
          typeof(double),
          typeof(WebEditorPage),
          new PropertyMetadata(SnapStrengthChanged));

        public static readonly DependencyProperty BleedProperty = DependencyProperty.Register(
          "Bleed",
          typeof(double),
          typeof(WebEditorPage),
          new PropertyMetadata(0.0));

        public static readonly DependencyProperty HorizontalGuidesProperty = DependencyProperty.Register(
          "HorizontalGuides",
          typeof(List<double>),
          typeof(WebEditorPage),
          new PropertyMetadata(new List<double>()));

        public static readonly DependencyProperty VerticalGuidesProperty = DependencyProperty.Register(
          "VerticalGuides",
          typeof(List<double>),
          typeof(WebEditorPage),
          new PropertyMetadata(new List<double>()));

        public static readonly DependencyProperty MarginTopProperty = DependencyProperty.Register(
            "MarginTop",
            typeof(double),
            typeof(WebEditorPage),
            new PropertyMetadata(MarginChanged));

        public static readonly DependencyProperty MarginBottomProperty = DependencyProperty.Register(
            "MarginBottom",
            typeof(double),
            typeof(WebEditorPage),
            new PropertyMetadata(MarginChanged));

        public static readonly DependencyProperty MarginInsideProperty = DependencyProperty.Register(
            "MarginInside",
            typeof(double),
            typeof(WebEditorPage),
            new PropertyMetadata(MarginChanged));

        public static readonly DependencyProperty MarginOutsideProperty = DependencyProperty.Register(
            "MarginOutside",
            typeof(double),
            typeof(WebEditorPage),
            new PropertyMetadata(MarginChanged));

        public List<double> HorizontalGuides
        {
            get { return (List<double>)GetValue(HorizontalGuidesProperty); }
            set
            {
                SetValue(HorizontalGuidesProperty, value);
            }
        }

        public List<double> VerticalGuides
        {
            get { return (List<double>)GetValue(VerticalGuidesProperty); }
            set
            {
                SetValue(VerticalGuidesProperty, value);
            }
        }

        public double GridColumnWidth
        {
            get { return (double)GetValue(GridColumnWidthProperty); }
            set
            {
                SetValue(GridColumnWidthProperty, value);
            }
        }

        public double GridRowHeight
        {
            get { return (double)GetValue(GridRowHeightProperty); }
            set
            {
                SetValue(GridRowHeightProperty, value);
            }
        }

        public double Bleed
        {
            get { return (double)GetValue(BleedProperty); }
            set
            {
                SetValue(BleedProperty, value);
            }
        }

        public double SnapStrength
        {
            get { return (double)GetValue(SnapStrengthProperty); }
            set
            {
                SetValue(SnapStrengthProperty, value);
            }
        }

        public double MarginTop
        {
            get { return (double)GetValue(MarginTopProperty); }
            set { SetValue(MarginTopProperty, value); }
        }

        public double MarginBottom
        {
            get { return (double)GetValue(MarginBottomProperty); }
            set { SetValue(MarginBottomProperty, value); }
        }

        public double MarginInside
        {
            get { return (double)GetValue(MarginInsideProperty); }
            set { SetValue(MarginInsideProperty, value); }
        }

        public double MarginOutside
        {
            get { return (double)GetValue(MarginOutsideProperty); }
            set { SetValue(MarginOutsideProperty, value); }
        }

        /// <summary>
        /// Set by every change callback and cleared by the constructor and by
        /// ExecuteSavePreparations.
        /// </summary>
        public bool PagePropertiesChanged { get; set; }
        #endregion
        #endregion

        #region PublicMethods
        #region Overridden
        /// <summary>
        /// Copies the edited page values back to the model in millimetres; snap strength is copied
        /// unconverted, matching the constructor, and bleed and guides are not written here.
        /// </summary>
        public override void ExecuteSavePreparations()
        {
            base.ExecuteSavePreparations();

            var item = (PrintWebEditorPage)OriginalItem;
            item.SnapStrength = SnapStrength;
            item.MarginBottom = WebEditorGlobalMethods.ConvertPixelsToMillimeters(MarginBottom);
            item.MarginTop = WebEditorGlobalMethods.ConvertPixelsToMillimeters(MarginTop);
            item.MarginInside = WebEditorGlobalMethods.ConvertPixelsToMillimeters(MarginInside);
            item.MarginOutside = WebEditorGlobalMethods.ConvertPixelsToMillimeters(MarginOutside);
            item.GridColumnWidth = WebEditorGlobalMethods.ConvertPixelsToMillimeters(GridColumnWidth);
            item.GridRowHeight = WebEditorGlobalMethods.ConvertPixelsToMillimeters(GridRowHeight);
            PagePropertiesChanged = false;
        }
        #endregion

        #region Show/Hide.
        /// <summary>
        /// Only grid lines whose start lies within the page are shown; lines left beyond Width or
        /// Height after a grid size change stay collapsed.
        /// </summary>
        public void ShowGrid()
        {
            isGridVisible = true;
            foreach (var line in grid.Where(o => o.X1 <= Width && o.Y1 <= Height))
            {
                line.Visibility = Visibility.Visible;
            }
        }

        public void HideGrid()
        {
            isGridVisible = false;
            grid.ForEach(l => l.Visibility = Visibility.Collapsed);
        }

        /// <summary>
        /// Uses the same page-bounds filter as ShowGrid, but keeps no visibility flag, because
        /// guide lines are never recreated.
        /// </summary>
        public void ShowGuides()
        {
            foreach (var line in guides.Where(o => o.X1 <= Width && o.Y1 <= Height))
            {
                line.Visibility = Visibility.Visible;
            }
        }

        public void HideGuides()
        {
            guides.ForEach(l => l.Visibility = Visibility.Collapsed);
        }

        public void ShowMargins()
        {
            marginBottom.Visibility =
                marginInside.Visibility =
                marginOutside.Visibility =
                marginTop.Visibility = Visibility.Visible;
        }

        public void HideMargins()
        {
            marginBottom.Visibility =
                marginInside.Visibility =
                marginOutside.Visibility =
                marginTop.Visibility = Visibility.Collapsed;
        }
        #endregion

        #region AddSnippet logic.
        /// <summary>
        /// Sorts the snippet's own Items list in place, then places its children at the drop offset
        /// with text frames added last, as in the constructor. The snippet itself is added to the
        /// page model, which lets GetHostedItems find its children later.
        /// </summary>
        public void AddSnippet(Point offset, PrintWebEditorItem snippet)
        {
            var snippetList = snippet.Items;
            var comparer = new SortPageItemsComparer(snippetList);
            snippetList.Sort(comparer);
            // Text frames are told apart here by runtime type, whereas the constructor checks the
            // Type value.
            AddSnippetItems(offset.X, offset.Y, snippetList.Where(t => !(t is PrintWebEditorTextFrame)));
            AddSnippetItems(offset.X, offset.Y, snippetList.Where(t => t is PrintWebEditorTextFrame));
            OriginalItem.Items.Add(snippet);
        }
        #endregion

        /// <summary>
        /// Copies the data binding settings onto the page model's copy of the snippet and pushes
        /// each child's new state into the hosted editor item whose OriginalItem has the same ID.
        /// SingleOrDefault throws if more than one entry matches.
        /// </summary>
        public void RefreshSnippet(PrintWebEditorItem snippet)
        {
            var item = OriginalItem.Items.SingleOrDefault(o => o.ID == snippet.ID);

            if (item != null)
            {
                item.DataItemID = snippet.DataItemID;
                item.AllowAssignDataItem = snippet.AllowAssignDataItem;
            }

            foreach (var collection in snippet.Items)
            {
                var currentItem = HostedItems.Select(o => o as WebEditorItem).SingleOrDefault(o => o.OriginalItem.ID == collection.ID);
                if (currentItem != null)
                {
                    currentItem.Update(collection);
                }
            }
        }

        #region HostedItems.
        /// <summary>
        /// Adds only elements not already hosted, so passing the same element twice hosts it once.
        /// </summary>
        public void AddHostedItems(List<UIElement> itemsToHost)
        {
            foreach (var item in itemsToHost)
            {
                if (!HostedItems.Contains(item))
                {
                    AddHostedItem(item);
                }
            }
        }

        /// <summary>
        /// Removes the hosted elements found by GetHostedItems: for a snippet this is every hosted
        /// child, otherwise the single item with the matching ID.
        /// </summary>
        public void DeleteHostedItems(PrintWebEditorItem item)
        {
            var itemsToDelete = GetHostedItems(item);
            foreach (var itemToDelete in itemsToDelete)
            {
                RemoveHostedItem(itemToDelete);
            }
        }

        /// <summary>
        /// Returns an empty list for null. A snippet has no hosted element of its own, so its
        /// children are matched by ID instead; any other item is matched by its own ID. Only the
        /// first match per ID is taken, and non-editor elements are skipped.
        /// </summary>
        public List<UIElement> GetHostedItems(PrintWebEditorItem item)
        {
            var list = new List<UIElement>();
            if (item == null)
            {
                return list;
            }

            switch (item.Type)
            {
                case PrintWebEditorItemType.Snippet:
                    foreach (var childItem in item.Items)
                    {
                        var hostedItem = HostedItems.FirstOrDefault(h => (h is WebEditorItem) && ((h as WebEditorItem).ItemID == childItem.ID));
                        if (hostedItem != null)
                        {
                            list.Add(hostedItem);
                        }
                    }
                    break;

                default:
                    var item2 = HostedItems.FirstOrDefault(h => (h is WebEditorItem) && ((h as WebEditorItem).ItemID == item.ID));
                    if (item2 != null)
                    {
                        list.Add(item2);
                    }
                    break;
            }

            return list;
        }
        #endregion
        #endregion

        #region PublicMethods
        #region PrintTreeNode
        /// <summary>
        /// Only snippet nodes are handled here, and only when the page model allows creation; other
        /// node types get only the base handling.
        /// </summary>
        public override void ItemDropped(PrintTreeNode droppedItem, Microsoft.Windows.DragEventArgs e)
        {
            base.ItemDropped(droppedItem, e);

            if (droppedItem.NodeType == TreeNodeType.Snippet)
            {
                if (!OriginalItem.AllowCreate) return;
                // The drop point is taken relative to CanvasContainer, the same space the page
                // items are positioned in, and is passed to Core along with the snippet ID.
                var p = e.GetPosition(CanvasContainer);
                Core.RequestSnippet(p, droppedItem.ID);
            }
        }
        #endregion

        /// <summary>
        /// Applies an old-to-new ID map twice: first to the page model tree, then to the hosted
        /// editor items, whose ItemID is then synced from their model.
        /// </summary>
        public void UpdateInsertedItems(Dictionary<Guid, Guid> insertedItemIDs)
        {
            foreach (var item in OriginalItem.Items)
            {
                UpdateItem(item, insertedItemIDs);
            }

            UpdateHostedItems(HostedItems, insertedItemIDs);
        }

        /// <summary>
        /// Ignores items that are not sticky notes. The note is hosted and also added to the page
        /// model, so a later save sees it.
        /// </summary>
        public void AddStickyNote(PrintWebEditorItem item)
        {
            if (item.Type != PrintWebEditorItemType.StickyNote) return;
            
            var webEditorItem = new WebEditorStickyNote((PrintWebEditorStickyNote)item, this, Core)
            {
                ItemID = item.ID,
                Page = this
            };
            AddHostedItem(webEditorItem);
            OriginalItem.Items.Add(item);
        }
        #endregion

        #region PrivateMethods
        /// <summary>
        /// Each property callback casts the owner back to a page, updates its visuals or Core, and
        /// marks the page as changed.
        /// </summary>
        private static void GridColumnWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            var itemToBind = (WebEditorPage)d;
            itemToBind.UpdateGridColumnWidth();
            itemToBind.PagePropertiesChanged = true;
        }

        private static void GridRowHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            var itemToBind = (WebEditorPage)d;
            itemToBind.UpdateGridRowHeight();
            itemToBind.PagePropertiesChanged = true;
        }

        private static void SnapStrengthChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            var itemToBind = (WebEditorPage)d;
            itemToBind.UpdateSnapStrength();
            itemToBind.PagePropertiesChanged = true;
        }

        private static void MarginChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            var itemToBind = (WebEditorPage)d;
            itemToBind.UpdateMargin();
            itemToBind.PagePropertiesChanged = true;
        }

        /// <summary>
        /// Offsets are added to each item's stored position by the item editor's constructor; the
        /// constructor passes zero, and AddSnippet passes the drop point. Item types not listed,
        /// Snippet included, are skipped.
        /// </summary>
        private void AddSnippetItems(double offsetX, double offsetY, IEnumerable<PrintWebEditorItem> snippetItems)
        {
            foreach (var item in snippetItems)
            {
                switch (item.Type)
                {
                    case PrintWebEditorItemType.ImageFrame:
                        var webImageEditor = new WebEditorImageFrame(offsetX, offsetY, (PrintWebEditorImageFrame)item, this, Core);
                        // An image frame is hosted only if its editor produced at least one hosted
                        // child.
                        if (webImageEditor.HostedItems.Count > 0)
                        {
                            AddHostedItem(webImageEditor);
                        }
                        break;
                    case PrintWebEditorItemType.TextFrame:
                        var webEditor = new WebEditorTextBox(offsetX, offsetY, (PrintWebEditorTextFrame)item, this, Core);
                        AddHostedItem(webEditor);
                        break;
                    case PrintWebEditorItemType.Line:
                        var webLine = new WebEditorLine(offsetX, offsetY, (PrintWebEditorLine)item, this, Core);
                        AddHostedItem(webLine);
                        break;
                    case PrintWebEditorItemType.Path:
                        var webPath = new WebEditorPath(offsetX, offsetY, (PrintWebEditorPath)item, this, Core);
                        AddHostedItem(webPath);
                        break;
                    case PrintWebEditorItemType.Rectangle:
                        var webRectangle = new WebEditorRectangle(offsetX, offsetY, (PrintWebEditorRectangle)item, this, Core);
                        AddHostedItem(webRectangle);
                        break;
                    case PrintWebEditorItemType.Ellipse:
                        var webEllipse = new WebEditorEllipse(offsetX, offsetY, (PrintWebEditorEllipse)item, this, Core);
                        AddHostedItem(webEllipse);
                        break;
                    case PrintWebEditorItemType.Polygon:
                        var webPolygon = new WebEditorPolygon(offsetX, offsetY, (PrintWebEditorPolygon)item, this, Core);
                        AddHostedItem(webPolygon);
                        break;
                    case PrintWebEditorItemType.StickyNote:
                        var stickyNote = (PrintWebEditorStickyNote)item;
                        var webSticky = new WebEditorStickyNote(stickyNote, this, Core);
                        // The note's icon path is overwritten with the skin's sticky icon whenever
                        // a note is loaded this way.
                        item.IconPath = SkinManager.Icons["StickyIcon"].ToString();
                        AddHostedItem(webSticky);
                        break;
                }
            }
        }

        /// <summary>
        /// One-pixel black outline of the trim box from (0,0) to (Width,Height); it ignores hit
        /// tests, so it never blocks clicks on content.
        /// </summary>
        private void AddBorder()
        {
            var borderRect = new Polygon
            {
                IsHitTestVisible = false,
                StrokeThickness = 1,
                Fill = new SolidColorBrush(Colors.Transparent),
                Stroke = new SolidColorBrush(Colors.Black),
                Points = new PointCollection
                {
                    new Point(0, 0), new Point(Width, 0), new Point(Width, Height), new Point(0, Height)
                }
            };
            Canvas.SetZIndex(borderRect, MarginBleedZindex);
            CanvasContainer.Children.Add(borderRect);
        }

        /// <summary>
        /// Draws the bleed band as a semi-transparent white frame around the page plus a red
        /// outline at its outer edge. With Width 100, Height 50 and Bleed 5, the rectangle is 110
        /// by 60 at (-5,-5), and the outline runs from (-5,-5) to (105,55).
        /// </summary>
        private void AddBleed()
        {
            var bleedRect = new Rectangle
            {
                Fill = new SolidColorBrush(Colors.White),
                Opacity = 0.7,
                Width = Width + 2 * Bleed,
                Height = Height + 2 * Bleed,
            };
            Canvas.SetLeft(bleedRect, -Bleed);
            Canvas.SetTop(bleedRect, -Bleed);
            // Placed below everything else, so page content drawn into the bleed shows through the
            // 0.7 opacity white.
            Canvas.SetZIndex(bleedRect, -MarginBleedZindex);

            // The clip coordinates are local to the bleed rectangle, whose origin sits at
            // (-Bleed,-Bleed). The four strips (top, left, right, bottom) leave the page interior
            // uncovered; in the example above, the right strip starts at x 105 and the bottom
            // strip at y 55. With Bleed 0, every strip has zero thickness.
            var borderGeom = new GeometryGroup { FillRule = FillRule.Nonzero };
            borderGeom.Children.Add(new RectangleGeometry
            {
                Rect = new Rect
                {
                    X = 0,
                    Y = 0,
                    Width = bleedRect.Width,
                    Height = Bleed
                }
            });
            borderGeom.Children.Add(new RectangleGeometry
            {
                Rect = new Rect
                {
                    X = 0,
                    Y = 0,
                    Width = Bleed,
                    Height = bleedRect.Height
                }
            });
            borderGeom.Children.Add(new RectangleGeometry
            {
                Rect = new Rect
                {
                    X = bleedRect.Width - Bleed,
                    Y = 0,
                    Width = Bleed,
                    Height = bleedRect.Height
                }
            });
            borderGeom.Children.Add(new RectangleGeometry
            {
                Rect = new Rect
                {
                    X = 0,
                    Y = bleedRect.Height - Bleed,
                    Width = bleedRect.Width,
                    Height = Bleed
                }
            });
            bleedRect.Clip = borderGeom;
            CanvasContainer.Children.Add(bleedRect);

            var bleedBorderRect = new Polygon
            {
                IsHitTestVisible = false,
                StrokeThickness = 1,
                Fill = new SolidColorBrush(Colors.Transparent),
                Stroke = new SolidColorBrush(Colors.Red),
                Points = new PointCollection
                {
                    new Point(-Bleed, -Bleed), new Point(Width + Bleed, -Bleed), new Point(Width + Bleed, Height + Bleed), new Point(-Bleed, Height + Bleed)
                }
            };
            Canvas.SetZIndex(bleedBorderRect, MarginBleedZindex);
            CanvasContainer.Children.Add(bleedBorderRect);

        }

        /// <summary>
        /// Outside margin is the left vertical line at MarginOutside, and inside margin is the
        /// right one at Width minus MarginInside. Top and bottom lines span between them. Verticals
        /// use one colour and horizontals another. With Width 100, Height 50, MarginOutside 10,
        /// MarginInside 15, MarginTop 5 and MarginBottom 8, the left line runs from (10,5) to
        /// (10,42) and the top line from (10,5) to (85,5).
        /// </summary>
        private void AddMargins()
        {
            var colorMarginLines = ColorReflector.HexColor("#BF79C1");
            var colorOutsideLine = ColorReflector.HexColor("#78579E");
            var brushMarginLines = new SolidColorBrush(colorMarginLines);
            var brushOutsideLine = new SolidColorBrush(colorOutsideLine);

            // Lines start collapsed; ShowMargins reveals them.
            marginOutside.Visibility = Visibility.Collapsed;
            marginOutside.Stroke = brushOutsideLine;
            marginOutside.StrokeThickness = 1;
            marginOutside.X1 = MarginOutside;
            marginOutside.Y1 = MarginTop;
            marginOutside.X2 = MarginOutside;
            marginOutside.Y2 = Height - MarginBottom;
            Canvas.SetZIndex(marginOutside, MarginBleedZindex);
            CanvasContainer.Children.Add(marginOutside);

            marginTop.Visibility = Visibility.Collapsed;
            marginTop.Stroke = brushMarginLines;
            marginTop.StrokeThickness = 1;
            marginTop.X1 = MarginOutside;
            marginTop.Y1 = MarginTop;
            marginTop.X2 = Width - MarginInside;
            marginTop.Y2 = MarginTop;
            Canvas.SetZIndex(marginTop, MarginBleedZindex);
            CanvasContainer.Children.Add(marginTop);


            marginInside.Visibility = Visibility.Collapsed;
            marginInside.Stroke = brushOutsideLine;
            marginInside.StrokeThickness = 1;
            marginInside.X1 = Width - MarginInside;
            marginInside.Y1 = MarginTop;
            marginInside.X2 = Width - MarginInside;
            marginInside.Y2 = Height - MarginBottom;
            Canvas.SetZIndex(marginInside, MarginBleedZindex);
            CanvasContainer.Children.Add(marginInside);

            marginBottom.Visibility = Visibility.Collapsed;
            marginBottom.Stroke = brushMarginLines;
            marginBottom.StrokeThickness = 1;
            marginBottom.X1 = MarginOutside;
            marginBottom.Y1 = Height - MarginBottom;
            marginBottom.X2 = Width - MarginInside;
            marginBottom.Y2 = Height - MarginBottom;
            Canvas.SetZIndex(marginBottom, MarginBleedZindex);
            CanvasContainer.Children.Add(marginBottom);
        }

        /// <summary>
        /// Guide values are already in pixels; each becomes a full-length red line across the page,
        /// collapsed until ShowGuides is called.
        /// </summary>
        private void AddGuides()
        {
            foreach (var value in VerticalGuides)
            {
                var doubleValue = (double)value;
                var line = new Line
                {
                    Visibility = Visibility.Collapsed,
                    Stroke = new SolidColorBrush(Colors.Red),
                    StrokeThickness = 1,
                    X1 = doubleValue,
                    Y1 = 0,
                    X2 = doubleValue,
                    Y2 = Height
                };
                guides.Add(line);
                Canvas.SetZIndex(line, MarginBleedZindex);
                CanvasContainer.Children.Add(line);
            }

            foreach (var value in HorizontalGuides)
            {
                var doubleValue = (double)value;
                var line = new Line
                {
                    Visibility = Visibility.Collapsed,
                    Stroke = new SolidColorBrush(Colors.Red),
                    StrokeThickness = 1,
                    X1 = 0,
                    Y1 = doubleValue,
                    X2 = Width,
                    Y2 = doubleValue
                };
                guides.Add(line);
                Canvas.SetZIndex(line, MarginBleedZindex);
                CanvasContainer.Children.Add(line);
            }
        }

        /// <summary>
        /// Lines whose Y1 is zero are treated as column lines. Existing ones are restepped from x 0
        /// by GridColumnWidth, and those past Width are collapsed. Lines are then appended until
        /// there are ceil(Width / GridColumnWidth) of them. Example: Width 100, step 30, none yet:
        /// limit is 4, giving x 0, 30, 60, 90. If the step later becomes 20, those move to 0, 20,
        /// 40, 60, and one more line is added at 80.
        /// </summary>
        private void UpdateGridColumnWidth()
        {
            // Core is told before the lines move, so snapping picks up the new grid.
            Core.UpdateSnapCoordinates();

            double num = 0;
            foreach (var line in grid.Where(o => Math.Abs(o.Y1 - 0) < double.Epsilon))
            {
                line.X1 = num;
                line.X2 = num;
                line.Visibility = num <= Width && isGridVisible ? Visibility.Visible : Visibility.Collapsed;

                num += GridColumnWidth;
            }

            var count = grid.Count(o => Math.Abs(o.Y1 - 0) < double.Epsilon);
            var totalCount = Width / GridColumnWidth;
            // A zero, negative or NaN step returns here, before the division result is used to
            // create lines; existing lines have already been repositioned.
            if (!(GridColumnWidth > 0) || !(count < totalCount)) return;
            // num already points one step past the last repositioned line, so new lines continue
            // the sequence without overlapping it.
            var limit = (int)Math.Ceiling(totalCount) - grid.Count(o => Math.Abs(o.Y1 - 0) < double.Epsilon);
            for (var i = 0; i < limit; i++)
            {
                var line = new Line
                {
                    Stroke = new SolidColorBrush(Colors.Black),
                    Visibility = isGridVisible ? Visibility.Visible : Visibility.Collapsed,
                    StrokeDashArray = new DoubleCollection { 0, 2 },
                    StrokeDashCap = PenLineCap.Round,
                    StrokeThickness = 1,
                    X1 = num + i * GridColumnWidth,
                    Y1 = 0,
                    X2 = num + i * GridColumnWidth,
                    Y2 = Height
                };
                Canvas.SetZIndex(line, MarginBleedZindex);
                grid.Add(line);
                CanvasContainer.Children.Add(line);
            }
        }

        /// <summary>
        /// Mirror of UpdateGridColumnWidth for rows: lines whose X1 is zero are restepped along y
        /// by GridRowHeight, collapsed past Height, and topped up to ceil(Height / GridRowHeight)
        /// lines spanning the full width.
        /// </summary>
        private void UpdateGridRowHeight()
        {
            Core.UpdateSnapCoordinates();

            double num = 0;
            foreach (var line in grid.Where(o => Math.Abs(o.X1 - 0) < double.Epsilon))
            {
                line.Y1 = num;
                line.Y2 = num;
                line.Visibility = num <= Height && isGridVisible ? Visibility.Visible : Visibility.Collapsed;

                num += GridRowHeight;
            }

            var count = grid.Count(o => Math.Abs(o.X1 - 0) < double.Epsilon);
            var totalCount = Height / GridRowHeight;
            if (!(GridRowHeight > 0) || !(count < totalCount)) return;
            var limit = (int)Math.Ceiling(totalCount) - grid.Count(o => Math.Abs(o.X1 - 0) < double.Epsilon);
            for (var i = 0; i < limit; i++)
            {
                var line = new Line
                {
                    Stroke = new SolidColorBrush(Colors.Black),
                    Visibility = isGridVisible ? Visibility.Visible : Visibility.Collapsed,
                    StrokeDashArray = new DoubleCollection { 0, 2 },
                    StrokeDashCap = PenLineCap.Round,
                    StrokeThickness = 1,
                    X1 = 0,
                    Y1 = num + i * GridRowHeight,
                    X2 = Width,
                    Y2 = num + i * GridRowHeight
                };

                Canvas.SetZIndex(line, MarginBleedZindex);
                grid.Add(line);
                CanvasContainer.Children.Add(line);
            }
        }

        /// <summary>
        /// Only forwards the value to Core; there are no snap visuals to redraw on the page.
        /// </summary>
        private void UpdateSnapStrength()
        {
            Core.UpdateSnapStrength(SnapStrength);
        }

        /// <summary>
        /// Recomputes the same geometry as AddMargins on the existing line instances and leaves
        /// their visibility unchanged. Core refreshes snap coordinates first.
        /// </summary>
        private void UpdateMargin()
        {
            Core.UpdateSnapCoordinates();

            marginBottom.X1 = MarginOutside;
            marginBottom.Y1 = Height - MarginBottom;
            marginBottom.X2 = Width - MarginInside;
            marginBottom.Y2 = Height - MarginBottom;

            marginTop.X1 = MarginOutside;
            marginTop.Y1 = MarginTop;
            marginTop.X2 = Width - MarginInside;
            marginTop.Y2 = MarginTop;

            marginInside.X1 = Width - MarginInside;
            marginInside.Y1 = MarginTop;
            marginInside.X2 = Width - MarginInside;
            marginInside.Y2 = Height - MarginBottom;

            marginOutside.X1 = MarginOutside;
            marginOutside.Y1 = MarginTop;
            marginOutside.X2 = MarginOutside;
            marginOutside.Y2 = Height - MarginBottom;
        }

        /// <summary>
        /// Replaces a remapped ID and marks an untouched item as New; other states are kept.
        /// Children are visited only when their parent was remapped, so an unmapped parent's
        /// subtree is left alone. Example: with the map {A to B}, an item with ID A in the Default
        /// state becomes ID B in the New state.
        /// </summary>
        private void UpdateItem(PrintWebEditorItem item, Dictionary<Guid, Guid> insertedItemIDs)
        {
            if (insertedItemIDs.ContainsKey(item.ID))
            {
                item.ID = insertedItemIDs[item.ID];
                if (item.ItemState == PrintWebEditorItemState.Default)
                {
                    item.ItemState = PrintWebEditorItemState.New;
                }

                foreach (var subitem in item.Items)
                {
                    UpdateItem(subitem, insertedItemIDs);
                }
            }
        }

        /// <summary>
        /// Walks the hosted tree recursively. If a model object was already remapped by the first
        /// pass, its new ID is not found in the map unless it is itself a key, so the call leaves
        /// it unchanged and ItemID simply copies it.
        /// </summary>
        private void UpdateHostedItems(IEnumerable<UIElement> hostedItems, Dictionary<Guid, Guid> insertedItemIDs)
        {
            foreach (var hostedItem in hostedItems)
            {
                if (hostedItem is WebEditorItem)
                {
                    var item = hostedItem as WebEditorItem;
                    UpdateItem(item.OriginalItem, insertedItemIDs);
                    item.ItemID = item.OriginalItem.ID;

                    // Text boxes also clear their text-changed state once their IDs are synced.
                    if (item is WebEditorTextBox)
                    {
                        (item as WebEditorTextBox).ClearTextChanged();
                    }

                    UpdateHostedItems(item.HostedItems, insertedItemIDs);
                }
            }
        }
        #endregion

        #region Sorting class.
        /// <summary>
        /// Orders by ZIndex, counting non-framed items as 0, and breaks ties by position in the
        /// list given to the constructor. This gives a stable order from List.Sort, which is not
        /// stable itself. Example: [A at z 2, B not framed, C at z 0] sorts to B, C, A, because B
        /// and C tie at 0 and B comes first.
        /// </summary>
        private class SortPageItemsComparer : IComparer<PrintWebEditorItem>
        {
            private readonly List<PrintWebEditorItem> itemsList = new List<PrintWebEditorItem>();

            public SortPageItemsComparer(IEnumerable<PrintWebEditorItem> list)
            {
                itemsList.AddRange(list);
            }

            public int Compare(PrintWebEditorItem x, PrintWebEditorItem y)
            {
                var zx = x is PrintWebEditorFramedItem ? ((PrintWebEditorFramedItem)x).ZIndex : 0;
                var zy = y is PrintWebEditorFramedItem ? ((PrintWebEditorFramedItem)y).ZIndex : 0;
                var res = zx.CompareTo(zy);
                // IndexOf returns -1 for an item absent from the captured list, so such an item
                // sorts before captured items of equal ZIndex.
                return res == 0 ? itemsList.IndexOf(x).CompareTo(itemsList.IndexOf(y)) : res;
            }
        }
        #endregion
    }
}
