/*
 * Enumerates three upload kinds: print image, generic file and PDF.
 */
namespace Sitecore.PriveVo.ImageProcessing
{
    public enum UploadType
    {
        PrintImage,
        File,
        Pdf
    }
}
