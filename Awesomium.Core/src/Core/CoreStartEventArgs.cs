using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Awesomium.Core
{
    /// <summary>
    /// Represents the method that handles the start of the core.
    /// </summary>
    /// <param name="sender">The source of the event; null for the static <see cref="WebCore"/>.</param>
    /// <param name="e">The configuration the core started with.</param>
    public delegate void CoreStartEventHandler(object sender, CoreStartEventArgs e);

    /// <summary>
    /// Provides data for the events raised when the core has started.
    /// </summary>
    public class CoreStartEventArgs : EventArgs
    {
        private readonly WebConfig configuration;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CoreStartEventArgs(WebConfig configuration)
        {
            this.configuration = configuration;
        }

        /// <summary>
        /// Gets the configuration the core started with.
        /// </summary>
        public WebConfig Configuration
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return configuration; }
        }
    }

    /// <summary>
    /// Provides data for the event raised before the core starts. Setting
    /// <see cref="CancelEventArgs.Cancel"/> keeps the core from starting.
    /// </summary>
    public class CoreStartingEventArgs : CancelEventArgs
    {
        private readonly WebConfig configuration;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CoreStartingEventArgs(WebConfig configuration)
        {
            this.configuration = configuration;
        }

        /// <summary>
        /// Gets the configuration the core is about to start with.
        /// </summary>
        public WebConfig Configuration
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return configuration; }
        }
    }
}
