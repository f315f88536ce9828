using System;
using System.IO;
using Awesomium.Core;
using Awesomium.Core.Data;
using Xunit;

namespace Tests.Core
{
    [Collection("WebCore")]
    public class WebCoreTests
    {
        private class NoSource : DataSource
        {
            protected override void OnRequest(DataSourceRequest request)
            {
                SendRequestFailed(request);
            }
        }

        [Fact]
        public void CoreStartsOnceStopsAndRefusesUseWhenNotStarted()
        {
            // Core calls before Initialize throw. Run starts the core and has shut it down again
            // by the time it returns.
            Assert.Throws<InvalidOperationException>(() => WebCore.Update());
            WebView view = null;

            CoreHost.Run(() =>
            {
                Assert.True(WebCore.IsLive);
                // A second Initialize while the core is live throws instead of restarting it.
                Assert.Throws<InvalidOperationException>(() => WebCore.Initialize(new WebConfig()));
                view = WebCore.CreateWebView(8, 8);
                WebCore.Update();
                Assert.True(view.IsLive);
            });

            Assert.False(WebCore.IsInitialized);
            // Shutting the core down also ends its views, and core calls throw again afterwards.
            Assert.False(view.IsLive);
            Assert.Throws<InvalidOperationException>(() => WebCore.Log("late", LogSeverity.Info));
        }

        [Fact]
        public void SessionsKeepDataPathPreferencesAndOneDataSourcePerHost()
        {
            string path = CoreHost.TempPath("");

            CoreHost.Run(() =>
            {
                WebSession session = WebCore.CreateWebSession(path, new WebPreferences { Javascript = false });

                Assert.Equal(path, session.DataPath);
                Assert.True(session.IsOnDisk);
                Assert.False(session.Preferences.Javascript);
                // Two sessions may not share a data path. A session created without one is not
                // kept on disk.
                Assert.Throws<ArgumentException>(() => WebCore.CreateWebSession(path, WebPreferences.Default));
                Assert.False(WebCore.CreateWebSession(WebPreferences.Default).IsOnDisk);

                NoSource first = new NoSource(), second = new NoSource();
                session.AddDataSource("Files", first);
                // Hosts compare ignoring case. The second source replaces the first, which is
                // detached, and keeps the host spelled as it was given.
                session.AddDataSource("files", second);
                Assert.Null(first.WebSession);
                Assert.Equal("files", second.AssetHost);
                Assert.Same(session, second.WebSession);
            });

            // The session may not have written anything there, so the folder is deleted only if it
            // exists.
            if (Directory.Exists(path))
                Directory.Delete(path, true);
        }

        [Fact]
        public void LogAndDebugOutputReachTheConfiguredLogFile()
        {
            string log = CoreHost.TempPath(".log");

            CoreHost.Run(() =>
            {
                WebCore.Log("core message", LogSeverity.Warning);
                AweDebug.Print("debug message", LogSeverity.Info);
            }, new WebConfig { LogPath = log, LogLevel = LogLevel.Verbose });

            // Read only after Run returns, when the core has shut down. Verbose level lets the
            // Info-level debug line through as well.
            string text = File.ReadAllText(log);
            Assert.Contains("core message", text);
            Assert.Contains("debug message", text);
            File.Delete(log);
        }
    }
}
