/*
 * Runs against one SiteHost that xunit's class fixture shares among the tests of this class,
 * keeping its folder and URL. One test starts the four proxies' async calls and turns each
 * Completed event into a task so it can wait on all of them. It then checks the replies and the
 * files the upload leaves in the hosted copy. The other test requests each handler with a
 * WebClient and compares the first bytes of the reply.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.ImageOperations;
using Sitecore.PriveVo.Models.WebEditor;
using Sitecore.PriveVo.WebServices.Proxy;
using Sitecore.PriveVo.WebServices.Proxy.DesktopService;
using Sitecore.PriveVo.WebServices.Proxy.FileService;
using Sitecore.PriveVo.WebServices.Proxy.MediaService;
using Sitecore.PriveVo.WebServices.Proxy.PrintService;
using Xunit;

namespace Sitecore.PriveVo.Tests.WebServices
{
    // The four services and the four handlers as the site hosts them (SiteHost); every call goes over HTTP.
    public class SiteServicesTests : IClassFixture<SiteHost>
    {
        /// <summary>
        /// The hosted folder, where the upload's files are checked on disk.
        /// </summary>
        private readonly string copy;
        /// <summary>
        /// Ends with "/", so paths are appended straight to it.
        /// </summary>
        private readonly string site;

        public SiteServicesTests(SiteHost host)
        {
            copy = host.Folder;
            site = host.Url;
        }

        // The proxies' clients as the apps take them from ServiceHelper, pointed at the site: each call reaches its
        // service's operation and its Completed event brings back what the server sent, out parameters included.
        // The licence refuses the three services that check it; FileService stores the chunk beside the file's path.
        [Fact]
        public void TheProxiesCallEachServiceAndBringBackItsReply()
        {
            // The domain part and the name become two folders, sitecore/admin, in the upload path
            // checked below.
            const string User = "sitecore\\admin";
            var services = site + "PriveVo/Services/";
            Settings.DesktopServiceAddress = services + "DesktopService.svc";
            Settings.PrintServiceAddress = services + "PrintService.svc";
            Settings.MediaServiceAddress = services + "MediaService.svc";
            Settings.FileServiceAddress = services + "FileService.svc";
            // Counted in minutes: 1 here gives the one-minute SendTimeout asserted at the end.
            Settings.SendReceiveTimeout = 1;
            // SetResult throws if an event fires twice for the same source.
            var languages = new TaskCompletionSource<GetAllLanguagesCompletedEventArgs>();
            var save = new TaskCompletionSource<SaveDocumentCompletedEventArgs>();
            var convert = new TaskCompletionSource<ConvertCompletedEventArgs>();
            var upload = new TaskCompletionSource<UploadFileChunkCompletedEventArgs>();
            // Kept once because ServiceHelper.FileService hands out a new client on a later read,
            // so the handler and the call must use this one. The other three are read twice, which
            // only works while each property returns one client.
            var files = ServiceHelper.FileService;
            ServiceHelper.DesktopService.GetAllLanguagesCompleted += (sender, e) => languages.SetResult(e);
            ServiceHelper.PrintService.SaveDocumentCompleted += (sender, e) => save.SetResult(e);
            ServiceHelper.MediaService.ConvertCompleted += (sender, e) => convert.SetResult(e);
            files.UploadFileChunkCompleted += (sender, e) => upload.SetResult(e);
            ServiceHelper.DesktopService.GetAllLanguagesAsync(User);
            ServiceHelper.PrintService.SaveDocumentAsync(new PrintWebEditorDocument(), "admin", User);
            ServiceHelper.MediaService.ConvertAsync(Guid.Empty, new List<Operation> { new Rotate { Angle = 90 } }, User, "en");
            // "s1" becomes the folder below sitecore/admin in the expected path.
            files.UploadFileChunkAsync("hello.txt", Encoding.ASCII.GetBytes("Hi"), 2, "admin", User, "s1", "", "", "", true, false, "");

            // 60000 ms for all four; on timeout the test fails instead of hanging.
            Assert.True(Task.WaitAll(new Task[] { languages.Task, save.Task, convert.Task, upload.Task }, 60000));
            // The first non-null error wins, so one assert covers all four replies.
            Assert.Null(languages.Task.Result.Error ?? save.Task.Result.Error ?? convert.Task.Result.Error ?? upload.Task.Result.Error);
            Assert.Equal(LicenseStatusMessage.InvalidLicense, languages.Task.Result.userStatusMessage);
            Assert.Equal(LicenseStatusMessage.InvalidLicense, save.Task.Result.userStatusMessage);
            // With the licence refused, nothing is saved and no page status comes back.
            Assert.Empty(save.Task.Result.insertedItemIDs);
            Assert.Empty(save.Task.Result.savePagesStatus);
            Assert.Equal(LicenseStatusMessage.InvalidLicense, convert.Task.Result.userStatusMessage);
            // filePath names the final file, while the chunk's bytes sit beside it in
            // hello.txt_temp.
            Assert.Equal(Path.Combine(copy, "App_Data/PriveVo/Upload/sitecore/admin/s1/hello.txt"), upload.Task.Result.filePath);
            Assert.Equal("", upload.Task.Result.Result);
            Assert.Equal("Hi", File.ReadAllText(Path.Combine(copy, "App_Data/PriveVo/Upload/sitecore/admin/s1/hello.txt_temp")));
            Assert.Equal(TimeSpan.FromMinutes(1), ServiceHelper.PrintService.Endpoint.Binding.SendTimeout);
            Assert.NotSame(files, ServiceHelper.FileService);
        }

        [Fact]
        public void EachHandlerAnswers()
        {
            using (var client = new WebClient())
            {
                // The first four bytes of every PNG file.
                var png = new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' };
                Assert.Equal(png, Head(client.DownloadData(site + "PriveVo/Handlers/QrCodeGeneratorHandler.ashx?url=http%3A%2F%2F127.0.0.1%2F&w=100&h=100")));
                // A fresh GUID that names no item still yields a PNG.
                Assert.Equal(png, Head(client.DownloadData(site + "PriveVo/Handlers/IconHandler.ashx?media=1&url=" + Guid.NewGuid().ToString("B"))));
                // Without a file to send, the handler replies with an empty body.
                Assert.Empty(client.DownloadData(site + "PriveVo/Handlers/DownloadHandler.ashx"));
                Assert.Empty(client.DownloadData(site + "PriveVo/Handlers/PrintCacheHandler.ashx?fileName=none.pdf"));
            }
        }

        private static byte[] Head(byte[] data)
        {
            // Returns a short reply whole, so a reply under four bytes fails the comparison
            // instead of throwing.
            return data.Length < 4 ? data : new[] { data[0], data[1], data[2], data[3] };
        }
    }
}
