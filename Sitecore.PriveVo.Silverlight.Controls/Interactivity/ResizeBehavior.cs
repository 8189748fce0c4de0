/*
 * Adds an interactive resize overlay to a WebEditorItem. On attach it loads a grid holding eight
 * thumb rectangles from a XAML resource, puts it on the item's parent canvas, and keeps the grid's
 * rotation, translation and size in step with the item. Pressing a thumb captures the mouse, and
 * each move turns the pointer delta into the item's unrotated axes. The move then applies optional
 * snapping to guide coordinates, proportional locking and the min/max limits, resizes grid and
 * item together, and shifts both by an offset derived from the rotation. Per-thumb sign data and
 * snap flags live in one dictionary shared by the mouse handlers and the property-change
 * callbacks, which clear those flags whenever guides, angle, position or snap settings change.
 */
#region Using

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;
using Sitecore.PriveVo.Silverlight.Controls.Interactivity.HelperClasses;
using System.Windows.Interactivity;
using System.Reflection;
using Sitecore.PriveVo.SkinManagement;

#endregion

namespace Sitecore.PriveVo.Silverlight.Controls.Interactivity
{
    /// <summary>
    /// Attached to a WebEditorItem, it owns the overlay grid it creates in OnAttached and removes
    /// it again in OnDetaching, so the members that touch the grid only work between those two
    /// calls.
    /// </summary>
    public class ResizeBehavior : Behavior<WebEditorItem>
    {
        /// <summary>
        /// Signature of the event relayed when the left button goes down anywhere on the overlay
        /// grid; the original sender and arguments are passed through unchanged.
        /// </summary>
        public delegate void OnResizeGridMouseLeftButtonDown(object sender, MouseButtonEventArgs args);

        /// <summary>
        /// Signature of the event relayed when the left button is released on the overlay grid; it
        /// carries no arguments.
        /// </summary>
        public delegate void OnResizeGridMouseLeftButtonUp();

        #region Static and readonly fields

        /// <summary>
        /// Brush copied onto every thumb's Fill once, in OnAttached. No change callback is
        /// registered, so assigning a new brush after attaching does not repaint the thumbs.
        /// </summary>
        public static readonly DependencyProperty ResizeThumbBackgroundProperty = DependencyProperty.Register(
                "ResizeThumbBackground",
                typeof (Brush),
                typeof (ResizeBehavior),
                new PropertyMetadata(new SolidColorBrush(Colors.Black), null));

        /// <summary>
        /// Smallest allowed height. MinHeightChanged rejects values of zero or below by restoring
        /// the old value, and it grows an attached item that is shorter than the new minimum.
        /// </summary>
        public static readonly DependencyProperty MinHeightProperty =
            DependencyProperty.Register("MinHeight", typeof (double), typeof (ResizeBehavior), new PropertyMetadata(default(double), MinHeightChanged));
        public static readonly DependencyProperty MinWidthProperty =
            DependencyProperty.Register("MinWidth", typeof (double), typeof (ResizeBehavior), new PropertyMetadata(default(double), MinWidthChanged));

        /// <summary>
        /// Largest allowed height, defaulting to Double.MaxValue so the height is effectively
        /// unbounded until OnAttached copies the item's own maximum.
        /// </summary>
        public static readonly DependencyProperty MaxHeightProperty =
            DependencyProperty.Register("MaxHeight", typeof (double), typeof (ResizeBehavior), new PropertyMetadata(Double.MaxValue, MaxHeightChanged));
        public static readonly DependencyProperty MaxWidthProperty =
            DependencyProperty.Register("MaxWidth", typeof (double), typeof (ResizeBehavior), new PropertyMetadata(Double.MaxValue, MaxWidthChanged));

        /// <summary>
        /// Y positions of horizontal guide lines that top and bottom edges snap to. A guide is
        /// picked as the first or last entry passing a test, in list order, so the nearest line is
        /// found only when the list is sorted ascending. Adding items to the existing list raises
        /// no change callback; the snap flags are cleared only when a new list is assigned.
        /// </summary>
        public static readonly DependencyProperty HorizontalSnapCoordinatesProperty =
            DependencyProperty.Register("HorizontalSnapCoordinates", typeof (List<Double>),
                                        typeof (ResizeBehavior), new PropertyMetadata(new List<Double>(), HorizontalSnapCoordinatesChanged));

        /// <summary>
        /// X positions of vertical guide lines that left and right edges snap to, under the same
        /// ordering rule as the horizontal list. Assigning a new list clears only the left/right
        /// snap flags.
        /// </summary>
        public static readonly DependencyProperty VerticalSnapCoordinatesProperty =
            DependencyProperty.Register("VerticalSnapCoordinates", typeof (List<Double>), typeof (ResizeBehavior),
                                        new PropertyMetadata(new List<Double>(), VerticalSnapCoordinatesChanged));

        /// <summary>
        /// Fraction of the gap between two neighbouring guides within which an edge is pulled onto
        /// the nearer guide. SnapStrengthChanged clamps it to the range 0.2 to 0.5.
        /// </summary>
        public static readonly DependencyProperty SnapStrengthProperty =
            DependencyProperty.Register("SnapStrength", typeof (Double), typeof (ResizeBehavior),
                                        new PropertyMetadata(0.5d, SnapStrengthChanged));

        /// <summary>
        /// Turning snapping on or off clears every thumb's snap flags, so a drag never resumes in a
        /// stale snapped state.
        /// </summary>
        public static readonly DependencyProperty IsSnapEnabledProperty =
            DependencyProperty.Register("IsSnapEnabled", typeof(Boolean), typeof(ResizeBehavior),
                                        new PropertyMetadata(true, IsSnapEnabledChanged));

        /// <summary>
        /// When true, every drag is locked to the item's proportion, exactly as holding Shift alone
        /// does in ThumbMouseMove.
        /// </summary>
        public static readonly DependencyProperty AlwaysResizeProportionallyProperty =
            DependencyProperty.Register("AlwaysResizeProportionallyProperty", typeof(Boolean),
            typeof(ResizeBehavior), new PropertyMetadata(false, null));

        #endregion

        #region Members

        /// <summary>
        /// One DragData per thumb rectangle. It holds the cursor angle, the signs that map pointer
        /// motion to size change, the signs for the translation compensation, and that thumb's
        /// snapped-left/right/top/bottom flags.
        /// </summary>
        private readonly Dictionary<Rectangle, DragData> dragData = new Dictionary<Rectangle, DragData>();
        /// <summary>
        /// Transforms of the path glyph used as the cursor. Translate is null while the glyph is
        /// hidden, which makes UpdateCursorPos do nothing.
        /// </summary>
        private readonly CursorData currentCursorData = new CursorData();
        /// <summary>
        /// Fixed at construction; when true, OnAttached collapses all eight thumbs so the overlay
        /// cannot be resized by the mouse.
        /// </summary>
        private readonly Boolean hideResizeThumbs;

        /// <summary>
        /// Both transforms come from the loaded XAML. rotateTransform's inverse maps pointer
        /// positions and deltas back to the item's unrotated axes, and translateTransform places
        /// the grid on the canvas.
        /// </summary>
        private RotateTransform rotateTransform;
        private TranslateTransform translateTransform;

        /// <summary>
        /// Pointer positions relative to the grid, read on the current and the previous mouse
        /// event; their difference is the raw drag delta for one move.
        /// </summary>
        private Point mousePosRelativeToThis;
        private Point lastMousePosRelativeToThis;
        /// <summary>
        /// Unrotated pointer position at which the latest snap took hold. The pointer must travel
        /// tempWidthInc or tempHeightInc away from it before the snap releases. It is shared by
        /// both axes.
        /// </summary>
        private Point tempSnapPoint;

