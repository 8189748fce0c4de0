using System.Collections.Generic;
using Sitecore.PriveVo.Models.Enums;

namespace Sitecore.PriveVo.Models.Interfaces
{
    /// <summary>
    /// Holds settable localization tables, one string dictionary per print application type.
    /// </summary>
    public interface ILocalizableRoot
    {
        Dictionary<PrintApplicationType, Dictionary<string, string>> Localizations { get; set; }
    }
}
