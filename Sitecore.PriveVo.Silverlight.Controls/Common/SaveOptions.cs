/*
 * A plain container of three flags, a Guid item identifier and a language string, with no logic.
 */
using System;

namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
  public class SaveOptions
  {
    public bool Preview { get; set; }

    public bool Publish { get; set; }

    public bool Close { get; set; }

    public Guid ItemID { get; set; }

    public string Language { get; set; }   
  }
}
