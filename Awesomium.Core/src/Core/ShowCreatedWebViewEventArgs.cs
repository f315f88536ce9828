namespace Awesomium.Core
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Reports that the engine created a new view for the page (a popup, a link with a target or
    /// window.open). Cancel destroys the new view.
    /// </summary>
    public class ShowCreatedWebViewEventArgs : CancelEventArgs
    {
        private IntPtr newViewInstance;
        private Uri openerUrl;
        private Uri targetUrl;
        private AweRect initialPos;
        private bool isPopup;
        private bool isWindowOpen;
        private bool isPost;
        private ChildWebView childView;
        private JSWindowOpenSpecs specs;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ShowCreatedWebViewEventArgs(IntPtr newViewInstance, Uri openerUrl, Uri targetUrl, AweRect initialPos, bool isPopup, ChildWebView childView)
        {
            this.newViewInstance = newViewInstance;
            this.openerUrl = openerUrl;
            this.targetUrl = targetUrl;
            this.initialPos = initialPos;
            this.isPopup = isPopup;
            this.childView = childView;
            this.specs = JSWindowOpenSpecs.Empty;
        }

        /// <summary>
        /// Gets the native instance of the new view.
        /// </summary>
        public IntPtr NewViewInstance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.newViewInstance;
            }
        }

        /// <summary>
        /// Gets the URL of the page that asked for the new view.
        /// </summary>
        public Uri Url
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.openerUrl;
            }
        }

        /// <summary>
        /// Gets the URL the new view is to load. May be null or blank for a window opened empty.
        /// </summary>
        public Uri TargetURL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.targetUrl;
            }
        }

        /// <summary>
        /// Gets the position and size the page asked for the new window.
        /// </summary>
        public AweRect InitialPos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.initialPos;
            }
        }

        /// <summary>
        /// Gets whether the new view is a popup rather than a tab-like window.
        /// </summary>
        public bool IsPopup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isPopup;
            }
        }

        /// <summary>
        /// Gets whether page script asked for the view with window.open.
        /// </summary>
        public bool IsWindowOpen
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isWindowOpen;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                this.isWindowOpen = value;
            }
        }

        /// <summary>
        /// Gets whether the new view was created by a form POST.
        /// </summary>
        public bool IsPost
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isPost;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                this.isPost = value;
            }
        }

        /// <summary>
        /// Gets or sets the features the page passed to window.open; <see cref="JSWindowOpenSpecs.Empty"/>
        /// when it passed none.
        /// </summary>
        public JSWindowOpenSpecs Specs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.specs;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                this.specs = value;
            }
        }

        /// <summary>
        /// Gets the wrapper of the new view.
        /// </summary>
        public ChildWebView ChildView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.childView;
            }
        }

        /// <summary>
        /// Gets the wrapper of the new view as an untyped object, for code that releases it.
        /// </summary>
        internal object ImplObject
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.childView;
            }
        }
    }

    /// <summary>
    /// Represents the method that handles the ShowCreatedWebView event of a view.
    /// </summary>
    public delegate void ShowCreatedWebViewEventHandler(object sender, ShowCreatedWebViewEventArgs e);
}
