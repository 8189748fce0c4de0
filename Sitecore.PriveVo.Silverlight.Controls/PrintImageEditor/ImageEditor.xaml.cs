/*
 * Shows an image in a Silverlight control and lets the user zoom, rotate, flip, resize and crop
 * it. The four-argument constructor loads the same picture into imgMain and imgClip and creates a
 * Core whose ToolChanged event turns crop selection on or off. A selection is held as two canvas
 * points, startCropPosition and currentMousePosition. CalculateStartEndCropPositions maps these
 * points into the image's unrotated, unflipped frame, and CalculateCrop turns them into a Crop
 * model. Crop renders the selected pixels into a WriteableBitmap and raises ImageCropped with
 * undo/redo data, and SetCroppedImage puts such a bitmap back later.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI.TreeView;
using Sitecore.PriveVo.SkinManagement;
using Sitecore.PriveVo.Silverlight.Controls.Converters;
using Sitecore.PriveVo.Silverlight.Controls.PrintImageEditor.Common;

namespace Sitecore.PriveVo.Silverlight.Controls.PrintImageEditor
{
  public partial class ImageEditor : UserControl
  {
    #region Delegates
    /// <summary>
    /// Raised with -1, 0 or 1 by the mouse wheel handler while Ctrl is held, following the sign of
    /// the wheel delta.
    /// </summary>
    public delegate void ScrollZoom(sbyte zoomChange);

    /// <summary>
    /// Receives the selection size in the image's unrotated orientation, so on quarter turns the
    /// on-screen width and height arrive swapped.
    /// </summary>
    public delegate void OnImageDragCompleted(int cropWidth, int cropHeight);

    public delegate void OnImageCropped(Models.ImageOperations.Crop crop, CropUndoRedoValues cropUndoRedoValues);
    #endregion

    #region Events
    public event ScrollZoom EngageScrollZoom;

    public event OnImageDragCompleted ImageDragCompleted;

    public event OnImageCropped ImageCropped;
    #endregion

    #region Public Properties
    /// <summary>
    /// Image width in its unrotated orientation; Rotate swaps it with the height, and Resize, Crop,
    /// SetCroppedImage and the image-loaded handler overwrite it.
    /// </summary>
    public double CurrentSizeWidth
    {
      get { return this.currentSizeWidth; }
      set { this.currentSizeWidth = value; }
    }

    public double CurrentSizeHeight
    {
      get { return this.currentSizeHeight; }
      set { this.currentSizeHeight = value; }
    }

    public int ZoomSliderPosition { get; set; }

    /// <summary>
    /// Selection rectangle in canvas coordinates with whole-pixel values, or Rect.Empty when there
    /// is no selection; Crop does nothing while it is empty.
    /// </summary>
    public Rect ImageClip { get; set; }

    public Core MainCore { get; set; }

    /// <summary>
    /// When true, choosing the crop tool places a centred CropWidth by CropHeight box instead of
    /// enabling drag selection.
    /// </summary>
    public bool CropFixed { get; set; }
    public double CropWidth { get; set; }
    public double CropHeight { get; set; }
    #endregion

    #region Private Variables

    /// <summary>
    /// Supplies the canvas dimensions when the image finishes loading.
    /// </summary>
    private readonly ImageTreeNode imageNode;
    /// <summary>
    /// Opens a 200 ms window after a press; a second press inside that window counts as a double
    /// click and runs Crop.
    /// </summary>
    private readonly DispatcherTimer doubleClickTimer;

    /// <summary>
    /// Rotation in degrees, changed in steps of 90 and never wrapped, so it can reach values such
    /// as -450; the checks use angle % 360, which keeps the sign in C#.
    /// </summary>
    private int angle;

    /// <summary>
    /// Anchor of the selection in canvas coordinates; currentMousePosition is the opposite corner
    /// and is not clamped to the canvas.
    /// </summary>
    private Point startCropPosition;
    /// <summary>
    /// The same two corners mapped into the image's unrotated, unflipped frame; CalculateCrop reads
    /// them only to decide drag direction and origin.
    /// </summary>
    private Point startCropPositionInNewCoordinates;
    private Point endCropPositionInNewCoordinates;
    private Point currentMousePosition;

    private double currentSizeWidth;
    private double currentSizeHeight;
    private int tempSize;
    #endregion

    #region Constructors
    /// <summary>
    /// Leaves imageNode, the double-click timer and MainCore unset; only the four-argument
    /// constructor prepares the editor for cropping.
    /// </summary>
    public ImageEditor()
    {
      this.InitializeComponent();

      this.SetStyles();
    }

    public ImageEditor(ImageTreeNode image, bool cropFixed, double cropWidth, double cropHeight)
    {
      this.InitializeComponent();

      this.SetStyles();

      this.imageNode = image;
      this.CropFixed = cropFixed;
      this.CropWidth = cropWidth;
      this.CropHeight = cropHeight;

      this.doubleClickTimer = new DispatcherTimer();
      this.doubleClickTimer.Interval = TimeSpan.FromMilliseconds(200);
      this.doubleClickTimer.Tick += this.DoubleClickTimerTick;

      // The editor starts with no selection, so Crop stays inert until a selection exists.
      this.ImageClip = Rect.Empty;

      // With a null image, no Core is created and no source is loaded, so tool changes never reach
      // this control.
      if (image != null)
      {
        this.MainCore = new Core(this);
        this.MainCore.ToolChanged += this.MainCoreToolChanged;

        // Both images get their own BitmapImage from the converted address, and IgnoreImageCache
        // forces a fresh load. imgMain is dimmed during selection while imgClip is clipped to the
        // selection, so the selected area shows at full opacity.
        var converter = new ImageSourceConverter();
        imgMain.Source = new BitmapImage(new Uri(converter.Convert(image, null, null, null).ToString()))
                           {
                             CreateOptions = BitmapCreateOptions.IgnoreImageCache
                           };

        imgClip.Source = new BitmapImage(new Uri(converter.Convert(image, null, null, null).ToString()))
                           {
                             CreateOptions = BitmapCreateOptions.IgnoreImageCache
                           };
      }
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Width and height are given in the image's unrotated orientation; the rectangle is recomputed
    /// first so that ClipImage reads its new bounds.
    /// </summary>
    public void ResizeCropSelection(int width, int height)
    {
      this.SetClipRectangleAfterResizeCropSelection(width, height);
      this.ClipImage();
    }

    public void ChangeZoomFactor(double zoomFactor)
    {
      this.CanvasScaleZoom.ScaleX = zoomFactor;
      this.CanvasScaleZoom.ScaleY = zoomFactor;

      // Applying the layout transform first updates the scroll extents, so the following offsets
      // centre the view on the zoomed content.
      this.cnvMainTrans.ApplyLayoutTransform();

      this.scrMainScroll.ScrollToHorizontalOffset(this.scrMainScroll.ScrollableWidth / 2);
      this.scrMainScroll.ScrollToVerticalOffset(this.scrMainScroll.ScrollableHeight / 2);
    }

    /// <summary>
    /// Rotate changes the angle by 90 degrees and swaps the stored width and height; in the swap
    /// the width is rounded to a whole number through tempSize.
    /// </summary>
    public void Rotate(RotateDirection rotationDirection)
    {
      switch (rotationDirection)
      {
        case RotateDirection.Left:
          {
            this.angle -= 90;
            break;
          }

        case RotateDirection.Right:
          {
            this.angle += 90;
            break;
          }
      }

      this.tempSize = (int)Math.Round(this.currentSizeWidth);
      this.currentSizeWidth = this.currentSizeHeight;
      this.currentSizeHeight = this.tempSize;

      // Receives the unwrapped angle, so four left turns give -360.
      this.CanvasRotate.Angle = angle;

      this.cnvMainTrans.ApplyLayoutTransform();
    }
    /// <summary>
    /// Flip negates the scale on one axis, so flipping twice restores the image; the crop mapping
    /// later tests for a scale of exactly -1.
    /// </summary>
    public void Flip(FlipDirection flipDirection)
    {
      switch (flipDirection)
      {
        case FlipDirection.Horizontal:
          {
            this.CanvasScale.ScaleX = -this.CanvasScale.ScaleX;

            break;
          }

        case FlipDirection.Vertical:
          {
            this.CanvasScale.ScaleY = -this.CanvasScale.ScaleY;

            break;
          }
      }

      this.cnvMainTrans.ApplyLayoutTransform();
    }

    /// <summary>
    /// Resize removes the rotation, sets the canvas size and then applies the rotation again. For
    /// odd quarter turns the canvas gets the sizes swapped: angle -270 gives -3 % 2 = -1, which
    /// swaps, while 180 gives 0, which does not.
    /// </summary>
    public void Resize(int width, int height)
    {
      this.CanvasRotate.Angle = 0;

      this.cnvMainTrans.ApplyLayoutTransform();

      if ((angle / 90 % 2) != 0)
      {
        this.cnvMain.Height = width;
        this.cnvMain.Width = height;
      }
      else
      {
        this.cnvMain.Height = height;
        this.cnvMain.Width = width;
      }

      // The stored size stays in unrotated orientation whatever the angle.
      this.currentSizeWidth = width;
      this.currentSizeHeight = height;

      this.CanvasRotate.Angle = angle;

      this.cnvMainTrans.ApplyLayoutTransform();
    }

    public void Crop()
    {
      if (!ImageClip.IsEmpty)
      {
        // The bitmap is sized to the selection, and the negative translation moves the selected
        // area to its origin, so only those pixels are captured.
        var wb = new WriteableBitmap((int)ImageClip.Width, (int)ImageClip.Height);
        var tsTransform = new TranslateTransform { X = -(int)ImageClip.X, Y = -(int)ImageClip.Y };

        // Full opacity is restored before rendering so the selection dimming is not baked into the
        // cropped bitmap.
        this.imgMain.Opacity = 1;

        wb.Render(this.imgMain, tsTransform);
        wb.Invalidate();

        if (this.ImageCropped != null)
        {
          // The crop model and the old size and source are read before anything is overwritten, so
          // the undo values describe the state before cropping.
          var crop = this.CalculateCrop(this.startCropPositionInNewCoordinates, this.endCropPositionInNewCoordinates);

          this.ImageCropped(crop, 
                            new CropUndoRedoValues { NewCropImage = wb, 
                                                     OldCropImage = imgMain.Source, 
                                                     NewImageSize = new Size(crop.Width, crop.Height), 
                                                     OldImageSize = new Size(this.currentSizeWidth, this.currentSizeHeight) });

          // The stored size changes here only when a handler is subscribed.
          this.currentSizeWidth = crop.Width;
          this.currentSizeHeight = crop.Height;
        }

        this.imgMain.Source = wb;
        this.imgClip.Source = wb;

        this.cnvMain.Width = ImageClip.Width;
        this.cnvMain.Height = ImageClip.Height;

        // ClearSelection resets ImageClip to Empty, so a second call does nothing until a new
        // selection is made.
        this.ClearSelection();
      }
    }

    /// <summary>
    /// Applies an undo or redo bitmap; imageSize is in unrotated orientation, so the canvas gets it
    /// swapped on odd quarter turns, in the same way as Resize.
    /// </summary>
    public void SetCroppedImage(ImageSource wb, Size imageSize)
    {
      this.ClearSelection();

      // Both sources are cleared before the new one is assigned.
      this.imgMain.ClearValue(Image.SourceProperty);
      this.imgClip.ClearValue(Image.SourceProperty);

      if ((angle / 90 % 2) != 0)
      {
        this.cnvMain.Width = imageSize.Height;
        this.cnvMain.Height = imageSize.Width;
      }
      else
      {
        this.cnvMain.Width = imageSize.Width;
        this.cnvMain.Height = imageSize.Height;
      }

      this.currentSizeWidth = imageSize.Width;
      this.currentSizeHeight = imageSize.Height;

      this.imgMain.Source = wb;
      this.imgClip.Source = wb;
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Closes the double-click window, so the next press starts a new one.
    /// </summary>
    private void DoubleClickTimerTick(object sender, EventArgs e)
    {
      this.doubleClickTimer.Stop();
    }

    /// <summary>
    /// Centres a box of CropWidth by CropHeight, capped by the image size. Unrotated on an 800x600
    /// canvas with 300x200: top = (800-300)/2 = 250 and left = (600-200)/2 = 200, so start is
    /// (250,200) and the far corner is (550,400); top holds the horizontal margin here.
    /// </summary>
    private void SetFixedCropSelection()
    {
      if (clipRectangle.Visibility == Visibility.Visible)
      {
        this.ClearSelection();
      }

      this.clipRectangle.Visibility = Visibility.Visible;

      // On quarter turns the requested width is matched against the canvas height and the
      // rectangle's sides are swapped back for the screen.
      var doSwap = Math.Abs(this.angle % 360) == 90 || Math.Abs(this.angle % 360) == 270;

      var width = Math.Min(doSwap ? this.cnvMain.Height : this.cnvMain.Width, Math.Abs(this.CropWidth));
      var height = Math.Min(doSwap ? this.cnvMain.Width : this.cnvMain.Height, Math.Abs(this.CropHeight));

      var top = Math.Max(0, ((doSwap ? this.cnvMain.Height : this.cnvMain.Width) - width) / 2);
      var left = Math.Max(0, ((doSwap ? this.cnvMain.Width : this.cnvMain.Height) - height) / 2);

      this.startCropPosition = doSwap ? new Point(left, top) : new Point(top, left);
      this.currentMousePosition = this.startCropPosition;

      Canvas.SetLeft(this.clipRectangle, this.startCropPosition.X);
      Canvas.SetTop(this.clipRectangle, this.startCropPosition.Y);

      Canvas.SetLeft(this.clipRectangleThumb, this.startCropPosition.X);
      Canvas.SetTop(this.clipRectangleThumb, this.startCropPosition.Y);

      this.clipRectangle.Width = doSwap ? height : width;
      this.clipRectangle.Height = doSwap ? width : height;

      this.currentMousePosition.X += clipRectangle.Width;
      this.currentMousePosition.Y += clipRectangle.Height;

      this.clipAnimation.Begin();

      this.imgMain.Opacity = 0.2;

      // ClipImage must run first so that ImageClip matches the box before the corners are mapped.
      this.ClipImage();
      this.CalculateStartEndCropPositions();
    }

    private void MainCoreToolChanged(ImageEditorSelectedTool tool)
    {
      // Handlers are detached first, so selecting the crop tool again does not subscribe them
      // twice and fire each one twice.
      if (tool == ImageEditorSelectedTool.CropTool)
      {
        this.DetachDragEvents();

        if (!this.CropFixed)
        {
          this.AttachDragEvents();
        }
        else
        {
          this.SetFixedCropSelection();
        }
      }
      else
      {
        this.DetachDragEvents();
        this.ClearSelection();
      }
    }

    /// <summary>
    /// Ctrl turns the wheel into zoom steps, Alt scrolls horizontally, and no modifier scrolls
    /// vertically against the delta. Other combinations do nothing, and the event is always marked
    /// handled so the ScrollViewer adds no scrolling of its own.
    /// </summary>
    private void ScrollViewerMouseWheel(object sender, MouseWheelEventArgs e)
    {
      switch (Keyboard.Modifiers)
      {
        case ModifierKeys.Control:
          {
            if (this.EngageScrollZoom != null)
            {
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
            }

            break;
          }

        case ModifierKeys.Alt:
          {
            ((ScrollViewer)sender).ScrollToHorizontalOffset(((ScrollViewer)sender).HorizontalOffset + e.Delta);

            break;
          }

        case ModifierKeys.None:
          {
            ((ScrollViewer)sender).ScrollToVerticalOffset(((ScrollViewer)sender).VerticalOffset - e.Delta);

            break;
          }
      }

      e.Handled = true;
    }

    /// <summary>
    /// The first press starts the double-click window; a second press within 200 ms stops it and
    /// crops.
    /// </summary>
    private void ClipRectangleMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      if (this.doubleClickTimer.IsEnabled)
      {
        this.doubleClickTimer.Stop();

        this.Crop();
      }
      else
      {
        this.doubleClickTimer.Start();
      }
    }

    private void ImageImageFailed(object sender, ExceptionRoutedEventArgs e)
    {
    }

    /// <summary>
    /// The canvas takes its size from the tree node, not from the bitmap. The thumb covers the
    /// whole canvas to catch drags, and the z-order of image, thumb, selection and selection thumb
    /// puts the move handle on top.
    /// </summary>
    private void ImageImageLoaded(object sender, RoutedEventArgs e)
    {
      this.cnvMain.Width = this.imageNode.Width;
      this.cnvMain.Height = this.imageNode.Height;

      this.currentSizeWidth = this.cnvMain.Width;
      this.currentSizeHeight = this.cnvMain.Height;

      this.thumb.Width = this.cnvMain.Width;
      this.thumb.Height = this.cnvMain.Height;

      Canvas.SetZIndex(this.thumb, Canvas.GetZIndex(this.imgMain) + 1);
      Canvas.SetZIndex(this.clipRectangle, Canvas.GetZIndex(this.thumb) + 1);
      Canvas.SetZIndex(this.clipRectangleThumb, Canvas.GetZIndex(this.clipRectangle) + 1);
    }

    /// <summary>
    /// Adds the drag change to the unclamped corner and then fits the rectangle one axis at a time.
    /// Past the right edge it runs from the anchor to the edge; at or below 0 it runs from 0 to the
    /// anchor; otherwise it spans both points. For example, anchor X 100 and pointer 40 give width
    /// 60 at left 40.
    /// </summary>
    private void ThumbDragDelta(object sender, DragDeltaEventArgs e)
    {
      this.currentMousePosition = new Point(this.currentMousePosition.X + e.HorizontalChange, this.currentMousePosition.Y + e.VerticalChange);

      if (currentMousePosition.X >= this.cnvMain.Width)
      {
        this.clipRectangle.Width = this.cnvMain.Width - this.startCropPosition.X;
        Canvas.SetLeft(this.clipRectangle, this.startCropPosition.X);
      }
      else if (currentMousePosition.X <= 0)
      {
        this.clipRectangle.Width = this.startCropPosition.X;
        Canvas.SetLeft(this.clipRectangle, 0);
      }
      else
      {
        this.clipRectangle.Width = Math.Abs(this.currentMousePosition.X - this.startCropPosition.X);

        if (currentMousePosition.X - this.startCropPosition.X < 0)
        {
          Canvas.SetLeft(this.clipRectangle, this.currentMousePosition.X);
        }
        else
        {
          Canvas.SetLeft(this.clipRectangle, this.startCropPosition.X);
        }
      }

      if (currentMousePosition.Y >= this.cnvMain.Height)
      {
        this.clipRectangle.Height = this.cnvMain.Height - this.startCropPosition.Y;
        Canvas.SetTop(this.clipRectangle, this.startCropPosition.Y);
      }
      else if (currentMousePosition.Y <= 0)
      {
        this.clipRectangle.Height = this.startCropPosition.Y;
        Canvas.SetTop(this.clipRectangle, 0);
      }
      else
      {
        if (currentMousePosition.Y - this.startCropPosition.Y < 0)
        {
          Canvas.SetTop(this.clipRectangle, this.currentMousePosition.Y);
        }
        else
        {
          Canvas.SetTop(this.clipRectangle, this.startCropPosition.Y);
        }

        this.clipRectangle.Height = Math.Abs(this.currentMousePosition.Y - this.startCropPosition.Y);
      }
    }

    /// <summary>
    /// Any earlier selection is cleared, and the drag's start offset becomes the new anchor and
    /// corner.
    /// </summary>
    private void ThumbDragStarted(object sender, DragStartedEventArgs e)
    {
      if (clipRectangle.Visibility == Visibility.Visible)
      {
        this.ClearSelection();
      }

      this.clipRectangle.Visibility = Visibility.Visible;

      this.startCropPosition = new Point(e.HorizontalOffset, e.VerticalOffset);
      this.currentMousePosition = this.startCropPosition;

      Canvas.SetLeft(this.clipRectangle, this.startCropPosition.X);
      Canvas.SetTop(this.clipRectangle, this.startCropPosition.Y);
    }

    /// <summary>
    /// Undoes the rotation and then the flips to express the corners in the image's own frame. At
    /// 90 degrees with width 600, canvas point (50,100) becomes (600-100, 50) = (500,50). The ±180
    /// branches are identical, and 90 matches -270 and -90 matches 270; any other angle leaves the
    /// fields unchanged.
    /// </summary>
    private void CalculateStartEndCropPositions()
    {
      if (this.angle == 0 || this.angle % 360 == 0)
      {
        this.startCropPositionInNewCoordinates.X = this.startCropPosition.X;
        this.startCropPositionInNewCoordinates.Y = this.startCropPosition.Y;

        this.endCropPositionInNewCoordinates.X = this.currentMousePosition.X;
        this.endCropPositionInNewCoordinates.Y = this.currentMousePosition.Y;
      }

      if (this.angle % 360 == 90)
      {
        this.startCropPositionInNewCoordinates.X = this.currentSizeWidth - this.startCropPosition.Y;
        this.startCropPositionInNewCoordinates.Y = this.startCropPosition.X;

        this.endCropPositionInNewCoordinates.X = this.currentSizeWidth - this.currentMousePosition.Y;
        this.endCropPositionInNewCoordinates.Y = this.currentMousePosition.X;
      }
      else if (this.angle % 360 == -90)
      {
        this.startCropPositionInNewCoordinates.X = this.startCropPosition.Y;
        this.startCropPositionInNewCoordinates.Y = this.currentSizeHeight - this.startCropPosition.X;

        this.endCropPositionInNewCoordinates.X = this.currentMousePosition.Y;
        this.endCropPositionInNewCoordinates.Y = this.currentSizeHeight - this.currentMousePosition.X;
      }
      else if (this.angle % 360 == 180)
      {
        this.startCropPositionInNewCoordinates.X = this.currentSizeWidth - this.startCropPosition.X;
        this.startCropPositionInNewCoordinates.Y = this.currentSizeHeight - this.startCropPosition.Y;

        this.endCropPositionInNewCoordinates.X = this.currentSizeWidth - this.currentMousePosition.X;
        this.endCropPositionInNewCoordinates.Y = this.currentSizeHeight - this.currentMousePosition.Y;
      }
      else if (this.angle % 360 == -180)
      {
        this.startCropPositionInNewCoordinates.X = this.currentSizeWidth - this.startCropPosition.X;
        this.startCropPositionInNewCoordinates.Y = this.currentSizeHeight - this.startCropPosition.Y;

        this.endCropPositionInNewCoordinates.X = this.currentSizeWidth - this.currentMousePosition.X;
        this.endCropPositionInNewCoordinates.Y = this.currentSizeHeight - this.currentMousePosition.Y;
      }
      else if (this.angle % 360 == 270)
      {
        this.startCropPositionInNewCoordinates.X = this.startCropPosition.Y;
        this.startCropPositionInNewCoordinates.Y = this.currentSizeHeight - this.startCropPosition.X;

        this.endCropPositionInNewCoordinates.X = this.currentMousePosition.Y;
        this.endCropPositionInNewCoordinates.Y = this.currentSizeHeight - this.currentMousePosition.X;
      }
      else if (this.angle % 360 == -270)
      {
        this.startCropPositionInNewCoordinates.X = this.currentSizeWidth - this.startCropPosition.Y;
        this.startCropPositionInNewCoordinates.Y = this.startCropPosition.X;

        this.endCropPositionInNewCoordinates.X = this.currentSizeWidth - this.currentMousePosition.Y;
        this.endCropPositionInNewCoordinates.Y = this.currentMousePosition.X;
      }

      // Mirroring uses the stored size, so it applies in the image frame after the rotation
      // mapping.
      if ((int)this.CanvasScale.ScaleX == -1)
      {
        this.startCropPositionInNewCoordinates.X = this.currentSizeWidth - this.startCropPositionInNewCoordinates.X;
        this.endCropPositionInNewCoordinates.X = this.currentSizeWidth - this.endCropPositionInNewCoordinates.X;
      }

      if ((int)this.CanvasScale.ScaleY == -1)
      {
        this.startCropPositionInNewCoordinates.Y = this.currentSizeHeight - this.startCropPositionInNewCoordinates.Y;
        this.endCropPositionInNewCoordinates.Y = this.currentSizeHeight - this.endCropPositionInNewCoordinates.Y;
      }
    }

    /// <summary>
    /// The selection is committed only when the drag moved on both axes; otherwise ImageClip stays
    /// as ClearSelection left it.
    /// </summary>
    private void ThumbDragCompleted(object sender, DragCompletedEventArgs e)
    {
      this.clipAnimation.Begin();

      var doReCrop = false;

      if (e.HorizontalChange != 0 && e.VerticalChange != 0)
      {
        if (clipRectangle.Visibility == Visibility.Visible)
        {
          this.imgMain.Opacity = 0.2;
          doReCrop = true;
        }

        this.ClipImage();
        this.CalculateStartEndCropPositions();

        Canvas.SetLeft(this.clipRectangleThumb, Canvas.GetLeft(this.clipRectangle));
        Canvas.SetTop(this.clipRectangleThumb, Canvas.GetTop(this.clipRectangle));

        if (doReCrop && this.ImageDragCompleted != null)
        {
          // The size is reported in unrotated orientation: at 90 degrees a rectangle 200 wide and
          // 300 tall on screen is reported as (300,200).
          var doSwap = Math.Abs(this.angle % 360) == 90 || Math.Abs(this.angle % 360) == 270;

          if (doSwap)
          {
            this.ImageDragCompleted((int)this.ImageClip.Height, (int)this.ImageClip.Width);
          }
          else
          {
            this.ImageDragCompleted((int)this.ImageClip.Width, (int)this.ImageClip.Height);
          }
        }
      }
    }

    /// <summary>
    /// Caps the requested size so the crop stays inside the image from its current origin.
    /// Unrotated on an 800-wide canvas with crop X 600, a request of 300 gives 200. Where the
    /// crop's origin lies on the rectangle's right or bottom edge on screen, that edge is shifted
    /// by the size change so the origin stays put.
    /// </summary>
    private void SetClipRectangleAfterResizeCropSelection(double width, double height)
    {
      var doSwap = Math.Abs(this.angle % 360) == 90 || Math.Abs(this.angle % 360) == 270;
      var currentCrop = this.CalculateCrop(this.startCropPositionInNewCoordinates, this.endCropPositionInNewCoordinates);

      var maxWidth = doSwap ? this.cnvMain.Height - currentCrop.X : this.cnvMain.Width - currentCrop.X;
      var maxHeight = doSwap ? this.cnvMain.Width - currentCrop.Y : this.cnvMain.Height - currentCrop.Y;

      var xWidth = Math.Min(maxWidth, width);
      var yHeight = Math.Min(maxHeight, height);

      var cropDiffWidth = xWidth - currentCrop.Width;
      var cropDiffHeight = yHeight - currentCrop.Height;

      if (this.angle % 360 == 90 || this.angle % 360 == -270)
      {
        if ((int)this.CanvasScale.ScaleX == 1)
        {
          Canvas.SetTop(this.clipRectangle, Canvas.GetTop(this.clipRectangle) - cropDiffWidth);
        }

        if ((int)this.CanvasScale.ScaleY == -1)
        {
          Canvas.SetLeft(this.clipRectangle, Canvas.GetLeft(this.clipRectangle) - cropDiffHeight);
        }
      }
      else if (this.angle % 360 == -90 || this.angle % 360 == 270)
      {
        if ((int)this.CanvasScale.ScaleY == 1)
        {
          Canvas.SetLeft(this.clipRectangle, Canvas.GetLeft(this.clipRectangle) - cropDiffHeight);
        }

        if ((int)this.CanvasScale.ScaleX == -1)
        {
          Canvas.SetTop(this.clipRectangle, Canvas.GetTop(this.clipRectangle) - cropDiffWidth);
        }
      }
      else if (Math.Abs(this.angle % 360) == 180)
      {
        if ((int)this.CanvasScale.ScaleY == 1)
        {
          Canvas.SetTop(this.clipRectangle, Canvas.GetTop(this.clipRectangle) - cropDiffHeight);
        }

        if ((int)this.CanvasScale.ScaleX == 1)
        {
          Canvas.SetLeft(this.clipRectangle, Canvas.GetLeft(this.clipRectangle) - cropDiffWidth);
        }
      }
      else if (this.angle % 360 == 0 || this.angle == 0)
      {
        if ((int)this.CanvasScale.ScaleX == -1)
        {
          Canvas.SetLeft(this.clipRectangle, Canvas.GetLeft(this.clipRectangle) - cropDiffWidth);
        }

        if ((int)this.CanvasScale.ScaleY == -1)
        {
          Canvas.SetTop(this.clipRectangle, Canvas.GetTop(this.clipRectangle) - cropDiffHeight);
        }
      }

      // The size is turned back into screen orientation before it is applied.
      this.clipRectangle.Width = doSwap ? yHeight : xWidth;
      this.clipRectangle.Height = doSwap ? xWidth : yHeight;

      // The anchor and corner are re-based on the new rectangle so that later drags and mappings
      // see the resized box.
      this.startCropPosition.X = Canvas.GetLeft(this.clipRectangle);
      this.startCropPosition.Y = Canvas.GetTop(this.clipRectangle);

      this.currentMousePosition.X = this.startCropPosition.X + this.clipRectangle.Width;
      this.currentMousePosition.Y = this.startCropPosition.Y + this.clipRectangle.Height;

      Canvas.SetLeft(this.clipRectangleThumb, Canvas.GetLeft(this.clipRectangle));
      Canvas.SetTop(this.clipRectangleThumb, Canvas.GetTop(this.clipRectangle));
    }

    /// <summary>
    /// Left, top, width and height are each rounded up to whole pixels: a left of 10.2 and a width
    /// of 99.5 become 11 and 100.
    /// </summary>
    private void ClipImage()
    {
      this.ImageClip = new Rect((int)Math.Ceiling(Canvas.GetLeft(this.clipRectangle)),
                                (int)Math.Ceiling(Canvas.GetTop(this.clipRectangle)),
                                (int)Math.Ceiling(this.clipRectangle.Width),
                                (int)Math.Ceiling(this.clipRectangle.Height));

      this.imgClip.Clip = new RectangleGeometry { Rect = ImageClip };
    }

    /// <summary>
    /// The size comes from ImageClip and is swapped on quarter turns. The origin comes from the
    /// start point, minus width or height when the end lies left of or above the start. Start
    /// (500,50) with end (300,250) gives X = 500 - width. Equal coordinates on an axis match no
    /// branch and leave the canvas position of ImageClip.
    /// </summary>
    private Models.ImageOperations.Crop CalculateCrop(Point startCropPoint, Point endCropPoint)
    {
      var crop = new Models.ImageOperations.Crop
                   {
                     Height = (int)this.ImageClip.Height, 
                     OperationType = ImageOperationType.Crop, 
                     Width = (int)this.ImageClip.Width, 
                     X = (int)this.ImageClip.X, 
                     Y = (int)this.ImageClip.Y
                   };

      if (Math.Abs(this.angle % 360) == 90 || Math.Abs(this.angle % 360) == 270)
      {
        this.tempSize = crop.Width;
        crop.Width = crop.Height;
        crop.Height = this.tempSize;
      }

      if (endCropPoint.X > startCropPoint.X && endCropPoint.Y > startCropPoint.Y)
      {
        crop.X = (int)startCropPoint.X;
        crop.Y = (int)startCropPoint.Y;
      }
      else if (endCropPoint.X > startCropPoint.X && endCropPoint.Y < startCropPoint.Y)
      {
        crop.X = (int)startCropPoint.X;
        crop.Y = (int)startCropPoint.Y - crop.Height;
      }
      else if (endCropPoint.X < startCropPoint.X && endCropPoint.Y < startCropPoint.Y)
      {
        crop.X = (int)startCropPoint.X - crop.Width;
        crop.Y = (int)startCropPoint.Y - crop.Height;
      }
      else if (endCropPoint.X < startCropPoint.X && endCropPoint.Y > startCropPoint.Y)
      {
        crop.X = (int)startCropPoint.X - crop.Width;
        crop.Y = (int)startCropPoint.Y;
      }

      return crop;
    }

    private void SetStyles()
    {
      // The style is looked up in the current skin by key; the as cast yields null if the entry is
      // not a Style.
      this.scrMainScroll.Style = SkinManager.UserSkin["ScrollViewerStyle"] as Style;
    }

    /// <summary>
    /// Hides the rectangle, empties ImageClip and restores opacity; the anchor points and imgClip's
    /// clip geometry are left as they were.
    /// </summary>
    private void ClearSelection()
    {
      this.clipAnimation.Stop();
      this.clipRectangle.Visibility = Visibility.Collapsed;
      this.clipRectangle.Width = this.clipRectangle.Height = 0;
      this.ImageClip = Rect.Empty;
      this.imgMain.Opacity = 1;
    }


    /// <summary>
    /// The thumb drag draws a new selection, and the rectangle click detects a double click; these
    /// handlers must be paired with DetachDragEvents to avoid duplicates.
    /// </summary>
    private void AttachDragEvents()
    {
      this.clipRectangle.MouseLeftButtonDown += ClipRectangleMouseLeftButtonDown;
      this.thumb.DragStarted += this.ThumbDragStarted;
      this.thumb.DragDelta += this.ThumbDragDelta;
      this.thumb.DragCompleted += this.ThumbDragCompleted;
    }

    private void DetachDragEvents()
    {
      this.clipRectangle.MouseLeftButtonDown -= ClipRectangleMouseLeftButtonDown;
      this.thumb.DragStarted -= this.ThumbDragStarted;
      this.thumb.DragDelta -= this.ThumbDragDelta;
      this.thumb.DragCompleted -= this.ThumbDragCompleted;
    }

    /// <summary>
    /// Moves the whole selection only when all four edges stay inside the canvas; a delta that
    /// would cross an edge is dropped entirely, not trimmed. Both corners shift by the same amount,
    /// so the size is kept.
    /// </summary>
    private void ClipRectangleThumbDragDelta(object sender, DragDeltaEventArgs e)
    {
      // Check is left, top, left + width, top + height in boundaries
      if (0 <= Canvas.GetLeft(this.clipRectangle) + e.HorizontalChange &&
          0 <= Canvas.GetTop(this.clipRectangle) + e.VerticalChange &&
          Canvas.GetLeft(this.clipRectangle) + this.clipRectangle.Width + e.HorizontalChange <= this.cnvMain.Width &&
          Canvas.GetTop(this.clipRectangle) + this.clipRectangle.Height + e.VerticalChange <= this.cnvMain.Height)
      {
        Canvas.SetLeft(this.clipRectangle, Canvas.GetLeft(this.clipRectangle) + e.HorizontalChange);
        Canvas.SetTop(this.clipRectangle, Canvas.GetTop(this.clipRectangle) + e.VerticalChange);

        Canvas.SetLeft(this.clipRectangleThumb, Canvas.GetLeft(this.clipRectangle));
        Canvas.SetTop(this.clipRectangleThumb, Canvas.GetTop(this.clipRectangle));

        ClipImage();

        this.currentMousePosition.X += e.HorizontalChange;
        this.currentMousePosition.Y += e.VerticalChange;

        this.startCropPosition.X += e.HorizontalChange;
        this.startCropPosition.Y += e.VerticalChange;
      }
    }

    /// <summary>
    /// Uses the same double-click test as the rectangle, so double-clicking the move handle also
    /// crops; the hand cursor shows while moving.
    /// </summary>
    private void ClipRectangleThumbDragStarted(object sender, DragStartedEventArgs e)
    {
      if (this.doubleClickTimer.IsEnabled)
      {
        this.doubleClickTimer.Stop();

        this.Crop();
      }
      else
      {
        this.doubleClickTimer.Start();
      }

      this.Cursor = Cursors.Hand;
    }

    private void ClipRectangleThumbDragCompleted(object sender, DragCompletedEventArgs e)
    {
      this.Cursor = Cursors.Arrow;

      // After a move the image-frame corners are recomputed, so a later crop uses the new
      // position.
      this.CalculateStartEndCropPositions();
    }
    #endregion
  }
}
