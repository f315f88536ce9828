using System;
using System.Runtime.CompilerServices;

namespace Awesomium.Core
{
    /// <summary>
    /// Follows the IME composition of a view: the core reports when a composition needs to be
    /// shown or moved, when its selected range changes and when it is cancelled.
    /// </summary>
    /// <remarks>
    /// A view hands out one instance as a service (<see cref="IServiceProvider.GetService"/> with
    /// this type); its listener passes the IME events of the view to it, and the UI that draws the
    /// composition window handles the events of this object.
    /// </remarks>
    public class WebViewIMEComposition
    {
        #region Fields
        private readonly IWebView view;
        private IMEUpdateEventArgs lastUpdate;
        private IMERangeChangedEventArgs lastRange;
        private bool isComposing;
        #endregion

        #region Ctor
        /// <summary>
        /// Creates the composition state of a view.
        /// </summary>
        /// <param name="view">The view whose IME events this instance receives.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebViewIMEComposition(IWebView view)
        {
            if (view == null)
                throw new ArgumentNullException("view");

            this.view = view;
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the composition must be shown or moved.
        /// </summary>
        public event EventHandler<IMEUpdateEventArgs> Updated;

        /// <summary>
        /// Occurs when the selected range of the composition changes.
        /// </summary>
        public event EventHandler<IMERangeChangedEventArgs> RangeChanged;

        /// <summary>
        /// Occurs when the composition is cancelled.
        /// </summary>
        public event EventHandler Canceled;
        #endregion

        #region Methods
        /// <summary>
        /// Called by the listener of the view when the core updates the composition.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void OnUpdate(IMEUpdateEventArgs e)
        {
            lastUpdate = e;
            isComposing = true;

            EventHandler<IMEUpdateEventArgs> handler = Updated;
            if (handler != null)
                handler(view, e);
        }

        /// <summary>
        /// Called by the listener of the view when the selected range of the composition changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void OnChangeRange(IMERangeChangedEventArgs e)
        {
            lastRange = e;

            EventHandler<IMERangeChangedEventArgs> handler = RangeChanged;
            if (handler != null)
                handler(view, e);
        }

        /// <summary>
        /// Called by the listener of the view when the core cancels the composition. The state
        /// kept from the last update and range change is dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void OnCancel(EventArgs e)
        {
            lastUpdate = null;
            lastRange = null;
            isComposing = false;

            EventHandler handler = Canceled;
            if (handler != null)
                handler(view, e);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the view this composition belongs to.
        /// </summary>
        public IWebView View
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return view; }
        }

        /// <summary>
        /// Gets if a composition is under way: an update came and no cancel followed.
        /// </summary>
        public bool IsComposing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isComposing; }
        }

        /// <summary>
        /// Gets the data of the last update, or null after a cancel.
        /// </summary>
        public IMEUpdateEventArgs LastUpdate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return lastUpdate; }
        }

        /// <summary>
        /// Gets the data of the last range change, or null after a cancel.
        /// </summary>
        public IMERangeChangedEventArgs LastRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return lastRange; }
        }
        #endregion
    }
}
