/*
 * Holds one fixed list of common font sizes, 8 to 72, as strings. The property returns that same
 * list instance, so any change made by one caller is seen by every other caller.
 */
using System.Collections.Generic;

namespace Sitecore.PriveVo.Silverlight.Controls.RichTextEditor
{
    public class RichTextToolbarHelper
    {
        private static readonly List<string> predefinedSizes;

        static RichTextToolbarHelper()
        {
            predefinedSizes = new List<string>() { "8", "9", "10", "11", "12", "14", "16", "18", "22", "24", "26", "28", "36", "48", "72" };
        }

        public static List<string> PredefinedSizes { get { return predefinedSizes; } }
    }
}
