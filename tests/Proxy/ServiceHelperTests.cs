using System;
using Sitecore.PriveVo.WebServices.Proxy;
using Xunit;

namespace Sitecore.PriveVo.Tests.Proxy
{
    public class ServiceHelperTests
    {
        // The Center fills Settings from its initParams; every app then takes its clients from
        // ServiceHelper, which points each at its service with the timeouts in minutes, and gives
        // each upload a client of its own (FileUploader closes it when the file is sent).
        [Fact]
        public void ClientsStandAtTheSettingsAddresses()
        {
            const string Site = "http://127.0.0.1:1/PriveVo/Services/";
            Settings.DesktopServiceAddress = Site + "DesktopService.svc";
            Settings.PrintServiceAddress = Site + "PrintService.svc";
            Settings.MediaServiceAddress = Site + "MediaService.svc";
            Settings.FileServiceAddress = Site + "FileService.svc";
            Settings.SendReceiveTimeout = 5;

            Assert.Equal(new Uri(Site + "DesktopService.svc"), ServiceHelper.DesktopService.Endpoint.Address.Uri);
            Assert.Equal(new Uri(Site + "PrintService.svc"), ServiceHelper.PrintService.Endpoint.Address.Uri);
            Assert.Equal(new Uri(Site + "MediaService.svc"), ServiceHelper.MediaService.Endpoint.Address.Uri);
            Assert.Equal(new Uri(Site + "FileService.svc"), ServiceHelper.FileService.Endpoint.Address.Uri);
            Assert.Equal(TimeSpan.FromMinutes(5), ServiceHelper.PrintService.Endpoint.Binding.SendTimeout);
            Assert.NotSame(ServiceHelper.FileService, ServiceHelper.FileService);
        }
    }
}
