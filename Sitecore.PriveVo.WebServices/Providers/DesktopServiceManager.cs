/*
 * Returns a cached DesktopServiceProvider, named by the caller or by the DesktopServiceProvider
 * entry in the common settings. CreateInstance builds a manager only when the cached provider is
 * null or has a different name. The base constructor then loads the provider, and CreateInstance
 * copies it into this class's own static cache.
 */
namespace Sitecore.PriveVo.WebServices.Providers
{
    public class DesktopServiceManager : BaseService<DesktopServiceProvider>
    {
        private static DesktopServiceProvider provider;
        private static string defaultProvider;

        public DesktopServiceManager(string providerName) : base(providerName)
        {
        }
        protected static string DefaultProvider
        {
            get
            {
                // Configuration is read only while the default is null or empty.
                if (string.IsNullOrEmpty(defaultProvider))
                {
                    defaultProvider = Sitecore.PriveVo.WebServices.Configuration.SilverlightConfigHandler.CommonSettings.DesktopServiceProvider;
                }

                return defaultProvider;
            }
        }
        #region Methods

        public static DesktopServiceProvider Instance()
        {
            return CreateInstance(DefaultProvider);
        }

        public static DesktopServiceProvider Instance(string providerName)
        {
            // Overwrites the default, so later Instance() calls without a name reuse this
            // provider.
            defaultProvider = providerName;
            return CreateInstance(providerName);
        }

        private static DesktopServiceProvider CreateInstance(string providerName)
        {
            if (provider == null || provider.Name != providerName)
            {
                var manager = new DesktopServiceManager(providerName);
                provider = manager.Provider;
            }

            return provider;
        }
        #endregion
    }
}
