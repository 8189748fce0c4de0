using System.Windows.Controls;
using System.Windows.Media;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;

namespace Sitecore.PriveVo.Silverlight.Controls.Interactivity
{
    /// <summary>
    /// Class helping Drag & Drop. Has method for finding parent coordinates
    /// </summary>
    public class BehaviorHelper
    {
        /// <summary>
        /// Find parent coordinates
        /// </summary>
        /// <param name="item"></param>
        /// <param name="t"></param>
        public static void ParentCrawler(WebEditorItem item, TranslateTransform t)
        {
            // Offsets add onto t, so t should start at zero. Nested items add their X/Y and
            // recurse upward. The outermost item adds its Canvas.Left/Top instead. For example,
            // X=10 inside a parent at Left=50 adds 60.
            if (item.ParentContainer != null)
            {
                t.X += item.X;
                t.Y += item.Y;

                ParentCrawler(item.ParentContainer, t);
            }
            else
            {
                t.X += Canvas.GetLeft(item);
                t.Y += Canvas.GetTop(item);
            }
        }
    }
}
