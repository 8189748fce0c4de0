using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Sitecore.PriveVo.Tests
{
    // The site as it is served: the web host (stubs/WebHost) serving a copy of the site folder, whose bin/ the web
    // client's build filled, at a free loopback port; the copy is the host's working folder.
    public sealed class SiteHost : IDisposable
    {
        public readonly string Folder = SiteFolder.Copy(true);
        public readonly string Url;
        private readonly Process host;

        public SiteHost()
        {
            // Port 0 lets the system pick a free port. It is read and then released for the host
            // to bind.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            listener.Stop();
            host = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Folder, "bin", "WebHost.exe") + "\" \"" + Folder + "\" " + Url)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            // Standard error is drained and discarded so a full pipe cannot block the host.
            host.ErrorDataReceived += (sender, e) => { };
            host.BeginErrorReadLine();
            // The constructor returns only after the host writes its first line of output.
            host.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            // The host is stopped and waited for before its working folder is deleted.
            host.Kill();
            host.WaitForExit();
            Directory.Delete(Folder, true);
        }
    }
}
