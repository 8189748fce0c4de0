using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Shapes;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;

namespace Sitecore.PriveVo.Silverlight.Controls.Interactivity
{
    public class ImageFrameBehavior : Behavior<WebEditorItem>
    {
        private const uint BorderThickness = 2; // The border thickness is applied in half, outside the rectangle.
        private Rectangle selection;
        private TranslateTransform translateTransform;
        private RotateTransform rotateTransform;
        private TransformGroup transformGroup;

        public bool CanUpdatePosition { get; set; }

        /// <summary>
        /// This method is called every time the value of X and Y change, and it is use to update the selection square to follow the image.
        /// </summary>
        /// <param name="moveSelection">We do not want to render the selection box to move accordingly each time the image is moved. If this flag is true, the selection box is not moved.</param>
        public void UpdatePosition(double x, double y, bool moveSelection)
        {
            // Nothing moves unless CanUpdatePosition is set. When moveSelection is true, the item
            // and the frame both stay put.
            if (CanUpdatePosition && !moveSelection)
            {
                // This must run before AssociatedObject.X changes. The inverse subtracts the
                // current offset. With translate 30, x=5 and item X=30, the result is
                // 30+(5-30)+30=35.
                translateTransform.X += translateTransform.Inverse.Transform(new Point(x, y)).X + AssociatedObject.X;
                translateTransform.Y += translateTransform.Inverse.Transform(new Point(x, y)).Y + AssociatedObject.Y;

                // Canvas.Left/Top and the item's X/Y shift by the same delta.
                Canvas.SetLeft(AssociatedObject, (Canvas.GetLeft(AssociatedObject) + x));
                Canvas.SetTop(AssociatedObject, (Canvas.GetTop(AssociatedObject) + y));

                AssociatedObject.X += x;
                AssociatedObject.Y += y;
            }
        }

        public void UpdateAngle(int angle)
        {
            AssociatedObject.Angle = angle;
        }

        protected override void OnAttached()
        {
            selection = new Rectangle();

            Canvas.SetZIndex(selection, 1000000); // Always on top.
            selection.Stroke = new SolidColorBrush(Colors.Blue);
            selection.StrokeThickness = BorderThickness * -1;
            selection.Width = AssociatedObject.Width;
            selection.Height = AssociatedObject.Height;

            transformGroup = new TransformGroup();
            rotateTransform = new RotateTransform {Angle = AssociatedObject.Angle};
            translateTransform = new TranslateTransform();

            transformGroup.Children.Add(rotateTransform);
            transformGroup.Children.Add(translateTransform);
            selection.RenderTransform = transformGroup;
            // The frame rotates about its centre first, then moves to the item's X/Y. It therefore
            // turns in place.
            selection.RenderTransformOrigin = new Point(0.5, 0.5);

            translateTransform.X = AssociatedObject.X;
            translateTransform.Y = AssociatedObject.Y;

            // The frame sits in the parent container's canvas, not in the item. ParentContainer
            // must be non-null when attaching.
            AssociatedObject.ParentContainer.CanvasContainer.Children.Add(selection);
        }

        protected override void OnDetaching()
        {
            // Removal goes through ParentContainer again, so it must still be set when detaching.
            if (AssociatedObject != null)
                AssociatedObject.ParentContainer.CanvasContainer.Children.Remove(selection);
        }
    }
}
