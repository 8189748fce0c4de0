using System;
using System.IO;
using System.Web.Hosting;

namespace Sitecore.PriveVo.Tests
{
    // Runs a test as the site runs: in an ASP.NET application domain (no request) on a copy of the site
    // folder, whose web.config sets up membership, roles and the Sitecore stand-in, and whose content (with
    // the tests' own items) and users it reads; this test assembly and its references make the copy's bin/.
    public static class SiteFolder
    {
        private static Runner runner;

        public static void Run(Action test)
        {
            (runner ?? (runner = Start())).Run(test);
        }

        private static Runner Start()
        {
            var site = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../004_PriveVo/src/website/PriveVo/WebClient"));
            var copy = Path.Combine(Path.GetTempPath(), "privevo-site-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(site, "*", SearchOption.AllDirectories))
            {
                var relative = file.Substring(site.Length + 1);
                if (relative.StartsWith("bin"))
                    continue;
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(copy, relative)));
                File.Copy(file, Path.Combine(copy, relative));
            }
            // Items tests read: tests/<part>/Content/<database>/*.xml join the copy's content.
            foreach (var content in Directory.GetDirectories(Path.Combine(site, "../../../../../tests"), "Content", SearchOption.AllDirectories))
            {
                foreach (var file in Directory.GetFiles(content, "*.xml", SearchOption.AllDirectories))
                    File.Copy(file, Path.Combine(copy, "App_Data/content", file.Substring(content.Length + 1)));
            }
            Directory.CreateDirectory(Path.Combine(copy, "bin"));
            foreach (var assembly in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                File.Copy(assembly, Path.Combine(copy, "bin", Path.GetFileName(assembly)));
            EventHandler remove = (sender, e) => { try { Directory.Delete(copy, true); } catch (IOException) { } };
            AppDomain.CurrentDomain.DomainUnload += remove;
            AppDomain.CurrentDomain.ProcessExit += remove;
            return (Runner)ApplicationHost.CreateApplicationHost(typeof(Runner), "/", copy);
        }

        public class Runner : MarshalByRefObject
        {
            public override object InitializeLifetimeService()
            {
                return null;
            }

            public void Run(Action test)
            {
                test();
            }
        }
    }
}
