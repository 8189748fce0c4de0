/*
 * Mutable value type that carries one upload through the operations: source bytes and name, result
 * buffers, status text and the rejection flag. Because it is a struct, changes persist only where
 * it is passed by ref.
 */
using System.Xml;

namespace Sitecore.PriveVo.ImageProcessing
{
  public struct SitecoreItem
  {
    public string FileName { get; set; }

    public string ProcessStatus { get; set; }

    public byte[] FileBytes { get; set; }

    public XmlNode FileNodeToRead { get; set; }

    public bool IsRejected { get; set; }

    public string IccImageName { get; set; }

    public UploadType ItemType { get; set; }

    public string PreviewExt { get; set; }

    public bool UsePdf { get; set; }

    public byte[] CovertedHighRes { get; set; }

    public byte[] OriginalFile { get; set; }

    public string OriginalFileName { get; set; }

    public int OriginalWidth { get; set; }

    public int OriginalHeight { get; set; }
  }
}
