using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Xunit;

namespace Sitecore.PriveVo.Tests.WebServices
{
    // The four services and the four handlers as the site hosts them (SiteHost); every call goes over HTTP.
    public class SiteServicesTests : IClassFixture<SiteHost>
    {
        private readonly string copy;
        private readonly string site;

        public SiteServicesTests(SiteHost host)
        {
            copy = host.Folder;
            site = host.Url;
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
            Assert.Contains("<filePath>" + Path.Combine(copy, "App_Data/PriveVo/Upload/sitecore/admin/s1/hello.txt") + "</filePath>", upload);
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
