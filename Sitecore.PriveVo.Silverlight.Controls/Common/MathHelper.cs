using System;

namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
  /// <summary>
  /// Provides helper methods.
  /// </summary>
  public static class MathHelper
  {
    /// <summary>
    /// Finds the sin of the passed angle in degrees.
    /// </summary>
    /// <param name="angle">The angle in degrees.</param>
    /// <returns>The sin.</returns>
    public static double Sin(double angle)
    {
      // Degrees are scaled by pi/180 before Math.Sin, so Sin(90) works on pi/2 and gives 1.
      return Math.Sin((Math.PI * angle) / 180.0);
    }

    /// <summary>
    /// Finds the cosin of the passed angle in degrees.
    /// </summary>
    /// <param name="angle">The angle in degrees.</param>
    /// <returns>The cosine.</returns>
    public static double Cos(double angle)
    {
      // Cos(90) gives a tiny nonzero value rather than exactly 0, because pi/2 is not exact in
      // double.
      return Math.Cos((Math.PI * angle) / 180.0);
    }
  }
}
