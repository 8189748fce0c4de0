using System;
using Sitecore.PriveVo.Silverlight.Controls.Converters;

namespace Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor
{
  /// <summary>
  /// Wrappers that call the shared converters from WebEditorGlobalValues outside data binding.
  /// Unused converter arguments are passed as null.
  /// </summary>
  public static class WebEditorGlobalMethods
  {
    /// <summary>
    /// Converts the image source(lowres file path) to an image.
    /// </summary>
    /// <param name="lowResUrl">The low res URL.</param>
    /// <returns></returns>
    public static string ConvertImageSource(string lowResUrl)
    {
      return (string) WebEditorGlobalValues.ConvImageSourceConverter.Convert(lowResUrl, null, null, null);
    }

    /// <summary>
    /// Converts the image source.
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <returns></returns>
    public static string ConvertImageSource(Guid id)
    {
      return (string) WebEditorGlobalValues.ConvImageSourceConverter.Convert(id, null, null, null);
    }

    /// <summary>
    /// Converts the image source.
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <param name="updatedDate">The updated date.</param>
    /// <returns></returns>
    public static string ConvertImageSource(Guid id, DateTime updatedDate)
    {
      // The updated date goes through the converter's parameter argument rather than the value.
      return (string) WebEditorGlobalValues.ConvImageSourceConverter.Convert(id, null, updatedDate, null);
    }

    /// <summary>
    /// Converts the millimeters to pixels.
    /// </summary>
    /// <param name="millimeters">The millimeters.</param>
    /// <returns></returns>
    public static double ConvertMillimetersToPixels(double millimeters)
    {
      // The boxed result is unboxed to double, so a converter returning any other type throws
      // InvalidCastException here.
      return
        (double) WebEditorGlobalValues.ConvMillimetersToPixelsConvertor.Convert(millimeters, null, null, null);
    }

    /// <summary>
    /// Converts the pixels to millimeters.
    /// </summary>
    /// <param name="pixels">The pixels.</param>
    /// <returns></returns>
    public static double ConvertPixelsToMillimeters(double pixels)
    {
      // ConvertBack on the same converter instance gives the opposite direction, so both
      // directions stay paired with one converter.
      return
        (double)
        WebEditorGlobalValues.ConvMillimetersToPixelsConvertor.ConvertBack(pixels, null, null, null);
    }

    /// <summary>
    /// Converts the in design to screen font size.
    /// </summary>
    /// <param name="size">The size.</param>
    /// <returns></returns>
    public static double ConvertInDesignToScreenFontSize(double size)
    {
      // Font sizes use the same converter pair: Convert goes from InDesign to screen, and
      // ConvertBack goes back.
      return
        (double) WebEditorGlobalValues.ConvDipToPixel.Convert(size, null, null, null);
    }

    /// <summary>
    /// Converts the screen to in design font size.
    /// </summary>
    /// <param name="size">The size.</param>
    /// <returns></returns>
    public static double ConvertScreenToInDesignFontSize(double size)
    {
      return
        (double)
        WebEditorGlobalValues.ConvDipToPixel.ConvertBack(size, null, null, null);
    }

    /// <summary>
    /// Converts the in design to screen coordinates framed item.
    /// </summary>
    /// <param name="coordinate">The coordinate.</param>
    /// <param name="correspondentSize">Size of the correspondent.</param>
    /// <returns></returns>
    public static double ConvertInDesignToScreenCoordinatesFramedItem(double coordinate, double correspondentSize)
    {
      // correspondentSize is passed through the parameter argument of the converter.
      return
        (double)
        WebEditorGlobalValues.ConvFramedWebEditorItemCoordinatesConverter.Convert(coordinate, null, correspondentSize,
                                                                                      null);
    }

    /// <summary>
    /// Converts the screen to in design coordinates framed item.
    /// </summary>
    /// <param name="coordinate">The coordinate.</param>
    /// <param name="correspondentSize">Size of the correspondent.</param>
    /// <returns></returns>
    public static double ConvertScreenToInDesignCoordinatesFramedItem(double coordinate, double correspondentSize)
    {
      return
        (double)
        WebEditorGlobalValues.ConvFramedWebEditorItemCoordinatesConverter.ConvertBack(coordinate, null,
                                                                                      correspondentSize, null);
    }

    /// <summary>
    /// Converts the in design to screen coordinates item.
    /// </summary>
    /// <param name="coordinate">The coordinate.</param>
    /// <param name="correspondentSize">Size of the correspondent.</param>
    /// <param name="parentCorrespondentSize">Size of the parent correspondent.</param>
    /// <returns></returns>
    public static double ConvertInDesignToScreenCoordinatesItem(double coordinate, double correspondentSize,
                                                                double parentCorrespondentSize)
    {
      // This converter is called with three plain values rather than the value, type, parameter
      // and culture arguments used above.
      return
        (double)
        WebEditorGlobalValues.ConvWebEditorItemCoordinatesConverter.Convert(coordinate, correspondentSize,
                                                                            parentCorrespondentSize);
    }

    /// <summary>
    /// Converts the screen to in design coordinates item.
    /// </summary>
    /// <param name="coordinate">The coordinate.</param>
    /// <param name="correspondentSize">Size of the correspondent.</param>
    /// <param name="parenCorrespondentSize">Size of the paren correspondent.</param>
    /// <returns></returns>
    public static double ConvertScreenToInDesignCoordinatesItem(double coordinate, double correspondentSize,
                                                                double parenCorrespondentSize)
    {
      return
        (double)
        WebEditorGlobalValues.ConvWebEditorItemCoordinatesConverter.ConvertBack(coordinate, correspondentSize,
                                                                                parenCorrespondentSize);
    }
  }

  /// <summary>
  /// Holds the converter instances shared by every WebEditorGlobalMethods call. Assigning a
  /// property swaps the behavior for all callers at once.
  /// </summary>
  public static class WebEditorGlobalValues
  {
    public static string ImageHandler { get; set; }

    /// <summary>
    /// The static constructor runs before the first member access, so each converter is set unless
    /// a caller later assigns null.
    /// </summary>
    static WebEditorGlobalValues()
    {
      ConvImageSourceConverter = new WebEditorImageSourceConverter();
      ConvMillimetersToPixelsConvertor = new MillimetersToPixelsConverter();
      ConvFramedWebEditorItemCoordinatesConverter = new FramedWebEditorItemCoordinatesConverter();
      ConvWebEditorItemCoordinatesConverter = new WebEditorItemCoordinatesConverter();
      ConvDipToPixel = new DipToPixelsConverter();
    }

    #region Converters

    public static WebEditorImageSourceConverter ConvImageSourceConverter { get; set; }

    public static MillimetersToPixelsConverter ConvMillimetersToPixelsConvertor { get; set; }

    public static FramedWebEditorItemCoordinatesConverter ConvFramedWebEditorItemCoordinatesConverter { get; set; }

    public static WebEditorItemCoordinatesConverter ConvWebEditorItemCoordinatesConverter { get; set; }

    public static DipToPixelsConverter ConvDipToPixel { get; set; }

    #endregion
  }
}
