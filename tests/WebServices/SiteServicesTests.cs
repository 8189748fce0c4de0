using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace Sitecore.PriveVo.Tests.WebServices
{
    // The four services and the four handlers as the site hosts them: the web host (stubs/WebHost) serves a
    // copy of the site folder, whose bin/ the web client's build filled; every call goes over HTTP.
    public class SiteServicesTests : IDisposable
    {
        private readonly string copy = Path.Combine(Path.GetTempPath(), "privevo-site-" + Guid.NewGuid().ToString("N"));
        private readonly Process host;
        private readonly string site;

        public SiteServicesTests()
        {
            var folder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../004_PriveVo/src/website/PriveVo/WebClient"));
            foreach (var file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(copy, file.Substring(folder.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            site = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            listener.Stop();
            host = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(copy, "bin", "WebHost.exe") + "\" \"" + copy + "\" " + site)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            host.ErrorDataReceived += (sender, e) => { };
            host.BeginErrorReadLine();
            host.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            host.Kill();
            host.WaitForExit();
            Directory.Delete(copy, true);
        }

        [Fact]
        public void EachServiceAnswersWithTheLicenceStatusAndEachHandlerAnswers()
        {
            const string User = "<userId>sitecore\\admin</userId>";
            const string Tree = "<userName>admin</userName><{0}>00000000-0000-0000-0000-000000000000</{0}>" + User + "<contentLanguage>en</contentLanguage>";
            Assert.Contains("<userStatusMessage>InvalidLicense</userStatusMessage>", Soap("DesktopService", "GetAllLanguages", User));
            Assert.Contains("<userStatusMessage>InvalidLicense</userStatusMessage>", Soap("PrintService", "GetProjectTree", string.Format(Tree, "nodeToExpandId")));
            Assert.Contains("<userStatusMessage>InvalidLicense</userStatusMessage>", Soap("MediaService", "GetImageTree", string.Format(Tree, "nodeToExpandID")));

            var upload = Soap("FileService", "UploadFileChunk", "<fileName>hello.txt</fileName><chunkStream>SGk=</chunkStream><chunkLength>2</chunkLength>"
                + "<userName>admin</userName><userID>sitecore\\admin</userID><sessionID>s1</sessionID><xml /><subject /><email />"
                + "<firstChunk>true</firstChunk><lastChunk>false</lastChunk><serviceUrl />");
            Assert.Contains("<filePath>App_Data/PriveVo/Upload/sitecore/admin/s1/hello.txt</filePath>", upload);
            Assert.Equal("Hi", File.ReadAllText(Path.Combine(copy, "App_Data/PriveVo/Upload/sitecore/admin/s1/hello.txt_temp")));

            using (var client = new WebClient())
            {
                var png = new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' };
                Assert.Equal(png, Head(client.DownloadData(site + "PriveVo/Handlers/QrCodeGeneratorHandler.ashx?url=http%3A%2F%2F127.0.0.1%2F&w=100&h=100")));
                Assert.Equal(png, Head(client.DownloadData(site + "PriveVo/Handlers/IconHandler.ashx?media=1&url=" + Guid.NewGuid().ToString("B"))));
                Assert.Empty(client.DownloadData(site + "PriveVo/Handlers/DownloadHandler.ashx"));
                Assert.Empty(client.DownloadData(site + "PriveVo/Handlers/PrintCacheHandler.ashx?fileName=none.pdf"));
            }
        }

        private static byte[] Head(byte[] data)
        {
            return data.Length < 4 ? data : new[] { data[0], data[1], data[2], data[3] };
        }

        private string Soap(string service, string operation, string parameters)
        {
            using (var client = new WebClient())
            {
                client.Headers["Content-Type"] = "text/xml; charset=utf-8";
                client.Headers["SOAPAction"] = "\"http://sitecore.net/privevo/" + service + "/" + operation + "\"";
                var envelope = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><" + operation
                    + " xmlns=\"http://sitecore.net/privevo/\">" + parameters + "</" + operation + "></s:Body></s:Envelope>";
                return Encoding.UTF8.GetString(client.UploadData(site + "PriveVo/Services/" + service + ".svc", Encoding.UTF8.GetBytes(envelope)));
            }
        }
    }
}
