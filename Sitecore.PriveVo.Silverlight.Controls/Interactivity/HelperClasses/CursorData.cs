using System.Windows.Media;

namespace Sitecore.PriveVo.Silverlight.Controls.Interactivity.HelperClasses
{
    /// <summary>
    /// Combines get/set properties for Translate, Rotate, Initial Angle - used for Drag & Drop
    /// </summary>
    class CursorData
    {
        /// <summary>
        /// Translate and Rotate are null until assigned. InitAngle starts at 0.
        /// </summary>
        public TranslateTransform Translate { get; set; }
        public RotateTransform Rotate { get; set; }
        public double InitAngle { get; set; }
    }
}
