using System.Collections.Generic;
using Sitecore.PriveVo.Models.UI;
using System.Windows.Controls;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Meta;
using Sitecore.PriveVo.Models.ProcessingJobs;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Models.UI.TreeView;

namespace Sitecore.PriveVo.MediaManagement.Classes
{
    /// <summary>
    /// Shared static state for the media manager controls. Every member is static, so one value is
    /// shared by all dialogs for the life of the application.
    /// </summary>
    public class GlobalValues
    {
        private static ClipboardOperations clipboardOperations;
        public static ClipboardOperations ClipboardOperations
        {
            get
            {
                // Created on first read. Assigning null makes the next read create a new instance.
                return clipboardOperations ?? (clipboardOperations = new ClipboardOperations());
            }
            set
            {
                clipboardOperations = value;
            }
        }
        /// <summary>
        /// Gets or sets the current user.
        /// </summary>
        /// <value>The current user.</value>
        public static PrintUser CurrentUser { get; set; }
        /// <summary>
        /// Gets or sets the application settings.
        /// </summary>
        /// <value>The application settings.</value>
        public static Dictionary<string, string> AppSettings { get; set; }
        /// <summary>
        /// Gets or sets the image list grid columns.
        /// </summary>
        /// <value>The image list grid columns.</value>
        public static List<PrintGridColumn> ImageListGridColumns { get; set; }
        /// <summary>
        /// Gets or sets the image search list grid columns.
        /// </summary>
        /// <value>The image search list grid columns.</value>
        public static List<PrintGridColumn> ImageSearchListGridColumns { get; set; }
        /// <summary>
        /// Gets or sets the workbox grid columns.
        /// </summary>
        /// <value>The workbox grid columns.</value>
        public static List<PrintGridColumn> WorkboxGridColumns { get; set; }
        /// <summary>
        /// Gets or sets the upload workflows.
        /// </summary>
        /// <value>The upload workflows.</value>
        public static List<MediaProcessingJob> UploadWorkflows { get; set; }
        /// <summary>
        /// Gets or sets the download workflows.
        /// </summary>
        /// <value>The download workflows.</value>
        public static List<MediaProcessingJob> DownloadWorkflows { get; set; }
        /// <summary>
        /// Gets or sets the convert workflows.
        /// </summary>
        /// <value>The convert workflows.</value>
        public static List<MediaProcessingJob> ConvertWorkflows { get; set; }
        /// <summary>
        /// Gets or sets the folder context menu.
        /// </summary>
        /// <value>The folder context menu.</value>
        public static List<PrintToolBarItem> FolderContextMenu { get; set; }
        /// <summary>
        /// Gets or sets the file context menu.
        /// </summary>
        /// <value>The file context menu.</value>
        public static List<PrintToolBarItem> FileContextMenu { get; set; }
        /// <summary>
        /// Gets or sets the view menu.
        /// </summary>
        /// <value>The view menu.</value>
        public static List<PrintToolBarItem> ViewMenu { get; set; }
        /// <summary>
        /// Gets or sets the meta file template.
        /// </summary>
        /// <value>The meta file template.</value>
        public static List<MetaItem> MetaFileTemplate { get; set; }
        /// <summary>
        /// Gets or sets the clipboard stack.
        /// </summary>
        /// <value>The clipboard stack.</value>
        public static Stack<ClipboardItem> ClipboardStack { get; set; }
        /// <summary>
        /// Gets or sets the convert list.
        /// </summary>
        /// <value>The convert list.</value>
        public static List<ImageTreeNode> ConvertList { get; set; }
        /// <summary>
        /// Gets or sets the main grid.
        /// </summary>
        /// <value>The main grid.</value>
        public static Grid MainGrid { get; set; }
        /// <summary>
        /// Gets or sets the master parent.
        /// </summary>
        /// <value>The master parent.</value>
        public static UserControl MasterParent { get; set; }
        /// <summary>
        /// Gets the max uploads count.
        /// </summary>
        /// <value>The max uploads count.</value>
        public static int MaxUploadsCount
        {
            // Re-parsed from AppSettings on every read, so AppSettings must be assigned before
            // this is read.
            get
            {
                int result;
                // A missing key falls back to "10". Text that fails to parse leaves result at 0,
                // which the next check replaces.
                int.TryParse(AppSettings.ContainsKey("MaxUploadsCount")
                                 ? AppSettings["MaxUploadsCount"]
                                 : "10", out result);
                // Zero and negative values count as unset, so the result is always at least 1. For
                // example, "abc" gives 10, "-3" gives 10 and "25" gives 25.
                if (result < 1) { result = 10; }
                return result;
            }
        }
        /// <summary>
        /// Gets the max visible uploads count.
        /// </summary>
        /// <value>The max visible uploads count.</value>
        public static int MaxVisibleUploadsCount
        {
            get
            {
                int result;
                int.TryParse(AppSettings.ContainsKey("MaxVisibleUploadsCount")
                                 ? AppSettings["MaxVisibleUploadsCount"]
                                 : "10", out result);
                // Same rule as MaxUploadsCount: a missing, unparsable or below-1 value yields 10.
                if (result < 1) { result = 10; }
                return result;
            }
        }
        /// <summary>
        /// Stays false unless the setting parses as true.
        /// </summary>
        public static bool ValidateReferredItemsDelete
        {
            get
            {
                bool result;
                // bool.TryParse ignores case, so "TRUE" and "true" both enable this. A missing key
                // or unparsable text yields false.
                bool.TryParse(AppSettings.ContainsKey("ValidateReferredItemsDelete")
                                 ? AppSettings["ValidateReferredItemsDelete"]
                                 : "False", out result);
                return result;
            }
        }
    }
}
