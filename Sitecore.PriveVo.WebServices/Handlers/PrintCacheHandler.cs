/*
 * Sends a file from the configured projects folder back as the raw response body, chosen by the
 * "fileName" request value. Only an existing file whose full path stays inside that folder is
 * read; every other case leaves the response empty, and any exception clears the response and is
 * logged as an error.
 */
using System;
using System.Web;

using Sitecore.IO;
using Sitecore.PriveVo.WebServices.Helpers;
using Sitecore.PriveVo.Configuration;
using Sitecore.PriveVo.WebServices.Logging;


namespace Sitecore.PriveVo.WebServices.Handlers
{
    public class PrintCacheHandler : IHttpHandler
    {
        #region IHttpHandler Members

        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext context)
        {
            string fileName = context.Request["fileName"];
            // Forward slashes become the platform separator, so "a/b.pdf" resolves into a
            // subfolder; a missing name becomes empty and resolves to the folder itself, which
            // fails the existence check below.
            fileName = !string.IsNullOrEmpty(fileName) ? fileName.Replace('/', System.IO.Path.DirectorySeparatorChar) : string.Empty;

            try
            {
                if (!System.IO.Path.IsPathRooted(fileName))
                {
                    var filePath = FileUtil.MakePath(WebConfigHandler.PriveVoEngineSettings.ProjectsFolder,
                                                     fileName);

                    var fileInfo = new System.IO.FileInfo(filePath);
                    // A trailing separator is forced so that a sibling folder whose name merely
                    // starts with the root's name does not pass the StartsWith check.
                    var rootPath = System.IO.Path.GetFullPath(WebConfigHandler.PriveVoEngineSettings.ProjectsFolder).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
                    if (fileInfo.Exists && fileInfo.FullName.StartsWith(rootPath, StringComparison.OrdinalIgnoreCase))
                    {
                        using (System.IO.FileStream stream = fileInfo.OpenRead())
                        {
                            var contentByte = ItemHelper.BufferStream(stream, 0);

                            if (contentByte != null)
                            {
                                context.Response.BinaryWrite(contentByte);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                context.Response.Clear();
                LoggingManager.DesktopLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
            }
        }

        #endregion IHttpHandler Members
    }
}
