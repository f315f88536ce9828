using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using Awesomium.Core;
using Xunit;

namespace Tests.Core
{
    /// <summary>
    /// The tests that start the core run one at a time: the core is one per process.
    /// </summary>
    [CollectionDefinition("WebCore", DisableParallelization = true)]
    public class WebCoreCollection
    {
    }

    /// <summary>
    /// Runs test code on a thread of its own that starts the core, and shuts the core down after
    /// it (the core can start again after a shutdown, and it belongs to the thread that started it).
    /// An error the core reports meanwhile fails the test.
    /// </summary>
    internal static class CoreHost
    {
        private static readonly List<string> made = new List<string>();

        public static void Run(Action body, WebConfig config = null)
        {
            Exception error = null;
            ThreadExceptionEventHandler onError = (s, e) => error = error ?? e.Exception;
            var thread = new Thread(() =>
            {
                try
                {
                    WebCore.Error += onError;
                    WebCore.Initialize(config ?? new WebConfig { LogPath = Made(TempPath(".log")) });
                    body();
                }
                catch (Exception e)
                {
                    error = e;
                }
                finally
                {
                    WebCore.Shutdown();
                    WebCore.Error -= onError;
                }
            });

            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "The core's thread did not end.");
            foreach (string path in made)
                File.Delete(path);
            made.Clear();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Updates the core until <paramref name="done"/> holds, for five seconds at most.
        /// </summary>
        public static void UpdateUntil(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < 5000, "The core did not get there in time.");
                WebCore.Update();
                Thread.Sleep(1);
            }
        }

        public static string TempPath(string extension)
        {
            return Path.Combine(Path.GetTempPath(), "awe-test-" + Guid.NewGuid().ToString("N") + extension);
        }

        private static string Made(string path)
        {
            made.Add(path);
            return path;
        }

        /// <summary>
        /// Writes a page with the given title to a temporary file (deleted after the next run).
        /// </summary>
        public static Uri TempPage(string title)
        {
            string path = Made(TempPath(".html"));
            File.WriteAllText(path, "<html><head><title>" + title + "</title></head><body>Text</body></html>");
            return new Uri(path);
        }
    }
}
