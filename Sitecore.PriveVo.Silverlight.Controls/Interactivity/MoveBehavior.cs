/*
 * Drags a WebEditorItem across its Canvas with the mouse and can snap its edges to lists of guide
 * coordinates. The ResizeBehavior's grid mouse-down starts a drag, AssociatedObjectMouseMove
 * tracks it, and the item's own left-button-up ends it. On each move event a new Canvas position
 * is computed, and the same delta is applied to every other selected item and to the rotate,
 * resize and image-frame behaviors. The position is then written back into the item's X and Y.
 * Snap state lives in four per-edge lock flags, which the property callbacks, rotation changes and
 * ChangePosition clear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;

namespace Sitecore.PriveVo.Silverlight.Controls.Interactivity
{
	/// <summary>
	/// The drag is wired only through a ResizeBehavior found on the same item when this behavior
	/// attaches. Without one, no mouse-down handler is added and the item never starts moving.
	/// </summary>
	public class MoveBehavior : Behavior<WebEditorItem>
	{
		#region Fields

		public static readonly DependencyProperty IsSnapEnabledProperty =
			DependencyProperty.Register("IsSnapEnabled", typeof(bool), typeof(MoveBehavior), new PropertyMetadata(false, IsSnapEnabledChanged));

		/// <summary>
		/// Coordinates that the top and bottom edges snap to while dragging vertically. When no
		/// coordinate lies beyond the edge in the drag direction, the lookups below yield NaN,
		/// every NaN comparison is false, and the item just follows the mouse.
		/// </summary>
		public static readonly DependencyProperty HorizontalSnapCoordinatesProperty = DependencyProperty.Register("HorizontalSnapCoordinates", typeof(List<double>), typeof(MoveBehavior), new PropertyMetadata(new List<double>(), HorizontalSnapCoordinatesChanged));

		/// <summary>
		/// Coordinates that the left and right edges snap to while dragging horizontally.
		/// </summary>
		public static readonly DependencyProperty VerticalSnapCoordinatesProperty = DependencyProperty.Register("VerticalSnapCoordinates", typeof(List<double>), typeof(MoveBehavior), new PropertyMetadata(new List<double>(), VerticalSnapCoordinatesChanged));

		/// <summary>
		/// Fraction of the gap between two neighbouring coordinates within which an edge is pulled
		/// onto the nearer one. With the default 0.5 the pull starts halfway across the gap.
		/// </summary>
		public static readonly DependencyProperty SnapStrengthProperty = DependencyProperty.Register("SnapStrength", typeof(double), typeof(MoveBehavior), new PropertyMetadata(0.5, SnapStrengthChanged));

		/// <summary>
		/// True between the start-drag mouse-down and the mouse-up that ends it; mouse moves
		/// outside that window are ignored.
		/// </summary>
		private bool move;
		/// <summary>
		/// Despite its name, this is taken relative to ParentContainer at drag start (see
		/// AssociatedObjectMouseLeftButtonDown).
		/// </summary>
		private Point startMousePositionRelativeToAssociatedObject;
		private Point currentMousePositionRelativeToParent;

		/// <summary>
		/// Mouse position at the previous move event. Per-event deltas and the direction tests both
		/// compare against it.
		/// </summary>
		private Point lastMousePositionRelativeToParent;

		/// <summary>
		/// Mouse position at the moment an edge snapped. The lock is released only once the mouse
		/// has travelled the snap jump (incX or incY) past this point.
		/// </summary>
		private Point tempSnapPointX;
		private Point tempSnapPointY;
		/// <summary>
		/// Set by any move event during a drag. At mouse-up, a drag that never moved is treated as
		/// a click.
		/// </summary>
		private bool positionChanged;
		/// <summary>
		/// Ensures MakeUndoRedoPreperations runs once per drag, on its first move, rather than on
		/// every event.
		/// </summary>
		private bool undoRedoOperatioAdded;
		/// <summary>
		/// Edge lock flags. While one is set, that direction leaves the Canvas position unchanged,
		/// so the item holds at the guide.
		/// </summary>
		private bool isSnappedTop;
		private bool isSnappedLeft;
		private bool isSnappedBottom;
		private bool isSnappedRight;
		/// <summary>
		/// Item X and Y captured at mouse-down.
		/// </summary>
		private double originalX;
		private double originalY;
		/// <summary>
		/// Signed jump applied when an edge snapped: positive when snapping right or down, negative
		/// when snapping left or up.
		/// </summary>
		private double incX;
		private double incY;
		#endregion  Fields

		#region Properties

		public bool IsSnapEnabled
		{
			get { return (bool)GetValue(IsSnapEnabledProperty); }
			set { SetValue(IsSnapEnabledProperty, value); }
		}

		public List<double> VerticalSnapCoordinates
		{
			get { return (List<double>)GetValue(VerticalSnapCoordinatesProperty); }
			set { SetValue(VerticalSnapCoordinatesProperty, value); }
		}

		public List<double> HorizontalSnapCoordinates
		{
			get { return (List<double>)GetValue(HorizontalSnapCoordinatesProperty); }
			set { SetValue(HorizontalSnapCoordinatesProperty, value); }
		}

		public double SnapStrength
		{
			get { return (double)GetValue(SnapStrengthProperty); }
			set { SetValue(SnapStrengthProperty, value); }
		}
		#endregion Properties

		/// <summary>
		/// Shifts the item by a delta from code rather than the mouse, keeps the helper grids
		/// aligned, and drops any snap locks because the edges are no longer on their guides. X and
		/// Y are not changed here.
		/// </summary>
		public void ChangePosition(double leftChange, double topChange)
		{
			Canvas.SetLeft(AssociatedObject, Canvas.GetLeft(AssociatedObject) + leftChange);
			Canvas.SetTop(AssociatedObject, Canvas.GetTop(AssociatedObject) + topChange);

			UpdateOtherBehaviors(leftChange, topChange);
			isSnappedLeft = isSnappedTop = isSnappedRight = isSnappedBottom = false;
		}
		protected override void OnAttached()
		{
			AssociatedObject.AngleUpdated += AssociatedObjectAngleUpdated;
			AssociatedObject.MouseMove += AssociatedObjectMouseMove;

			// ResizeBehavior for the corresponding element

			if (Interaction.GetBehaviors(AssociatedObject).FirstOrDefault(o => o is ResizeBehavior) != null)
			{
				var resizeBehavior = (ResizeBehavior)Interaction.GetBehaviors(AssociatedObject).FirstOrDefault(o => o is ResizeBehavior);

				if (resizeBehavior != null)
				{
					// The item's own MouseLeftButtonUp is not subscribed here but at each
					// mouse-down.
					resizeBehavior.ResizeGridMouseLeftButtonDown += AssociatedObjectMouseLeftButtonDown;
					resizeBehavior.ResizeGridMouseLeftButtonUp += ResizeBehaviorResizeGridMouseLeftButtonUp;
				}
			}
		}

		protected override void OnDetaching()
		{
			if (AssociatedObject != null)
			{


				if (Interaction.GetBehaviors(AssociatedObject).FirstOrDefault(o => o is ResizeBehavior) != null)
				{
					var resizeBehavior = (ResizeBehavior)Interaction.GetBehaviors(AssociatedObject).FirstOrDefault(o => o is ResizeBehavior);

					if (resizeBehavior != null)
					{
						resizeBehavior.ResizeGridMouseLeftButtonDown -= AssociatedObjectMouseLeftButtonDown;
						resizeBehavior.ResizeGridMouseLeftButtonUp -= ResizeBehaviorResizeGridMouseLeftButtonUp;
					}
				}

				AssociatedObject.MouseLeftButtonUp -= AssociatedObjectMouseLeftButtonUp;
				AssociatedObject.MouseMove -= AssociatedObjectMouseMove;

				AssociatedObject.AngleUpdated -= AssociatedObjectAngleUpdated;
				// Clears the drag origin so a later attach does not start from stale values.
				originalX = originalY = 0;
			}
		}

		private static void VerticalSnapCoordinatesChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
		{
			var moveBehavior = d as MoveBehavior;

			if (moveBehavior != null)
			{
				moveBehavior.isSnappedTop = moveBehavior.isSnappedBottom = false;
			}
		}

		private static void HorizontalSnapCoordinatesChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
		{
			var moveBehavior = d as MoveBehavior;

			if (moveBehavior != null)
			{
				moveBehavior.isSnappedLeft = moveBehavior.isSnappedRight = false;
			}
		}

		/// <summary>
		/// A change to snapping invalidates every held lock, so all four flags are cleared.
		/// </summary>
		private static void IsSnapEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
		{
			var moveBehavior = d as MoveBehavior;
			if (moveBehavior != null)
			{
				moveBehavior.isSnappedLeft = moveBehavior.isSnappedTop = moveBehavior.isSnappedRight = moveBehavior.isSnappedBottom = false;
			}
		}

		/// <summary>
		/// A new strength changes every threshold, so all locks are cleared.
		/// </summary>
		private static void SnapStrengthChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
		{
			var moveBehavior = d as MoveBehavior;
			if (moveBehavior != null)
			{
				moveBehavior.isSnappedLeft = moveBehavior.isSnappedTop = moveBehavior.isSnappedRight = moveBehavior.isSnappedBottom = false;
			}
		}
		/// <summary>
		/// Ends the drag flag only. Mouse capture and the undo/position flags are reset by
		/// AssociatedObjectMouseLeftButtonUp.
		/// </summary>
		private void ResizeBehaviorResizeGridMouseLeftButtonUp()
		{
			move = false;
		}
		/// <summary>
		/// A rotation changes the item's extents, so edges that were on a guide may no longer be;
		/// all locks are cleared.
		/// </summary>
		private void AssociatedObjectAngleUpdated(int angle)
		{
			isSnappedLeft = isSnappedTop = isSnappedRight = isSnappedBottom = false;
		}

		private void AssociatedObjectMouseMove(object sender, MouseEventArgs e)
		{
			if (move)
			{
				if (!undoRedoOperatioAdded)
				{
					AssociatedObject.MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Move);
					undoRedoOperatioAdded = true;
				}
				positionChanged = true;
				// Mouse positions are all taken relative to ParentContainer, so deltas are in the
				// same space as the Canvas offsets.
				currentMousePositionRelativeToParent = e.GetPosition(AssociatedObject.ParentContainer);
				if (IsSnapEnabled)
				{
					// Snapping to X
					if (currentMousePositionRelativeToParent.X > lastMousePositionRelativeToParent.X)
					{
						if (!isSnappedRight)
						{
							isSnappedLeft = false;
							// The guide ahead is the first coordinate, in list order, whose
							// rounded value exceeds the rounded right edge. The guide behind is
							// the last coordinate below it. Example: guides 100 and 200, strength
							// 0.5, right edge at 160. Here next is 200 and prev is 100, so the
							// threshold is 200 - 0.5 * 100 = 150. Since 160 > 150, the edge snaps
							// to 200.
							double next = VerticalSnapCoordinates.Where(o => Math.Round(AssociatedObject.AbsoluteX + AssociatedObject.Width) < Math.Round(o)).DefaultIfEmpty(double.NaN).First();
							double prev = VerticalSnapCoordinates.Where(o => o < next).DefaultIfEmpty(double.NaN).Last();
							if (AssociatedObject.AbsoluteX + AssociatedObject.Width > next - SnapStrength * (next - prev))
							{
								isSnappedRight = true;
								// For movement back correct increment calculation
								if (Math.Abs(AssociatedObject.AbsoluteX - AssociatedObject.X) < Double.Epsilon)
								{
									// The gap is measured from X when X equals AbsoluteX,
									// otherwise from AbsoluteX. Either way it is added to X below.
									// In the example, a width of 50 and a left of 110 give incX =
									// 200 - 50 - 110 = 40.
									incX = next - AssociatedObject.Width - AssociatedObject.X;
								}
								else
								{
									incX = next - AssociatedObject.Width - AssociatedObject.AbsoluteX;
								}

								Canvas.SetLeft(AssociatedObject, AssociatedObject.X + incX);
								tempSnapPointX = currentMousePositionRelativeToParent;
							}
							else
							{
								// Make the element follow the mouse cursor
								Canvas.SetLeft(AssociatedObject, originalX + currentMousePositionRelativeToParent.X - startMousePositionRelativeToAssociatedObject.X);
								Canvas.SetLeft(AssociatedObject, Canvas.GetLeft(AssociatedObject) + currentMousePositionRelativeToParent.X - lastMousePositionRelativeToParent.X);
							}
						}
						else
						{
							// While locked, the item stays put until the mouse has moved incX
							// further right than where the snap happened. The next move event then
							// looks for the following guide, because rounding excludes the one the
							// edge sits on.
							if (currentMousePositionRelativeToParent.X - tempSnapPointX.X >= incX)
							{
								isSnappedRight = false;
							}
						}
					}

					// Snapping to Y
					if (currentMousePositionRelativeToParent.Y > lastMousePositionRelativeToParent.Y)
					{
						if (!isSnappedBottom)
						{
							isSnappedTop = false;
							double next = HorizontalSnapCoordinates.Where(o => Math.Round(AssociatedObject.AbsoluteY + AssociatedObject.Height) < Math.Round(o)).DefaultIfEmpty(double.NaN).First();
							double prev = HorizontalSnapCoordinates.Where(o => o < next).DefaultIfEmpty(double.NaN).Last();

							if (AssociatedObject.AbsoluteY + AssociatedObject.Height > next - SnapStrength * (next - prev))
							{
								isSnappedBottom = true;
								// For movement back correct increment calculation
								if (Math.Abs(AssociatedObject.AbsoluteY - AssociatedObject.Y) < Double.Epsilon)
								{
									incY = next - AssociatedObject.Height - AssociatedObject.Y;
								}
								else
								{
									incY = next - AssociatedObject.Height - AssociatedObject.AbsoluteY;
								}

								Canvas.SetTop(AssociatedObject, AssociatedObject.Y + incY);
								tempSnapPointY = currentMousePositionRelativeToParent;
							}
							else
							{
								// Make the element follow the mouse cursor
								Canvas.SetTop(AssociatedObject, originalY + currentMousePositionRelativeToParent.Y - startMousePositionRelativeToAssociatedObject.Y);
								Canvas.SetTop(AssociatedObject, Canvas.GetTop(AssociatedObject) + currentMousePositionRelativeToParent.Y - lastMousePositionRelativeToParent.Y);
							}
						}
						else
						{
							if (currentMousePositionRelativeToParent.Y - tempSnapPointY.Y >= incY)
							{
								isSnappedBottom = false;
							}
						}
					}
					if (currentMousePositionRelativeToParent.Y < lastMousePositionRelativeToParent.Y)
					{
						if (!isSnappedTop)
						{
							isSnappedBottom = false;
							// Mirrors the downward case: the guide above is the last coordinate
							// below the rounded top, and the snap triggers when the top is within
							// SnapStrength of the gap from it. Example: guides 100 and 200, top at
							// 140, threshold 150, so it snaps up with incY = -40.
							double next = HorizontalSnapCoordinates.Where(o => Math.Round(o) < Math.Round(AssociatedObject.AbsoluteY)).DefaultIfEmpty(double.NaN).Last();
							double prev = HorizontalSnapCoordinates.Where(o => o > next).DefaultIfEmpty(double.NaN).First();

							if (AssociatedObject.AbsoluteY < next + SnapStrength * (prev - next))
							{
								isSnappedTop = true;
								// For movement back correct increment calculation
								if (Math.Abs(AssociatedObject.AbsoluteY - AssociatedObject.Y) < Double.Epsilon)
								{
									incY = next - AssociatedObject.Y;
								}
								else
								{
									incY = next - AssociatedObject.AbsoluteY;
								}
								Canvas.SetTop(AssociatedObject, AssociatedObject.Y + incY);
								tempSnapPointY = currentMousePositionRelativeToParent;
							}
							else
							{
								// Make the element follow the mouse cursor
								Canvas.SetTop(AssociatedObject, originalY + currentMousePositionRelativeToParent.Y - startMousePositionRelativeToAssociatedObject.Y);
								Canvas.SetTop(AssociatedObject, Canvas.GetTop(AssociatedObject) + currentMousePositionRelativeToParent.Y - lastMousePositionRelativeToParent.Y);
							}
						}
						else
						{
							// incY is negative here, so its absolute value is the distance the
							// mouse must travel back up to release the lock.
							if (tempSnapPointY.Y - currentMousePositionRelativeToParent.Y >= Math.Abs(incY))
							{
								isSnappedTop = false;
							}
						}
					}
					if (currentMousePositionRelativeToParent.X < lastMousePositionRelativeToParent.X)
					{
						if (!isSnappedLeft)
						{
							isSnappedRight = false;
							// Leftward counterpart of the rightward snap, testing the left edge
							// (AbsoluteX) against the nearest guide on its left.
							double next = VerticalSnapCoordinates.Where(o => Math.Round(AssociatedObject.AbsoluteX) > Math.Round(o)).DefaultIfEmpty(double.NaN).Last();
							double prev = VerticalSnapCoordinates.Where(o => o > next).DefaultIfEmpty(double.NaN).First();

							if (AssociatedObject.AbsoluteX < next + SnapStrength * (prev - next))
							{
								isSnappedLeft = true;

								if (Math.Abs(AssociatedObject.AbsoluteX - AssociatedObject.X) < Double.Epsilon)
								{
									incX = next - AssociatedObject.X;
								}
								else
								{
									incX = next - AssociatedObject.AbsoluteX;
								}
								Canvas.SetLeft(AssociatedObject, AssociatedObject.X + incX);
								tempSnapPointX = currentMousePositionRelativeToParent;
							}
							else
							{
								// Make the element follow the mouse cursor
								Canvas.SetLeft(AssociatedObject, originalX + currentMousePositionRelativeToParent.X - startMousePositionRelativeToAssociatedObject.X);
								Canvas.SetLeft(AssociatedObject, Canvas.GetLeft(AssociatedObject) + currentMousePositionRelativeToParent.X - lastMousePositionRelativeToParent.X);
							}
						}
						else
						{
							if (tempSnapPointX.X - currentMousePositionRelativeToParent.X >= Math.Abs(incX))
							{
								isSnappedLeft = false;
							}
						}
					}
				}
				else
				{
					// Without snapping, the item moves by exactly the mouse delta since the
					// previous event.
					Canvas.SetLeft(AssociatedObject, Canvas.GetLeft(AssociatedObject) + currentMousePositionRelativeToParent.X - lastMousePositionRelativeToParent.X);
					Canvas.SetTop(AssociatedObject, Canvas.GetTop(AssociatedObject) + currentMousePositionRelativeToParent.Y - lastMousePositionRelativeToParent.Y);
				}
				// If the elements are part of a selected group, move all of them, except for the current one.
				foreach (WebEditorItem item in AssociatedObject.Core.SelectedItems)
				{
					if (item != AssociatedObject)
					{
						// The delta is the new Canvas offset minus X. X still holds the previous
						// position here, which is why X and Y are only updated after these calls.
						item.Move(false, Canvas.GetLeft(AssociatedObject) - AssociatedObject.X
							, Canvas.GetTop(AssociatedObject) - AssociatedObject.Y);
					}
				}

				// The helper grids are shifted by the same per-event delta, again before X and Y
				// are overwritten.
				UpdateOtherBehaviors(Canvas.GetLeft(AssociatedObject) - AssociatedObject.X,
									 Canvas.GetTop(AssociatedObject) - AssociatedObject.Y);


				// Syncing X and Y to the Canvas offsets makes the next event's delta start from
				// this position.
				AssociatedObject.X = Canvas.GetLeft(AssociatedObject);
				AssociatedObject.Y = Canvas.GetTop(AssociatedObject);
				// Recording the mouse position here makes the next event measure its delta and
				// direction from this one.
				lastMousePositionRelativeToParent = currentMousePositionRelativeToParent;

			}
		}

		/// <summary>
		/// Shifts the rotate and resize grids attached to this item, and the image frame attached
		/// to Core.FramedItem, by the given delta. Any of them that is absent is skipped.
		/// </summary>
		private void UpdateOtherBehaviors(double leftChange, double topChange)
		{
			// Update the rotation grid position to stay aligned with the item position.
			var rotateBehavior =
				(RotateBehavior)Interaction.GetBehaviors(AssociatedObject).FirstOrDefault(o => o is RotateBehavior);
			if (rotateBehavior != null)
			{
				rotateBehavior.UpdatePosition(leftChange, topChange);
			}

			// Update the resize grid position to stay aligned with the item position.
			var resizeBehavior =
				(ResizeBehavior)Interaction.GetBehaviors(AssociatedObject).FirstOrDefault(o => o is ResizeBehavior);

			if (resizeBehavior != null)
			{
				resizeBehavior.UpdatePosition(leftChange, topChange);
			}

			// Update  the image frame to stay aligned with the picture item
			if (AssociatedObject.Core.FramedItem != null)
			{
				var frameBehavior =
				(ImageFrameBehavior)Interaction.GetBehaviors(AssociatedObject.Core.FramedItem).FirstOrDefault(o => o is ImageFrameBehavior);

				if (frameBehavior != null)
				{
					frameBehavior.UpdatePosition(leftChange, topChange, true);
				}
			}

		}

		private void AssociatedObjectMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{

			originalX = AssociatedObject.X;
			originalY = AssociatedObject.Y;
			AssociatedObject.CaptureMouse();
			// Removing before adding keeps exactly one up-handler, however many drags have
			// started.
			AssociatedObject.MouseLeftButtonUp -= AssociatedObjectMouseLeftButtonUp;
			AssociatedObject.MouseLeftButtonUp += AssociatedObjectMouseLeftButtonUp;
			startMousePositionRelativeToAssociatedObject = e.GetPosition(AssociatedObject.ParentContainer);
			currentMousePositionRelativeToParent = e.GetPosition(AssociatedObject.ParentContainer);
			lastMousePositionRelativeToParent = currentMousePositionRelativeToParent;
			// Snap anchors and jumps are reset so locks from an earlier drag cannot carry over.
			tempSnapPointX = tempSnapPointY = currentMousePositionRelativeToParent;
			incX = incY = 0;
			move = true;
		}

		private void AssociatedObjectMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (AssociatedObject != null)
			{
				AssociatedObject.ReleaseMouseCapture();

				AssociatedObject.Update();

				// A press and release with no movement calls Core.DeselectItem instead of
				// committing a move.
				if (!positionChanged)
				{
					AssociatedObject.Core.DeselectItem();
				}
				// All per-drag flags are reset so the next drag records a fresh undo step. The
				// up-handler itself remains subscribed until the next mouse-down or detach.
				positionChanged = false;
				undoRedoOperatioAdded = false;
				move = false;
			}
		}
	}
}
