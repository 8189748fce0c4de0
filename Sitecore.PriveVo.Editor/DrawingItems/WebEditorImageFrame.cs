/*
 * Builds an editor frame that hosts at most one image or QR code item, sized from a print model
 * whose millimetre sizes are converted to pixels and clamped by optional limits from the core. The
 * constructor registers the frame on its layer and sizes it through LinkItem. It then moves the
 * hosted item into an inner canvas (ident) wrapped in a Border, paints the stroke and background,
 * and clips ident to a rounded rectangle. Rotate, resize and update calls refresh the frame and
 * then each hosted item, while alignment and data changes go to the first hosted item only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Sitecore.PriveVo.Models.WebEditor;
using Sitecore.PriveVo.Models.WebEditor.Enums;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;

namespace Sitecore.PriveVo.Editor.DrawingItems
{
	public class WebEditorImageFrame : WebEditorItem
	{
		/// <summary>
		/// Inner canvas holding the hosted item and carrying the background and clip; it stays null
		/// when the frame has no images or an unsupported first item type, so members touching it
		/// must check for null.
		/// </summary>
		private Canvas ident;

		public WebEditorImageFrame(double offsetX, double offsetY, PrintWebEditorImageFrame imgFrame, WebEditorItem parentContainer, ICore core)
			: base(core)
		{
			this.Type = imgFrame.Type;
			this.ParentContainer = parentContainer;
			this.Page = parentContainer;

			this.Layer = base.Core.GetLayer(imgFrame.LayerName);
			this.ZIndex = this.Layer.ZIndex + imgFrame.ZIndex;
			this.Layer.AddItem(this);

			// Locked when the model forbids writing or the layer itself is locked.
			this.IsLocked = !imgFrame.AllowWrite || this.Layer.IsLocked;

			if (core.RestrictMinHeight)
			{
				// Lower bound is the original height in pixels minus |value × factor|, floored at
				// zero; e.g. 100 px with value 30 and factor 2 gives 40, while value 60 gives
				// max(0, -20) = 0.
				MinHeight = Math.Max(0, (WebEditorGlobalMethods.ConvertMillimetersToPixels(imgFrame.OriginalHeight)) - Math.Abs(core.MinHeightValue * core.MinHeightScaleFactor));
			}

			if (core.RestrictMaxHeight)
			{
				// Upper bound adds the same kind of allowance, with no cap.
				MaxHeight = (WebEditorGlobalMethods.ConvertMillimetersToPixels(imgFrame.OriginalHeight)) + Math.Abs(core.MaxHeightValue * core.MaxHeightScaleFactor);
			}

			if (core.RestrictMinWidth)
			{
				MinWidth = Math.Max(0, (WebEditorGlobalMethods.ConvertMillimetersToPixels(imgFrame.OriginalWidth)) - Math.Abs(core.MinWidthValue * core.MinWidthScaleFactor));
			}

			if (core.RestrictMaxWidth)
			{
				MaxWidth = (WebEditorGlobalMethods.ConvertMillimetersToPixels(imgFrame.OriginalWidth)) + Math.Abs(core.MaxWidthValue * core.MaxWidthScaleFactor);
			}

			// The limits above and OriginalItem must both be set before LinkItem, which reads the
			// model size and clamps against them.
			this.OriginalItem = imgFrame;
			this.ItemID = this.OriginalItem.ID;

			this.OffsetX = offsetX;
			this.OffsetY = offsetY;
			LinkItem();


			// A frame with no images stops here: it gets no inner canvas, size handler, stroke,
			// background or clip.
			if (imgFrame.Images.Count == 0)
			{
				return;
			}

			// Created after LinkItem so it takes the clamped size.
			this.ident = new Canvas
				{
					Width = this.Width,
					Height = this.Height,
					IsHitTestVisible = false
				};

			WebEditorItem img;
			// Only the first image is used; any type other than image or QR code returns early,
			// leaving the frame sized but empty.
			switch (imgFrame.Images[0].Type)
			{
				case PrintWebEditorItemType.Image:
					img = new WebEditorImage(offsetX, offsetY, (PrintWebEditorImage)imgFrame.Images[0], this, InitialScaling(imgFrame.Scaling), base.Core);
					img.Page = base.Page;
					break;
				case PrintWebEditorItemType.QRCode:
					img = new WebEditorQrCode(offsetX, offsetY, (PrintWebEditorImage)imgFrame.Images[0], this, InitialScaling(imgFrame.Scaling), base.Core);
					img.Page = base.Page;
					break;
				default:
					return;
			}

			this.AddHostedItem(img);

			// Moves the item under ident so the frame's background and clip apply to it.
			base.CanvasContainer.Children.Remove(img);
			this.ident.Children.Add(img);

			base.CanvasContainer.Children.Add(new Border
			{
				Child = this.ident,
				VerticalAlignment = VerticalAlignment.Stretch,
				HorizontalAlignment = HorizontalAlignment.Stretch
			});

			// Attached only once ident exists, since the handler writes to it unconditionally.
			SizeChanged += this.WebEditorImageFrameSizeChanged;

			Canvas.SetLeft(this, this.X);
			Canvas.SetTop(this, this.Y);
			Canvas.SetZIndex(this, this.ZIndex);

			Canvas.SetLeft(this.BorderWrapper, 0);
			Canvas.SetTop(this.BorderWrapper, 0);
			this.BorderWrapper.Width = this.Width;
			this.BorderWrapper.Height = this.Height;
			this.BorderWrapper.CornerRadius = new CornerRadius(0);

			// Empty or "None" gives an invisible zero-width stroke; an unknown name is converted
			// as a CMYK string with dark grey as fallback; a known swatch uses its colour and
			// raises a zero thickness to 1.
			if (string.IsNullOrEmpty(imgFrame.Stroke) || imgFrame.Stroke == "None")
			{
				this.BorderWrapper.BorderBrush = new SolidColorBrush(Colors.Transparent);
				this.BorderWrapper.BorderThickness = new Thickness(0);
			}
			else if (!base.Core.DocumentColors.ContainsKey(imgFrame.Stroke))
			{
				this.BorderWrapper.BorderBrush = new SolidColorBrush(CmykHelper.Convert(imgFrame.Stroke, Colors.DarkGray));
			}
			else
			{
				this.BorderWrapper.BorderBrush = new SolidColorBrush(base.Core.DocumentColors[imgFrame.Stroke].RealColor);

				if (Math.Abs(this.BorderWrapper.BorderThickness.Left - 0.0d) < double.Epsilon)
				{
					this.BorderWrapper.BorderThickness = new Thickness(1);
				}
			}

			// Known swatches give their colour and everything else starts transparent; the next
			// block then overrides non-empty unknown names with a CMYK conversion, so only empty
			// or "None" stays transparent.
			this.ident.Background = string.IsNullOrEmpty(imgFrame.Background) || imgFrame.Background == "None" || !base.Core.DocumentColors.ContainsKey(imgFrame.Background) ? new SolidColorBrush(Colors.Transparent) : new SolidColorBrush(base.Core.DocumentColors[imgFrame.Background].RealColor);
			if (!string.IsNullOrEmpty(imgFrame.Background) && imgFrame.Background != "None" && !base.Core.DocumentColors.ContainsKey(imgFrame.Background))
			{
				this.ident.Background = new SolidColorBrush(CmykHelper.Convert(imgFrame.Background, Colors.DarkGray));
			}

			// Must run after the stroke is set, because the clip path is inset by half the border
			// thickness.
			this.InitClip();
		}


		public override void LinkItem()
		{
			base.LinkItem();

			// Clamps each dimension to [Min, Max], checking Max first; e.g. a 250 px width with
			// MaxWidth 200 becomes 200.
			var realWidth = WebEditorGlobalMethods.ConvertMillimetersToPixels(this.OriginalItem.Width);
			var realHeight = WebEditorGlobalMethods.ConvertMillimetersToPixels(this.OriginalItem.Height);

			if (realWidth > this.MaxWidth)
			{
				this.Width = this.MaxWidth;
			}
			else if (realWidth < this.MinWidth)
			{
				this.Width = this.MinWidth;
			}
			else
			{
				this.Width = realWidth;
			}

			if (realHeight > this.MaxHeight)
			{
				this.Height = this.MaxHeight;
			}
			else if (realHeight < this.MinHeight)
			{
				this.Height = this.MinHeight;
			}
			else
			{
				this.Height = realHeight;
			}
		}

		/// <summary>
		/// Base rotation is followed by Update so hosted items follow the frame.
		/// </summary>
		public override void Rotate(int angle)
		{
			base.Rotate(angle);
			this.Update();
		}

		/// <summary>
		/// Resizing likewise refreshes hosted items after the base call.
		/// </summary>
		public override void Resize(double width, double height)
		{
			base.Resize(width, height);
			this.Update();
		}

		public override void Update()
		{
			// The frame refreshes first, then each hosted item against the new frame state.
			base.Update();

			foreach (UIElement img in this.HostedItems)
			{
				((WebEditorItem)img).Update();
			}
		}

		public override string ChangeBackGroundColor(WebEditorSwatch colorToSet)
		{
			// Returns the previous background name so a caller can restore it.
			var oldValue = this.OriginalItem.Background;
			if (this.ident != null)
			{
				this.ident.Background = new SolidColorBrush(colorToSet.RealColor);
			}
			// Transparent is stored as an empty string, anything else as the swatch name, matching
			// the name lookup the constructor does in DocumentColors.
			this.OriginalItem.Background = colorToSet.RealColor == Colors.Transparent ? string.Empty : colorToSet.Name;
			return oldValue;
		}

		public override void ChangeAlignment(Alignment alignment)
		{
			// With no hosted item there is nothing to align.
			if (this.HostedItems.Count == 0)
			{
				return;
			}

			// Each listed value is passed unchanged to the first hosted item; values not listed
			// are ignored.
			switch (alignment)
			{
				case Alignment.ProportionalAdjust:
					((WebEditorItem) this.HostedItems[0]).ChangeAlignment(Alignment.ProportionalAdjust);
					break;
				case Alignment.OriginalSize:
					((WebEditorItem)this.HostedItems[0]).ChangeAlignment(Alignment.OriginalSize);
					break;
				case Alignment.Stretch:
					((WebEditorItem)this.HostedItems[0]).ChangeAlignment(Alignment.Stretch);
					break;
				case Alignment.CenterAlignment:
					((WebEditorItem)this.HostedItems[0]).ChangeAlignment(Alignment.CenterAlignment);
					break;
				case Alignment.ProportionalFill:
					((WebEditorItem)this.HostedItems[0]).ChangeAlignment(Alignment.ProportionalFill);
					break;
				case Alignment.FitGraphicSize:
					((WebEditorItem)this.HostedItems[0]).ChangeAlignment(Alignment.FitGraphicSize);
					break;
				case Alignment.FitFrameSize:
					((WebEditorItem)this.HostedItems[0]).ChangeAlignment(Alignment.FitFrameSize);
					break;
				case Alignment.FitContentProportionalCenter:
					((WebEditorItem)this.HostedItems[0]).ChangeAlignment(Alignment.FitContentProportionalCenter);
					break;
				case Alignment.Mask:
					((WebEditorItem)this.HostedItems[0]).ChangeAlignment(Alignment.Mask);
					break;
				case Alignment.Uniform:
					((WebEditorItem)this.HostedItems[0]).ChangeAlignment(Alignment.Uniform);
					break;
			}
		}

	    public override void Update(PrintWebEditorItem item)
		{
            // Data item fields are copied before the cast below, which requires item to be a
            // PrintWebEditorImageFrame.
            this.OriginalItem.DataItemID = item.DataItemID;
            this.OriginalItem.AllowAssignDataItem = item.AllowAssignDataItem;
            
            var mediaFrame = (PrintWebEditorImageFrame)item;
			// Only the first model image updates the first hosted item; extra images are not used.
			if (mediaFrame.Images.Count > 0 && this.HostedItems.Count > 0)
			{
				((WebEditorItem)this.HostedItems[0]).Update(mediaFrame.Images[0]);
			}
		}

		/// <summary>
		/// Maps the model's scaling text to an Alignment; null, empty or unrecognised text yields
		/// None.
		/// </summary>
		private static Alignment InitialScaling(string scaling)
		{
			var result = Alignment.None;
			if (!string.IsNullOrEmpty(scaling))
			{
				switch (scaling)
				{
					case "AsIs":
						result = Alignment.OriginalSize;
						break;
					case "Center Content":
						result = Alignment.CenterAlignment;
						break;
					case "Fill Frame Proportionally":
						result = Alignment.ProportionalFill;
						break;
					case "Fill Frame Proportionally and Center":
						result = Alignment.FillContentProportionalCenter;
						break;
					case "Fit Content Proportionally":
						result = Alignment.FitGraphicSize;
						break;
					case "Fit Content Proportionally and Center":
						result = Alignment.FitContentProportionalCenter;
						break;
					case "Fit Content to Frame":
						result = Alignment.FitFrameSize;
						break;
					case "Fit Frame to Content":
						result = Alignment.ProportionalAdjust;
						break;
				}
			}

			return result;
		}

		private void WebEditorImageFrameSizeChanged(object sender, SizeChangedEventArgs e)
		{
			this.ident.Width = this.Width;
			this.ident.Height = this.Height;
			this.BorderWrapper.Width = this.Width;
			this.BorderWrapper.Height = this.Height;
			// The clip is rebuilt only while the stroke is thinner than half the width; otherwise
			// the previous clip stays.
			if (this.BorderWrapper.BorderThickness.Left < this.Width / 2)
			{
				this.InitClip();
			}
		}


		private void InitClip()
		{
			// Radii are recomputed from the current size before tracing, so the path fits the
			// frame after a resize.
			this.NormalizeCornerRadius();

			var radius = this.BorderWrapper.CornerRadius.TopLeft;
			var radiusTopRight = this.BorderWrapper.CornerRadius.TopRight;
			var radiusBottomRight = this.BorderWrapper.CornerRadius.BottomRight;
			var radiusBottomLeft = this.BorderWrapper.CornerRadius.BottomLeft;

			// The path runs clockwise from the top-left, inset by half the left border thickness
			// so it follows the stroke's centre line.
			var pathFigure = new PathFigure
			{
				IsClosed = true,
				StartPoint = new Point(radius, this.BorderWrapper.BorderThickness.Left / 2)
			};

			pathFigure.Segments.Add(new LineSegment
			{
				Point = new Point(this.Width - radiusTopRight, this.BorderWrapper.BorderThickness.Left / 2)
			});

			// e.g. width 100, thickness 2, top-right radius 10: the line ends at (90, 1) and the
			// arc reaches (99, 10).
			pathFigure.Segments.Add(new ArcSegment
			{
				Point = new Point(this.Width - this.BorderWrapper.BorderThickness.Left / 2, radiusTopRight),
				Size = new Size(Math.Abs(radiusTopRight), Math.Abs(radiusTopRight)),
				SweepDirection = SweepDirection.Clockwise
			});

			pathFigure.Segments.Add(new LineSegment
			{
				Point = new Point(this.Width - this.BorderWrapper.BorderThickness.Left / 2, this.Height - radiusBottomRight)
			});

			pathFigure.Segments.Add(new ArcSegment
			{
				Point = new Point(this.Width - radiusBottomRight, this.Height - this.BorderWrapper.BorderThickness.Left / 2),
				Size = new Size(Math.Abs(radiusBottomRight), Math.Abs(radiusBottomRight)),
				SweepDirection = SweepDirection.Clockwise
			});


			// Bottom edge runs leftward, ending where the bottom-left arc begins.
			pathFigure.Segments.Add(new LineSegment
			{
				Point = new Point(radiusBottomLeft, this.Height - this.BorderWrapper.BorderThickness.Left / 2)
			});

			pathFigure.Segments.Add(new ArcSegment
			{
				Point = new Point(this.BorderWrapper.BorderThickness.Left / 2, this.Height - radiusBottomLeft),
				Size = new Size(Math.Abs(radiusBottomLeft), Math.Abs(radiusBottomLeft)),
				SweepDirection = SweepDirection.Clockwise
			});

			pathFigure.Segments.Add(new LineSegment
			{
				Point = new Point(this.BorderWrapper.BorderThickness.Left / 2, radius)
			});

			// Closes back at the start point through the top-left arc.
			pathFigure.Segments.Add(new ArcSegment
			{
				Point = new Point(radius, this.BorderWrapper.BorderThickness.Left / 2),
				Size = new Size(Math.Abs(radius), Math.Abs(radius)),
				SweepDirection = SweepDirection.Clockwise
			});

			var clipGeometry = new PathGeometry();
			clipGeometry.Figures.Add(pathFigure);

			// Only ident is clipped, so the hosted item is cut to the rounded shape while the
			// Border outside it is not.
			this.ident.Clip = clipGeometry;
		}

		private void NormalizeCornerRadius()
		{
			// Each radius is min(model corner × 3, width / 2, height / 2); e.g. corner 20 on a 100
			// × 60 frame gives min(60, 50, 30) = 30, so opposite arcs never overlap.
			var radiusTopLeft = Math.Min(Math.Min(((PrintWebEditorFramedItem)this.OriginalItem).CornerTopLeft * 3, this.Width / 2), Math.Min(((PrintWebEditorFramedItem)this.OriginalItem).CornerTopLeft * 3, this.Height / 2));
			var radiusTopRight = Math.Min(Math.Min(((PrintWebEditorFramedItem)this.OriginalItem).CornerTopRight * 3, this.Width / 2), Math.Min(((PrintWebEditorFramedItem)this.OriginalItem).CornerTopRight * 3, this.Height / 2));
			var radiusBottomRight = Math.Min(Math.Min(((PrintWebEditorFramedItem)this.OriginalItem).CornerBottomRight * 3, this.Width / 2), Math.Min(((PrintWebEditorFramedItem)this.OriginalItem).CornerBottomRight * 3, this.Height / 2));
			var radiusBottomLeft = Math.Min(Math.Min(((PrintWebEditorFramedItem)this.OriginalItem).CornerBottomLeft * 3, this.Width / 2), Math.Min(((PrintWebEditorFramedItem)this.OriginalItem).CornerBottomLeft * 3, this.Height / 2));
			this.BorderWrapper.CornerRadius = new CornerRadius(radiusTopLeft, radiusTopRight, radiusBottomRight, radiusBottomLeft);
		}
	}
}
