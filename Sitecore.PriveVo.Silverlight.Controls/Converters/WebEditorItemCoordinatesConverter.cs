namespace Sitecore.PriveVo.Silverlight.Controls.Converters
{
  /// <summary>
  /// Converts the InDesign coordinate of an item inside a parent, the offset of its centre from the parent's
  /// centre, to its screen coordinate inside the parent, its top or left edge, and back.
  /// </summary>
  public class WebEditorItemCoordinatesConverter
  {
    public double Convert(double coordinate, double correspondentSize, double parentCorrespondentSize)
    {
      // For example, centre offset 10, item 40 wide and parent 200 wide give 10 + 100 - 20 = 90.
      return coordinate + (parentCorrespondentSize / 2) - (correspondentSize / 2);
    }

    public double ConvertBack(double coordinate, double correspondentSize, double parentCorrespondentSize)
    {
      // This is the exact inverse of Convert for the same two sizes, so 90 maps back to 10.
      return coordinate - (parentCorrespondentSize / 2) + (correspondentSize / 2);
    }
  }
}
