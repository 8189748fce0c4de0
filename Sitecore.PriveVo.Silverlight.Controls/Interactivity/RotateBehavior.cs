/*
 * Adds a rotation adorner to a web editor item. On attach it loads a grid from RotationGrid.xaml,
 * places it on the item's canvas and syncs the grid's rotate and translate transforms with the
 * item's angle and position. Dragging any of the four corner thumbs turns the item so the grabbed
 * corner follows the pointer, writes the angle back normalized to 0–359, records one undo step per
 * drag and calls the item's Update when the drag ends. While a thumb is hovered or dragged, the
 * system cursor is hidden and a rotate-arrow path is drawn at the pointer instead, turned to match
 * the corner and the current angle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Shapes;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;
using Sitecore.PriveVo.Silverlight.Controls.Interactivity.HelperClasses;

namespace Sitecore.PriveVo.Silverlight.Controls.Interactivity
{
  public class RotateBehavior : Behavior<WebEditorItem>
  {
    #region Fields

    /// <summary>
    /// Changes go through AngleChanged, which copies the value into the adorner's and the cursor's
    /// rotate transforms.
    /// </summary>
    public static readonly DependencyProperty AngleProperty =
      DependencyProperty.Register("Angle", typeof(int), typeof(RotateBehavior), new PropertyMetadata(0, AngleChanged));

    private readonly bool hideRotateThumbs;
    /// <summary>
    /// Per-thumb settings keyed by the thumb; ThumbDragStarted stores the corner's offset angle in
    /// the entry and ThumbMouseMove reads it back.
    /// </summary>
    private readonly Dictionary<Thumb, DragData> dragData = new Dictionary<Thumb, DragData>();

    private RotateTransform rotateTransform;
    private TranslateTransform translateTransform;

    /// <summary>
    /// Shared by all thumbs and holds the transforms the cursor path uses; Translate is null while
    /// the cursor is hidden, which makes UpdateCursorPos do nothing.
    /// </summary>
    private readonly CursorData currentCursorData = new CursorData();

    /// <summary>
    /// Pointer position in mainGrid coordinates, refreshed on every move over a thumb.
    /// </summary>
    private Point mousePosRelativeToThis;
    private Path pathRotate;
    private RotateTransform pathRotateRotateTransform;
    private TranslateTransform pathRotateTranslateTransform;
    private Grid mainGrid;
    private Thumb draggedThumb;

    private Thumb rotateTopLeft;
    private Thumb rotateBottomRight;
    private Thumb rotateBottomLeft;
    private Thumb rotateTopRight;
    /// <summary>
    /// Set on the first mouse move of a drag and cleared on completion, so a drag yields at most
    /// one undo step and a click without movement yields none.
    /// </summary>
    private bool undoRedoAdded;

    #endregion

    #region Constructor

    public RotateBehavior(bool hideRotateThumbs)
    {
      this.hideRotateThumbs = hideRotateThumbs;
    }

    #endregion

    #region Public properties

    public int Angle
    {
      get { return (int)GetValue(AngleProperty); }
      set { SetValue(AngleProperty, value); }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Only valid after OnAttached, since the transforms and grid are created there; shifts the
    /// adorner by the same delta as the item.
    /// </summary>
    public void UpdatePosition(double deltaX, double deltaY)
    {
      this.translateTransform.X += deltaX;
      this.translateTransform.Y += deltaY;
    }

    public void UpdateSize(double width, double height)
    {
      this.mainGrid.Width = width;
      this.mainGrid.Height = height;
    }

    #endregion

    #region Behavior overrides

    protected override void OnAttached()
    {
      this.mainGrid = new Grid();

      // The component URI is built from this assembly's short name, so the XAML path resolves
      // within the executing assembly.
      var assemblyName = new AssemblyName(Assembly.GetExecutingAssembly().FullName);
      Application.LoadComponent(this.mainGrid, new Uri(String.Format("/{0};component/Interactivity/RotationGrid.xaml", assemblyName.Name), UriKind.Relative));
      this.pathRotate = (Path)this.mainGrid.FindName("pathRotate");
      this.pathRotateRotateTransform = (RotateTransform)this.mainGrid.FindName("pathRotateRotate");
      this.pathRotateTranslateTransform = (TranslateTransform)this.mainGrid.FindName("pathRotateTranslate");

      this.rotateTopLeft = (Thumb)this.mainGrid.FindName("rotateTopLeft");
      this.rotateTopLeft.MouseMove += ThumbMouseMove;
      this.rotateTopLeft.MouseEnter += ThumbMouseEnter;
      this.rotateTopLeft.MouseLeave += ThumbMouseLeave;
      this.rotateTopLeft.DragStarted += ThumbDragStarted;
      this.rotateTopLeft.DragCompleted += ThumbDragCompleted;
      this.rotateBottomLeft = (Thumb)this.mainGrid.FindName("rotateBottomLeft");
      this.rotateBottomLeft.MouseMove += ThumbMouseMove;
      this.rotateBottomLeft.MouseEnter += ThumbMouseEnter;
      this.rotateBottomLeft.MouseLeave += ThumbMouseLeave;
      this.rotateBottomLeft.DragStarted += ThumbDragStarted;
      this.rotateBottomLeft.DragCompleted += ThumbDragCompleted;
      this.rotateTopRight = (Thumb)this.mainGrid.FindName("rotateTopRight");
      this.rotateTopRight.MouseMove += ThumbMouseMove;
      this.rotateTopRight.MouseEnter += ThumbMouseEnter;
      this.rotateTopRight.MouseLeave += ThumbMouseLeave;
      this.rotateTopRight.DragStarted += ThumbDragStarted;
      this.rotateTopRight.DragCompleted += ThumbDragCompleted;
      this.rotateBottomRight = (Thumb)this.mainGrid.FindName("rotateBottomRight");
      this.rotateBottomRight.MouseMove += ThumbMouseMove;
      this.rotateBottomRight.MouseEnter += ThumbMouseEnter;
      this.rotateBottomRight.MouseLeave += ThumbMouseLeave;
      this.rotateBottomRight.DragStarted += ThumbDragStarted;
      this.rotateBottomRight.DragCompleted += ThumbDragCompleted;

      // CursorAngle is the base turn of the arrow path for that corner; the Left and Top flags
      // pick the signs of the corner's offset from the center in GetRotateAdornerAngle.
      this.dragData.Add(this.rotateTopLeft, new DragData { CursorAngle = 0, RotateIsLeft = true, RotateIsTop = true });
      this.dragData.Add(this.rotateTopRight, new DragData { CursorAngle = 90, RotateIsLeft = false, RotateIsTop = true });
      this.dragData.Add(this.rotateBottomLeft, new DragData { CursorAngle = 270, RotateIsLeft = true, RotateIsTop = false });
      this.dragData.Add(this.rotateBottomRight, new DragData { CursorAngle = 180, RotateIsLeft = false, RotateIsTop = false });

      if (this.hideRotateThumbs)
        this.rotateTopLeft.Visibility = this.rotateBottomLeft.Visibility = this.rotateTopRight.Visibility = this.rotateBottomRight.Visibility = Visibility.Collapsed;
      else
        this.rotateTopLeft.Visibility = this.rotateBottomLeft.Visibility = this.rotateTopRight.Visibility = this.rotateBottomRight.Visibility = Visibility.Visible;

      this.rotateTransform = (RotateTransform)this.mainGrid.FindName("rotateTransform");
      this.rotateTransform.Angle = this.AssociatedObject.Angle; 

      this.translateTransform = (TranslateTransform)this.mainGrid.FindName("translateTransform");
      this.translateTransform.X = this.AssociatedObject.X;
      this.translateTransform.Y = this.AssociatedObject.Y;

      // Setting the dependency property also runs AngleChanged, which now finds both rotate
      // transforms assigned.
      Angle = this.AssociatedObject.Angle;
      this.mainGrid.Width = this.AssociatedObject.Width;
      this.mainGrid.Height = this.AssociatedObject.Height;

      // The adorner sits in the canvas container beside the item, not inside it, so its position
      // and size follow the item only through its own transforms and UpdatePosition and
      // UpdateSize.
      AssociatedObject.ParentContainer.CanvasContainer.Children.Add(this.mainGrid);
    }

    protected override void OnDetaching()
    {
      this.rotateTopLeft.MouseMove -= ThumbMouseMove;
      this.rotateTopLeft.MouseEnter -= ThumbMouseEnter;
      this.rotateTopLeft.MouseLeave -= ThumbMouseLeave;
      this.rotateTopLeft.DragStarted -= ThumbDragStarted;
      this.rotateTopLeft.DragCompleted -= ThumbDragCompleted;
      this.rotateBottomLeft.MouseMove -= ThumbMouseMove;
      this.rotateBottomLeft.MouseEnter -= ThumbMouseEnter;
      this.rotateBottomLeft.MouseLeave -= ThumbMouseLeave;
      this.rotateBottomLeft.DragStarted -= ThumbDragStarted;
      this.rotateBottomLeft.DragCompleted -= ThumbDragCompleted;
      this.rotateTopRight.MouseMove -= ThumbMouseMove;
      this.rotateTopRight.MouseEnter -= ThumbMouseEnter;
      this.rotateTopRight.MouseLeave -= ThumbMouseLeave;
      this.rotateTopRight.DragStarted -= ThumbDragStarted;
      this.rotateTopRight.DragCompleted -= ThumbDragCompleted;
      this.rotateBottomRight.MouseMove -= ThumbMouseMove;
      this.rotateBottomRight.MouseEnter -= ThumbMouseEnter;
      this.rotateBottomRight.MouseLeave -= ThumbMouseLeave;
      this.rotateBottomRight.DragStarted -= ThumbDragStarted;
      this.rotateBottomRight.DragCompleted -= ThumbDragCompleted;

      AssociatedObject.ParentContainer.CanvasContainer.Children.Remove(this.mainGrid);
      this.mainGrid = null;
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Either transform can still be null when Angle changes before OnAttached, so each one is
    /// checked separately; the new value arrives as a boxed int.
    /// </summary>
    private static void AngleChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
    {
      var rotationBehavior = d as RotateBehavior;
      if (rotationBehavior == null) return;

      if (rotationBehavior.rotateTransform != null)
        rotationBehavior.rotateTransform.Angle = int.Parse(args.NewValue.ToString());

      if (rotationBehavior.pathRotateRotateTransform != null)
        rotationBehavior.pathRotateRotateTransform.Angle = int.Parse(args.NewValue.ToString());
    }

    private void ThumbDragCompleted(object sender, DragCompletedEventArgs e)
    {
      // Hides the arrow path even if the pointer is still over the thumb; the next ThumbMouseMove
      // finds pathRotate collapsed and shows it again.
      HideAllCursors();
      this.draggedThumb.Cursor = Cursors.Arrow;
      this.draggedThumb = null;
      this.undoRedoAdded = false;

      if (AssociatedObject != null)
        AssociatedObject.Update();
    }

    private void ThumbDragStarted(object sender, DragStartedEventArgs e)
    {
      this.draggedThumb = (Thumb)sender;

      // Moves the drag start offsets into the item's local frame by subtracting its canvas
      // position and undoing the current rotation.
      var mousePosInCanvas = this.rotateTransform.Inverse.Transform(new Point(e.HorizontalOffset - Canvas.GetLeft(AssociatedObject), e.VerticalOffset - Canvas.GetTop(AssociatedObject)));
      mousePosRelativeToThis.X = mousePosInCanvas.X;
      mousePosRelativeToThis.Y = mousePosInCanvas.Y;

      var data = this.dragData[this.draggedThumb];
      // The corner's offset angle is computed once per drag from the item's half-size.
      data.RotateAdornerAngleRad = GetRotateAdornerAngle(data, AssociatedObject.Width / 2, AssociatedObject.Height / 2);
    }

    private void ThumbMouseLeave(object sender, MouseEventArgs e)
    {
      // During a drag the pointer may leave the thumb, so the cursor stays visible until
      // ThumbDragCompleted.
      if (draggedThumb == null) HideAllCursors();
    }

    private void ThumbMouseEnter(object sender, MouseEventArgs e)
    {
      var thumb = (Thumb)sender;
      var data = this.dragData[thumb];
      ShowCursor(e.GetPosition(this.mainGrid), data.CursorAngle);
      thumb.Cursor = Cursors.None;
    }


    private void ThumbMouseMove(object sender, MouseEventArgs e)
    {
      // Reset on every move because ThumbDragCompleted restores the arrow cursor.
      var thumb = (Thumb)sender; thumb.Cursor = Cursors.None;
      mousePosRelativeToThis = e.GetPosition(this.mainGrid);

      if (this.pathRotate.Visibility == Visibility.Collapsed)
      {
        var data = this.dragData[thumb];
        ShowCursor(mousePosRelativeToThis, data.CursorAngle);
      }

      UpdateCursorPos(mousePosRelativeToThis);

      if (this.draggedThumb != null)
      {
        //Avoiding duplication of undo actions in the single drag complete drag event
        if (!this.undoRedoAdded)
        {
          AssociatedObject.MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Rotate);
          this.undoRedoAdded = true;
        }
        var objCenter = new Point(translateTransform.X + AssociatedObject.Width / 2, translateTransform.Y + AssociatedObject.Height / 2);

        DragData data = this.dragData[this.draggedThumb];

        // Angle from the item center to the pointer plus the grabbed corner's offset, rounded to
        // whole degrees and left unbounded. Example: 100×60 item, center (50,30), pointer (0,30),
        // top-left thumb: Atan2(50,0) = 90°, offset ≈ -121°, so Angle = -31.
        Angle = (int)Math.Round(DegFromRad(Math.Atan2(objCenter.X - mousePosRelativeToThis.X, -objCenter.Y + mousePosRelativeToThis.Y) + data.RotateAdornerAngleRad));
        //limit to 360, but show real angle when using binding. 
        AssociatedObject.Angle = (360 + Angle%360)%360;


        UpdateCursorAngle();


        // When the item has a framed item that carries an ImageFrameBehavior, that behavior is
        // asked to update with a zero offset after every angle change.
        if (AssociatedObject.Core.FramedItem != null)
        {
          var frameRotationBehavior = (ImageFrameBehavior)Interaction.GetBehaviors(AssociatedObject.Core.FramedItem).FirstOrDefault(o => o is ImageFrameBehavior);
          if (frameRotationBehavior != null)
            frameRotationBehavior.UpdatePosition(0.0, 0.0, false);
        }
      }
    }

    private void HideAllCursors()
    {
      this.pathRotate.Visibility = Visibility.Collapsed;

      // A null Translate marks the cursor as hidden and makes UpdateCursorPos skip.
      this.currentCursorData.Translate = null;
    }

    private void ShowCursor(Point pos, double angle)
    {
      HideAllCursors();

      // InitAngle is the per-corner base turn from DragData; UpdateCursorAngle adds the current
      // Angle to it.
      this.currentCursorData.InitAngle = angle;
      this.pathRotate.Visibility = Visibility.Visible;
      this.currentCursorData.Rotate = this.pathRotateRotateTransform;
      this.currentCursorData.Translate = this.pathRotateTranslateTransform;

      UpdateCursorAngle();
      UpdateCursorPos(pos);
    }

    private void UpdateCursorAngle()
    {
      this.currentCursorData.Rotate.Angle = this.currentCursorData.InitAngle + Angle;
    }
     
    private void UpdateCursorPos(Point pos)
    {
      UpdateCursorPos(pos.X, pos.Y);
    }

    private void UpdateCursorPos(double x, double y)
    {
      if (this.currentCursorData.Translate == null) return;
      this.currentCursorData.Translate.X = x;
      this.currentCursorData.Translate.Y = y;
    }

    /// <summary>
    /// Returns, in radians, the corner's angle from the center shifted by π. Example for a 100×60
    /// item: top-left gives Atan2(50,30) ≈ 1.030, minus π ≈ -2.111 rad (about -121°); bottom-right
    /// gives Atan2(-50,-30) ≈ -2.111, minus π ≈ -5.253 rad.
    /// </summary>
    private double GetRotateAdornerAngle(DragData data, double centerX, double centerY)
    {
      var rotateAdornerX = data.RotateIsLeft ? centerX : -centerX;
      var rotateAdornerY = data.RotateIsTop ? centerY : -centerY;
      var res = Math.Atan2(rotateAdornerX, rotateAdornerY) - Math.PI;

      return res;
    }

    private double DegFromRad(double angle)
    {
      return angle * 180 / Math.PI;
    }

    #endregion
  }
}
