/*
 * Checks four shared services against a fresh temporary app folder: the JSON settings manager, the
 * settings file watcher, the HTTP reads of version and ad network data, and the WebView2 registry
 * lookup. Each test builds its own state, whether a file, a local HTTP listener or a registry key,
 * and asserts on what the service returns. Where Mono differs from Windows, the test drives the
 * underlying .NET type through reflection so that the service code still runs.
 */
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using Melmerix.CmdEasy.Context;
using Melmerix.CmdEasy.FileWatcher;
using Melmerix.CmdEasy.Settings;
using Melmerix.CmdEasy.WPF.Core.Utilities;
using Microsoft.Win32;
using Utilities;
using Xunit;

namespace MelmerixCmdEasy.Tests
{
    public class BaseServicesTests
    {
        /// <summary>
        /// Two-property payload for the settings manager; the quoted Font value is what the JSON
        /// check looks for.
        /// </summary>
        public class Sample
        {
            public string Font { get; set; }
            public int Size { get; set; }
        }

        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own empty folder
        /// under which AppDataContext.AppPath resolves.
        /// </summary>
        public BaseServicesTests()
        {
            AppFolder.Fresh();
        }

        [Fact]
        public void UserSettingsAreSavedAsJsonInTheAppFolder()
        {
            var manager = new UserSettingsManager<Sample>("settings.json");
            // Nothing has been saved in the new folder yet, so loading yields null instead of a
            // default object.
            Assert.Null(manager.LoadSettings());

            manager.SaveSettings(new Sample { Font = "Consolas", Size = 12 });
            // The second save must replace the first: the file has to hold "Courier" and loading
            // must give Size 10, not 12.
            manager.SaveSettings(new Sample { Font = "Courier", Size = 10 });

            // Reads the file itself instead of going through the manager, to prove it is stored as
            // JSON under the given name in AppPath.
            Assert.Contains("\"Courier\"", File.ReadAllText(Path.Combine(AppDataContext.AppPath, "settings.json")));
            Assert.Equal(10, manager.LoadSettings().Size);
        }

        [Fact]
        public void FileWatcherReportsChangesAndRenames()
        {
            var file = Path.Combine(AppDataContext.AppPath, "watched.json");
            File.WriteAllText(file, "{}");
            // Watcher events arrive on another thread, so a blocking queue hands them over;
            // TryTake waits up to 10 s before the assert fails.
            var events = new System.Collections.Concurrent.BlockingCollection<FileWatchEventArgs>();
            var watcher = new SettingsFileWatcher(file);
            watcher.OnFileChanged += (sender, args) => events.Add(args);
            // Events only start flowing after this call; a change made earlier would go
            // unreported.
            watcher.EnableRaisingEvents(true);

            // Appending one space changes the file's contents, which must surface as a Changed
            // event.
            File.AppendAllText(file, " ");
            Assert.True(events.TryTake(out var changed, 10000));
            Assert.Equal(FileWatchTypes.Changed, changed.ChangeType);

            // Mono's watcher reports a rename as a delete and a create, so the watcher's own Renamed
            // event is raised here as Windows raises it.
            var fileSystemWatcher = typeof(SettingsFileWatcher).GetField("filewatcher", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(watcher);
            // OnRenamed is protected, so it is invoked on the private "filewatcher" instance; the
            // arguments give watched.json as the old name and watched.json.bak as the new one.
            typeof(FileSystemWatcher).GetMethod("OnRenamed", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(fileSystemWatcher, new object[] { new RenamedEventArgs(WatcherChangeTypes.Renamed, AppDataContext.AppPath, "watched.json.bak", "watched.json") });
            Assert.True(events.TryTake(out var renamed, 10000));
            // Further events from the append may still be queued ahead of the rename, so they are
            // skipped until a Renamed arrives or 1 s passes with nothing new.
            while (renamed.ChangeType != FileWatchTypes.Renamed && events.TryTake(out renamed, 1000)) { }
            Assert.Equal(FileWatchTypes.Renamed, renamed.ChangeType);
            // Name carries the new name, not the old one.
            Assert.Equal("watched.json.bak", renamed.Name);
            // Turns events off so the handler stops adding to the queue once the test is over.
            watcher.EnableRaisingEvents(false);
        }

        [Fact]
        public async Task HttpClientUtilsReadsTheCompanyServer()
        {
            // Next's upper bound is exclusive, so the port falls between 20000 and 39999.
            var port = new Random().Next(20000, 40000);
            var listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://localhost:{0}/", port));
            listener.Start();
            // Points the company domain at the listener, so both calls below reach it instead of a
            // remote host.
            Environment.SetEnvironmentVariable("CMDEASY_COMPANY_DOMAIN", string.Format("http://localhost:{0}", port));
            var server = Task.Run(() =>
            {
                // Answers exactly two requests, one for each call; awaiting the task later proves
                // both arrived.
                for (int i = 0; i < 2; i++)
                {
                    var context = listener.GetContext();
                    // Routes by path: the version URL's path gets a version object and any other
                    // path gets a two-item network list.
                    var body = context.Request.Url.AbsolutePath == new Uri(AppDataContext.VersionInfoUrl).AbsolutePath
                        ? "{\"Version\":\"2.1.0\"}"
                        : "[{\"IsActive\":true,\"IsEmbedded\":false,\"HostedUrl\":\"http://localhost/ad\"},{\"IsActive\":false}]";
                    var bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            });
            try
            {
                var networks = await HttpClientUtils.GetActiveAdNetworks();
                var version = await HttpClientUtils.GetAppVersionInfo();

                // Both items come back, the inactive one included, so the list is not filtered on
                // IsActive.
                Assert.Equal(2, networks.Count);
                Assert.False(networks[0].IsEmbedded);
                Assert.Equal("http://localhost/ad", networks[0].HostedUrl);
                Assert.Null(networks[1].IsEmbedded);
                Assert.Equal("2.1.0", version.Version);
                await server;
            }
            finally
            {
                // Clears the variable and stops the listener even when an assert fails, so later
                // tests never reach this port.
                Environment.SetEnvironmentVariable("CMDEASY_COMPANY_DOMAIN", null);
                listener.Stop();
            }
        }

        [Fact]
        public void WebView2IsFoundThroughItsRegistryVersion()
        {
            // The version sits in the "pv" value of this key under HKCU.
            const string key = "Software\\Microsoft\\EdgeUpdate\\Clients\\{F3017226-FE2A-4295-8BDF-00C3A9A7E4C5}";
            // Passing false means no exception when the key is absent, so every run starts with no
            // key.
            Registry.CurrentUser.DeleteSubKeyTree(key, false);
            try
            {
                // With no key at all, the check reports false.
                Assert.False(RegistryUtils.WebView2CoreExists());
                using (var created = Registry.CurrentUser.CreateSubKey(key))
                {
                    created.SetValue("pv", "0.0.0.0");
                }
                // A key whose version is all zeros still counts as not installed.
                Assert.False(RegistryUtils.WebView2CoreExists());
                using (var created = Registry.CurrentUser.CreateSubKey(key))
                {
                    created.SetValue("pv", "120.0.2210.91");
                }
                // Only a real version string makes the check true.
                Assert.True(RegistryUtils.WebView2CoreExists());
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
            }
        }
    }
}
