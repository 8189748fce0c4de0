/*
 * Shows a QR code inside a parent container in a Silverlight editor by loading an image from a
 * server handler whose URL carries pixel size, foreground color, background color and the encoded
 * content. The constructor sets up state and may start the first request. The Loaded handler sizes
 * the item through LinkItem according to the fixed scaling mode, positions it with CenterImage and
 * caches global centers. Resize and Move both end in Update, which shows the loading circle and
 * requests a new image; the image opened and failed handlers swap the circle back out.
 * ExecuteSavePreparations writes size and the cached center offset back in millimeters, so the
 * centers must be refreshed after every layout change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.WebEditor;
using Sitecore.PriveVo.Silverlight.Controls;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;
using System.Windows.Browser;
namespace Sitecore.PriveVo.Editor.DrawingItems
{
  public class WebEditorQrCode : WebEditorItem
  {
    /// <summary>
    /// Visible while an image request is pending; only ImgQrCodeImageOpened and
    /// ImgQrCodeImageFailed collapse it once a request has started.
    /// </summary>
    private readonly LoadingSmallCircle loadingCircle;
    /// <summary>
    /// Set once in the constructor; it decides the sizing in LinkItem and the placement in
    /// CenterImage.
    /// </summary>
    private readonly Alignment scaling = Alignment.None;
    private Image imgQrCode;
    /// <summary>
    /// Both centers are in Page coordinates. ExecuteSavePreparations reads them, so it saves stale
    /// offsets unless CalculateGlobalCenters has run since the last layout change.
    /// </summary>
    private Point globalCenter;
    private Point globalParentCenter;

    public WebEditorQrCode(double offsetX, double offsetY, PrintWebEditorImage code, WebEditorItem parentContainer, Alignment scaling, ICore core) : base(core)
    {
      loadingCircle = new LoadingSmallCircle();
      imgQrCode = new Image();
      Type = code.Type;
      ParentContainer = parentContainer;
      // Editing is locked if the item disallows writes or the parent's layer is locked.
      IsLocked = !code.AllowWrite || parentContainer.Layer.IsLocked;
      this.scaling = scaling;
      BorderWrapper.CornerRadius = new CornerRadius(0);
      OriginalItem = code;
      ItemID = OriginalItem.ID;
      OffsetX = offsetX;
      OffsetY = offsetY;
      imgQrCode.Width = Width;
      imgQrCode.Height = Height; 
      imgQrCode.ImageFailed += ImgQrCodeImageFailed;
      imgQrCode.ImageOpened += ImgQrCodeImageOpened;
      // This calls the base implementation, not this class's override; the override runs later
      // from the Loaded handler.
      base.LinkItem();

      // With no content no request is issued here, so no image event will hide the circle and it
      // is collapsed directly.
      if (!String.IsNullOrEmpty(code.Content))
      {
        imgQrCode.Visibility = Visibility.Collapsed;
        imgQrCode.Stretch = Stretch.Uniform;
        // The normalized foreground is stored back, so a missing or all-zero color becomes black
        // in OriginalItem.
        OriginalItem.Foreground = GetHexColor(OriginalItem.Foreground, Colors.Black);
        // Example URL: handler?w=120&h=120&f=%23FF000000&b=%23FFFFFFFF&url=..., where the colors
        // are Color.ToString values ("#AARRGGBB") and the casts truncate sizes, so 120.7 becomes
        // 120.
        imgQrCode.Source = new BitmapImage(new Uri(
          string.Format("{0}?w={1}&h={2}&f={3}&b={4}&url={5}",
          GlobalVariables.QrCodeHandler,
          (int)Width,
          (int)Height,
          HttpUtility.UrlEncode(OriginalItem.Foreground),
          HttpUtility.UrlEncode(GetHexColor(OriginalItem.Background, Colors.White)),
          HttpUtility.UrlEncode(((PrintWebEditorImage)OriginalItem).Content)), UriKind.RelativeOrAbsolute));
      }
      else
      {
        loadingCircle.Visibility = Visibility.Collapsed;
      }

      AddHostedItem(imgQrCode);
      AddHostedItem(loadingCircle);
      // The handler unsubscribes itself, so the initial sizing runs once.
      Loaded += WebEditorQrCodeLoaded;
      SizeChanged += WebEditorQrCodeSizeChanged;
    }

    /// <summary>
    /// The swatch replaces the QR foreground, not the background. It returns the foreground held
    /// before the call; a transparent swatch changes nothing and returns the current value. The
    /// loading circle is not shown for this request.
    /// </summary>
    public override string ChangeBackGroundColor(WebEditorSwatch colorToSet)
    {
      string colorToSave = OriginalItem.Foreground;
      if (colorToSet.RealColor != Colors.Transparent)
      {
        imgQrCode.Source = new BitmapImage(new Uri(
          string.Format("{0}?w={1}&h={2}&f={3}&b={4}&url={5}",
          GlobalVariables.QrCodeHandler,
          (int)Width,
          (int)Height,
          HttpUtility.UrlEncode(colorToSet.RealColor.ToString()),
          HttpUtility.UrlEncode(GetHexColor(OriginalItem.Background, Colors.White)),
          HttpUtility.UrlEncode(((PrintWebEditorImage)OriginalItem).Content)), UriKind.RelativeOrAbsolute));
        OriginalItem.Foreground = colorToSet.RealColor.ToString();
      }

      return colorToSave;
    }

    /// <summary>
    /// Recenters the circle on the current size, requests the image at the current Width and
    /// Height, then refreshes the cached centers so a save after a move or resize uses the new
    /// position.
    /// </summary>
    public override void Update()
    {
      imgQrCode.Visibility = Visibility.Collapsed;
      loadingCircle.Visibility = Visibility.Visible;
      Canvas.SetLeft(loadingCircle, (Width - loadingCircle.ActualWidth) / 2);
      Canvas.SetTop(loadingCircle, (Height - loadingCircle.ActualHeight) / 2);
      imgQrCode.Source = new BitmapImage(new Uri(
        string.Format("{0}?w={1}&h={2}&f={3}&b={4}&url={5}", 
        GlobalVariables.QrCodeHandler, 
        (int)Width, 
        (int)Height, 
        HttpUtility.UrlEncode(GetHexColor(OriginalItem.Foreground, Colors.Black)),
        HttpUtility.UrlEncode(GetHexColor(OriginalItem.Background, Colors.White)),
        HttpUtility.UrlEncode(((PrintWebEditorImage)OriginalItem).Content)), UriKind.RelativeOrAbsolute));
      CalculateGlobalCenters();
    }

    /// <summary>
    /// Only the data item fields are copied into OriginalItem. Colors and content are read from
    /// item just to build this request. The loading circle is not toggled here.
    /// </summary>
    public override void Update(PrintWebEditorItem item)
    {
      OriginalItem.DataItemID = item.DataItemID;
      OriginalItem.AllowAssignDataItem = item.AllowAssignDataItem;
      imgQrCode.Source = new BitmapImage(new Uri(
        string.Format("{0}?w={1}&h={2}&f={3}&b={4}&url={5}",
        GlobalVariables.QrCodeHandler,
        (int)Width,
        (int)Height,
        HttpUtility.UrlEncode(GetHexColor(item.Foreground, Colors.Black)),
        HttpUtility.UrlEncode(GetHexColor(item.Background, Colors.White)),
        HttpUtility.UrlEncode(((PrintWebEditorImage)item).Content)), UriKind.RelativeOrAbsolute));
    }

    public override void Resize(double width, double height)
    {
      base.Resize(width, height);
      Update();
    }

    public override void Move(bool prepareUndo, double horizontalChange, double verticalChange)
    {
      base.Move(prepareUndo, horizontalChange, verticalChange);
      Update();
    }

    /// <summary>
    /// X and Y are saved as the offset of this item's center from the parent's center. For example,
    /// an item center at page (300,200) with the parent center at (250,200) gives X = 50 px in
    /// millimeters and Y = 0. CenterImage adds this offset back for the non-centered modes.
    /// </summary>
    public override void ExecuteSavePreparations()
    {
      base.ExecuteSavePreparations();
      OriginalItem.Width = WebEditorGlobalMethods.ConvertPixelsToMillimeters(Width);
      OriginalItem.Height = WebEditorGlobalMethods.ConvertPixelsToMillimeters(Height);

      OriginalItem.X = WebEditorGlobalMethods.ConvertPixelsToMillimeters(globalCenter.X - globalParentCenter.X);
      OriginalItem.Y = WebEditorGlobalMethods.ConvertPixelsToMillimeters(globalCenter.Y - globalParentCenter.Y);
    }

    public override void LinkItem()
    {
      // Sizing starts from the stored millimeter size converted to pixels; modes without a case
      // below keep this size.
      double codeWidth = WebEditorGlobalMethods.ConvertMillimetersToPixels(OriginalItem.Width);
      double codeHeight = WebEditorGlobalMethods.ConvertMillimetersToPixels(OriginalItem.Height);

      switch (scaling)
      {
        case Alignment.Bounded:
        case Alignment.BoundedAll:
        case Alignment.BoundedHeight:
        case Alignment.BoundedWidth:
          // A stored dimension that truncates to 1 pixel or less makes the factor equal to the
          // parent's dimension itself. Example: parent 200x100, code 50x50 gives widthFactor 4 and
          // heightFactor 2. BoundedAll and BoundedWidth take the smaller factor, 2, giving
          // 100x100. Bounded and BoundedHeight take the larger, 4, giving 200x200.
          double widthFactor = (int)codeWidth <= 1 ? ParentContainer.Width : ParentContainer.Width / codeWidth;
          double heightFactor = (int)codeHeight <= 1 ? ParentContainer.Height : ParentContainer.Height / codeHeight;
          double factorToUse = heightFactor < widthFactor ? heightFactor : widthFactor;
          if (scaling == Alignment.BoundedHeight || scaling == Alignment.Bounded)
          {
            factorToUse = heightFactor >= widthFactor ? heightFactor : widthFactor;
          }
          codeWidth *= factorToUse;
          codeHeight *= factorToUse;
          break;
        case Alignment.Bleed:
          // Bleed copies the parent size exactly, so the aspect ratio is not kept.
          codeWidth = ParentContainer.Width;
          codeHeight = ParentContainer.Height;
          break;
      }

      Width = codeWidth;
      Height = codeHeight;
      // The image is requested at the new size before positioning. The centers are cached last
      // because they depend on both size and position.
      Update(OriginalItem);
      CenterImage();
      CalculateGlobalCenters();
    }
    public override void ChangeAlignment(Alignment alignment)
    {
      // Each positioning case records a Move undo snapshot before changing X or Y. Bleed centers
      // only horizontally, and HorizontalVertical centers on both axes.
      switch (alignment)
      {
        case Alignment.LeftAlignment:
          MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Move);
          X = 0;
          Canvas.SetLeft(this, X);
          Canvas.SetTop(this, Y);
          break;

        case Alignment.TopAlignment:
          MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Move);
          Y = 0;
          Canvas.SetLeft(this, X);
          Canvas.SetTop(this, Y);
          break;

        case Alignment.RightAlignment:
          MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Move);
          X = ParentContainer.ActualWidth - Width;
          Canvas.SetLeft(this, X);
          Canvas.SetTop(this, Y);
          break;

        case Alignment.BottomAlignment:
          MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Move);
          Y = ParentContainer.ActualHeight - Height;
          Canvas.SetLeft(this, X);
          Canvas.SetTop(this, Y);
          break;

        case Alignment.Bleed:
          MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Move);
          X = (ParentContainer.ActualWidth - Width) / 2;
          Canvas.SetLeft(this, X);
          Canvas.SetTop(this, Y);
          break;

        case Alignment.HorizontalVertical:
          MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Move);
          Y = (ParentContainer.ActualHeight - Height) / 2;
          X = (ParentContainer.ActualWidth - Width) / 2;
          Canvas.SetLeft(this, X);
          Canvas.SetTop(this, Y);
          break;

        case Alignment.VerticalAlignment:
          MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Move);
          Y = (ParentContainer.ActualHeight - Height) / 2;
          Canvas.SetLeft(this, X);
          Canvas.SetTop(this, Y);
          break;
        case Alignment.BoundedWidth:
          MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Resize);

          // Example: 100x50 in a 300-wide parent gives newHeight 150 and ratio 2, so the item
          // becomes 300x150 if within its limits. Width follows the clamped height, so a clamp can
          // leave the width off the target. The item is pinned to the left edge and centered
          // vertically.
          var newHeight = Height * (Math.Min(ParentContainer.ActualWidth, MaxWidth) / Width);
          var ratio = Width / Height;

          Height = Math.Min(Math.Max(newHeight, MinHeight), MaxHeight);
          Width = Height * ratio;
          X = 0;
          Y = (ParentContainer.ActualHeight - Height) / 2;
          Canvas.SetLeft(this, X);
          Canvas.SetTop(this, Y);
          break;

        case Alignment.BoundedHeight:
          MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Resize);

          // This is the mirror of BoundedWidth: width is fitted to the parent height, clamped to
          // MinWidth and MaxWidth, and height follows the original ratio. The item is pinned to
          // the top and centered horizontally.
          var newWidth = Width * (Math.Min(ParentContainer.ActualHeight, MaxHeight) / Height);
          ratio = Height / Width;

          Width = Math.Min(Math.Max(newWidth, MinWidth), MaxWidth);
          Height = Width * ratio;
          Y = 0;
          X = (ParentContainer.ActualWidth - Width) / 2;
          Canvas.SetLeft(this, X);
          Canvas.SetTop(this, Y);
          break;
      }
      Core.SelectItem(this,false);
      CalculateGlobalCenters();
    }

    private void CenterImage()
    {
      // The parent's center is taken in Page coordinates so that the stored millimeter offset can
      // be applied in the same space as ExecuteSavePreparations.
      var center = ParentContainer.TransformToVisual(Page).Transform(new Point(ParentContainer.Width / 2, ParentContainer.Height / 2));
      if (scaling == Alignment.Stretch || scaling == Alignment.BoundedWidth || scaling == Alignment.BoundedHeight)
      {
        // Stretch and the two single-axis bounded modes pin the item to the parent's origin.
        X = 0;
        Y = 0;
        Canvas.SetLeft(this, X);
        Canvas.SetTop(this, Y);
      }
      else
      {
        Point coords;
        if (scaling == Alignment.HorizontalVertical || scaling == Alignment.BoundedAll || scaling == Alignment.Bounded || scaling == Alignment.Bleed)
        {
          coords = new Point(center.X, center.Y);
        }
        else
        {
          coords = new Point(center.X + WebEditorGlobalMethods.ConvertMillimetersToPixels(OriginalItem.X), center.Y + WebEditorGlobalMethods.ConvertMillimetersToPixels(OriginalItem.Y));
        }

        // The target point is mapped back into parent coordinates, and half the size is subtracted
        // so the item's center, not its corner, lands on it.
        var relativeCenter = Page.TransformToVisual(ParentContainer).Transform(coords);
        X = relativeCenter.X - Width / 2;
        Y = relativeCenter.Y - Height / 2;
        Canvas.SetLeft(this, X);
        Canvas.SetTop(this, Y);
      }
    }

    /// <summary>
    /// The parent is resized to the item, clamped to the parent's own limits. The parent is shifted
    /// by the item's offset and the item is moved to the parent's origin, so the item keeps its
    /// visual spot on the page.
    /// </summary>
    private void FitFrameToContent()
    {
      ParentContainer.Width = Math.Max(Math.Min(Width, ParentContainer.MaxWidth), ParentContainer.MinWidth);
      ParentContainer.Height = Math.Max(Math.Min(Height, ParentContainer.MaxHeight), ParentContainer.MinHeight);
      ParentContainer.X += X;
      ParentContainer.Y += Y;
      X = 0;
      Y = 0;
      Canvas.SetLeft(ParentContainer, ParentContainer.X);
      Canvas.SetTop(ParentContainer, ParentContainer.Y);
      Canvas.SetLeft(this, X);
      Canvas.SetTop(this, Y);
    }

    /// <summary>
    /// Keeps the image matching the item. The circle is recentered only while visible, skipping any
    /// axis whose container size is NaN.
    /// </summary>
    private void WebEditorQrCodeSizeChanged(object sender, SizeChangedEventArgs e)
    {
      imgQrCode.Height = Height;
      imgQrCode.Width = Width;

      if (loadingCircle.Visibility == Visibility.Visible)
      {
        if (!double.IsNaN(CanvasContainer.ActualWidth))
        {
          Canvas.SetLeft(loadingCircle, (CanvasContainer.ActualWidth - loadingCircle.ActualWidth) / 2);
        }
        if (!double.IsNaN(CanvasContainer.ActualHeight))
        {
          Canvas.SetTop(loadingCircle, (CanvasContainer.ActualHeight - loadingCircle.ActualHeight) / 2);
        }
      }
      CalculateGlobalCenters();
    }
    
    private void CalculateGlobalCenters()
    {
      globalCenter = TransformToVisual(Page).Transform(new Point(Width / 2, Height / 2));
      globalParentCenter = ParentContainer.TransformToVisual(Page).Transform(new Point(ParentContainer.Width / 2, ParentContainer.Height / 2));
    }

    private void WebEditorQrCodeLoaded(object sender, RoutedEventArgs e)
    {
      LinkItem();
      if (scaling == Alignment.VerticalAlignment)
      {
        // Only the VerticalAlignment mode reshapes the frame to the content after the initial
        // sizing.
        FitFrameToContent();
      }
      Canvas.SetLeft(loadingCircle, (Width - loadingCircle.ActualWidth) / 2);
      Canvas.SetTop(loadingCircle, (Height - loadingCircle.ActualHeight) / 2);
      Loaded -= WebEditorQrCodeLoaded;
    }

    /// <summary>
    /// The image is shown on success; ImgQrCodeImageFailed shows it on failure too, so the circle
    /// does not stay visible either way.
    /// </summary>
    private void ImgQrCodeImageOpened(object sender, RoutedEventArgs e)
    {
      loadingCircle.Visibility = Visibility.Collapsed;
      imgQrCode.Visibility = Visibility.Visible;
    }

    private void ImgQrCodeImageFailed(object sender, ExceptionRoutedEventArgs e)
    {
      loadingCircle.Visibility = Visibility.Collapsed;
      imgQrCode.Visibility = Visibility.Visible;
    }

    /// <summary>
    /// A parsed color with all four channels zero (transparent black) counts as unset and is
    /// replaced by defaultColor, so that exact color cannot be kept.
    /// </summary>
    private string GetHexColor(string color, Color defaultColor)
    {
      var realColor = ColorReflector.HexColor(color);

      if (realColor.A == 0 && realColor.R == 0 && realColor.G == 0 && realColor.B == 0)
        return defaultColor.ToString();

      return realColor.ToString();
    }
  }
}
