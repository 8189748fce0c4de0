/*
 * Returns a cached MediaServiceProvider, named by the caller or by the MediaServiceProvider entry
 * in the media settings. A new manager is built only when the cached provider is null or has a
 * different name. Its base constructor loads the provider, which is then copied into this class's
 * static cache.
 */
using Sitecore.PriveVo.WebServices.Configuration;

namespace Sitecore.PriveVo.WebServices.Providers
{
    public class MediaServiceManager : BaseService<MediaServiceProvider>
    {
        protected static string DefaultProvider
        {
            get
            {
                if (string.IsNullOrEmpty(defaultProvider))
                {
                    defaultProvider = Sitecore.PriveVo.WebServices.Configuration.SilverlightConfigHandler.MediaSettings.MediaServiceProvider;
                }

                return defaultProvider;
            }
        }
        
         /// <summary>
         /// Separate from BaseService's static provider; after CreateInstance runs, both hold the
         /// same instance.
         /// </summary>
         private static MediaServiceProvider provider;
        private static string defaultProvider;

        public MediaServiceManager(string providerName) : base(providerName)
        {
        }

        #region Methods

        public static MediaServiceProvider Instance()
        {
            return CreateInstance(DefaultProvider);
        }

        public static MediaServiceProvider Instance(string providerName)
        {
            // Later Instance() calls without a name reuse this provider.
            defaultProvider = providerName;
            return CreateInstance(providerName);
        }

        private static MediaServiceProvider CreateInstance(string providerName)
        {
            if (provider == null || provider.Name != providerName)
            {
                var manager = new MediaServiceManager(providerName);
                provider = manager.Provider;
            }

            return provider;
        }
        #endregion
    }
}
