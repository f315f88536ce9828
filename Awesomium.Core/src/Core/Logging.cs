/*
 * Two trace listeners redirect System.Diagnostics output, one to the console and one to the
 * engine's log at Info severity, the latter only while WebCore is initialized and its log level
 * isn't None.
 */
namespace Awesomium.Core
{
    using System;
    using System.Diagnostics;

    internal class DebugConsoleListener : TraceListener
    {
        public override void Write(string message)
        {
            Console.Write(message);
        }

        public override void WriteLine(string message)
        {
            Console.WriteLine(message);
        }
    }

    internal class DebugLogListener : TraceListener
    {
        public override void Write(string message)
        {
            // Partial writes aren't buffered, so each becomes its own log entry.
            this.WriteLine(message);
        }

        public override void WriteLine(string message)
        {
            if (WebCore.IsInitialized
                && (WebCore.Configuration.LogLevel != LogLevel.None))
            {
                WebCore.Log(message, LogSeverity.Info);
            }
        }
    }
}
