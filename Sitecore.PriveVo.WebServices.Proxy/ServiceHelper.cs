using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Sitecore.PriveVo.WebServices.Proxy
{
    /// <summary>
    /// Single access point for the agent service clients. The media, desktop and print clients are
    /// built once, together, on first access to any of them, and then shared; the file client is
    /// built anew on each read.
    /// </summary>
    public class ServiceHelper
    {
        /// <summary>
        /// Synchronization object
        /// </summary>
        private static readonly object Padlock = new object();

        /// <summary>
        /// Media agent web service client
        /// </summary>
        private readonly MediaService.MediaServiceClient mediaService;

        /// <summary>
        /// Desktop agent web service client
        /// </summary>
        private readonly DesktopService.DesktopServiceClient desktopService;
        
        /// <summary>
        /// Print agent web service client
        /// </summary>
        private readonly PrintService.PrintServiceClient printService;

        /// <summary>
        /// Service helper instance
        /// </summary>
        private static ServiceHelper instance;

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceHelper"/> class.
        /// </summary>
        private ServiceHelper()
        {
            // Initializing Image/Resource service client. 
            if (!string.IsNullOrEmpty(Settings.MediaServiceAddress))
            {
                // A client is only built when its address is set. An empty address leaves the
                // field null, and the matching property then returns null for the life of the
                // process.
                this.mediaService = new MediaService.MediaServiceClient(CreateBinding(), new EndpointAddress(Settings.MediaServiceAddress));

                // Setting up service address
                this.mediaService.Endpoint.Address = new EndpointAddress(Settings.MediaServiceAddress);

                // Setting up communication setting
                SetBindingTimeouts(this.mediaService.Endpoint.Binding);
            }
            
            if (!string.IsNullOrEmpty(Settings.DesktopServiceAddress))
            {
                this.desktopService = new DesktopService.DesktopServiceClient(CreateBinding(), new EndpointAddress(Settings.DesktopServiceAddress));

                // Setting up service address
                this.desktopService.Endpoint.Address = new EndpointAddress(Settings.DesktopServiceAddress);

                // Setting up communication setting
                SetBindingTimeouts(this.desktopService.Endpoint.Binding);
            }

            // Initializing Print service client.
            if (!string.IsNullOrEmpty(Settings.PrintServiceAddress))
            {
                this.printService = new PrintService.PrintServiceClient(CreateBinding(), new EndpointAddress(Settings.PrintServiceAddress));

                // Setting up service address
                this.printService.Endpoint.Address = new EndpointAddress(Settings.PrintServiceAddress);

                // Setting up communication setting
                SetBindingTimeouts(this.printService.Endpoint.Binding);
            }
        }

        /// <summary>
        /// Gets media agent web service client
        /// </summary>
        public static MediaService.MediaServiceClient MediaService
        {
            get
            {
                // Padlock makes the first caller build the instance while every other caller
                // waits, so the constructor runs at most once.
                lock (Padlock)
                {
                    if (instance == null)
                    {
                        instance = new ServiceHelper();
                    }

                    // Returning service client
                    return instance.mediaService;
                }
            }
        }

        /// <summary>
        /// Gets FileService service.
        /// </summary>
        public static FileService.FileServiceClient FileService
        {
            // No lock and no caching: each read returns a new client, which the caller owns and
            // has to close. Returns null when no address is set.
            get
            {
                if (!string.IsNullOrEmpty(Settings.FileServiceAddress))
                {
                    var result = new FileService.FileServiceClient(CreateBinding(), new EndpointAddress(Settings.FileServiceAddress));

                    // Setting up service address
                    result.Endpoint.Address = new EndpointAddress(Settings.FileServiceAddress);

                    // Setting up communication setting
                    SetBindingTimeouts(result.Endpoint.Binding);

                    return result;
                }

                return null;
            }
        }
        /// <summary>
        /// Gets desktop agent web service client
        /// </summary>
        public static DesktopService.DesktopServiceClient DesktopService
        {
            get
            {
                lock (Padlock)
                {
                    if (instance == null)
                    {
                        instance = new ServiceHelper();
                    }

                    // Returning service client
                    return instance.desktopService;
                }
            }
        }

        /// <summary>
        /// Gets print service client
        /// </summary>
        public static PrintService.PrintServiceClient PrintService
        {
            get
            {
                lock (Padlock)
                {
                    if (instance == null)
                    {
                        instance = new ServiceHelper();
                    }

                    // Returning service client
                    return instance.printService;
                }
            }
        }

        #region Local properties

        /// <summary>
        /// Binding of the service clients, in place of the client endpoint configuration:
        /// basic HTTP, as the site hosts the services, with no limit on the size of a reply
        /// </summary>
        /// <returns>Binding</returns>
        private static Binding CreateBinding()
        {
            return new BasicHttpBinding { MaxBufferSize = int.MaxValue, MaxReceivedMessageSize = int.MaxValue, ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max };
        }

        /// <summary>
        /// Set communication parameters
        /// </summary>
        /// <param name="binding">Binding</param>
        private static void SetBindingTimeouts(Binding binding)
        {
            // TimeSpan(days, hours, minutes, seconds): both settings are in minutes, so
            // OpenCloseTimeout = 2 gives 00:02:00. Values of 60 and above roll over into hours.
            binding.OpenTimeout = new System.TimeSpan(0, 0, Settings.OpenCloseTimeout, 0);
            binding.CloseTimeout = new System.TimeSpan(0, 0, Settings.OpenCloseTimeout, 0);
            binding.SendTimeout = new System.TimeSpan(0, 0, Settings.SendReceiveTimeout, 0);
            binding.ReceiveTimeout = new System.TimeSpan(0, 0, Settings.SendReceiveTimeout, 0);
        }
        #endregion
    }
}
