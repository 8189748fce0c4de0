using System;

namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
  /// <summary>
  /// Provides a generic class that wraps two other generic types. 
  /// </summary>
  /// <typeparam name="T1">Type of the object.</typeparam>
  /// <typeparam name="T2">Type of the object.</typeparam>
  public class Pair<T1, T2>
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="Pair{T1,T2}"/> class.
    /// </summary>
    /// <param name="firstItem">The first item.</param>
    /// <param name="secondItem">The second item.</param>
    public Pair(T1 firstItem, T2 secondItem)
    {
      // No checks are made, so either item may be null for reference types; the parameterless
      // constructor leaves both items at their type defaults.
      this.FirstItem = firstItem;
      this.SecondItem = secondItem;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Pair{T1,T2}"/> class.
    /// </summary>
    public Pair()
    { 
    }

    #endregion

    #region Instance Properties

    /// <summary>
    /// Gets or sets the first item.
    /// </summary>
    /// <value>The first item.</value>
    public T1 FirstItem { get; set; }

    /// <summary>
    /// Gets or sets the second item.
    /// </summary>
    /// <value>The second item.</value>
    public T2 SecondItem { get; set; }

    #endregion
  }
}
