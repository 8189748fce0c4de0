/*
 * Plain data for one desktop entry: icon URL, application type and display name.
 */
using Sitecore.PriveVo.Models.Enums;

namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
	public class DesktopItem
	{
		public string IconUrl { get; set; }

		public PrintApplicationType ApplicationType { get; set; }

		public string DisplayName { get; set; }
	}
}
