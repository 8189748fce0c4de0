/*
 * Carries per-drag state for snapping, rotation and resizing between drag event handlers.
 */
namespace Sitecore.PriveVo.Silverlight.Controls.Interactivity.HelperClasses
{
    /// <summary>
    /// Combines get/set properties of the dragEvent
    /// </summary>
    public class DragData
    {
        /// <summary>
        /// Rotation starts anchored top-left and the horizontal resize sign starts at 1. The snap
        /// flags start false and the change amounts start at 0.
        /// </summary>
        public DragData()
        {
            /*For resizing*/
            HSignInverse = 1;
            RotateIsLeft = true; /*rotate*/
            RotateIsTop = true; /*rotate*/
        }

        public bool IsSnappedLeft { get; set; }
        public bool IsSnappedTop { get; set; }
        public bool IsSnappedRight { get; set; }
        public bool IsSnappedBottom { get; set; }
        public double CursorAngle { get; set; }
        public bool RotateIsLeft { get; set; }
        public bool RotateIsTop { get; set; }
        public double RotateAdornerAngleRad { get; set; }

        public double WidthChange { get; set; }
        public double HeightChange { get; set; }

        // For resize
        public double HSignInverse { get; set; }
        public double VSignInverse { get; set; }
    }
}
