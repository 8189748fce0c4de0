/*
 * Creates and caches one configuration provider per provider type T, built by name through the
 * ASP.NET ProvidersHelper. The static provider field is shared by every instance with the same T,
 * so constructing with a different name replaces it for all of them.
 */
using System.Configuration.Provider;
using System.Web.Configuration;

namespace Sitecore.PriveVo.WebServices.Providers
{
    public abstract class BaseService<T>
        where T : ProviderBase
    {
        private static readonly object syncLock = new object();

        private static T provider;

        protected BaseService(string providerName)
        {
            LoadProvider(providerName);
        }

        protected T Provider
        {
            get { return provider; }
        }

        private static void LoadProvider(string providerName)
        {
            if (provider == null || provider.Name != providerName)
            {
                lock (syncLock)
                {
                    if (provider == null || provider.Name != providerName)
                    {
                        // The name serves as both the provider name and the type name, so it must
                        // resolve to a type that derives from T.
                        var settings = new System.Configuration.ProviderSettings(providerName, providerName);
                        provider = (T)ProvidersHelper.InstantiateProvider(settings, typeof(T));

                        if (provider == null)
                            throw new ProviderException("Unable to load default ImageProvider");
                    }
                }
            }
        }
    }
}
