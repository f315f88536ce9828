namespace Awesomium.Core
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// The current selection of a page, as HTML and as plain text.
    /// </summary>
    public struct Selection
    {
        private string html;
        private string text;

        /// <summary>
        /// An empty selection.
        /// </summary>
        public static readonly Selection Empty = new Selection();

        /// <summary>
        /// Gets or sets the selected content as HTML.
        /// </summary>
        public string HTML
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.html ?? String.Empty; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.html = value; }
        }

        /// <summary>
        /// Gets or sets the selected content as plain text.
        /// </summary>
        public string Text
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.text ?? String.Empty; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.text = value; }
        }

        /// <summary>
        /// Gets whether nothing is selected.
        /// </summary>
        public bool IsEmpty
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return HTML.Length == 0 && Text.Length == 0; }
        }

        public override bool Equals(object obj)
        {
            return obj is Selection && this == (Selection)obj;
        }

        public override int GetHashCode()
        {
            return HTML.GetHashCode() ^ Text.GetHashCode();
        }

        public override string ToString()
        {
            return Text;
        }

        /// <summary>
        /// Two selections are equal when their HTML and text are equal (null and empty count as the same).
        /// </summary>
        public static bool operator ==(Selection first, Selection second)
        {
            return String.Equals(first.HTML, second.HTML, StringComparison.Ordinal) &&
                   String.Equals(first.Text, second.Text, StringComparison.Ordinal);
        }

        public static bool operator !=(Selection first, Selection second)
        {
            return !(first == second);
        }
    }

    /// <summary>
    /// Reports that the selection of a page changed.
    /// </summary>
    public class WebSelectionEventArgs : EventArgs, IWebViewEventArgs
    {
        private Selection selection;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal WebSelectionEventArgs(Selection selection)
        {
            this.selection = selection;
        }

        /// <summary>
        /// Gets the new selection.
        /// </summary>
        public Selection Selection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.selection; }
        }
    }
}
