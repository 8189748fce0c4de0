/*
 * Returns a cached PrintServiceProvider, named by the caller or by the PrintServiceProvider entry
 * in the print settings. CreateInstance builds a manager only when the cached provider is null or
 * has a different name. The manager's base constructor loads the provider, and CreateInstance
 * copies it into this class's static cache.
 */
namespace Sitecore.PriveVo.WebServices.Providers
{
    public class PrintServiceManager : BaseService<PrintServiceProvider>
    {
        private static PrintServiceProvider provider;
        private static string defaultProvider;

        public PrintServiceManager(string providerName) : base(providerName)
        {
        }

        protected static string DefaultProvider
        {
            get
            {
                if(string.IsNullOrEmpty(defaultProvider))
                {
                    defaultProvider = Sitecore.PriveVo.WebServices.Configuration.SilverlightConfigHandler.PrintSettings.PrintServiceProvider;
                }

                return defaultProvider;
            }
        }

        #region Methods

        public static PrintServiceProvider Instance()
        {
            return CreateInstance(DefaultProvider);
        }

        public static PrintServiceProvider Instance(string providerName)
        {
            // The default is set before the provider is created, so it stays set even if loading
            // then throws.
            defaultProvider = providerName;
            return CreateInstance(providerName);
        }

        private static PrintServiceProvider CreateInstance(string providerName)
        {
            if (provider == null || provider.Name != providerName)
            {
                var manager = new PrintServiceManager(providerName);
                provider = manager.Provider;
            }

            return provider;
        }
        #endregion
    }
}
