/*
 * Holds application-wide explorer state in static properties, so every control reads and writes
 * the same current user, grid column layouts, menu items, page types and localization table. Apart
 * from the clipboard helper, none of these has a default value, so each one stays null until some
 * code assigns it.
 */
#region using directives

using System.Collections.Generic;
using System.Windows.Controls;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.ProcessingJobs;
using Sitecore.PriveVo.Models.Projects;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Silverlight.Controls.Common;

#endregion

namespace Sitecore.PriveVo.Explorer.Classes
{
    public class GlobalValues
    {
        private static ClipboardOperations clipboardOperations;

        public static ClipboardOperations ClipboardOperations
        {
            // The instance is created on first read. Assigning null through the setter makes the
            // next read build a fresh instance.
            get { return clipboardOperations ?? (clipboardOperations = new ClipboardOperations()); }
            set { clipboardOperations = value; }
        }

        public static PrintUser CurrentUser { get; set; }
        public static string IconHandler { get; set; }
        public static List<PrintProcessingJob> PublishingWorkFlows { get; set; }
        public static UserControl MasterParent { get; set; }

        public static List<PrintGridColumn> ProjectsGridColumns { get; set; }
        public static List<PrintGridColumn> PagesGridColumns { get; set; }
        public static List<PrintGridColumn> PageDataGridColumns { get; set; }
        public static List<PrintGridColumn> DocumetsGridColumns { get; set; }
        public static List<PrintGridColumn> WorkboxGridColumns { get; set; }
        public static List<PrintGridColumn> SearchGridColumns { get; set; }
        public static List<PrintToolBarItem> ViewMenu { get; set; }
        /// <summary>
        /// AddPagesControl fills its page type list from this property only when it is non-null and
        /// non-empty.
        /// </summary>
        public static List<PrintPageType> PageTypes { get; set; }
        public static Dictionary<string, string> LoadingLocalization { get; set; }
    }
}
