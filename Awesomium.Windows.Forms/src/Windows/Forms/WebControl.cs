/*
 * Gives the control seven public events, each stored in its own private delegate field and each
 * paired with a protected virtual method that raises it. Subscribing and unsubscribing never take
 * a lock: each accessor reads the field, builds a new combined or reduced delegate, and publishes
 * it with Interlocked.CompareExchange, retrying if another thread changed the field in between.
 * The raise methods read the same field once into a local and invoke it only if it is not null.
 * Because every accessor follows the same steps, a change to the retry logic has to be repeated in
 * all fourteen accessors.
 */
using System;
using System.Windows.Forms;
using Awesomium.Core;
namespace Awesomium.Windows.Forms
{
    /// <summary>
    /// Represents a Windows Forms control that wraps an Awesomium web-view.
    /// </summary>
    public partial class WebControl : Control, IWebViewListener, IWebViewInternal, IWebView
    {
        #region Event Hub

        #region NativeViewInitialized

        /// <summary>
        /// Delegates are immutable, so adding or removing a handler always produces a new delegate
        /// instance. The field is then swapped from the old instance to the new one in a single
        /// atomic step. Two threads subscribing at once therefore cannot lose each other's handler,
        /// and no lock object is needed.
        /// </summary>
        public event WebViewEventHandler NativeViewInitialized
        {
            // NoInlining stops the JIT from inlining this accessor into its callers, so it keeps
            // its own frame at run time.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                WebViewEventHandler onEvent, previous;
                WebViewEventHandler combinedHandler;
                // This first read is only a guess at the current value. If it is stale, the loop
                // below corrects it.
                onEvent = nativeViewInitialized;
                do
                {
                    previous = onEvent;
                    // Delegate.Combine returns value itself when previous is null, and returns
                    // null when both are null. For example, with A already subscribed, adding B
                    // yields a new list A then B, and the field still holds A until the swap
                    // succeeds.
                    combinedHandler = (WebViewEventHandler)System.Delegate.Combine
                        (previous, value);
                    // CompareExchange writes combinedHandler only if the field still equals
                    // previous, and it returns whatever the field held. If another thread added C
                    // in the meantime, the returned value holds C, so the loop runs again and
                    // combines B onto the list that includes C.
                    onEvent = System.Threading.Interlocked.CompareExchange
                        (ref nativeViewInitialized, combinedHandler, previous);
                } while (onEvent != previous);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                WebViewEventHandler onEvent, previous;
                WebViewEventHandler combinedHandler;
                onEvent = nativeViewInitialized;
                do
                {
                    previous = onEvent;
                    // Delegate.Remove takes out the last occurrence of value in the invocation
                    // list. If value is absent or null, it returns previous unchanged. Removing
                    // the only handler returns null, which sets the field back to the
                    // no-subscriber state.
                    combinedHandler = (WebViewEventHandler)System.Delegate.Remove
                        (previous, value);
                    // The same compare-and-retry as in add applies here, so a concurrent add is
                    // not undone by this remove.
                    onEvent = System.Threading.Interlocked.CompareExchange
                        (ref nativeViewInitialized, combinedHandler, previous);
                } while (onEvent != previous);
            }
        }
        /// <summary>
        /// Derived controls can override this method. An override that does not call the base
        /// method stops every subscriber of NativeViewInitialized from being notified.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnNativeViewInitialized(WebViewEventArgs e)
        {
            // Reading the field once into a local means a remove on another thread between the
            // null check and the call cannot make the call hit null. Handlers removed after this
            // read may still run one last time.
            var handler = nativeViewInitialized;
            // Handlers run synchronously on the calling thread, in the order they were added. An
            // exception thrown by one of them propagates out and skips the rest.
            if (handler != null)
                handler(this, e);
        }

        #endregion

        #region WindowClose

