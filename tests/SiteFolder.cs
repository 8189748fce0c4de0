using System;
using System.IO;
using System.Web.Hosting;
using System.Xml;
using Sitecore.Configuration;
using Sitecore.Data.Items;
using Sitecore.Globalization;
using Sitecore.Security.Accounts;
using Sitecore.SecurityModel;

namespace Sitecore.PriveVo.Tests
{
    // Runs a test as the site runs: in an ASP.NET application domain (no request) on a copy of the site
    // folder, whose web.config sets up membership, roles and the Sitecore stand-in, and whose content (with
    // the tests' own items) and users it reads; this test assembly and its references make the copy's bin/.
    public static class SiteFolder
    {
        // The copy sends its mail to this port of this machine, where tests that check mail listen.
        public const int SmtpPort = 2527;

        /// <summary>
        /// The site folder is found three levels above this assembly's output folder.
        /// </summary>
        private static readonly string Site = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../Sitecore.PriveVo.WebClient"));

        /// <summary>
        /// The first Run starts one application domain, and every later test of the run reuses it.
        /// </summary>
        private static Runner runner;

        public static void Run(Action test)
        {
            (runner ?? (runner = Start())).Run(test);
        }

        // In a test: the editor logged in, the user the licence check lets through.
        public static UserSwitcher Editor()
        {
            return new UserSwitcher(@"sitecore\editor", true);
        }

        // In a test: an item of the site's master database, read past access rights.
        public static Item Item(string pathOrId, string language = "en")
        {
            using (new SecurityDisabler())
                return Factory.GetDatabase("master").GetItem(pathOrId, Language.Parse(language));
        }

        private static Runner Start()
        {
            var copy = Copy(false);
            // Items tests read: tests/<part>/Content/<database>/*.xml join the copy's content; the users of
            // tests/<part>/Content/users.xml join its users.
            var users = Xml(Path.Combine(copy, "App_Data/users.xml"));
            // Every folder named Content anywhere under tests/ contributes.
            foreach (var content in Directory.GetDirectories(Path.Combine(Site, "../tests"), "Content", SearchOption.AllDirectories))
            {
                foreach (var file in Directory.GetFiles(content, "*.xml", SearchOption.AllDirectories))
                {
                    // Only a users.xml directly in a Content folder is merged as users. Any other
                    // XML, including one deeper down, is copied as content.
                    if (file == Path.Combine(content, "users.xml"))
                    {
                        foreach (XmlNode user in Xml(file).DocumentElement.ChildNodes)
                            users.DocumentElement.AppendChild(users.ImportNode(user, true));
                    }
                    else
                        File.Copy(file, Path.Combine(copy, "App_Data/content", file.Substring(content.Length + 1)));
                }
            }
            users.Save(Path.Combine(copy, "App_Data/users.xml"));
            var config = Xml(Path.Combine(copy, "web.config"));
            ((XmlElement)config.SelectSingleNode("/configuration/system.net/mailSettings/smtp/network")).SetAttribute("port", SmtpPort.ToString());
            config.Save(Path.Combine(copy, "web.config"));
            Directory.CreateDirectory(Path.Combine(copy, "bin"));
            // The copy was made without bin, so bin holds exactly this assembly's folder. The host
            // must find Runner's assembly there.
            foreach (var assembly in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                File.Copy(assembly, Path.Combine(copy, "bin", Path.GetFileName(assembly)));
            // The copy is removed when the run ends. A folder still in use is left behind rather
            // than failing the exit.
            EventHandler remove = (sender, e) => { try { Directory.Delete(copy, true); } catch (IOException) { } };
            AppDomain.CurrentDomain.DomainUnload += remove;
            AppDomain.CurrentDomain.ProcessExit += remove;
            // Returns a proxy to a Runner living in the new ASP.NET domain, rooted at the copy.
            return (Runner)ApplicationHost.CreateApplicationHost(typeof(Runner), "/", copy);
        }

        // A copy of the site folder in a new temporary folder; its bin/ too, unless the copy gets its own.
        internal static string Copy(bool bin)
        {
            // Each copy gets a unique folder, so copies never collide.
            var copy = Path.Combine(Path.GetTempPath(), "privevo-site-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(Site, "*", SearchOption.AllDirectories))
            {
                var relative = file.Substring(Site.Length + 1);
                // Without bin, every relative path beginning "bin" is left out.
                if (!bin && relative.StartsWith("bin"))
                    continue;
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(copy, relative)));
                File.Copy(file, Path.Combine(copy, relative));
            }

            return copy;
        }

        private static XmlDocument Xml(string file)
        {
            var document = new XmlDocument();
            document.Load(file);
            return document;
        }

        public class Runner : MarshalByRefObject
        {
            /// <summary>
            /// A null lease keeps the proxy alive for the whole run, however long a test runs
            /// between calls.
            /// </summary>
            public override object InitializeLifetimeService()
            {
                return null;
            }

            // An exception that cannot cross to the test's domain (an assertion's) crosses as its text.
            public void Run(Action test)
            {
                try
                {
                    test();
                }
                catch (Exception e) when (!e.GetType().IsSerializable)
                {
                    // ToString keeps the type, message and stack trace of the original exception.
                    throw new Exception(e.ToString());
                }
            }
        }
    }
}
