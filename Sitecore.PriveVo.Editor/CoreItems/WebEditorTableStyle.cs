using Sitecore.PriveVo.Models.WebEditor;

namespace Sitecore.PriveVo.Editor.CoreItems
{
   /// <summary>
   /// Pairs a key with a parent print table style and exposes the parent's border and spacing
   /// values read-only.
   /// </summary>
   public class WebEditorTableStyle
    {
         /// <summary>
         /// parentStyle must not be null, since its Name is read immediately and a null parent
         /// throws a NullReferenceException.
         /// </summary>
         public WebEditorTableStyle(string key, PrintWebEditorTableStyle parentStyle)
    {
      
      this.ParentStyle = parentStyle;
      // Name is captured once here, unlike the style values below, which read the parent on every
      // access; renaming the parent later does not change this Name.
      this.Name = parentStyle.Name;
      this.Key = key;
      
    }
      #region Properties

    public string Name { get; set; }

    public string Key { get; set; }

    /// <summary>
    /// Assigning a different parent redirects every style getter at once but leaves Name and Key as
    /// they were; a null parent makes those getters throw.
    /// </summary>
    public PrintWebEditorTableStyle ParentStyle { get; set; }

    #region TableStyles
    
    #region BorderWeight

    /// <summary>
    /// Gets the border weight.
    /// </summary>
    /// <value>The border weight.</value>
    public double BorderWeight
    {
      get
      {
        return this.ParentStyle.BorderWeight;
      }
    }

    #endregion BorderWeight

    #region BorderTint

    /// <summary>
    /// Gets the border tint.
    /// </summary>
    /// <value>The border tint.</value>
    public double BorderTint
    {
      get
      {
        return this.ParentStyle.BorderTint;
      }
    }

    #endregion BorderTint

    #region BorderGapTint

    /// <summary>
    /// Gets the border gap tint.
    /// </summary>
    /// <value>The border gap tint.</value>
    public double BorderGapTint
    {
      get
      {
        return this.ParentStyle.BorderGapTint;
      }
    }

    #endregion BorderGapTint

    #region SpaceAfter

    /// <summary>
    /// Gets the space after.
    /// </summary>
    /// <value>The space after.</value>
    public double SpaceAfter
    {
      get
      {
        return this.ParentStyle.SpaceAfter;
      }
    }


    #endregion SpaceAfter

    #region SpaceBefore

    /// <summary>
    /// Gets the space before.
    /// </summary>
    /// <value>The space before.</value>
    public double SpaceBefore
    {
      get
      {
        return this.ParentStyle.SpaceBefore;
      }
    }


    #endregion SpaceBefore

    #region BorderColor

    /// <summary>
    /// Gets the border color.
    /// </summary>
    /// <value>The border color.</value>
    public string BorderColor
    {
      get
      {
        return this.ParentStyle.BorderColor;
      }
    }


    #endregion BorderColor

    #region BorderOverprint

    /// <summary>
    /// Gets the border overprint.
    /// </summary>
    /// <value>The border overprint.</value>
    public bool BorderOverprint
    {
      get
      {
        return this.ParentStyle.BorderOverprint;
      }
    }


    #endregion BorderOverprint

    #region BorderGapOverprint

    /// <summary>
    /// Gets the border gap overprint.
    /// </summary>
    /// <value>The border gap overprint.</value>
    public bool BorderGapOverprint
    {
      get
      {
        return this.ParentStyle.BorderGapOverprint;
      }
    }

    #endregion BorderGapOverprint

    #endregion TableStyles

    #endregion Properties
    }
}
