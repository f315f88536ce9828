namespace Awesomium.Core
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Reports that a page needs authentication. Cancel refuses the login; a handler that sets
    /// <see cref="Handled"/> to <see cref="EventHandling.Modal"/> answers with
    /// <see cref="Username"/> and <see cref="Password"/>.
    /// </summary>
    public class LoginRequestEventArgs : DialogEventArgs
    {
        private IWebView view;
        private WebLoginDialogInfo info;
        private EventHandling handled;
        private string username;
        private string password;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal LoginRequestEventArgs(IWebView view, WebLoginDialogInfo info)
        {
            this.view = view;
            this.info = info;
        }

        /// <summary>
        /// Gets the details of the authentication request.
        /// </summary>
        public WebLoginDialogInfo Info
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.info;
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

        /// <summary>
        /// Gets or sets the user name to log in with.
        /// </summary>
        public string Username
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.username;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.username = value;
            }
        }

        /// <summary>
        /// Gets or sets the password to log in with.
        /// </summary>
        public string Password
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.password;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.password = value;
            }
        }

        /// <summary>
        /// Called by a login dialog when the user answered: the view sends the answer (the
        /// credentials, or a cancel when <see cref="CancelEventArgs.Cancel"/> is set) to the page.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void OnResponded()
        {
            IWebViewInternal viewInternal = this.view as IWebViewInternal;

            // A view that is gone has no page left to answer.
            if (viewInternal == null || !this.view.IsLive)
                return;

            viewInternal.LoginRespond(this);
        }
    }

    /// <summary>
    /// Represents the method that handles the LoginRequest event of a view.
    /// </summary>
    public delegate void LoginRequestEventHandler(object sender, LoginRequestEventArgs e);
}