        /// <summary>
        /// Uses the same lock-free add and remove as NativeViewInitialized, over its own field
        /// windowClose.
        /// </summary>
        public event WindowCloseEventHandler WindowClose
        {
            // A handler added twice sits in the list twice and runs twice per raise. Each remove
            // then takes out only one copy.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                WindowCloseEventHandler onEvent, previous;
                WindowCloseEventHandler combinedHandler;
                onEvent = windowClose;
                do
                {
                    previous = onEvent;
                    combinedHandler = (WindowCloseEventHandler)System.Delegate.Combine
                        (previous, value);
                    onEvent = System.Threading.Interlocked.CompareExchange
                        (ref windowClose, combinedHandler, previous);
                } while (onEvent != previous);
            }
            // Removing a handler that was never added leaves the field holding the same delegate,
            // so the swap succeeds on the first pass and nothing changes.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                WindowCloseEventHandler onEvent, previous;
                WindowCloseEventHandler combinedHandler;
                onEvent = windowClose;
                do
                {
                    previous = onEvent;
                    combinedHandler = (WindowCloseEventHandler)System.Delegate.Remove
                        (previous, value);
                    onEvent = System.Threading.Interlocked.CompareExchange
                        (ref windowClose, combinedHandler, previous);
                } while (onEvent != previous);
            }
        }
        /// <summary>
        /// An override can inspect or change e before calling the base method, because the same
        /// args instance is what the handlers receive.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnWindowClose(WindowCloseEventArgs e)
        {
            // This uses the same copy-then-check read as OnNativeViewInitialized, so a concurrent
            // unsubscribe cannot cause a null call.
            var handler = windowClose;
            if (handler != null)
                handler(this, e);
        }

        #endregion

        #region ShowJavascriptDialog

        /// <summary>
        /// Same lock-free pattern, over the field showJavascriptDialog.
        /// </summary>
        public event JavascriptDialogEventHandler ShowJavascriptDialog
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                JavascriptDialogEventHandler onEvent, previous;
                JavascriptDialogEventHandler combinedHandler;
                onEvent = showJavascriptDialog;
                do
                {
                    previous = onEvent;
                    combinedHandler = (JavascriptDialogEventHandler)System.Delegate.Combine
                        (previous, value);
                    // Under contention the loop may run several times, but each pass starts from
                    // the freshly returned field value, so no concurrent subscription is dropped.
                    onEvent = System.Threading.Interlocked.CompareExchange
                        (ref showJavascriptDialog, combinedHandler, previous);
                } while (onEvent != previous);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                JavascriptDialogEventHandler onEvent, previous;
                JavascriptDialogEventHandler combinedHandler;
                onEvent = showJavascriptDialog;
                do
                {
                    previous = onEvent;
                    combinedHandler = (JavascriptDialogEventHandler)System.Delegate.Remove
                        (previous, value);
                    onEvent = System.Threading.Interlocked.CompareExchange
                        (ref showJavascriptDialog, combinedHandler, previous);
                } while (onEvent != previous);
            }
        }
        /// <summary>
        /// Every handler in the list receives the same ea instance. Any change one handler makes to
        /// it is visible to the handlers after it and to the caller once this method returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnShowJavascriptDialog(JavascriptDialogEventArgs ea)
        {
            // The local copy fixes the set of handlers for this raise. Handlers added during the
            // call are not invoked until the next raise.
            var handler = showJavascriptDialog;
            if (handler != null)
                handler(this, ea);
        }

        #endregion

        #region Printing

        /// <summary>
        /// Same lock-free pattern, over the field printing.
        /// </summary>
        public event PrintOperationEventHandler Printing
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                PrintOperationEventHandler onEvent, previous;
                PrintOperationEventHandler combinedHandler;
                onEvent = printing;
                do
                {
                    previous = onEvent;
                    combinedHandler = (PrintOperationEventHandler)System.Delegate.Combine
                        (previous, value);
                    onEvent = System.Threading.Interlocked.CompareExchange
                        (ref printing, combinedHandler, previous);
                } while (onEvent != previous);
            }
            // Remove works on the delegate captured in previous. If that delegate is stale,
            // CompareExchange rejects the write and the removal is recomputed against the current
            // list.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                PrintOperationEventHandler onEvent, previous;
                PrintOperationEventHandler combinedHandler;
                onEvent = printing;
                do
                {
                    previous = onEvent;
                    combinedHandler = (PrintOperationEventHandler)System.Delegate.Remove
                        (previous, value);
                    onEvent = System.Threading.Interlocked.CompareExchange
                        (ref printing, combinedHandler, previous);
                } while (onEvent != previous);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnPrinting(PrintOperationEventArgs e)
        {
            // When no handler is subscribed, the field is null and this method returns without
            // doing anything.
            var handler = printing;
            if (handler != null)
                handler(this, e);
        }

        #endregion

        #region JavascriptRequest

        /// <summary>
        /// Same lock-free pattern, over the field javascriptRequest.
        /// </summary>
        public event JavascriptRequestEventHandler JavascriptRequest
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                JavascriptRequestEventHandler onEvent, previous;
                JavascriptRequestEventHandler combinedHandler;
                onEvent = javascriptRequest;
                do
                {
                    previous = onEvent;
                    combinedHandler = (JavascriptRequestEventHandler)System.Delegate.Combine
                        (previous, value);
                    // When the swap succeeds, the returned value equals previous and the loop
                    // ends. This is the usual case, with a single pass when no other thread is
                    // touching the field.
                    onEvent = System.Threading.Interlocked.CompareExchange
                        (ref javascriptRequest, combinedHandler, previous);
                } while (onEvent != previous);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                JavascriptRequestEventHandler onEvent, previous;
                JavascriptRequestEventHandler combinedHandler;
                onEvent = javascriptRequest;
                do
                {
                    previous = onEvent;
                    combinedHandler = (JavascriptRequestEventHandler)System.Delegate.Remove
                        (previous, value);
                    onEvent = System.Threading.Interlocked.CompareExchange
                        (ref javascriptRequest, combinedHandler, previous);
                } while (onEvent != previous);
            }
        }
        /// <summary>
        /// This method does nothing beyond invoking subscribers. Whatever the handlers leave in e
        /// is all the caller gets back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnJavascriptRequest(JavascriptRequestEventArgs e)
        {
            var handler = javascriptRequest;
            if (handler != null)
                handler(this, e);
        }

        #endregion

        #region JavascriptMessage

        /// <summary>
        /// Same lock-free pattern, over the field javascriptMessage.
        /// </summary>
        public event JavascriptMessageEventHandler JavascriptMessage
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                JavascriptMessageEventHandler onEvent, previous;
                JavascriptMessageEventHandler combinedHandler;
                onEvent = javascriptMessage;
                do
                {
                    previous = onEvent;
                    combinedHandler = (JavascriptMessageEventHandler)System.Delegate.Combine
                        (previous, value);
                    // Concurrent adds to this event do not interfere with the other events here,
                    // because each event swaps only its own field.
                    onEvent = System.Threading.Interlocked.CompareExchange
                        (ref javascriptMessage, combinedHandler, previous);
                } while (onEvent != previous);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                JavascriptMessageEventHandler onEvent, previous;
                JavascriptMessageEventHandler combinedHandler;
                onEvent = javascriptMessage;
                do
                {
                    previous = onEvent;
                    combinedHandler = (JavascriptMessageEventHandler)System.Delegate.Remove
                        (previous, value);
                    onEvent = System.Threading.Interlocked.CompareExchange
                        (ref javascriptMessage, combinedHandler, previous);
                } while (onEvent != previous);
            }
        }
        /// <summary>
        /// As with the other raise methods, handlers are called with this control as the sender.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnJavascriptMessage(JavascriptMessageEventArgs e)
        {
            var handler = javascriptMessage;
            if (handler != null)
                handler(this, e);
        }

        #endregion

        #region TitleChanged

        /// <summary>
        /// Same lock-free pattern, over the field titleChanged.
        /// </summary>
        public event TitleChangedEventHandler TitleChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                TitleChangedEventHandler onEvent, previous;
                TitleChangedEventHandler combinedHandler;
                onEvent = titleChanged;
                do
                {
                    previous = onEvent;
                    combinedHandler = (TitleChangedEventHandler)System.Delegate.Combine
                        (previous, value);
                    // This is the same atomic publish as the other events. Readers in
                    // OnTitleChanged see either the old list or the new one, never a partly built
                    // list.
                    onEvent = System.Threading.Interlocked.CompareExchange
                        (ref titleChanged, combinedHandler, previous);
                } while (onEvent != previous);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                TitleChangedEventHandler onEvent, previous;
                TitleChangedEventHandler combinedHandler;
                onEvent = titleChanged;
                do
                {
                    previous = onEvent;
                    combinedHandler = (TitleChangedEventHandler)System.Delegate.Remove
                        (previous, value);
                    // After the last TitleChanged handler is removed, the field becomes null again
                    // and OnTitleChanged skips the call.
                    onEvent = System.Threading.Interlocked.CompareExchange
                        (ref titleChanged, combinedHandler, previous);
                } while (onEvent != previous);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnTitleChanged(TitleChangedEventArgs e)
        {
            // Only the delegate held at the moment of this read is invoked, so subscriptions made
            // while the handlers run take effect from the next title change.
            var handler = titleChanged;
            if (handler != null)
                handler(this, e);
        }

        #endregion

        #endregion
    }
}
