/*
 * Wraps a PrintWebEditorTextStyle under a key and turns its stored strings and sizes into
 * Silverlight alignment, font and effect values. The wrapped style is read anew on every property
 * access, so nothing is cached. The constructor takes Name from the wrapped style, so a null
 * parentStyle throws there.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Sitecore.PriveVo.Models.WebEditor;
using Liquid;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;
using Sitecore.PriveVo.WebServices.Proxy;

namespace Sitecore.PriveVo.Editor.CoreItems
{
   public class WebEditorTextStyle
    {
     public WebEditorTextStyle(string key, PrintWebEditorTextStyle parentStyle)
    {
      
      this.ParentStyle = parentStyle;
      this.Name = parentStyle.Name;
      this.Key = key;
      
    }
    #region Properties

    public string Name { get; set; }

    public string Key { get; set; }

    public PrintWebEditorTextStyle ParentStyle { get; set; }

    #region textStyles
    #region HorizontalAlignment

    /// <summary>
    /// Gets the horizontal alignment.
    /// </summary>
    /// <value>The horizontal alignment.</value>
    public HorizontalAlignment HorizontalAlignment
    {
      get
      {
        // Matching is exact and case-sensitive: only the lower-case values map, so "Center", null
        // or any other value falls back to Left.
        switch (ParentStyle.HorizontalAlignment)
        {
          case "center":
            return HorizontalAlignment.Center;
          case "right":
            return HorizontalAlignment.Right;
          case "stretch":
            return HorizontalAlignment.Stretch;
          case "left":
            return HorizontalAlignment.Left;
          default:
            return HorizontalAlignment.Left;
        }
      }
    }

    #endregion HorizontalAlignment

    #region FontWeight

    /// <summary>
    /// Gets the font weight.
    /// </summary>
    /// <value>The font weight.</value>
    public FontWeight FontWeight
    {
      get
      {
        // FontWeight and FontStyle read the same FontStyle string, so a style is either bold
        // ("Bold") or italic ("Italic"), never both; any other value gives normal for both.
        string fontStyle = this.ParentStyle.FontStyle;

        if (fontStyle == "Bold")
        {
          return FontWeights.Bold;
        }

        return FontWeights.Normal;
      }
    }

    #endregion FontWeight

    #region FontStyle

    /// <summary>
    /// Gets the font style.
    /// </summary>
    /// <value>The font style.</value>
    public FontStyle FontStyle
    {
      get
      {
        string fontStyle = this.ParentStyle.FontStyle;

        if (fontStyle != null && fontStyle == "Italic")
        {
          return FontStyles.Italic;
        }

        return FontStyles.Normal;
      }
    }

    #endregion FontStyle

    #region LineHeight

    /// <summary>
    /// Gets the line height.
    /// </summary>
    /// <value>The line height.</value>
    public double? LineHeight
    {
      get
      {
        // A missing line height stays null; a present one goes through
        // ConvertInDesignToScreenFontSize, the same conversion FontSize uses.
        return this.ParentStyle.LineHeight.HasValue ? WebEditorGlobalMethods.ConvertInDesignToScreenFontSize(this.ParentStyle.LineHeight.Value) : (double?)null;
      }
    }
    #endregion LineHeight

    #region FontSize

    /// <summary>
    /// Gets the size of the font.
    /// </summary>
    /// <value>The size of the font.</value>
    public double? FontSize
    {
      get
      {
        
        return this.ParentStyle.FontSize.HasValue ? WebEditorGlobalMethods.ConvertInDesignToScreenFontSize(this.ParentStyle.FontSize.Value) : (double?)null;
      }
    }

    #endregion FontSize


    public string EmbeddedFontsReference
    {
      get
      {
        return this.ParentStyle.EmbeddedFontsReference;
      }
    }

    public RichTextSpecialFormatting RichTextSpecialFormatting
    {
      get
      {
        // Always None, whatever the wrapped style holds.
        return RichTextSpecialFormatting.None;
      }
    }

    public TextBlockPlusEffect TextBlockPlusEffect
    {
      get
      {
        // Only strikethrough is carried over from the wrapped style; every other case yields no
        // effect.
        if (this.ParentStyle.Strikethrough)
        {
          return TextBlockPlusEffect.StrikethroughEffect;
        }

        return TextBlockPlusEffect.None;
      }
    }

    #endregion textStyles

    
    #endregion Properties
    }
}
