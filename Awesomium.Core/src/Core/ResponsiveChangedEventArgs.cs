namespace Awesomium.Core
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Reports that the view's child process stopped or started responding again.
    /// </summary>
    public class ResponsiveChangedEventArgs : EventArgs
    {
        private bool isResponsive;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ResponsiveChangedEventArgs(bool isResponsive)
        {
            this.isResponsive = isResponsive;
        }

        /// <summary>
        /// Gets whether the child process responds.
        /// </summary>
        public bool IsResponsive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isResponsive;
            }
        }
    }

    /// <summary>
    /// Represents the method that handles the ResponsiveChanged event of a view.
    /// </summary>
    public delegate void ResponsiveChangedEventHandler(object sender, ResponsiveChangedEventArgs e);
}