        private System.Windows.Shapes.Path pathSize;
        private RotateTransform pathSizeRotate;
        private TranslateTransform pathSizeTranslate;
        private Grid mainGrid;
        /// <summary>
        /// Thumb being dragged, or null when no drag is in progress; the move, leave and button-up
        /// handlers all branch on this.
        /// </summary>
        private Rectangle draggedThumb;
        private Rectangle resizeRight, resizeLeft, resizeBottom, resizeTop, resizeTopLeft, resizeBottomLeft, resizeTopRight, resizeBottomRight;

        /// <summary>
        /// Unrotated pointer positions for the current and previous move. They decide which way the
        /// pointer is heading in the snapping tests, and the previous one is advanced only while
        /// snapping is enabled.
        /// </summary>
        private Point currentMousePositionRelativeToParent, lastMousePositionRelativeToParent;
        /// <summary>
        /// Size change applied by the most recent snap on each axis. It is undone with the opposite
        /// sign when the drag reverses, and it sets how far the pointer must move to break free.
        /// Both are reset to zero on every thumb press.
        /// </summary>
        private Double tempHeightInc, tempWidthInc;
        /// <summary>
        /// Ensures MakeUndoRedoPreperations runs only once per drag, on the first move after a
        /// press. It is reset on release.
        /// </summary>
        private Boolean undoRedoAdded;

        private Button closeButton;

        #endregion

        #region Events

        /// <summary>
        /// Raised for presses and releases on the overlay grid itself, so an owner can react to the
        /// overlay, for example to start moving the item.
        /// </summary>
        public event OnResizeGridMouseLeftButtonDown ResizeGridMouseLeftButtonDown;
        public event OnResizeGridMouseLeftButtonUp ResizeGridMouseLeftButtonUp;

        #endregion

        #region Constructors

