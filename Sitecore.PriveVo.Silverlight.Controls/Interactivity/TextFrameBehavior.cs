/*
 * Draws a magenta selection rectangle the size of a WebEditorItem on the parent container's
 * canvas, placed at the item's X and Y. The rectangle is created when the behavior is attached and
 * removed when it is detached. UpdateAngle keeps the rectangle's rotation and the item's Angle in
 * step. The translation is set only once, when the behavior is attached.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Shapes;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;

namespace Sitecore.PriveVo.Silverlight.Controls.Interactivity
{
    /// <summary>
    /// Used for text boxes - adds a magenta border around the item
    /// </summary>
    public class TextFrameBehavior : Behavior<WebEditorItem>
    {
        private const uint BorderThickness = 2; // The border thickness is applied in half, outside the rectangle.
        private Rectangle selection;
        private TranslateTransform translateTransform;
        private RotateTransform rotateTransform;
        private TransformGroup transformGroup;

        /// <summary>
        /// Sets the selected item's angle
        /// </summary>
        /// <param name="angle"></param>
        public void UpdateAngle(int angle)
        {
            // Sets the rectangle's rotation and the item's stored angle together, so the frame
            // keeps matching the item.
            rotateTransform.Angle = angle;
            AssociatedObject.Angle = angle;
        }

        protected override void OnAttached()
        {
            selection = new Rectangle();

            Canvas.SetZIndex(selection, 1000000); // Always on top.
            selection.Stroke = new SolidColorBrush(Colors.Magenta);
            selection.StrokeThickness = BorderThickness * -1;
            selection.Width = AssociatedObject.Width;
            selection.Height = AssociatedObject.Height;

            // The rotation comes before the translation. The rectangle therefore turns about its
            // own centre, set by the 0.5,0.5 origin, and is then shifted to the item's position.
            transformGroup = new TransformGroup();
            rotateTransform = new RotateTransform {Angle = AssociatedObject.Angle};
            translateTransform = new TranslateTransform();

            transformGroup.Children.Add(rotateTransform);
            transformGroup.Children.Add(translateTransform);
            selection.RenderTransform = transformGroup;
            selection.RenderTransformOrigin = new Point(0.5, 0.5);

            translateTransform.X = AssociatedObject.X;
            translateTransform.Y = AssociatedObject.Y;

            // Needs the item to have a ParentContainer when the behavior is attached; the frame
            // goes into that container's canvas rather than beside the item.
            AssociatedObject.ParentContainer.CanvasContainer.Children.Add(selection);
        }

        protected override void OnDetaching()
        {
            // Skips removal when no object is attached.
            if (AssociatedObject != null)
                AssociatedObject.ParentContainer.CanvasContainer.Children.Remove(selection);
        }
    }
}
