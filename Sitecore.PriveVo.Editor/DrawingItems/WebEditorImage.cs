/*
 * Shows one bitmap inside a parent container on the editor canvas, sizes and places it from the
 * stored print item, and writes its size and centre offset back in millimetres before saving. The
 * constructor sets size bounds from the image's original pixel size and starts loading the bitmap
 * with a spinner shown. The Loaded event then runs LinkItem, which sizes the item for the chosen
 * scaling mode and positions it. When the bitmap opens or fails, the bounds are recomputed and the
 * spinner is hidden. Moves, alignment changes, image changes and size changes refresh the cached
 * page-space centres that ExecuteSavePreparations turns into the saved X/Y offset.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Sitecore.PriveVo.Models.UI.TreeView;
using Sitecore.PriveVo.Models.WebEditor;
using Sitecore.PriveVo.Silverlight.Controls;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;

namespace Sitecore.PriveVo.Editor.DrawingItems
{
	public class WebEditorImage : WebEditorItem
	{
		/// <summary>
		/// Stays collapsed until the bitmap has opened or failed, so the spinner shows alone while
		/// loading.
		/// </summary>
		private readonly Image imgContent;
		private readonly LoadingSmallCircle loadingCircle;
		/// <summary>
		/// Scaling mode fixed at construction; it steers LinkItem and CenterImage, and decides
		/// whether Loaded resizes the parent frame.
		/// </summary>
		private readonly Alignment scaling;
		/// <summary>
		/// Set by ChangeImage so that the next SetImageDimensions also clamps the current
		/// Width/Height to the new bounds, once.
		/// </summary>
		private bool imageChanged;
		/// <summary>
		/// Set by Update(PrintWebEditorItem) so that clamping after the new bitmap opens also
		/// reruns LinkItem.
		/// </summary>
		private bool updateFromDataItem;
		/// <summary>
		/// Centre of this item in Page coordinates; minus globalParentCenter it gives the offset
		/// saved into OriginalItem.X/Y.
		/// </summary>
		private Point globalCenter;
		private Point globalParentCenter;

		/// <summary>
		/// Zero offsets and Alignment.None, so LinkItem uses the stored millimetre size and
		/// CenterImage places the item at its stored offset from the parent centre.
		/// </summary>
		public WebEditorImage(PrintWebEditorImage image, WebEditorItem parentContainer, ICore core)
			: this(0, 0, image, parentContainer, Alignment.None, core)
		{
			
		}

		public WebEditorImage(double offsetX, double offsetY, PrintWebEditorImage image, WebEditorItem parentContainer, Alignment scaling, ICore core)
			: base(core)
		{
			loadingCircle = new LoadingSmallCircle();
			this.scaling = Alignment.None;

			Type = image.Type;
			// Read-only when the image disallows writing or the parent's layer is locked.
			IsLocked = !image.AllowWrite || parentContainer.Layer.IsLocked;
			ParentContainer = parentContainer;
			this.scaling = scaling;
			OriginalItem = image;
			ItemID = OriginalItem.ID;
			OffsetX = offsetX;
			OffsetY = offsetY;
			// Runs while imageChanged is false, so it only sets Min/Max bounds and leaves
			// Width/Height alone.
			SetImageDimensions(image.OriginalWidth, image.OriginalHeight);
			imgContent = new Image
							{
								Visibility = Visibility.Collapsed,
								Stretch = Stretch.Fill,
								Source = new BitmapImage(
									new Uri(WebEditorGlobalMethods.ConvertImageSource(image.MediaReference, image.MediaReferenceUpdatedDate), UriKind.RelativeOrAbsolute)
								)
							};

			// Handlers are attached before the image is hosted, so an open or failure that happens
			// early is still handled.
			imgContent.ImageFailed += ImgContentImageFailed;
			imgContent.ImageOpened += ImgContentImageOpened;
			SizeChanged += WebEditorImageSizeChanged;
			AddHostedItem(imgContent);
			AddHostedItem(loadingCircle);

			// First sizing waits for Loaded because LinkItem and CenterImage need the parent's
			// size and transforms to Page.
			Loaded += WebEditorImageLoaded;
		}

		/// <summary>
		/// Picks the size from the scaling mode. The default is the stored millimetre size in
		/// pixels; OriginalSize uses the pixel size; ScaleToParent uses the parent's size. Example
		/// for the fit modes: original 400x200 in a 200x200 parent gives widthFactor 0.5 and
		/// heightFactor 1, so the smaller factor 0.5 yields 200x100, while ScaleToFitHorizontal and
		/// ProportionalAdjust take the larger factor 1 and yield 400x200.
		/// </summary>
		public override void LinkItem()
		{
			base.LinkItem();

			var originalWidth = WebEditorGlobalMethods.ConvertMillimetersToPixels(OriginalItem.Width);
			var originalHeight = WebEditorGlobalMethods.ConvertMillimetersToPixels(OriginalItem.Height);
			var handled = false;

			switch (scaling)
			{
				case Alignment.OriginalSize:
					originalWidth = OriginalItem.OriginalWidth;
					originalHeight = OriginalItem.OriginalHeight;
					break;
				case Alignment.ScaleToFit:
				case Alignment.ScaleToFitHorizontal:
				case Alignment.ScaleToFitVertical:
				case Alignment.ProportionalAdjust:
					handled = true;
					originalWidth = OriginalItem.OriginalWidth;
					originalHeight = OriginalItem.OriginalHeight;
					// When the original width truncates to 1 pixel or less, the factor is the
					// parent dimension itself rather than a ratio.
					var widthFactor = (int)originalWidth <= 1 ? ParentContainer.Width : ParentContainer.Width / originalWidth;
					var heightFactor = (int)originalWidth <= 1 ? ParentContainer.Height : ParentContainer.Height / originalHeight;
					var factor = heightFactor < widthFactor ? heightFactor : widthFactor;

					if (scaling == Alignment.ScaleToFitHorizontal || scaling == Alignment.ProportionalAdjust)
					{
						factor = !(heightFactor < widthFactor) ? heightFactor : widthFactor;
					}

					Width = originalWidth * factor;
					Height = originalHeight * factor;

					// Both dimensions are replaced by a bound pair; when the bounds came from
					// positive original dimensions, that pair keeps the image's aspect ratio.
					if (Width > MaxWidth)
					{
						Width = MaxWidth;
						Height = MaxHeight;
					}
					else if (Width < MinWidth)
					{
						Width = MinWidth;
						Height = MinHeight;
					}
					break;
				case Alignment.ScaleToParent:
					originalWidth = ParentContainer.Width;
					originalHeight = ParentContainer.Height;
					break;
			}
			// Non-fit modes clamp each dimension separately into its min/max range.
			if (!handled)
			{
				Width = Math.Max(Math.Min(originalWidth, MaxWidth), MinWidth);
				Height = Math.Max(Math.Min(originalHeight, MaxHeight), MinHeight);
			}

			// Positioning must follow sizing, because CenterImage subtracts half the Width and
			// Height.
			CenterImage();

			// Reselecting refreshes the selection for the new size when this item or its frame is
			// selected.
			if (Core.SelectedItem == this || Core.SelectedItem == ParentContainer)
			{
				Core.SelectItem(this, false);
			}

			CalculateGlobalCenters();
		}


		/// <summary>
		/// Size is saved in millimetres, and position as the offset of this item's centre from the
		/// parent's centre, which CenterImage reads back in the default mode. This relies on the
		/// cached centres being current.
		/// </summary>
		public override void ExecuteSavePreparations()
		{
			base.ExecuteSavePreparations();
			OriginalItem.Width = WebEditorGlobalMethods.ConvertPixelsToMillimeters(Width);
			OriginalItem.Height = WebEditorGlobalMethods.ConvertPixelsToMillimeters(Height);
			OriginalItem.X = WebEditorGlobalMethods.ConvertPixelsToMillimeters(globalCenter.X - globalParentCenter.X);
			OriginalItem.Y = WebEditorGlobalMethods.ConvertPixelsToMillimeters(globalCenter.Y - globalParentCenter.Y);
		}

		/// <summary>
		/// Every case records an undo step of type Move or Resize before changing X/Y or size, then
		/// writes the position to the Canvas. Positions are measured against the parent's
		/// ActualWidth/ActualHeight.
		/// </summary>
		public override void ChangeAlignment(Alignment alignment)
		{
			switch (alignment)
			{
				case Alignment.TopLeft:
					MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Move);
					X = 0;
					Canvas.SetLeft(this, X);
					Canvas.SetTop(this, Y);
					break;
				case Alignment.TopCenter:
					MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Move);
					Y = 0;
					Canvas.SetLeft(this, X);
					Canvas.SetTop(this, Y);
					break;
				case Alignment.TopRight:
					MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Move);
					X = ParentContainer.ActualWidth - Width;
					Canvas.SetLeft(this, X);
					Canvas.SetTop(this, Y);
					break;
				case Alignment.MiddleLeft:
					MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Move);
					Y = ParentContainer.ActualHeight - Height;
					Canvas.SetLeft(this, X);
					Canvas.SetTop(this, Y);
					break;
				case Alignment.ScaleToParent:
					MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Move);
					X = (ParentContainer.ActualWidth - Width) / 2;
					Canvas.SetLeft(this, X);
					Canvas.SetTop(this, Y);
					break;
				case Alignment.CenterLeft:
					MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Move);
					X = (ParentContainer.ActualWidth - Width) / 2;
					Y = (ParentContainer.ActualHeight - Height) / 2;
					Canvas.SetLeft(this, X);
					Canvas.SetTop(this, Y);
					break;
				case Alignment.CenterAlignment:
					MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Move);
					Y = (ParentContainer.ActualHeight - Height) / 2;
					Canvas.SetLeft(this, X);
					Canvas.SetTop(this, Y);
					break;
				// Restores the pixel size, each side capped at its maximum, and centres the item
				// in the parent.
				case Alignment.OriginalSize:
					MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Resize);
					var e = OriginalItem as PrintWebEditorImage;
					if (e != null)
					{
						Height = e.OriginalHeight > MaxHeight ? MaxHeight : e.OriginalHeight;
						Width = e.OriginalWidth > MaxWidth ? MaxWidth : e.OriginalWidth;
					}
					Y = (ParentContainer.ActualHeight - Height) / 2;
					X = (ParentContainer.ActualWidth - Width) / 2;
					Canvas.SetLeft(this, X);
					Canvas.SetTop(this, Y);
					break;
				// Fits the width to the parent (capped at MaxWidth) and keeps the aspect ratio.
				// Example: 100x50 in a parent 300 wide with MaxWidth 500 gives height 150 and
				// width 300, with X at 0 and the item centred vertically.
				case Alignment.ScaleToFit:
					MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Resize);
					var height = Height * (Math.Min(ParentContainer.ActualWidth, MaxWidth) / Width);
					var ratio = Width / Height;
					Height = Math.Min(Math.Max(height, MinHeight), MaxHeight);
					Width = Height * ratio;
					X = 0;
					Y = (ParentContainer.ActualHeight - Height) / 2;
					Canvas.SetLeft(this, X);
					Canvas.SetTop(this, Y);
					break;
				// Mirror of ScaleToFit: fits the height to the parent, pins the item to the top
				// and centres it horizontally.
				case Alignment.ScaleToFitHorizontal:
					MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Resize);
					var width = Width * (Math.Min(ParentContainer.ActualHeight, MaxHeight) / Height);
					ratio = Height / Width;
					Width = Math.Min(Math.Max(width, MinWidth), MaxWidth);
					Height = Width * ratio;
					Y = 0;
					X = (ParentContainer.ActualWidth - Width) / 2;
					Canvas.SetLeft(this, X);
					Canvas.SetTop(this, Y);
					break;
			}

			// Runs for every alignment, including ones no case matches.
			Core.SelectItem(this, false);

			CalculateGlobalCenters();
		}

		/// <summary>
		/// Copies the data-item link, then swaps the image; the flag makes the item re-layout with
		/// LinkItem once the new size bounds are known. The item is expected to be a
		/// PrintWebEditorImage.
		/// </summary>
		public override void Update(PrintWebEditorItem item)
		{
			OriginalItem.DataItemID = item.DataItemID;
			OriginalItem.AllowAssignDataItem = item.AllowAssignDataItem;
			updateFromDataItem = true;
			ChangeImage(item as PrintWebEditorImage);
		}

		/// <summary>
		/// Centres are refreshed after the base move so the saved offset follows the drag.
		/// </summary>
		public override void Move(bool prepareUndo, double horizontalChange, double verticalChange)
		{
			base.Move(prepareUndo, horizontalChange, verticalChange);
			CalculateGlobalCenters();
		}

		public override void Update()
		{
			CalculateGlobalCenters();
		}

		/// <summary>
		/// Stores the new media data on OriginalItem, shows the spinner and starts loading the new
		/// bitmap. Resizing happens later, when ImgContentImageOpened calls SetImageDimensions with
		/// imageChanged set.
		/// </summary>
		public void ChangeImage(Guid mediaReferenceID, string highResFilePath, string lowResFilePath, string hightResUrl, string lowResUrl, int originalWidth, int originalHeight, DateTime updatedDate)
		{
			imageChanged = true;
			((PrintWebEditorImage)OriginalItem).HighResSrc = highResFilePath;
			((PrintWebEditorImage)OriginalItem).LowResSrc = lowResFilePath;
			((PrintWebEditorImage)OriginalItem).MediaReference = mediaReferenceID;
			((PrintWebEditorImage)OriginalItem).HighResUrl = hightResUrl;
			((PrintWebEditorImage)OriginalItem).LowResUrl = lowResUrl;
			// A zero pixel size here is filled from the decoded bitmap when it opens.
			OriginalItem.OriginalWidth = originalWidth;
			OriginalItem.OriginalHeight = originalHeight;

			imgContent.Visibility = Visibility.Collapsed;
			loadingCircle.Visibility = Visibility.Visible;
			imgContent.Source = new BitmapImage(new Uri(WebEditorGlobalMethods.ConvertImageSource(mediaReferenceID, updatedDate), UriKind.RelativeOrAbsolute));
			Canvas.SetLeft(loadingCircle, (Width - loadingCircle.ActualWidth) / 2);
			Canvas.SetTop(loadingCircle, (Height - loadingCircle.ActualHeight) / 2);
			CalculateGlobalCenters();
		}

		public void ChangeImage(PrintWebEditorImage image)
		{
			ChangeImage(image.MediaReference, 
				image.HighResSrc, 
				image.LowResSrc, 
				image.HighResUrl, 
				image.LowResUrl, 
				(int)image.OriginalWidth, 
				(int)image.OriginalHeight,
				image.MediaReferenceUpdatedDate);
		}

		public void ChangeImage(ImageTreeNode imageTreeNode)
		{
			ChangeImage(imageTreeNode.ID, 
				imageTreeNode.HighResFilePath, 
				imageTreeNode.LowResFilePath, 
				imageTreeNode.HightResUrl, 
				imageTreeNode.LowResUrl,
				imageTreeNode.OriginalWidth, 
				imageTreeNode.OriginalHeight,
				imageTreeNode.LastUpdateTime);
		}

		/// <summary>
		/// Transforms the midpoints of this item and its parent into Page space, using Width/Height
		/// rather than actual layout size.
		/// </summary>
		private void CalculateGlobalCenters()
		{
			globalCenter = TransformToVisual(Page).Transform(new Point(Width / 2, Height / 2));
			globalParentCenter = ParentContainer.TransformToVisual(Page).Transform(new Point(ParentContainer.Width / 2, ParentContainer.Height / 2));
		}

		/// <summary>
		/// Bounds are the core scale factors times the original dimension, with Math.Abs so a
		/// negative factor still gives positive bounds. Example: width 800 with factors 0.1 and 2
		/// allows 80 to 1600. A zero or negative dimension allows 0 up to DefaultMaxItemSize.
		/// </summary>
		private void SetImageDimensions(double width, double height)
		{
			if (width > 0)
			{
				MinWidth = Math.Abs(Core.MinImageScaleFactor) * width;
				MaxWidth = Math.Abs(Core.MaxImageScaleFactor) * width;
			}
			else
			{
				MinWidth = 0;
				MaxWidth = Core.DefaultMaxItemSize;
			}
			if (height > 0)
			{
				MinHeight = Math.Abs(Core.MinImageScaleFactor) * height;
				MaxHeight = Math.Abs(Core.MaxImageScaleFactor) * height;
			}
			else
			{
				MinHeight = 0;
				MaxHeight = Core.DefaultMaxItemSize;
			}
			if (imageChanged)
			{
				if (Width > MaxWidth) 
					Width = MaxWidth;

				if (Width < MinWidth) 
					Width = MinWidth;

				if (Height > MaxHeight) 
					Height = MaxHeight;

				if (Height < MinHeight) 
					Height = MinHeight;

				// LinkItem runs with OffsetX/OffsetY at zero, the previous values are restored
				// afterwards, and the flag is cleared so this happens once per Update.
				if (updateFromDataItem)
				{
					var ofx = OffsetX;
					var ofy = OffsetY;
					OffsetX = 0;
					OffsetY = 0;
					LinkItem();
					OffsetX = ofx;
					OffsetY = ofy;
					updateFromDataItem = false;
				}

				if (Core.SelectedItem == this || Core.SelectedItem == ParentContainer)
				{
					Core.SelectItem(this, false);
				}

				imageChanged = false;
			}
		}

		/// <summary>
		/// Three modes pin the item to the parent's top-left corner. Otherwise a target centre is
		/// built in Page space, mapped back into parent coordinates, and half the size is
		/// subtracted. Example: target (150,100) for a 100x60 item gives X 100, Y 70.
		/// </summary>
		private void CenterImage()
		{
			var parentCenter = ParentContainer.TransformToVisual(Page).Transform(new Point(ParentContainer.Width / 2, ParentContainer.Height / 2));

			if (scaling == Alignment.OriginalSize || scaling == Alignment.ScaleToFitHorizontal || scaling == Alignment.ScaleToFit)
			{
				X = 0;
				Y = 0;
				Canvas.SetLeft(this, X);
				Canvas.SetTop(this, Y);
			}
			else
			{
				Point source;
				if (scaling == Alignment.CenterLeft || scaling == Alignment.ScaleToFitVertical || scaling == Alignment.ProportionalAdjust || scaling == Alignment.ScaleToParent)
				{
					source = new Point(parentCenter.X, parentCenter.Y);
				}
				else
				{
					// Default target is the parent centre moved by the stored millimetre offset
					// written by ExecuteSavePreparations.
					source = new Point(parentCenter.X + WebEditorGlobalMethods.ConvertMillimetersToPixels(OriginalItem.X), parentCenter.Y + WebEditorGlobalMethods.ConvertMillimetersToPixels(OriginalItem.Y));
				}
				var transformPage = Page.TransformToVisual(ParentContainer).Transform(source);

				X = transformPage.X - Width / 2;
				Y = transformPage.Y - Height / 2;
				
				Canvas.SetLeft(this, X);
				Canvas.SetTop(this, Y);
			}
		}

		/// <summary>
		/// Resizes the parent to the image within the parent's own bounds, and shifts the parent by
		/// the image's offset so the image stays where it was on the page; the image then sits at
		/// 0,0 inside it.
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
		/// A missing original size (NaN or zero) is taken from the decoded bitmap's pixel size
		/// before the bounds are recomputed, which also clamps the size after ChangeImage.
		/// </summary>
		private void ImgContentImageOpened(object sender, RoutedEventArgs e)
		{
			loadingCircle.Visibility = Visibility.Collapsed;
			imgContent.Visibility = Visibility.Visible;

			if (double.IsNaN(OriginalItem.OriginalWidth) || Math.Abs(OriginalItem.OriginalWidth - 0.0) < double.Epsilon)
			{
				OriginalItem.OriginalWidth = imgContent.Source as BitmapImage == null ? 0 : (imgContent.Source as BitmapImage).PixelWidth;
			}

			if (double.IsNaN(OriginalItem.OriginalHeight) || Math.Abs(OriginalItem.OriginalHeight - 0.0) < double.Epsilon)
			{
				OriginalItem.OriginalHeight = imgContent.Source as BitmapImage == null ? 0 : (imgContent.Source as BitmapImage).PixelHeight;
			}

			SetImageDimensions(OriginalItem.OriginalWidth, OriginalItem.OriginalHeight);
			// The image element gets the item's size only if it has none yet; later resizes go
			// through WebEditorImageSizeChanged.
			if (double.IsNaN(imgContent.Width))
			{
				imgContent.Width = Width;
			}
			if (double.IsNaN(imgContent.Height))
			{
				imgContent.Height = Height;
			}

			CalculateGlobalCenters();
		}

		/// <summary>
		/// On failure the bounds fall back to the defaults, and the image element is shown without
		/// a source so the spinner doesn't stay visible.
		/// </summary>
		private void ImgContentImageFailed(object sender, ExceptionRoutedEventArgs e)
		{
			SetImageDimensions(0, 0);
			imgContent.Source = null;
			loadingCircle.Visibility = Visibility.Collapsed;
			imgContent.Visibility = Visibility.Visible;

			CalculateGlobalCenters();
		}

		private void WebEditorImageLoaded(object sender, RoutedEventArgs e)
		{
			LinkItem();

			if (scaling == Alignment.CenterAlignment)
			{
				FitFrameToContent();
			}

			Canvas.SetLeft(loadingCircle, (Width - loadingCircle.ActualWidth) / 2);
			Canvas.SetTop(loadingCircle, (Height - loadingCircle.ActualHeight) / 2);

			// Unsubscribing keeps a later reload of the control from running LinkItem again over
			// the user's edits.
			Loaded -= WebEditorImageLoaded;
		}

		/// <summary>
		/// Keeps the image element the same size as the item and recentres the spinner in
		/// CanvasContainer while it is showing.
		/// </summary>
		private void WebEditorImageSizeChanged(object sender, SizeChangedEventArgs e)
		{
			imgContent.Height = Height;
			imgContent.Width = Width;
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
	}
}
