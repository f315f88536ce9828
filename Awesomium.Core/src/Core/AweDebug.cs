using System;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using System.Messaging;
using Debugger = System.Diagnostics.Debugger;
using System.Runtime.CompilerServices;

namespace Awesomium.Core
{
    /// <summary>
    /// Provides helper methods for debugging.
    /// </summary>
    internal static class AweDebug
    {
        /// <summary>
        /// Show invokes this with a null sender, line 0 and an empty source.
        /// </summary>
        public static ConsoleMessageEventHandler ShowMessage;

        /// <summary>
        /// Reserved for breaking the program's execution; has no effect.
        /// </summary>
        /// <param name="message">A message describing the reason for the break.</param>
        [DebuggerNonUserCode]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Conditional("DEBUG")]
        public static void Break(String message)
        {
        }

        /// <summary>
        /// Breaks the program's execution (if the program is being debugged)
        /// if the <paramref name="condition"/> is not met.
        /// </summary>
        /// <param name="condition">Breaks the program's execution if the condition evaluates to
        /// false. If this parameter is true, nothing happens.</param>
        /// <param name="message">A message describing the reason for the break.</param>
        [DebuggerNonUserCode]
        [Conditional("DEBUG")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Break(Boolean condition, String message)
        {
            // Because of Conditional("DEBUG"), calls to this method, including evaluation of their
            // arguments, are removed from builds without DEBUG.
            if (condition)
                return;

            // With no debugger attached, a failed condition does nothing.
            if (Debugger.IsAttached)
                Debugger.Break();
        }

        /// <summary>
        /// Logs the message.
        /// </summary>
        /// <param name="message">The message to be logged.</param>
        /// <param name="severity">The severity of the message.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Print(String message, LogSeverity severity)
        {
            // IsLive is checked before Configuration or Instance is read, so nothing touches the
            // core when it is not running.
            if (!WebCore.IsLive)
                return;

            WebConfig config = WebCore.Configuration;

            if (config.LogLevel != LogLevel.Verbose)
                return;

            bool lockTaken = false;

            try
            {
                // The ref overload sets lockTaken only once the lock is really held, so the
                // finally block never exits a monitor it did not enter. Holding SyncRoot keeps
                // native log calls from running alongside other WebCore users of the same lock.
                Monitor.Enter(WebCore.SyncRoot, ref lockTaken);
                NativeMethods.WebCore_Log(Utilities.ToHandleRef(WebCore.Instance), message, (Int32)severity, "Awesomium.NET", 0);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(WebCore.SyncRoot);
            }
        }

        /// <summary>
        /// Logs the message.
        /// </summary>
        /// <param name="message">The message to be logged.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Print(String message)
        {
            Print(message, LogSeverity.Info);
        }

        /// <summary>
        /// Logs the message.
        /// </summary>
        /// <param name="message">The message to be logged.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void PrintError(String message)
        {
            Print(message, LogSeverity.Error);
        }

        /// <summary>
        /// Logs the message.
        /// </summary>
        /// <param name="message">The message to be logged.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void PrintWarning(String message)
        {
            Print(message, LogSeverity.Warning);
        }

        /// <summary>
        /// Discards the message.
        /// </summary>
        /// <param name="message">The message.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Log(String message)
        {
        }


        /// <summary>
        /// Logs an exception.
        /// </summary>
        /// <param name="ex">The <see cref="System.Exception"/> to be logged.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogException(Exception ex)
        {
            Int32 i = 0;

            // Exceptions are logged at every level except None, whereas Print writes only at
            // Verbose.
            if (!WebCore.IsLive || WebCore.Configuration.LogLevel == LogLevel.None)
                return;

            while (ex != null)
            {
                bool lockTaken = false;

                try
                {
                    Monitor.Enter(WebCore.SyncRoot, ref lockTaken);
                    // An exception with an empty message and no stack trace logs as, for example,
                    // "System.InvalidOperationException: No Message". When a stack trace exists,
                    // it follows on a new line.
                    NativeMethods.WebCore_Log(
                        Utilities.ToHandleRef(WebCore.Instance),
                        String.Format("{0}: {1}{2}", ex.GetType().FullName, String.IsNullOrEmpty(ex.Message) ? "No Message" : ex.Message, String.IsNullOrEmpty(ex.StackTrace) ? String.Empty : "\n" + ex.StackTrace),
                        (Int32)LogSeverity.Warning, "Awesomium.NET", i);
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(WebCore.SyncRoot);
                }

                ex = ex.InnerException;
                // i goes to the native log as its numeric argument: 0 for the outermost exception,
                // 1 for its first inner exception, and so on down the chain.
                i++;
            }
        }

        /// <summary>
        /// Gets or sets whether debugging is enabled.
        /// </summary>
        public static Boolean IsDebugEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isDebugEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { isDebugEnabled = value; }
        }

        /// <summary>
        /// Shows a message box with the specified message in it.
        /// </summary>
        /// <param name="message">The message to be shown in the message box.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Show(String message)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            ConsoleMessageEventHandler handler = ShowMessage;
            if (handler != null)
                handler(null, new ConsoleMessageEventArgs(message, 0, String.Empty));
        }

        static AweDebug()
        {
            isInitialized = true;
        }



        
        private static Boolean isDebugEnabled;
        private static Boolean isInitialized;
        private static MessageQueue messageQueue;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Conditional("DEBUG")]
        private static void CreateMessageQueueAsAdministrator(String message)
        {
            try
            {
                if (!isInitialized || !Utilities.IsWindows)
                    return;

                System.ServiceProcess.ServiceController[] services = System.ServiceProcess.ServiceController.GetServices();
                System.ServiceProcess.ServiceController msmq = services.FirstOrDefault(a => a.ServiceName == "MSMQ");

                if (msmq == null)
                {
                    // Clearing isInitialized turns off every later send for the rest of the
                    // process. Only the static constructor sets it to true.
                    isInitialized = false;
                    return;
                }


                if (!MessageQueue.Exists(@".\Private$\awesomium"))
                {
                    isInitialized = false;
                    return;
                }

                // The queue object is created on the first successful send and reused afterwards.
                if (messageQueue == null)
                    messageQueue = new MessageQueue(@".\Private$\awesomium");

                messageQueue.Send(message);
            }
            catch
            {
                // Any failure, such as a service query or queue error, is swallowed and disables
                // further attempts instead of reaching the caller.
                isInitialized = false;
            }
        }
    }
}
