/*
 * Gives the file service its storage path, upload queue name and virtual directory URL from an
 * injected settings section, plus two fixed strings. Each read goes back to the section.
 */
using System;

using Sitecore.PriveVo.Configuration;

namespace Sitecore.PriveVo.WebServices.Configuration
{
    public class FileServiceSettings
    {
        private readonly ISettingsSection settingsSection;

        public FileServiceSettings(ISettingsSection settingsSection)
        {
            this.settingsSection = settingsSection;
        }

        public string StorePath
        {
            // Maps the configured path, which may be virtual, to a physical path on the server.
            get { return Sitecore.IO.FileUtil.MapPath(this.settingsSection.GetSetting("PriveVo.StorePath")); }
        }

        public string DashboardServiceType
        {
            get { return settingsSection.GetSetting("PriveVo.UploadDashboardQueueName"); }
        }

        public string DashboardServiceMethod
        {
            get { return "ImageProcessing"; }
        }

        public string VirtualDirectoryUrl
        {
            get
            {
                var path = settingsSection.GetSetting("PriveVo.VirtualDirectoryUrl");
                // A leading "~" is replaced by the WebHost root, so "~/files" becomes WebHost +
                // "/files". Any other value is returned as configured.
                return path.StartsWith("~") ? 
                       WebConfigHandler.CommonSettings.WebHost + path.Remove(0, 1) : 
                       path;
            }
        }

        public string ResponseType
        {
            get { return "Notifying"; }
        }
    }
}