        /// <summary>
        /// hideResizeThumbs only takes effect in OnAttached, where it chooses between collapsing
        /// and showing all eight thumbs.
        /// </summary>
        public ResizeBehavior(Boolean hideResizeThumbs)
        {
            this.hideResizeThumbs = hideResizeThumbs;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read on every drag move together with the Shift key test.
        /// </summary>
        public Boolean AlwaysResizeProportionally
        {
            get { return (Boolean)GetValue(AlwaysResizeProportionallyProperty); }
            set { SetValue(AlwaysResizeProportionallyProperty, value); }
        }

        public Boolean IsSnapEnabled
        {
            get { return (Boolean)GetValue(IsSnapEnabledProperty); }
            set { SetValue(IsSnapEnabledProperty, value); }
        }

        public Brush ResizeThumbBackground
        {
            get { return (Brush)GetValue(ResizeThumbBackgroundProperty); }
            set { SetValue(ResizeThumbBackgroundProperty, value); }
        }

        public List<Double> VerticalSnapCoordinates
        {
            get { return (List<double>)GetValue(VerticalSnapCoordinatesProperty); }
            set { SetValue(VerticalSnapCoordinatesProperty, value); }
        }

        public List<Double> HorizontalSnapCoordinates
        {
            get { return (List<double>)GetValue(HorizontalSnapCoordinatesProperty); }
            set { SetValue(HorizontalSnapCoordinatesProperty, value); }
        }

        /// <summary>
        /// Clamped by its change callback; for example, assigning 0.9 stores 0.5 and assigning 0.1
        /// stores 0.2.
        /// </summary>
        public Double SnapStrength
        {
            get { return (Double)GetValue(SnapStrengthProperty); }
            set { SetValue(SnapStrengthProperty, value); }
        }

        public Double MinHeight
        {
            get { return (Double)GetValue(MinHeightProperty); }
            set { SetValue(MinHeightProperty, value); }
        }

        public Double MinWidth
        {
            get { return (Double)GetValue(MinWidthProperty); }
            set { SetValue(MinWidthProperty, value); }
        }

        public Double MaxWidth
        {
            get { return (Double) GetValue(MaxWidthProperty); }
            set { SetValue(MaxWidthProperty, value); }
        }

        public Double MaxHeight
        {
            get { return (Double)GetValue(MaxHeightProperty); }
            set { SetValue(MaxHeightProperty, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Moves only the overlay grid by the given deltas; the item's own position is left to the
        /// caller. Every snap flag is cleared because the edges no longer sit where they were when
        /// the snaps were taken.
        /// </summary>
        public void UpdatePosition(Double deltaX, Double deltaY)
        {
            translateTransform.X += deltaX;
            translateTransform.Y += deltaY;

            foreach (var data in dragData)
                data.Value.IsSnappedLeft = data.Value.IsSnappedRight = data.Value.IsSnappedBottom = data.Value.IsSnappedTop = false;
        }

        /// <summary>
        /// Resizes grid and item to an absolute width and height. The request is ignored entirely,
        /// with no clamping, unless both new dimensions lie inside the min/max limits. The
        /// translation compensation always uses the right thumb's sign data.
        /// </summary>
        public void UpdateSize(Double width, Double height)
        {
            // Snap state refers to the old edges, so it is discarded before resizing.
            foreach (var data in dragData)
                data.Value.IsSnappedLeft = data.Value.IsSnappedRight = data.Value.IsSnappedBottom = data.Value.IsSnappedTop = false;

            // Changes relative to the grid's current size; for example, width 250 with a grid
            // width of 200 gives dW 50.
            Double dW = width - mainGrid.Width;
            Double dH = height - mainGrid.Height;

            var data2 = dragData[resizeRight];

            if (MinWidth <= mainGrid.Width + dW
                && mainGrid.Width + dW <= MaxWidth
                && MinHeight <= mainGrid.Height + dH
                && mainGrid.Height + dH <= MaxHeight)
            {
                // Halving spreads the change around the centre. At angle 0 the inverse rotation is
                // the identity, so with the right thumb's signs (1, -1) the offsets are dHW - dHW
                // = 0 and -dHH + dHH = 0 and the item does not move. At other angles the offset
                // shifts the item to make up for the change of centre under rotation.
                var dHW = dW / 2;
                var dHH = dH / 2;

                Point ptInverse = new Point(data2.HSignInverse * dHW, data2.VSignInverse * dHH);
                Point changeTranslate = rotateTransform.Inverse.Transform(ptInverse);
                Double inverseDeltaX = changeTranslate.X - dHW;
                Double inverseDeltaY = changeTranslate.Y + dHH;

                // Grid and item are resized first; the same offset then moves the overlay
                // transform, the item's canvas position and its X/Y, so all three stay aligned.
                mainGrid.Width += dW;
                mainGrid.Height += dH;

                translateTransform.X += inverseDeltaX;
                translateTransform.Y -= inverseDeltaY;

                if (AssociatedObject != null)
                {
                    AssociatedObject.Width = mainGrid.Width;
                    AssociatedObject.Height = mainGrid.Height;

                    Canvas.SetLeft(AssociatedObject, Canvas.GetLeft(AssociatedObject) + inverseDeltaX);
                    Canvas.SetTop(AssociatedObject, Canvas.GetTop(AssociatedObject) - inverseDeltaY);

                    AssociatedObject.X += inverseDeltaX;
                    AssociatedObject.Y -= inverseDeltaY;
                }

                // A framed item carrying an ImageFrameBehavior is told how far to shift when the
                // left or top side moves, so its content follows the resized frame.
                if (AssociatedObject != null && AssociatedObject.Core.FramedItem != null)
                {
                    var imageFrameBehavior =
                        Interaction.GetBehaviors(AssociatedObject.Core.FramedItem).Where(o => o is ImageFrameBehavior).FirstOrDefault() as
                        ImageFrameBehavior;

                    if (imageFrameBehavior != null)
                    {
                        if (data2 == dragData[resizeLeft] || data2 == dragData[resizeTopLeft] || data2 == dragData[resizeBottomLeft])
                            imageFrameBehavior.UpdatePosition(dW, 0, false);

                        if (data2 == dragData[resizeTop] || data2 == dragData[resizeTopRight] || data2 == dragData[resizeTopLeft])
                            imageFrameBehavior.UpdatePosition(0, dH, false);
                    }
                }

                // Any RotateBehavior on the same item gets the new size and the same offset, with
                // Y negated to match the sign used for translateTransform.Y.
                var rotateBehavior =
                    Interaction.GetBehaviors(AssociatedObject).Where(o => o is RotateBehavior).FirstOrDefault() as RotateBehavior;

                if (rotateBehavior != null)
                {
                    if (AssociatedObject != null)
                        rotateBehavior.UpdateSize(AssociatedObject.Width, AssociatedObject.Height);

                    rotateBehavior.UpdatePosition(inverseDeltaX, -inverseDeltaY);
                }
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Builds the overlay: copies the limits, loads the grid from XAML, wires the thumbs, fills
        /// the per-thumb data, aligns grid and item, and adds the grid to the parent canvas last.
        /// Each limit assignment runs its change callback while mainGrid is still null, so no
        /// resizing happens at this point.
        /// </summary>
        protected override void OnAttached()
        {
            // Take max and min dimensions from object.
            MaxHeight = AssociatedObject.MaxHeight;
            MinHeight = AssociatedObject.MinHeight;
            MaxWidth = AssociatedObject.MaxWidth;
            MinWidth = AssociatedObject.MinWidth;

            AssociatedObject.AngleUpdated += AssociatedObjectAngleUpdated;

            // The component URI needs the short assembly name, so it is parsed out of the full
            // display name of the executing assembly.
            AssemblyName resourceAssembly = new AssemblyName(Assembly.GetExecutingAssembly().FullName);

            mainGrid = new Grid();

            // Fills the newly created Grid with the content of ResizeGrid.xaml. Every FindName
            // lookup below depends on the element names defined there, and a missing name makes
            // the cast or the next member access throw.
            Application.LoadComponent(
                mainGrid,
                new Uri(String.Format("/{0};component/Interactivity/ResizeGrid.xaml", resourceAssembly.Name), UriKind.Relative));

            pathSize = (System.Windows.Shapes.Path)mainGrid.FindName("pathSize");
            pathSizeRotate = (RotateTransform)mainGrid.FindName("pathSizeRotate");
            pathSizeTranslate = (TranslateTransform)mainGrid.FindName("pathSizeTranslate");

            // All eight thumbs share the same handlers and are told apart by the sender, which
            // serves as the key into dragData.
            resizeTop = (Rectangle)mainGrid.FindName("resizeTop");
            resizeTop.Fill = ResizeThumbBackground;
            resizeTop.MouseMove += ThumbMouseMove;
            resizeTop.MouseEnter += ThumbMouseEnter;
            resizeTop.MouseLeave += ThumbMouseLeave;
            resizeTop.MouseLeftButtonDown += ThumbMouseLeftButtonDown;
            resizeTop.MouseLeftButtonUp += ThumbMouseLeftButtonUp;

            resizeBottom = (Rectangle)mainGrid.FindName("resizeBottom");
            resizeBottom.Fill = ResizeThumbBackground;
            resizeBottom.MouseMove += ThumbMouseMove;
            resizeBottom.MouseEnter += ThumbMouseEnter;
            resizeBottom.MouseLeave += ThumbMouseLeave;
            resizeBottom.MouseLeftButtonDown += ThumbMouseLeftButtonDown;
            resizeBottom.MouseLeftButtonUp += ThumbMouseLeftButtonUp;

            resizeRight = (Rectangle)mainGrid.FindName("resizeRight");
            resizeRight.Fill = ResizeThumbBackground;
            resizeRight.MouseMove += ThumbMouseMove;
            resizeRight.MouseEnter += ThumbMouseEnter;
            resizeRight.MouseLeave += ThumbMouseLeave;
            resizeRight.MouseLeftButtonDown += ThumbMouseLeftButtonDown;
            resizeRight.MouseLeftButtonUp += ThumbMouseLeftButtonUp;

            resizeLeft = (Rectangle)mainGrid.FindName("resizeLeft");
            resizeLeft.Fill = ResizeThumbBackground;
            resizeLeft.MouseMove += ThumbMouseMove;
            resizeLeft.MouseEnter += ThumbMouseEnter;
            resizeLeft.MouseLeave += ThumbMouseLeave;
            resizeLeft.MouseLeftButtonDown += ThumbMouseLeftButtonDown;
            resizeLeft.MouseLeftButtonUp += ThumbMouseLeftButtonUp;

            resizeTopLeft = (Rectangle)mainGrid.FindName("resizeTopLeft");
            resizeTopLeft.Fill = ResizeThumbBackground;
            resizeTopLeft.MouseMove += ThumbMouseMove;
            resizeTopLeft.MouseEnter += ThumbMouseEnter;
            resizeTopLeft.MouseLeave += ThumbMouseLeave;
            resizeTopLeft.MouseLeftButtonDown += ThumbMouseLeftButtonDown;
            resizeTopLeft.MouseLeftButtonUp += ThumbMouseLeftButtonUp;

            resizeBottomLeft = (Rectangle)mainGrid.FindName("resizeBottomLeft");
            resizeBottomLeft.Fill = ResizeThumbBackground;
            resizeBottomLeft.MouseMove += ThumbMouseMove;
            resizeBottomLeft.MouseEnter += ThumbMouseEnter;
            resizeBottomLeft.MouseLeave += ThumbMouseLeave;
            resizeBottomLeft.MouseLeftButtonDown += ThumbMouseLeftButtonDown;
            resizeBottomLeft.MouseLeftButtonUp += ThumbMouseLeftButtonUp;

            resizeTopRight = (Rectangle)mainGrid.FindName("resizeTopRight");
            resizeTopRight.Fill = ResizeThumbBackground;
            resizeTopRight.MouseMove += ThumbMouseMove;
            resizeTopRight.MouseEnter += ThumbMouseEnter;
            resizeTopRight.MouseLeave += ThumbMouseLeave;
            resizeTopRight.MouseLeftButtonDown += ThumbMouseLeftButtonDown;
            resizeTopRight.MouseLeftButtonUp += ThumbMouseLeftButtonUp;

            resizeBottomRight = (Rectangle)mainGrid.FindName("resizeBottomRight");
            resizeBottomRight.Fill = ResizeThumbBackground;
            resizeBottomRight.MouseMove += ThumbMouseMove;
            resizeBottomRight.MouseEnter += ThumbMouseEnter;
            resizeBottomRight.MouseLeave += ThumbMouseLeave;
            resizeBottomRight.MouseLeftButtonDown += ThumbMouseLeftButtonDown;
            resizeBottomRight.MouseLeftButtonUp += ThumbMouseLeftButtonUp;

            // Sign table per thumb. WidthChange/HeightChange turn pointer motion into growth: the
            // left thumb's -1 makes a pointer move of -10 into a width gain of +10. Edge thumbs
            // use 0 on the axis they do not change. HSignInverse/VSignInverse set the direction of
            // the translation compensation. CursorAngle orients the cursor glyph before the item's
            // angle is added. The ContainsKey guards keep Add from throwing if a rectangle is
            // already registered.
            if (!dragData.ContainsKey(resizeTopLeft))
            {
                dragData.Add(resizeTopLeft, new DragData()
                    {
                        CursorAngle = 45,
                        WidthChange = -1,
                        HeightChange = -1,
                        HSignInverse =
                            -1,
                        VSignInverse =
                            1
                    });
            }

            if (!dragData.ContainsKey(resizeTopRight))
            {
                dragData.Add(resizeTopRight, new DragData()
                    {
                        CursorAngle = 135,
                        WidthChange = 1,
                        HeightChange = -1,
                        HSignInverse = 1,
                        VSignInverse = 1
                    });
            }

            if (!dragData.ContainsKey(resizeBottomLeft))
            {
                dragData.Add(resizeBottomLeft,
                         new DragData()
                             {
                                 CursorAngle = 135,
                                 WidthChange = -1,
                                 HeightChange = 1,
                                 HSignInverse = -1,
                                 VSignInverse = -1
                             });
            }
            if (!dragData.ContainsKey(resizeBottomRight))
            {
                dragData.Add(resizeBottomRight, new DragData() { CursorAngle = 45, WidthChange = 1, HeightChange = 1, HSignInverse = 1, VSignInverse = -1 });
            }
            if (!dragData.ContainsKey(resizeTop))
            {
                dragData.Add(resizeTop, new DragData() { CursorAngle = 90, WidthChange = 0, HeightChange = -1, HSignInverse = -1, VSignInverse = 1 });
            }
            if (!dragData.ContainsKey(resizeBottom))
            {
                dragData.Add(resizeBottom, new DragData() { CursorAngle = 90, WidthChange = 0, HeightChange = 1, HSignInverse = 1, VSignInverse = -1 });
            }
            if (!dragData.ContainsKey(resizeLeft))
            {
                dragData.Add(resizeLeft, new DragData() { CursorAngle = 0, WidthChange = -1, HeightChange = 0, HSignInverse = -1, VSignInverse = 1 });
            }
            if (!dragData.ContainsKey(resizeRight))
            {
                dragData.Add(resizeRight, new DragData() { CursorAngle = 0, WidthChange = 1, HeightChange = 0, HSignInverse = 1, VSignInverse = -1 });
            }

            // Collapsed thumbs receive no mouse input, so with hideResizeThumbs the overlay cannot
            // resize, but UpdateSize and UpdatePosition still work.
            if (hideResizeThumbs)
                resizeTopLeft.Visibility =
                    resizeBottomLeft.Visibility =
                    resizeTopRight.Visibility =
                    resizeBottomRight.Visibility =
                    resizeTop.Visibility =
                    resizeLeft.Visibility =
                    resizeRight.Visibility = resizeBottom.Visibility = Visibility.Collapsed;
            else
                resizeTopLeft.Visibility =
                    resizeBottomLeft.Visibility =
                    resizeTopRight.Visibility =
                    resizeBottomRight.Visibility =
                    resizeTop.Visibility =
                    resizeLeft.Visibility =
                    resizeRight.Visibility = resizeBottom.Visibility = Visibility.Visible;

            // The grid takes the item's angle and position so the overlay sits exactly over the
            // item; the cursor glyph's rotation starts at the same angle.
            rotateTransform = (RotateTransform)mainGrid.FindName("rotateTransform");
            translateTransform = (TranslateTransform)mainGrid.FindName("translateTransform");

            rotateTransform.Angle = (Double)AssociatedObject.Angle;
            pathSizeRotate.Angle = (Double)AssociatedObject.Angle;

            translateTransform.X = AssociatedObject.X;
            translateTransform.Y = AssociatedObject.Y;

            // The grid starts at the item's size, and each limit that is violated then forces grid
            // and item together; for example, MinWidth 80 with an item 50 wide makes both 80. Max
            // checks run after min checks, so if the limits conflict, the maximum wins.
            mainGrid.Width = AssociatedObject.Width;
            mainGrid.Height = AssociatedObject.Height;

            if (MinWidth > AssociatedObject.Width)
                mainGrid.Width = AssociatedObject.Width = MinWidth;

            if (MinHeight > AssociatedObject.Height)
                mainGrid.Height = AssociatedObject.Height = MinHeight;

            if (MaxWidth < AssociatedObject.Width)
                mainGrid.Width = AssociatedObject.Width = MaxWidth;

            if (MaxHeight < AssociatedObject.Height)
                mainGrid.Height = AssociatedObject.Height = MaxHeight;

            // Presses and releases on the grid outside the thumbs are relayed through the public
            // events.
            mainGrid.MouseLeftButtonDown += MainGridMouseLeftButtonDown;
            mainGrid.MouseLeftButtonUp += MainGridMouseLeftButtonUp;

            closeButton = (Button)mainGrid.FindName("btnClose");
            // The close button style is looked up by key in the user's skin dictionary; the
            // as-cast leaves the style null when the entry is not a Style.
            closeButton.Style = SkinManager.UserSkin["OrdinaryCloseButtonStyle"] as Style;
            closeButton.Click += BtnCloseClick;
            closeButton.Visibility = AssociatedObject.ShowCloseButton ? Visibility.Visible : Visibility.Collapsed;

            // Adding the grid to the item's parent canvas is the last step, so it appears only
            // once fully configured.
            AssociatedObject.ParentContainer.CanvasContainer.Children.Add(mainGrid);
        }

        /// <summary>
        /// Reverses OnAttached: unhooks every handler, removes the grid from the parent canvas and
        /// drops the reference. After this the Min/Max callbacks see a null mainGrid and skip
        /// resizing.
        /// </summary>
        protected override void OnDetaching()
        {
            // Unhook event handlers, since they create a reference for the GC.
            resizeTopLeft.MouseMove -= ThumbMouseMove;
            resizeTopLeft.MouseEnter -= ThumbMouseEnter;
            resizeTopLeft.MouseLeave -= ThumbMouseLeave;
            resizeTopLeft.MouseLeftButtonUp -= ThumbMouseLeftButtonUp;
            resizeTopLeft.MouseLeftButtonDown -= ThumbMouseLeftButtonDown;
            resizeBottomLeft.MouseMove -= ThumbMouseMove;
            resizeBottomLeft.MouseEnter -= ThumbMouseEnter;
            resizeBottomLeft.MouseLeave -= ThumbMouseLeave;
            resizeBottomLeft.MouseLeftButtonUp -= ThumbMouseLeftButtonUp;
            resizeBottomLeft.MouseLeftButtonDown -= ThumbMouseLeftButtonDown;
            resizeTopRight.MouseMove -= ThumbMouseMove;
            resizeTopRight.MouseEnter -= ThumbMouseEnter;
            resizeTopRight.MouseLeave -= ThumbMouseLeave;
            resizeTopRight.MouseLeftButtonUp -= ThumbMouseLeftButtonUp;
            resizeTopRight.MouseLeftButtonDown -= ThumbMouseLeftButtonDown;
            resizeBottomRight.MouseMove -= ThumbMouseMove;
            resizeBottomRight.MouseEnter -= ThumbMouseEnter;
            resizeBottomRight.MouseLeave -= ThumbMouseLeave;
            resizeBottomRight.MouseLeftButtonUp -= ThumbMouseLeftButtonUp;
            resizeBottomRight.MouseLeftButtonDown -= ThumbMouseLeftButtonDown;
            resizeLeft.MouseMove -= ThumbMouseMove;
            resizeLeft.MouseEnter -= ThumbMouseEnter;
            resizeLeft.MouseLeave -= ThumbMouseLeave;
            resizeLeft.MouseLeftButtonUp -= ThumbMouseLeftButtonUp;
            resizeLeft.MouseLeftButtonDown -= ThumbMouseLeftButtonDown;
            resizeRight.MouseMove -= ThumbMouseMove;
            resizeRight.MouseEnter -= ThumbMouseEnter;
            resizeRight.MouseLeave -= ThumbMouseLeave;
            resizeRight.MouseLeftButtonUp -= ThumbMouseLeftButtonUp;
            resizeRight.MouseLeftButtonDown -= ThumbMouseLeftButtonDown;
            resizeTop.MouseMove -= ThumbMouseMove;
            resizeTop.MouseEnter -= ThumbMouseEnter;
            resizeTop.MouseLeave -= ThumbMouseLeave;
            resizeTop.MouseLeftButtonUp -= ThumbMouseLeftButtonUp;
            resizeTop.MouseLeftButtonDown -= ThumbMouseLeftButtonDown;
            resizeBottom.MouseMove -= ThumbMouseMove;
            resizeBottom.MouseEnter -= ThumbMouseEnter;
            resizeBottom.MouseLeave -= ThumbMouseLeave;
            resizeBottom.MouseLeftButtonUp -= ThumbMouseLeftButtonUp;
            resizeBottom.MouseLeftButtonDown -= ThumbMouseLeftButtonDown;

            // The close button and the item's AngleUpdated event also hold references back to this
            // behavior, so they are unhooked along with the thumbs.
            closeButton.Click -= BtnCloseClick;

            AssociatedObject.AngleUpdated -= AssociatedObjectAngleUpdated;
            AssociatedObject.ParentContainer.CanvasContainer.Children.Remove(mainGrid);

            mainGrid.MouseLeftButtonDown -= MainGridMouseLeftButtonDown;
            mainGrid.MouseLeftButtonUp -= MainGridMouseLeftButtonUp;
            mainGrid = null;
        }

        #endregion

        #region DPChangedCallbacks

        /// <summary>
        /// Vertical guides are X positions, so only the left/right snap flags become stale when the
        /// list is replaced.
        /// </summary>
        private static void VerticalSnapCoordinatesChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            ResizeBehavior behavior = d as ResizeBehavior;
            if (behavior == null)
                return;

            foreach (var data in behavior.dragData)
                data.Value.IsSnappedLeft = data.Value.IsSnappedRight = false;
        }

        /// <summary>
        /// Horizontal guides are Y positions, so only the top/bottom snap flags are cleared.
        /// </summary>
        private static void HorizontalSnapCoordinatesChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            ResizeBehavior behavior = d as ResizeBehavior;
            if (behavior == null)
                return;

            foreach (var data in behavior.dragData)
                data.Value.IsSnappedBottom = data.Value.IsSnappedTop = false;
        }

        private static void IsSnapEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            ResizeBehavior behavior = d as ResizeBehavior;
            if (behavior == null)
                return;

            foreach (var data in behavior.dragData)
                data.Value.IsSnappedLeft = data.Value.IsSnappedRight = data.Value.IsSnappedBottom = data.Value.IsSnappedTop = false;
        }

        /// <summary>
        /// Assigning SnapStrength inside its own callback runs the callback again with the clamped
        /// value, which is already in range, so the recursion stops after one level. Every snap
        /// flag is then cleared because the snap thresholds have changed.
        /// </summary>
        private static void SnapStrengthChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            ResizeBehavior behavior = d as ResizeBehavior;
            if (behavior == null)
                return;

            if ((Double)args.NewValue < 0.2)
                behavior.SnapStrength = 0.2;
            if ((Double)args.NewValue > 0.5)
                behavior.SnapStrength = 0.5;

            foreach (var data in behavior.dragData)
                data.Value.IsSnappedLeft = data.Value.IsSnappedRight = data.Value.IsSnappedBottom = data.Value.IsSnappedTop = false;
        }

        /// <summary>
        /// Values of zero or below are refused by restoring the old value, which runs this callback
        /// again. Once attached, a minimum above the current width widens grid and item to it; for
        /// example, a new minimum of 120 on a width of 100 gives both 120.
        /// </summary>
        private static void MinWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            ResizeBehavior behavior = d as ResizeBehavior;
            if (behavior == null)
                return;

            if (((Double) args.NewValue <= 0))
                behavior.MinWidth = ((Double)args.OldValue);

            if (behavior.mainGrid != null && (Double)args.NewValue > behavior.AssociatedObject.Width)
                behavior.mainGrid.Width = behavior.AssociatedObject.Width = (Double)args.NewValue;
        }

        /// <summary>
        /// Same rule as MinWidthChanged for height: non-positive values are replaced by the old
        /// one, and an attached item shorter than the new minimum is heightened to it.
        /// </summary>
        private static void MinHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            ResizeBehavior behavior = d as ResizeBehavior;
            if (behavior == null)
                return;

            if (((Double)args.NewValue <= 0))
                behavior.MinHeight = ((Double)args.OldValue);

            if (behavior.mainGrid != null && (Double)args.NewValue > behavior.AssociatedObject.Height)
                behavior.mainGrid.Height = behavior.AssociatedObject.Height = (Double)args.NewValue;
        }

