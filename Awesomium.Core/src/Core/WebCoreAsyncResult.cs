/*
 * Wraps a delegate, its arguments and an optional web view into an IAsyncResult that Invoke runs
 * once. The view is held only weakly, along with its identifier, so a call aimed at a view that
 * was collected or is no longer live completes without running. Subclasses get the first chance to
 * run the delegate through OnInvoke; otherwise the base picks a calling form. Any exception is
 * stored rather than thrown and is raised again when AsyncState is read. Completion, by Invoke or
 * Close, signals an assigned EventWaitHandle once.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Awesomium.Core
{
    class WebCoreAsyncResult : IAsyncResult, IDisposable
    {
        private ActionDelegateType actionType;
        private bool _isCompleted;
        /// <summary>
        /// Set when a view was supplied at all, so Invoke can tell a call that never had a view
        /// from one whose view has since been collected.
        /// </summary>
        private bool _hasView;
        /// <summary>
        /// Weak so that a pending call does not keep its view alive; it is read through View, which
        /// yields null once the view is collected.
        /// </summary>
        private WeakReference _view;
        /// <summary>
        /// Identifier taken at construction, or 0 when there is no view; TargetsView compares it
        /// with the view's current identifier.
        /// </summary>
        private Int32 _viewId;
        private Delegate _callback;
        private Object[] _args;
        private Object _asyncState;
        private WaitHandle _asyncWaitHandle;
        private int delaySteps;
        private Exception _exception;

        #region Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebCoreAsyncResult(IWebView view, Delegate action, params Object[] args)
        {
            View = view;
            _hasView = view != null;
            _viewId = _hasView ? view.Identifier : 0;
            _callback = action;
            _args = args;
            // Base instances start as Other, so Invoke falls through to DynamicInvoke unless
            // OnInvoke handles the call.
            actionType = ActionDelegateType.Other;
        }

        #endregion

        /// <summary>
        /// Drops the delegate, arguments, state and exception and disposes any wait handle;
        /// IsCompleted keeps its value, and a later Invoke returns at once because the callback is
        /// null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            _view = null;
            _viewId = 0;
            _callback = null;
            _args = null;
            _asyncState = null;
            _exception = null;

            if (_asyncWaitHandle != null)
            {
                _asyncWaitHandle.Dispose();
                _asyncWaitHandle = null;
            }
        }

        #region Abstracts

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual bool OnInvoke() { return false; }

        #endregion

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Invoke()
        {
            // This return comes before the try, so IsCompleted is not set and a waiter on the
            // handle is not signalled.
            if (_callback == null)
                return;

            if (IsCompleted)
                return;

            try
            {
                // A return from here still passes through finally, so a call whose view was
                // collected or is not live ends completed, with no exception and no AsyncState.
                if (_hasView)
                {
                    var view = View;
                    if (view == null || !view.IsLive)
                        return;
                }

                // A subclass that handles the call returns true; finally still marks completion,
                // and any result it put in AsyncState is kept.
                if (OnInvoke())
                    return;

                switch (actionType)
                {
                    // Passes only the first argument, or null when there are none.
                    case ActionDelegateType.SendPost:
                        ((SendOrPostCallback)Action)(_args == null || _args.Length == 0 ? null : _args[0]);
                        break;
                    case ActionDelegateType.Action:
                        ((Action)Action)();
                        break;
                    default:
                        // An empty or missing argument array is passed as null; the delegate's
                        // return value becomes AsyncState.
                        AsyncState = _callback.DynamicInvoke(_args == null || _args.Length == 0 ? null : _args);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Stored instead of thrown again; every later read of AsyncState throws it.
                Exception = ex;
            }
            finally
            {
                IsCompleted = true;
            }
        }

        /// <summary>
        /// Completes the result without running the delegate: it resets DelaySteps, records ex
        /// (null means no error) and signals the wait handle through IsCompleted, so a later Invoke
        /// returns at once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Close(Exception ex)
        {
            delaySteps = 0;
            Exception = ex;
            IsCompleted = true;
        }

        /// <summary>
        /// True only when a view was supplied, is still reachable, is the same instance as view and
        /// still reports the identifier taken at construction; the same object with a changed
        /// Identifier does not match.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool TargetsView(IWebView view)
        {
            if (!_hasView)
                return false;

            var v = View;
            if (v == null)
                return false;

            if (v != view)
                return false;

            return _viewId == view.Identifier;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(Object obj)
        {
            // Goes through the == operator, so equality depends on delegate, live view and
            // arguments rather than on reference.
            return obj is WebCoreAsyncResult && this == (WebCoreAsyncResult)obj;
        }

        #endregion

        #region Properties

        public IWebView View
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Yields null both when no view was given and when the weakly held view has been
                // collected.
                if (_view != null && _view.IsAlive)
                    return _view.Target as IWebView;
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                // Null leaves _view unset, which View reports as null.
                if (value == null)
                    return;

                _view = new WeakReference(value);
            }
        }

        public Delegate Action
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _callback; }
        }

        public Object[] Arguments
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _args; }
        }

        public Int32 DelaySteps
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return delaySteps; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (delaySteps == value)
                    return;

                delaySteps = value;
            }
        }

        internal Int32 ViewId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _viewId; }
        }

        internal Boolean IsDisposable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _asyncWaitHandle == null; }
        }

        #endregion

        #region IAsyncResult Members

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator ==(WebCoreAsyncResult wca1, WebCoreAsyncResult wca2)
        {
            // Two nulls are equal; a single null is not.
            if (ReferenceEquals(wca1, null))
                return ReferenceEquals(wca2, null);
            if (ReferenceEquals(wca2, null))
                return false;

            if (wca1.Action != wca2.Action)
                return false;

            // The views are compared through the View getter, so two results whose views have both
            // been collected count as matching on this step.
            if (wca1.View != wca2.View)
                return false;

            // Subclass instances keep their typed argument in their own field, which this
            // comparison does not look at.
            return Utilities.MemberwiseCompare(wca1.Arguments, wca2.Arguments);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator !=(WebCoreAsyncResult wca1, WebCoreAsyncResult wca2)
        {
            return !(wca1 == wca2);
        }

        public WaitHandle AsyncWaitHandle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _asyncWaitHandle; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                if (_asyncWaitHandle == value)
                    return;

                _asyncWaitHandle = value;
            }
        }

        public Object AsyncState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Reads throw the exception stored by Invoke or Close, so the caller sees the
                // failure where it expects the result.
                if (Exception != null)
                    throw Exception;

                return _asyncState;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _asyncState = value;
            }
        }

        public Boolean IsCompleted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isCompleted; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                if (_isCompleted == value)
                    return;

                _isCompleted = value;

                // Signals only on the change to true and only when the handle is an
                // EventWaitHandle; other handle types are not signalled.
                if (_isCompleted && _asyncWaitHandle != null && _asyncWaitHandle is EventWaitHandle)
                    ((EventWaitHandle)_asyncWaitHandle).Set();
            }
        }

        public Boolean CompletedSynchronously
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return IsCompleted; }
        }

        internal Exception Exception
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _exception; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _exception = value; }
        }

        #endregion
    }

    /// <summary>
    /// Represents a <see cref="WebCoreAsyncResult"/> with a parameter.
    /// </summary>
    /// <typeparam name="T">The type of the argument.</typeparam>
    class WebCoreAsyncResult<T> : WebCoreAsyncResult
    {
        private T argument;

        /// <summary>
        /// Passes a null argument array to the base and keeps the typed argument here for OnInvoke.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebCoreAsyncResult(IWebView view, Action<T> action, T argument)
            : base(view, action, null)
        {
            this.argument = argument;
        }

        /// <summary>
        /// Calls the Action&lt;T&gt; with the stored argument and returns true so that the base
        /// switch is skipped; AsyncState stays null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool OnInvoke()
        {
            ((Action<T>)Action)(this.argument);
            return true;
        }
    }

    /// <summary>
    /// Represents a <see cref="WebCoreAsyncResult"/> with a return value.
    /// </summary>
    /// <typeparam name="T">The type of the primary argument.</typeparam>
    /// <typeparam name="TResult">The type of the return value.</typeparam>
    class WebCoreAsyncResult<T, TResult> : WebCoreAsyncResult
    {
        private T argument;
        /// <summary>
        /// Records which constructor ran, which picks between the parameterless and the
        /// one-argument Func call in OnInvoke.
        /// </summary>
        private ActionDelegateType actionType2;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebCoreAsyncResult(IWebView view, Func<TResult> action)
            : base(view, action, null)
        {
            actionType2 = ActionDelegateType.Func;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebCoreAsyncResult(IWebView view, Func<T, TResult> action, T argument)
            : base(view, action, null)
        {
            this.argument = argument;
            actionType2 = ActionDelegateType.FuncT;
        }

        /// <summary>
        /// Puts the Func's return value in AsyncState, where it is read after completion; returning
        /// true skips the base switch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool OnInvoke()
        {
            switch (actionType2)
            {
                case ActionDelegateType.Func:
                    AsyncState = ((Func<TResult>)Action)();
                    return true;
                case ActionDelegateType.FuncT:
                    AsyncState = ((Func<T, TResult>)Action)(this.argument);
                    return true;
            }

            return false;
        }
    }
}
