namespace Awesomium.Core
{
    /// <summary>
    /// Specifies how much the core writes to its log.
    /// </summary>
    /// <remarks>
    /// The numeric values cross the native boundary unchanged (<see cref="WebConfig.LogLevel"/>).
    /// </remarks>
    public enum LogLevel
    {
        /// <summary>
        /// Nothing is logged.
        /// </summary>
        None = 0,
        /// <summary>
        /// Warnings, errors and exceptions are logged.
        /// </summary>
        Normal = 1,
        /// <summary>
        /// Everything is logged, including informational messages.
        /// </summary>
        Verbose = 2
    }

    /// <summary>
    /// Specifies the severity of a message written to the log.
    /// </summary>
    /// <remarks>
    /// The value is passed to the native log as an integer, and the page-side log
    /// callback names it as text ("Info", "Warning", "Error").
    /// </remarks>
    public enum LogSeverity
    {
        /// <summary>
        /// An informational message.
        /// </summary>
        Info = 0,
        /// <summary>
        /// A warning.
        /// </summary>
        Warning = 1,
        /// <summary>
        /// An error.
        /// </summary>
        Error = 2
    }
}
