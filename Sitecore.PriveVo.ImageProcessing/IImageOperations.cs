/*
 * Declares the contract for checking and transforming an image held in a SitecoreItem. Check
 * methods answer with a bool, while transforming methods take the item by ref, so an
 * implementation can hand a different item back to the caller.
 */
using Sitecore.PriveVo.Logger;
using System.Collections.Generic;


namespace Sitecore.PriveVo.ImageProcessing
{
    public interface IImageOperations
    {
        FileLogger Logger { get; set; }
        string LeadToolsPath { get; set; }
        bool PdfSupported { get; }

        bool IsImage(ref SitecoreItem siteCoreItem);
        bool InitOriginalSize(ref SitecoreItem siteCoreItem);
		bool CheckFileSize(double upperLimitMBs, SitecoreItem siteCoreItem);
		/// <summary>
		/// Takes msg by ref, so an implementation can write a message back for the caller to read.
		/// </summary>
		bool CheckInputFile(Dictionary<string, string> checks, string fileName, ref string msg);
		bool CheckPagesCount(int count, ref SitecoreItem siteCoreItem);
		bool CheckForResolution(SitecoreItem siteCoreItem, double lowerRes, double upperRes);
		bool ChangeResolution(int resolution, ref SitecoreItem siteCoreItem);

        void ResizeImageProportional(string width, string height, bool useSmallestSide, string rejMsg, ref SitecoreItem sitecoreItem);
        void CropImage(string width, string height, string rejMsg, ref SitecoreItem sitecoreItem);
		bool ConvertToJpgOrGif(bool isTransperent, string format, ref SitecoreItem siteCoreItem);
        /// <summary>
        /// Any implementation must assign resultFileExtension before returning normally, because it
        /// is an out parameter.
        /// </summary>
        void ColorConverter(string colConv, string rejMsg, ref SitecoreItem siteCoreItem, bool isHighResConvert, out string resultFileExtension, string iccProfilePath);
    }
}
