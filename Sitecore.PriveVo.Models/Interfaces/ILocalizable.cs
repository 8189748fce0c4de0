/*
 * Exposes a get-only dictionary of localized strings keyed by string.
 */
using System.Collections.Generic;

namespace Sitecore.PriveVo.Models.Interfaces
{
    public interface ILocalizable
    {
        Dictionary<string, string> Localization { get; }
    }
}
