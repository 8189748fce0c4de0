using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.ProcessingJobs;
using Sitecore.PriveVo.Models.UI;
using System.IO;
using Sitecore.PriveVo.Models.UI.TreeView;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using System.Windows;
using Sitecore.PriveVo.Models.Interfaces;
using System.Text.RegularExpressions;

namespace Sitecore.PriveVo.MediaManagement.Classes
{
    internal class CheckProcess
    {
        /// <summary>
        /// Gets the localization.
        /// </summary>
        /// <value>The localization.</value>
        internal static Dictionary<string,string> Localization
        {
            get
            {
                // Returns null when the root has no MediaManager localizations.
                if (((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(PrintApplicationType.MediaManager))
                {
                    return ((ILocalizableRoot)Application.Current.RootVisual).Localizations[PrintApplicationType.MediaManager];
                }
                return null;
            }
        }
        /// <summary>
        /// Checks the processing workflow.
        /// </summary>
        /// <param name="process">The process.</param>
        /// <param name="file">The file.</param>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="msg">The MSG.</param>
        /// <param name="download">if set to <c>true</c> [download].</param>
        /// <returns></returns>
        internal static bool CheckProcessingWorkflow(MediaProcessingJob process, FileInfo file, PrintTreeNode parentNode, ref StringBuilder msg, bool download)
        {
            // Size is checked before type, and the first failure returns. An oversized file with a
            // bad extension reports only the size message.
            MediaProcessingJobItem fileSizeItem = GetItem(process, MediaProcessingJobItemType.FileSize);
            if (fileSizeItem != null)
            {
                String fileSizeErrMsg = Localization["/Dialogs/Upload/Max File Size"];
                if (!CheckFileSize(fileSizeItem, file, ref fileSizeErrMsg))
                {
                    msg.Append(fileSizeErrMsg);
                    return false;
                }
            }
            MediaProcessingJobItem inputItem = GetItem(process, MediaProcessingJobItemType.FileType);
            if (inputItem != null)
            {
                // Passed by ref so CheckInputFile can append the allowed extensions. The final
                // message is the invalid-extension text, a newline, then this list.
                String extentionErrMsg = Localization["/Dialogs/Upload/File Extentions"];
                string fileName = file.Name;

                if (!CheckInputFile(inputItem, fileName, ref extentionErrMsg))
                {
                    msg.Append(Localization["/Dialogs/Upload/Invalid File Extention"]);
                    msg.AppendLine();
                    msg.Append(extentionErrMsg);
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Checks for valid extention.
        /// </summary>
        /// <param name="process">The process.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="msg">The MSG.</param>
        /// <param name="download">if set to <c>true</c> [download].</param>
        /// <returns></returns>
        internal static bool CheckForValidExtention(MediaProcessingJob process, String fileName, PrintTreeNode parentNode, ref StringBuilder msg, bool download)
        {
            MediaProcessingJobItem fileItem = GetItem(process, MediaProcessingJobItemType.FileType);
            if (fileItem != null)
            {
                // The download flag switches every text to the Convert And Download dialog
                // entries.
                String msg2 = download ? Localization["/Dialogs/Convert And Download/File Extentions"] : Localization["/Dialogs/Upload/File Extentions"];
                if (!CheckInputFile(fileItem, fileName, ref msg2))
                {
                    msg.Append(download ? Localization["/Dialogs/Convert And Download/Invalid File Extention"] : Localization["/Dialogs/Upload/Invalid File Extention"]);
                    msg.AppendLine();
                    msg.Append(msg2);
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Checks the name of the file.
        /// </summary>
        /// <param name="process">The process.</param>
        /// <param name="file">The file.</param>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="newFileName">New name of the file.</param>
        /// <param name="newExt">The new ext.</param>
        /// <param name="fileNames">The file names.</param>
        /// <param name="download">if set to <c>true</c> [download].</param>
        /// <returns></returns>
        internal static bool CheckFileName(MediaProcessingJob process, FileInfo file, PrintTreeNode parentNode, ref string newFileName, ref String newExt, List<string> fileNames, bool download)
        {
            // Dots inside the base name become underscores and only the real extension keeps its
            // dot, so "a.b.png" becomes "a_b.png".
            string fileName = (Path.GetFileNameWithoutExtension(file.Name) ?? String.Empty).Replace('.', '_') + Path.GetExtension(file.Name);
            MediaProcessingJobItem convertItem = GetItem(process, MediaProcessingJobItemType.Convert);
            bool convertExtFlag = !string.IsNullOrEmpty(GetNameExtention(process));
            if (convertItem != null)
            {
                string ext = Path.GetExtension(fileName);
                // Only print-image uploads take the converted format's extension. Other uploads
                // keep the original one even when a convert step exists.
                if (process.UploadType == MediaUploadType.PrintImage)
                {
                    ext = NewFileExt(convertItem);
                }
                string tempFileName = Path.GetFileNameWithoutExtension(fileName) + ext;
                // A name conflicts if the pending list already holds it (case-insensitive) or an
                // image with this extension exists under the parent. An appended fill-field value
                // skips only the tree check, not the list check.
                bool res = !fileNames.Any(s => s.ToLower() == tempFileName.ToLower()) && (!ItemValidation.IsExistingImage(fileName, parentNode, ext) || convertExtFlag);
                if (!res)
                {
                    // newFileName is set only on conflict, so callers must not rely on it when the
                    // result is true.
                    newFileName = ItemValidation.GenerateUniqueFileName(fileName, parentNode, ext, fileNames);
                }
                newExt = ext;
                return res;
            }
            var ext2 = Path.GetExtension(fileName);
            // Without a convert step the full original name, extension included, is compared
            // against the pending list.
            bool b = !fileNames.Any(s => s.ToLower() == fileName.ToLower()) && (!ItemValidation.IsExistingImage(fileName, parentNode, ext2) || convertExtFlag);
            if (!b)
            {
                newFileName = ItemValidation.GenerateUniqueFileName(fileName, parentNode, ext2, fileNames);
            }
            newExt = ext2;
            return b;
        }
        /// <summary>
        /// Checks the name of the file.
        /// </summary>
        /// <param name="process">The process.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="newFileName">New name of the file.</param>
        /// <param name="newExt">The new ext.</param>
        /// <param name="fileNames">The file names.</param>
        /// <param name="download">if set to <c>true</c> [download].</param>
        /// <returns></returns>
        internal static bool CheckFileName(MediaProcessingJob process, string fileName, PrintTreeNode parentNode, ref string newFileName, ref String newExt, List<string> fileNames, bool download)
        {
            MediaProcessingJobItem convertItem = GetItem(process, MediaProcessingJobItemType.Convert);
            // With no convert step this overload returns true and leaves both ref outputs as the
            // caller passed them.
            bool res = true;
            if (convertItem != null)
            {
                string ext = NewFileExt(convertItem);
                string tempFileName = (Path.GetFileNameWithoutExtension(fileName) ?? String.Empty).Replace('.', '_') + ext;
                bool convertExtFlag = !string.IsNullOrEmpty(GetNameExtention(process));
                res = !fileNames.Any(s => s.ToLower() == tempFileName.ToLower()) && (!ItemValidation.IsExistingImage(fileName, parentNode, ext) || convertExtFlag);
                if (!res)
                {
                    newFileName = ItemValidation.GenerateUniqueFileName(fileName, parentNode, ext, fileNames);
                }
                newExt = ext;
            }
            return res;
        }
        /// <summary>
        /// Fors the print item exist.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="process">The process.</param>
        /// <returns></returns>
        internal static bool ForPrintItemExist(PrintTreeNode parentNode, FileInfo fileName, MediaProcessingJob process)
        {
            MediaProcessingJobItem printItem = GetItem(process, MediaProcessingJobItemType.Convert);
            if (printItem != null)
            {
                string fileNameWithoutExt = Path.GetFileNameWithoutExtension(fileName.Name);
                // The && short-circuit means the ImageTreeNode cast only runs on nodes already
                // typed as Image. Names compare case-sensitively and without the extension.
                return parentNode.ChildNodes.Any(s => s.Name == fileNameWithoutExt && s.NodeType == TreeNodeType.Image && !((ImageTreeNode)s).IsForWeb);
            }
            return false;
        }
        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <param name="process">The process.</param>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        private static MediaProcessingJobItem GetItem(MediaProcessingJob process, MediaProcessingJobItemType type)
        {
            try
            {
                // First throws when no item matches. Returning null lets every caller treat a
                // missing step as "no check configured".
                return process.Items.First(s => s.Type == type);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Gets the check.
        /// </summary>
        /// <param name="processItem">The process item.</param>
        /// <param name="strCheck">The STR check.</param>
        /// <returns></returns>
        private static string GetCheck(MediaProcessingJobItem processItem,String strCheck)
        {
            try
            {
                // The Checks indexer throws for a missing key. That exception and an empty Checks
                // both end in an empty string.
                if (processItem.Checks.Count > 0)
                {
                    return processItem.Checks[strCheck];
                }
            }
            catch
            {
            }
            return String.Empty;
        }
        /// <summary>
        /// Checks the input file.
        /// </summary>
        /// <param name="processItem">The process item.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="msg">The MSG.</param>
        /// <returns></returns>
        private static bool CheckInputFile(MediaProcessingJobItem processItem, String fileName, ref String msg)
        {
            String fileExtWithoutDot = (Path.GetExtension(fileName) ?? string.Empty).ToLower();
            // GetExtension keeps the leading dot. Stripping it turns ".PNG" into "png" to match
            // the lowercase keys. A name without an extension stays empty and matches no key.
            if (fileExtWithoutDot.Length > 1)
            {
                fileExtWithoutDot = fileExtWithoutDot.Remove(0, 1);
            }
            bool res = false;
            if (processItem.Checks.ContainsKey(fileExtWithoutDot))
            {
                // Only the value "1" marks an extension as allowed. A key holding any other value
                // rejects the file.
                res = processItem.Checks[fileExtWithoutDot].Equals("1");
            }

            if (!res)
            {
                StringBuilder sb = new StringBuilder();
                foreach (var i in processItem.Checks)
                {
                    if (i.Value.Equals("1"))
                    {
                        sb.Append(i.Key);
                        sb.Append(", ");
                    }
                }
                // Every listed key adds a trailing ", ", so length above 1 means at least one
                // entry and the last separator can be cut. "jpg, png, " becomes "jpg, png".
                if (sb.Length > 1)
                {
                    sb.Remove(sb.Length - 2, 2);
                }

                // With no allowed extensions only a space is appended to the caller's message.
                msg += " " + sb;
            }
            return res;
        }
        /// <summary>
        /// Checks the size of the file.
        /// </summary>
        /// <param name="processItem">The process item.</param>
        /// <param name="file">The file.</param>
        /// <param name="msg">The MSG.</param>
        /// <returns></returns>
        private static bool CheckFileSize(MediaProcessingJobItem processItem, FileInfo file, ref String msg)
        {
            // Max file size - upper limit file size
            string maxSizeMediaManagement = GetCheck(processItem, "upper limit file size");

            // The 25 MB default applies when the check is missing or holds no digits.
            double maxSize = 25;

            // Only the first run of digits is used, so "30 MB" gives 30 and "2.5" gives 2.
            Match match = Regex.Match(maxSizeMediaManagement, "\\d[\\d]*", RegexOptions.IgnoreCase);
            if (match.Success)
            {
                double.TryParse(match.Value, out maxSize);
            }

            // Converts bytes to MB with 1024 steps. 26,214,400 bytes is exactly 25.0 and still
            // passes, because the limit is inclusive.
            double fileSize = file.Length / 1024d / 1024d;

            bool res = fileSize <= maxSize;
            if (!res)
            {
                // Adds the limit to the localized text, for example "... 25 MB".
                msg = msg + maxSize + " MB";
            }

            return res;
        }
        /// <summary>
        /// Gets the name extention.
        /// </summary>
        /// <param name="process">The process.</param>
        /// <returns></returns>
        private static string GetNameExtention(MediaProcessingJob process)
        {
            string extention = string.Empty;
            var convertItem = GetItem(process, MediaProcessingJobItemType.FillField);
            // All three keys must exist and "append to file name" must be "1".
            if (convertItem != null && convertItem.Type == MediaProcessingJobItemType.FillField &&
                convertItem.Checks.ContainsKey("field name") && convertItem.Checks.ContainsKey("field value") &&
                convertItem.Checks.ContainsKey("append to file name") && convertItem.Checks["append to file name"] == "1")
            {
                // A value failing the item-name pattern yields an empty string, so nothing is
                // treated as appended to the name.
                extention = Regex.IsMatch(convertItem.Checks["field value"], GlobalVariables.ItemNameValidationRegularExpression, RegexOptions.ECMAScript) ? convertItem.Checks["field value"] : string.Empty;
            }
            return extention;
        }
        /// <summary>
        /// News the file ext.
        /// </summary>
        /// <param name="process">The process.</param>
        /// <returns></returns>
        private static string NewFileExt(MediaProcessingJobItem process)
        {
            string ext = GetCheck(process, "format");
            String newExt = ".jpg";
            // Only "gif" in any case gives ".gif". Any other format, and a missing one, gives
            // ".jpg".
            if (ext.ToLower().Equals("gif"))
            {
                newExt = ".gif";
            }
            return newExt;
        }
    }
}
