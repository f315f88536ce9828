namespace Awesomium.Core
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Reports that the page asks the user to choose files. Cancel answers with no files; a handler
    /// that sets <see cref="Handled"/> to <see cref="EventHandling.Modal"/> answers with
    /// <see cref="SelectedFiles"/>.
    /// </summary>
    public class FileDialogEventArgs : CancelEventArgs
    {
        private WebFileChooserMode mode;
        private string title;
        private string defaultFileName;
        private string[] acceptTypes;
        private string[] selectedFiles;
        private EventHandling handled;

        /// <summary>
        /// Copies the request out of the engine's chooser info, which is valid only for the
        /// callback that delivers it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal FileDialogEventArgs(WebFileChooserInfo info)
        {
            this.mode = info.Mode;
            this.title = info.Title ?? String.Empty;
            this.defaultFileName = info.DefaultFileName ?? String.Empty;
            WebStringArray types = info.AcceptTypes;
            this.acceptTypes = types == null ? new string[0] : types.ToArray();
        }

        /// <summary>
        /// Gets the kind of dialog the page asks for.
        /// </summary>
        public WebFileChooserMode Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.mode;
            }
        }

        /// <summary>
        /// Gets the title the page gives the dialog. Never null.
        /// </summary>
        public string Title
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.title;
            }
        }

        /// <summary>
        /// Gets the file name the dialog starts with. Never null.
        /// </summary>
        public string DefaultFileName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.defaultFileName;
            }
        }

        /// <summary>
        /// Gets the MIME types the page accepts. Never null.
        /// </summary>
        public string[] AcceptTypes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.acceptTypes;
            }
        }

        /// <summary>
        /// Gets or sets the chosen files, sent to the page when the event is handled modally.
        /// </summary>
        public string[] SelectedFiles
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.selectedFiles;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.selectedFiles = value;
            }
        }

        /// <summary>
        /// Gets or sets how a handler took care of the request.
        /// </summary>
        public EventHandling Handled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.handled;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.handled = value;
            }
        }
    }

    /// <summary>
    /// Represents the method that handles the ShowFileChooser event of a view.
    /// </summary>
    public delegate void FileDialogEventHandler(object sender, FileDialogEventArgs e);
}
