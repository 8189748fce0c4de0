/*
 * Holds the application's shared state as static properties: the current user, the startup
 * settings, the loaded module list and UI references. The startup code fills them. The user is
 * also exported under the "CurrentUser" contract so that composed parts can import it.
 */
using System.Collections.Generic;
using Sitecore.PriveVo.Models.Common;
using System.Windows.Controls;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI;
using System.ComponentModel.Composition;

namespace Sitecore.PriveVo.Center.Classes
{
    public sealed class GlobalValues
    {
        [Export("CurrentUser")]
        public static PrintUser CurrentUser { get; set; }
        public static Dictionary<string, string> AppSettings { get; set; }
        public static Dictionary<string, string> Localization { get; set; }
        public static Grid MainGrid { get; set; }
        public static UserControl MasterParent { get; set; }
        public static List<PrintApplicationType> LoadedModules { get; set; }
        public static List<PrintTreeNode> DeadlineProjects { get; set; }
        public static List<PrintPanel> HomePanels { get; set; }
    }
}