        /// <summary>
        /// Non-positive maximums are replaced by the old value. Once attached, a maximum below the
        /// current width shrinks grid and item to it; for example, a new maximum of 150 on a width
        /// of 200 gives both 150.
        /// </summary>
        private static void MaxWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            ResizeBehavior behavior = d as ResizeBehavior;
            if (behavior == null)
                return;

            if (((Double)args.NewValue <= 0))
                behavior.MaxWidth = ((Double)args.OldValue);

            if (behavior.mainGrid != null && (Double)args.NewValue < behavior.AssociatedObject.Width)
                behavior.mainGrid.Width = behavior.AssociatedObject.Width = (Double)args.NewValue;
        }

        /// <summary>
        /// Same rule as MaxWidthChanged for height: the old value is restored for non-positive
        /// input, and an attached item taller than the new maximum is reduced to it.
        /// </summary>
        private static void MaxHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            ResizeBehavior behavior = d as ResizeBehavior;
            if (behavior == null)
                return;

            if (((Double)args.NewValue <= 0))
                behavior.MaxHeight = ((Double)args.OldValue);

            if (behavior.mainGrid != null && (Double)args.NewValue < behavior.AssociatedObject.Height)
                behavior.mainGrid.Height = behavior.AssociatedObject.Height = (Double)args.NewValue;
        }

        #endregion

        #region Other

        /// <summary>
        /// Keeps the overlay's rotation in step with the item. The cursor glyph's angle is
        /// recomputed only the next time ShowCursor runs. Snap flags are cleared because the
        /// unrotated axes have changed.
        /// </summary>
        private void AssociatedObjectAngleUpdated(Int32 angle)
        {
            rotateTransform.Angle = angle;

            foreach (var data in dragData)
                data.Value.IsSnappedLeft = data.Value.IsSnappedRight = data.Value.IsSnappedBottom = data.Value.IsSnappedTop = false;
        }

        /// <summary>
        /// Delegates closing to the item itself; what Close does to the item is up to
        /// WebEditorItem.
        /// </summary>
        private void BtnCloseClick(object sender, RoutedEventArgs e)
        {
            AssociatedObject.Close();
        }

        #endregion

        #region Grid Processing

        private void MainGridMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ResizeGridMouseLeftButtonDown != null)
                ResizeGridMouseLeftButtonDown(sender, e);
        }

        private void MainGridMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (ResizeGridMouseLeftButtonUp != null)
                ResizeGridMouseLeftButtonUp();
        }

        #endregion

        #region Processing Mouse events (from member thumbs)

        /// <summary>
        /// Ends a drag. The cursor glyph is hidden, undo tracking is reset so the next drag records
        /// its own step, and capture is released. AssociatedObject.Update is called on every
        /// release, even when no drag was active.
        /// </summary>
        private void ThumbMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            HideAllCursors();
            undoRedoAdded = false;

            if (draggedThumb != null)
            {
                draggedThumb.ReleaseMouseCapture();
                draggedThumb.Cursor = Cursors.Arrow;
            }
            AssociatedObject.Update();
            draggedThumb = null;
        }

        /// <summary>
        /// Starts a drag. Capturing the mouse keeps MouseMove and MouseLeftButtonUp arriving at
        /// this thumb even when the pointer leaves it. Both the rotated and the unrotated starting
        /// positions are recorded, so the first move's delta is measured from the press point.
        /// </summary>
        private void ThumbMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            tempHeightInc = tempWidthInc = 0;
            draggedThumb = (Rectangle) sender;
            draggedThumb.CaptureMouse();

            currentMousePositionRelativeToParent = rotateTransform.Inverse.Transform(e.GetPosition(mainGrid));
            lastMousePositionRelativeToParent = currentMousePositionRelativeToParent;
            tempSnapPoint = currentMousePositionRelativeToParent;

            mousePosRelativeToThis = e.GetPosition(mainGrid);
            lastMousePosRelativeToThis = e.GetPosition(mainGrid);

            var data = dragData[draggedThumb];

            // The adorner angle is computed from half the item's size; see GetRotateAdornerAngle.
            data.RotateAdornerAngleRad = GetRotateAdornerAngle(data, AssociatedObject.Width/2, AssociatedObject.Height/2);
        }

        /// <summary>
        /// During a drag the pointer often leaves the thumb, and the glyph must keep following it,
        /// so it is hidden only when no drag is active.
        /// </summary>
        private void ThumbMouseLeave(object sender, MouseEventArgs e)
        {
            if (draggedThumb == null)
            {
                HideAllCursors();
            }
        }

        /// <summary>
        /// Swaps the system cursor for the path glyph, rotated by this thumb's CursorAngle plus the
        /// item's angle.
        /// </summary>
        private void ThumbMouseEnter(object sender, MouseEventArgs e)
        {
            Rectangle thumb = (Rectangle) sender;
            DragData data = dragData[thumb];

            ShowCursor(e.GetPosition(mainGrid), data.CursorAngle);
            thumb.Cursor = Cursors.None;
        }

        /// <summary>
        /// Handles every move over a thumb, including captured moves during a drag. It keeps the
        /// cursor glyph under the pointer and, while dragging, turns the pointer delta into a size
        /// change: snapping, then proportional locking, then min/max clamping, then applying it to
        /// grid, item, rotate adorner and framed item.
        /// </summary>
        private void ThumbMouseMove(object sender, MouseEventArgs e)
        {
            ((Rectangle) sender).Cursor = Cursors.None;
            mousePosRelativeToThis = e.GetPosition(mainGrid);

            // Brings the glyph back if it was hidden while the pointer was still over the thumb.
            if (pathSize.Visibility == Visibility.Collapsed)
                ShowCursor(mousePosRelativeToThis, dragData[(Rectangle)sender].CursorAngle);

            UpdateCursorPos(mousePosRelativeToThis);

            if (draggedThumb != null)
            {
                // The undo snapshot is taken on the first real move rather than on press, so a
                // click without movement records no resize step.
                if (!undoRedoAdded)
                {
                    AssociatedObject.MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Resize);
                    undoRedoAdded = true;
                }
                // The delta between this move and the previous one is mapped through the inverse
                // rotation into the item's own axes and then multiplied by the thumb's signs. At
                // angle 0, a pointer move of +6 in X gives deltaX +6 for the right thumb and -6
                // for the left thumb.
                Point lastInvers = rotateTransform.Inverse.Transform(new Point(mousePosRelativeToThis.X - lastMousePosRelativeToThis.X,
                                                                               mousePosRelativeToThis.Y - lastMousePosRelativeToThis.Y));

                var data = dragData[draggedThumb];

                Double deltaX = lastInvers.X * data.WidthChange;
                Double deltaY = lastInvers.Y * data.HeightChange;

                // Eight snapping cases, four per axis, chosen by the sign of the size change and
                // the direction of pointer travel in unrotated coordinates. In each case, an
                // active snap in the opposite direction is first undone by applying -temp*Inc. A
                // new snap is then tried, or an existing one is held (delta 0) until the pointer
                // has travelled the snapped distance past tempSnapPoint.
                if (IsSnapEnabled)
                {
                    currentMousePositionRelativeToParent = rotateTransform.Inverse.Transform(e.GetPosition(mainGrid));

                    // Growing while the pointer moves right, which means the right edge moves out.
                    // Test: guides [0, 100, 200], right edge at 170, strength 0.5 give nearest 200
                    // and previous 100, so the threshold is 200 - 0.5 * 100 = 150. Since 170 >
                    // 150, deltaX becomes 30 and the edge lands on 200. When no guide qualifies,
                    // NaN makes the comparison false and nothing snaps.
                    if (deltaX > 0 && currentMousePositionRelativeToParent.X > lastMousePositionRelativeToParent.X)
                    {
                        if (data.IsSnappedLeft)
                        {
                            deltaX = -tempWidthInc;
                            data.IsSnappedLeft = false;
                        }
                        else if (!data.IsSnappedRight)
                        {
                            Double closestRightSnapX = VerticalSnapCoordinates.Where(o => Math.Round(AssociatedObject.AbsoluteX + AssociatedObject.Width) < Math.Round(o)).DefaultIfEmpty(Double.NaN).First();
                            Double previousX = VerticalSnapCoordinates.Where(o => o < closestRightSnapX).DefaultIfEmpty(Double.NaN).Last();

                            if (AssociatedObject.AbsoluteX + AssociatedObject.Width > closestRightSnapX - SnapStrength * (closestRightSnapX - previousX))
                            {
                                data.IsSnappedRight = true;
                                data.IsSnappedLeft = false;
                                deltaX = closestRightSnapX - AssociatedObject.AbsoluteX - AssociatedObject.Width;
                                tempWidthInc = deltaX;
                                tempSnapPoint = currentMousePositionRelativeToParent;
                            }
                        }
                        else if (currentMousePositionRelativeToParent.X - tempSnapPoint.X >= tempWidthInc)
                            data.IsSnappedRight = false;
                        else
                            deltaX = 0;
                    }

                    // Growing while the pointer moves left, which means the left edge moves out.
                    // Test: guides [0, 100, 200], left edge at 30, strength 0.5 give nearest 0 and
                    // next 100, so the threshold is 50. Since 30 < 50, deltaX becomes 30 and the
                    // widened item reaches 0 once the translation is applied.
                    if (deltaX > 0 && currentMousePositionRelativeToParent.X < lastMousePositionRelativeToParent.X)
                    {
                        if (data.IsSnappedRight)
                        {
                            deltaX = -tempWidthInc;
                            data.IsSnappedRight = false;
                        }
                        else if (!data.IsSnappedLeft)
                        {
                            Double closestLeftX = VerticalSnapCoordinates.Where(o => Math.Round(o) < Math.Round(AssociatedObject.AbsoluteX)).DefaultIfEmpty(Double.NaN).Last();
                            Double nextX = VerticalSnapCoordinates.Where(o => o > closestLeftX).DefaultIfEmpty(Double.NaN).First();

                            if (AssociatedObject.AbsoluteX < closestLeftX + SnapStrength * (nextX - closestLeftX))
                            {
                                data.IsSnappedLeft = true;
                                data.IsSnappedRight = false;
                                deltaX = AssociatedObject.AbsoluteX - closestLeftX;
                                tempWidthInc = deltaX;
                                tempSnapPoint = currentMousePositionRelativeToParent;
                            }
                        }
                        else if (tempSnapPoint.X - currentMousePositionRelativeToParent.X >= tempWidthInc)
                            data.IsSnappedLeft = false;
                        else
                            deltaX = 0;
                    }

                    // Shrinking while the pointer moves left, which means the right edge moves in.
                    // The right edge snaps to the last guide below it. With guides [0, 100, 200],
                    // a right edge at 130 and strength 0.5 the threshold is 150, so deltaX becomes
                    // -30. This case records the snap in IsSnappedLeft.
                    if (deltaX < 0 && currentMousePositionRelativeToParent.X < lastMousePositionRelativeToParent.X)
                    {
                        if (data.IsSnappedRight)
                        {
                            deltaX = -tempWidthInc;
                            data.IsSnappedRight = false;
                        }
                        else if (!data.IsSnappedLeft)
                        {
                            Double closestRightX = VerticalSnapCoordinates.Where(o => Math.Round(o) < Math.Round(AssociatedObject.AbsoluteX + AssociatedObject.Width)).DefaultIfEmpty(Double.NaN).Last();
                            Double prevX = VerticalSnapCoordinates.Where(o => o > closestRightX).DefaultIfEmpty(Double.NaN).First();

                            if (AssociatedObject.AbsoluteX + AssociatedObject.Width < closestRightX + SnapStrength * (prevX - closestRightX))
                            {
                                data.IsSnappedLeft = true;
                                data.IsSnappedRight = false;
                                deltaX = closestRightX - AssociatedObject.AbsoluteX - AssociatedObject.Width;
                                tempWidthInc = deltaX;
                                tempSnapPoint = currentMousePositionRelativeToParent;
                            }
                        }
                        else if (Math.Abs(currentMousePositionRelativeToParent.X - tempSnapPoint.X) >= Math.Abs(tempWidthInc))
                            data.IsSnappedLeft = false;
                        else
                            deltaX = 0;
                    }

                    // Shrinking while the pointer moves right, which means the left edge moves in.
                    // The left edge snaps to the first guide after it. With guides [0, 100, 200],
                    // a left edge at 70 and strength 0.5 the threshold is 50, so deltaX becomes 70
                    // - 100 = -30.
                    if (deltaX < 0 && currentMousePositionRelativeToParent.X > lastMousePositionRelativeToParent.X)
                    {
                        if (data.IsSnappedLeft)
                        {
                            deltaX = -tempWidthInc;
                            data.IsSnappedLeft = false;
                        }
                        else if (!data.IsSnappedRight)
                        {
                            Double closestLeftSnapX = VerticalSnapCoordinates.Where(o => Math.Round(AssociatedObject.AbsoluteX) < Math.Round(o)).DefaultIfEmpty(Double.NaN).First();
                            Double prevSnapX = VerticalSnapCoordinates.Where(o => o < closestLeftSnapX).DefaultIfEmpty(Double.NaN).Last();

                            if (AssociatedObject.AbsoluteX > closestLeftSnapX - SnapStrength * (closestLeftSnapX - prevSnapX))
                            {
                                data.IsSnappedRight = true;
                                data.IsSnappedLeft = false;
                                deltaX = AssociatedObject.AbsoluteX - closestLeftSnapX;
                                tempWidthInc = deltaX;
                                tempSnapPoint = currentMousePositionRelativeToParent;
                            }
                        }
                        else if (currentMousePositionRelativeToParent.X - tempSnapPoint.X >= Math.Abs(tempWidthInc))
                            data.IsSnappedRight = false;
                        else
                            deltaX = 0;
                    }

                    // Growing while the pointer moves up, which means the top edge moves out. The
                    // top edge snaps to the last guide above it when it is within SnapStrength of
                    // the gap; for example, guides [0, 100], top at 30 and strength 0.5 give
                    // threshold 50 and deltaY 30.
                    if (deltaY > 0 && currentMousePositionRelativeToParent.Y < lastMousePositionRelativeToParent.Y)
                    {
                        if (data.IsSnappedBottom)
                        {
                            deltaY = -tempHeightInc;
                            data.IsSnappedBottom = false;
                        }
                        else if (!data.IsSnappedTop)
                        {
                            Double closestHightY = HorizontalSnapCoordinates.Where(o => Math.Round(o) < Math.Round(AssociatedObject.AbsoluteY)).DefaultIfEmpty(Double.NaN).Last();
                            Double nextY = HorizontalSnapCoordinates.Where(o => o > closestHightY).DefaultIfEmpty(Double.NaN).First();

                            if (AssociatedObject.AbsoluteY < closestHightY + SnapStrength * (nextY - closestHightY))
                            {
                                data.IsSnappedTop = true;
                                data.IsSnappedBottom = false;
                                deltaY = AssociatedObject.AbsoluteY - closestHightY;
                                tempHeightInc = deltaY;
                                tempSnapPoint = currentMousePositionRelativeToParent;
                            }
                        }
                        else if (tempSnapPoint.Y - currentMousePositionRelativeToParent.Y >= tempHeightInc)
                            data.IsSnappedTop = false;
                        else
                            deltaY = 0;
                    }

                    // Growing while the pointer moves down, which means the bottom edge moves out.
                    // The bottom edge snaps to the first guide below it once it is past the
                    // threshold; for example, guides [100, 200], bottom at 170 and strength 0.5
                    // give threshold 150 and deltaY 30.
                    if (deltaY > 0 && currentMousePositionRelativeToParent.Y > lastMousePositionRelativeToParent.Y)
                    {
                        if (data.IsSnappedTop)
                        {
                            deltaY = -tempHeightInc;
                            data.IsSnappedTop = false;
                        }
                        else if (!data.IsSnappedBottom)
                        {
                            Double closestBottomY = HorizontalSnapCoordinates.Where(o => Math.Round(AssociatedObject.AbsoluteY + AssociatedObject.Height) < Math.Round(o)).DefaultIfEmpty(Double.NaN).First();
                            Double prevY = HorizontalSnapCoordinates.Where(o => o < closestBottomY).DefaultIfEmpty(Double.NaN).Last();

                            if (AssociatedObject.AbsoluteY + AssociatedObject.Height > closestBottomY - SnapStrength * (closestBottomY - prevY))
                            {
                                data.IsSnappedBottom = true;
                                data.IsSnappedTop = false;
                                deltaY = closestBottomY - AssociatedObject.AbsoluteY - AssociatedObject.Height;
                                tempHeightInc = deltaY;
                                tempSnapPoint = currentMousePositionRelativeToParent;
                            }
                        }
                        else if (currentMousePositionRelativeToParent.Y - tempSnapPoint.Y >= tempHeightInc)
                            data.IsSnappedBottom = false;
                        else
                            deltaY = 0;
                    }

                    // Shrinking while the pointer moves down, which means the top edge moves in.
                    // The top edge snaps to the first guide after it, giving a negative deltaY
                    // equal to top minus guide.
                    if (deltaY < 0 && currentMousePositionRelativeToParent.Y > lastMousePositionRelativeToParent.Y)
                    {
                        if (data.IsSnappedTop)
                        {
                            deltaY = -tempHeightInc;
                            data.IsSnappedTop = false;
                        }
                        else if (!data.IsSnappedBottom)
                        {
                            Double closestBottomY = HorizontalSnapCoordinates.Where(o => Math.Round(AssociatedObject.AbsoluteY) < Math.Round(o)).DefaultIfEmpty(Double.NaN).First();
                            Double prevY = HorizontalSnapCoordinates.Where(o => o < closestBottomY).DefaultIfEmpty(Double.NaN).Last();

                            if (AssociatedObject.AbsoluteY > closestBottomY - SnapStrength * (closestBottomY - prevY))
                            {
                                data.IsSnappedBottom = true;
                                data.IsSnappedTop = false;
                                deltaY = AssociatedObject.AbsoluteY - closestBottomY;
                                tempHeightInc = deltaY;
                                tempSnapPoint = currentMousePositionRelativeToParent;
                            }
                        }
                        else if (currentMousePositionRelativeToParent.Y - tempSnapPoint.Y >= Math.Abs(tempHeightInc))
                            data.IsSnappedBottom = false;
                        else
                            deltaY = 0;
                    }

                    // Shrinking while the pointer moves up, which means the bottom edge moves in.
                    // The bottom edge snaps to the last guide above it, giving a negative deltaY
                    // equal to guide minus bottom.
                    if (deltaY < 0 && currentMousePositionRelativeToParent.Y < lastMousePositionRelativeToParent.Y)
                    {
                        if (data.IsSnappedBottom)
                        {
                            deltaY = -tempHeightInc;
                            data.IsSnappedBottom = false;
                        }
                        else if (!data.IsSnappedTop)
                        {
                            Double closestHightY = HorizontalSnapCoordinates.Where(o => Math.Round(o) < Math.Round(AssociatedObject.AbsoluteY + AssociatedObject.Height)).DefaultIfEmpty(Double.NaN).Last();
                            Double nextY = HorizontalSnapCoordinates.Where(o => o > closestHightY).DefaultIfEmpty(Double.NaN).First();

                            if (AssociatedObject.AbsoluteY + AssociatedObject.Height < closestHightY + SnapStrength * (nextY - closestHightY))
                            {
                                data.IsSnappedTop = true;
                                data.IsSnappedBottom = false;
                                deltaY = closestHightY - AssociatedObject.AbsoluteY - AssociatedObject.Height;
                                tempHeightInc = deltaY;
                                tempSnapPoint = currentMousePositionRelativeToParent;
                            }
                        }
                        else if (tempSnapPoint.Y - currentMousePositionRelativeToParent.Y >= Math.Abs(tempHeightInc))
                            data.IsSnappedTop = false;
                        else
                            deltaY = 0;
                    }

                    // Advanced only inside the snapping branch, so direction tests always compare
                    // consecutive snapped-mode moves.
                    lastMousePositionRelativeToParent = currentMousePositionRelativeToParent;
                }

                // The equality test matches Shift alone, not Shift combined with other modifiers.
                // The larger change drives the other through Proportion; for example, with
                // Proportion 2, deltaX 10 and deltaY 3 give deltaY 5, while deltaY 8 and deltaX 3
                // give deltaX 16.
                if (Keyboard.Modifiers == ModifierKeys.Shift || AlwaysResizeProportionally)
                {
                    if (Math.Abs(deltaX) > Math.Abs(deltaY))
                    {
                        deltaY = deltaX / AssociatedObject.Proportion;
                    }
                    else
                    {
                        deltaX = deltaY * AssociatedObject.Proportion;
                    }
                }

                // Check if the potential new width or new height are legal or not (outside the max or min range).
                if (MinWidth > mainGrid.Width + deltaX)
                    deltaX = MinWidth - mainGrid.Width;
                else if(mainGrid.Width + deltaX > MaxWidth)
                    deltaX = MaxWidth - mainGrid.Width;

                // Like the width check above: the delta is cut so the result lands exactly on the
                // limit; for example, MinHeight 50, height 60 and deltaY -20 give deltaY -10.
                if (MinHeight > mainGrid.Height + deltaY)
                    deltaY = MinHeight - mainGrid.Height;
                else if(mainGrid.Height + deltaY > MaxHeight)
                    deltaY = MaxHeight - mainGrid.Height;

                // Applies the change only when something is left after snapping and clamping. The
                // offset math is the same as in UpdateSize, but with this thumb's sign data, so
                // the side opposite the dragged thumb stays put at angle 0.
                if (deltaX != 0 || deltaY != 0)
                {
                    var dHW = deltaX / 2;
                    var dHH = deltaY / 2;

                    Point ptInverse = new Point(data.HSignInverse * dHW, data.VSignInverse * dHH);
                    Point changeTranslate = rotateTransform.Inverse.Transform(ptInverse);
                    Double inverseDeltaX = changeTranslate.X - dHW;
                    Double inverseDeltaY = changeTranslate.Y + dHH;

                    mainGrid.Width += deltaX;
                    mainGrid.Height += deltaY;

                    translateTransform.X += inverseDeltaX;
                    translateTransform.Y -= inverseDeltaY;

                    // Any RotateBehavior on the item is told its size and receives the same
                    // offset, with Y negated to match translateTransform.Y.
                    var rotateBehavior =
                        Interaction.GetBehaviors(AssociatedObject).Where(o => o is RotateBehavior).FirstOrDefault() as RotateBehavior;

                    if (rotateBehavior != null)
                    {
                        rotateBehavior.UpdateSize(AssociatedObject.Width, AssociatedObject.Height);
                        rotateBehavior.UpdatePosition(inverseDeltaX, -inverseDeltaY);
                    }

                    if (AssociatedObject != null)
                    {
                        AssociatedObject.Width = mainGrid.Width;
                        AssociatedObject.Height = mainGrid.Height;

                        // The canvas position is moved by the same offset as the overlay
                        // transform, and X/Y are then read back from the canvas so the item's
                        // model matches where it is drawn.
                        Canvas.SetLeft(AssociatedObject, Canvas.GetLeft(AssociatedObject) + inverseDeltaX);
                        Canvas.SetTop(AssociatedObject, Canvas.GetTop(AssociatedObject) - inverseDeltaY);
                        AssociatedObject.X = Canvas.GetLeft(AssociatedObject);
                        AssociatedObject.Y = Canvas.GetTop(AssociatedObject);
                    }

                    // Inform framed item to adopt.
                    if (AssociatedObject != null && AssociatedObject.Core.FramedItem != null)
                    {
                        var imageFrameBehavior =
                            Interaction.GetBehaviors(AssociatedObject.Core.FramedItem).Where(o => o is ImageFrameBehavior).FirstOrDefault() as
                            ImageFrameBehavior;

                        if (imageFrameBehavior != null)
                        {
                            // Only left-side and top-side thumbs move the framed item, by the
                            // width or height change respectively, so its content follows the
                            // moving edge.
                            if (data == dragData[resizeLeft] || data == dragData[resizeTopLeft] || data == dragData[resizeBottomLeft])
                                imageFrameBehavior.UpdatePosition(deltaX, 0, false);

                            if (data == dragData[resizeTop] || data == dragData[resizeTopRight] || data == dragData[resizeTopLeft])
                                imageFrameBehavior.UpdatePosition(0, deltaY, false);
                        }
                    }
                }
            }

            // Updated on every move, dragging or not, so the next delta is always measured from
            // the previous event.
            lastMousePosRelativeToThis = mousePosRelativeToThis;
        }

        #endregion

        #region Cursors

        /// <summary>
        /// Hides the glyph and detaches its translate transform, which turns UpdateCursorPos into a
        /// no-op until ShowCursor runs again.
        /// </summary>
        private void HideAllCursors()
        {
            pathSize.Visibility = Visibility.Collapsed;

            currentCursorData.Translate = null;
        }

        /// <summary>
        /// Resets any previous glyph, then sets the glyph's angle to the base angle plus the item's
        /// angle. For example, the left thumb's 0 on an item at 30 degrees draws the glyph at 30.
        /// Finally the glyph is moved to the pointer.
        /// </summary>
        private void ShowCursor(Point pos, Double angle)
        {
            HideAllCursors();

            currentCursorData.InitAngle = angle;

            pathSize.Visibility = Visibility.Visible;

            currentCursorData.Rotate = pathSizeRotate;
            currentCursorData.Translate = pathSizeTranslate;
            UpdateCursorAngle();

            UpdateCursorPos(pos);
        }

        /// <summary>
        /// Rotate is assigned only in ShowCursor, so this must not run before the first ShowCursor
        /// call.
        /// </summary>
        private void UpdateCursorAngle()
        {
            currentCursorData.Rotate.Angle = currentCursorData.InitAngle + AssociatedObject.Angle;
        }

        private void UpdateCursorPos(Point pos)
        {
            UpdateCursorPos(pos.X, pos.Y);
        }

        private void UpdateCursorPos(Double x, Double y)
        {
            if (currentCursorData.Translate == null)
                return;

            currentCursorData.Translate.X = x;
            currentCursorData.Translate.Y = y;
        }

        #endregion

        #region Rotator Adorner

        /// <summary>
        /// Signs the half-width and half-height by the RotateIsLeft/RotateIsTop flags and returns
        /// Math.Atan2(dX, dY) - π in radians, with dX as the first argument. For example,
        /// half-sizes 100 and 50 with both flags true give atan2(100, 50) ≈ 1.107, so the result is
        /// ≈ -2.034.
        /// </summary>
        private Double GetRotateAdornerAngle(DragData data, Double centerX, Double centerY)
        {
            Double dX;
            Double dY;

            if (data.RotateIsLeft)
                dX = centerX;
            else
                dX = -centerX;

            if (data.RotateIsTop)
                dY = centerY;
            else
                dY = -centerY;

            return Math.Atan2(dX, dY) - Math.PI;
        }

        #endregion
    }
}
