/*
 * Declares two icon size choices, Large and Small, and nothing else.
 */
using Sitecore.PriveVo.MediaManagement.Classes;
namespace Sitecore.PriveVo.Center.Classes
{
  public enum IconSize
  {
    Large,
    Small
  }
}
