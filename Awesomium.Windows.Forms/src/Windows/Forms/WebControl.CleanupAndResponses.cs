#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Awesomium.Core;
using Awesomium.Core.Data;
using LM=Awesomium.Core.WebViewListener;

#endregion

namespace Awesomium.Windows.Forms
{
    /// <summary>
    /// Represents a Windows Forms control that wraps an Awesomium web-view.
    /// </summary>
    /// <seealso cref="Control"/>
    public partial class WebControl : Control, IWebViewListener, IWebViewInternal, IWebView,
        IDisposable, IServiceProvider, ISynchronizeInvoke, ICustomTypeDescriptor, INotifyPropertyChanged
    {
        #region Cleanup

        /// <summary>
        /// Detaches the view and releases the handlers, collections
        /// and helpers held by this control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReleaseViewResources()
        {
            // The view is detached and unregistered before any of its collections are released, so
            // no callback arriving during teardown finds half-cleared state.
            DetachView(this);
            UnregisterView(this);
            // This must run before the collections below are nulled, because it disposes the
            // file-bound script objects held in them; clearing first would drop those objects
            // without disposing them.
            ReleaseFileObjects();
            LM.EventListeners.Remove(Instance.Handle);
            initializeView = null;
            processCreated = null;
            nativeViewInitialized = null;
            unusedViewEvent = null;
            propertyChanged = null;
            // Each collection is cleared before its reference is dropped, so anything else still
            // holding the same instance sees it empty too.
            if (services != null)
            {
                services.Clear();
                services = null;
            }
            if (navigationInterceptor != null)
            {
                DisposeInterceptor(navigationInterceptor);
                navigationInterceptor = null;
            }
            if (javascriptHelper != null)
            {
                javascriptHelper.Dispose();
                javascriptHelper = null;
            }
            if (globalJavascriptObjects != null)
            {
                globalJavascriptObjects.Clear();
                globalJavascriptObjects = null;
            }
            if (pendingWindowOpen != null)
            {
                pendingWindowOpen.Clear();
                pendingWindowOpen = null;
            }
            if (localMethodHandlers != null)
            {
                localMethodHandlers.Clear();
                localMethodHandlers = null;
            }
            if (remoteMethodHandlers != null)
            {
                remoteMethodHandlers.Clear();
                remoteMethodHandlers = null;
            }
            if (pdfJSObjects != null)
            {
                pdfJSObjects.Clear();
                pdfJSObjects = null;
            }
        }

        /// <summary>
        /// Resets the view state after the render process has gone away.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetViewState()
        {
            // The file-bound script objects are disposed first, while their dictionary is still in
            // place; the dictionaries are cleared and nulled further down.
            ReleaseFileObjects();
            LM.EventListeners.Remove(Instance.Handle);
            RaisePropertyChanged("IsLoading");
            RaisePropertyChanged("FocusedElementType");
            RaisePropertyChanged("ProcessHandle");
            if (CanAccessRenderProcess())
                RaisePropertyChanged("RenderProcess");
            // These flags describe the page that was hosted by the old process, so they are reset
            // before the process is reported as gone.
            IsNavigating = false;
            IsDocumentReady = false;
            TargetURL = null;
            Selection = Awesomium.Core.Selection.Empty;
            ToolTipText = null;
            LatestContextData = WebContextMenuInfo.Empty;
            // Clearing this flag lets the next process creation pass the guard in OnProcessCreated
            // and initialize the view again.
            IsProcessCreated = false;
            // The crashed title is shown only when a navigation had taken place; a view that never
            // navigated gets an empty title instead.
            Title = NavigationInfo > Awesomium.Core.NavigationInfo.None ?
                CoreResources.TITLE_Crashed : String.Empty;
            // The collections are nulled rather than only cleared, so EnsureCollections has to
            // recreate them before they are used again.
            if (javascriptHelper != null)
            {
                javascriptHelper.Dispose();
                javascriptHelper = null;
            }
            if (globalJavascriptObjects != null)
            {
                globalJavascriptObjects.Clear();
                globalJavascriptObjects = null;
            }
            if (pendingWindowOpen != null)
            {
                pendingWindowOpen.Clear();
                pendingWindowOpen = null;
            }
            if (localMethodHandlers != null)
            {
                localMethodHandlers.Clear();
                localMethodHandlers = null;
            }
            if (remoteMethodHandlers != null)
            {
                remoteMethodHandlers.Clear();
                remoteMethodHandlers = null;
            }
            if (pdfJSObjects != null)
            {
                pdfJSObjects.Clear();
                pdfJSObjects = null;
            }
        }

        /// <summary>
        /// Updates the view state once the render process has been created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnProcessCreated()
        {
            // Repeated creation notifications for the same process are ignored, so the view is
            // initialized only once per process.
            if (IsProcessCreated)
                return;
            InitializeView(ViewInternal);
            RaisePropertyChanged("ProcessId");
            RaisePropertyChanged("Identifier");
            RaisePropertyChanged("ProcessHandle");
            if (CanAccessRenderProcess())
                RaisePropertyChanged("RenderProcess");
            Int32 id = Identifier;
            // Identifiers of zero or below have no pending new-view request to remove.
            if (id > 0)
            {
                // The pending-request table is guarded by the same lock as the view collection, so
                // lookup and removal happen as one step.
                lock (((ICollection)WebCore.Views).SyncRoot)
                {
                    if (WebCore.PendingNewViewPostRequests.ContainsKey(id))
                        WebCore.PendingNewViewPostRequests.Remove(id);
                }
            }
            RaisePropertyChanged("IsCrashed");
            RaisePropertyChanged("TerminationStatus");
            RaisePropertyChanged("IsLoading");
            RaisePropertyChanged("Source");
            // A null title replaces the crashed or empty title that was set when the previous
            // process ended.
            Title = null;
            // The flag is set last, so if initialization throws, the next notification tries
            // again.
            IsProcessCreated = true;
        }

        #endregion

        #region Methods

        #region Collections

        /// <summary>
        /// Creates the collections used by this control that do not exist yet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnsureCollections()
        {
            // Only missing collections are created, so existing entries survive repeated calls.
            if (globalJavascriptObjects == null)
                globalJavascriptObjects = new Dictionary<uint, string>();
            if (pendingWindowOpen == null)
                pendingWindowOpen = new Dictionary<int, JSWindowOpenSpecs>();
            if (localMethodHandlers == null)
                localMethodHandlers = new Dictionary<string, JSFunctionDelegate>();
            if (remoteMethodHandlers == null)
                remoteMethodHandlers = new Dictionary<string, JSFunctionDelegate>();
            if (pdfJSObjects == null)
                pdfJSObjects = new Dictionary<FileRequest, JSObject>();
        }

        /// <summary>
        /// Disposes the file-bound JavaScript objects and removes the
        /// event listeners registered for this view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReleaseFileObjects()
        {
            if (remoteMethodHandlers != null)
                remoteMethodHandlers.Clear();
            if (pdfJSObjects != null)
            {
                // Every script object is disposed before the dictionary is cleared, because
                // clearing alone would only drop the references.
                foreach (KeyValuePair<FileRequest, JSObject> pair in pdfJSObjects)
                    pair.Value.Dispose();
                pdfJSObjects.Clear();
            }
            WebCore.ClearGlobalEventListeners((IntPtr)Instance);
            LM.EventListeners.Remove((IntPtr)Instance);
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Responds to a certificate error of the current load.
        /// </summary>
        /// <param name="e">The certificate error data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCertificateErrorStateChanged(
            CertificateErrorEventArgs e)
        {
            // Prompts that arrive after the view is no longer live are ignored without a response.
            if (!IsLive)
                return;
            // Stop current load if the user decides not ignore the invalid certificate.
            if (!e.Ignore)
            {
                Stop();
                return;
            }
            OnDidOverrideCertificateError();
        }

        /// <summary>
        /// Responds to a login request of the page.
        /// </summary>
        /// <param name="e">The login request data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoginRespond(LoginRequestEventArgs e)
        {
            if (!IsLive)
                return;
            // With manual handling, the handler answers the request itself later, so nothing is
            // sent from here.
            if (e.Handled == EventHandling.Manual)
                return;
            if (e.Cancel)
                CancelLogin(e.Info.RequestId);
            else
                OnDidLogin(e.Info.RequestId, e.Username
                    ?? string.Empty, e.Password ?? string.Empty);
        }

        /// <summary>
        /// Responds to a file selection request of the page.
        /// </summary>
        /// <param name="e">The file dialog data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDialogRequest(FileDialogEventArgs e)
        {
            if (!IsLive || e.Handled == EventHandling.Manual)
                return;

            Boolean save = e.Mode == WebFileChooserMode.Save;
            // A cancelled dialog reports a null file list; the save flag is passed either way so
            // the reply matches the dialog mode.
            if (e.Cancel)
                DidChooseFiles(null, save);
            else
                DidChooseFiles(e.SelectedFiles, save);
        }

        /// <summary>
        /// Passes the given request identifier to the native view.
        /// </summary>
        /// <param name="requestId">The request identifier.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnShowContextMenu(Int32 requestId)
        {
            if (!IsLive)
                return;
            NativeShowContextMenu(GetViewPointer(instance), requestId);
        }

        /// <summary>
        /// Passes the given value and text to the native view.
        /// </summary>
        /// <param name="result">The value passed on.</param>
        /// <param name="url">The text passed on.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadPageFinished(Int32 result, String url)
        {
            if (!IsLive)
                return;
            NativeLoadPageFinished(GetViewPointer(instance),
                result, url);
            // An exception raised during the native call is stored rather than thrown, so it is
            // checked and rethrown here on the calling thread.
            if (NativeMethods.PendingException.Pending)
                throw (Exception)RetrievePendingException();
        }

        /// <summary>
        /// Stores or removes the handler of a JavaScript method.
        /// </summary>
        /// <param name="jsObject">The object that owns the method.</param>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="function">The handler; an empty one removes the method.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSetJSMethod(
            JSObject jsObject, String methodName,
            JSFunctionDelegate function)
        {
            // The key joins the remote id and the method name, so the same method name on
            // different objects gets separate entries.
            String key = jsObject.RemoteId + methodName;
            // Local and remote-global objects share one table and remote objects use another; any
            // other object type is ignored.
            switch (jsObject.Type)
            {
                case JSObjectType.Local:
                case JSObjectType.RemoteGlobal:
                    {
                        // An empty handler removes an existing entry, and is dropped when no entry
                        // exists; a non-empty one replaces or adds the entry.
                        if (localMethodHandlers.ContainsKey(key))
                        {
                            if (function.IsEmpty)
                            {
                                localMethodHandlers.Remove(key);
                                return;
                            }
                            localMethodHandlers[key] = function;
                        }
                        else
                        {
                            if (function.IsEmpty)
                                return;
                            localMethodHandlers.Add(key, function);
                        }
                    } break;
                case JSObjectType.Remote:
                    {
                        if (remoteMethodHandlers.ContainsKey(key))
                        {
                            if (function.IsEmpty)
                            {
                                remoteMethodHandlers.Remove(key);
                                return;
                            }
                            remoteMethodHandlers[key] = function;
                        }
                        else
                        {
                            if (function.IsEmpty)
                                return;
                            remoteMethodHandlers.Add(key, function);
                        }
                    } break;
            }
        }

        /// <summary>
        /// Registers a JavaScript object bound to a file of a frame.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <param name="frame">The frame.</param>
        /// <param name="jsObject">The JavaScript object.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAddFileJSObject(String file, String frame,
                                        JSObject jsObject)
        {
            // Dictionary.Add throws when an equal FileRequest is already registered, so the same
            // file, view and frame cannot be bound twice without the earlier entry being released
            // first.
            FileRequest loc = new FileRequest(file, this.Identifier);
            loc.Frame = frame;
            pdfJSObjects.Add(loc, jsObject);
        }

        #endregion
        #endregion
    }
}
