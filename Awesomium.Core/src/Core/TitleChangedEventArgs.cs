namespace Awesomium.Core
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Reports that the title of the view changed.
    /// </summary>
    public class TitleChangedEventArgs : EventArgs
    {
        private string title;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal TitleChangedEventArgs(string title)
        {
            // A missing title is kept as an empty string, so handlers can use it without a check.
            this.title = title ?? String.Empty;
        }

        /// <summary>
        /// Gets the new title. Never null.
        /// </summary>
        public string Title
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.title;
            }
        }
    }

    /// <summary>
    /// Represents the method that handles the TitleChanged event of a view.
    /// </summary>
    public delegate void TitleChangedEventHandler(object sender, TitleChangedEventArgs e);
}
