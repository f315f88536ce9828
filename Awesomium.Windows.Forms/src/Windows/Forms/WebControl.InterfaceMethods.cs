/*
 * Connects WebControl to the IWebView, IWebViewInternal and ICustomTypeDescriptor contracts
 * through explicit implementations, so these members can be reached only through an interface
 * reference. Each interface member hands off to a control method, sometimes under another name:
 * CancelPopupMenu runs OnDidCancelPopupMenu and VerifyValid runs VerifyLiveView. The type
 * descriptor members pass through to TypeDescriptor with noCustomTypeDesc set to true.
 * GetAttributes and GetProperties change that metadata only when the control is sited or in design
 * mode: the first swaps in a replacement designer, and the second drops properties that carry
 * AweBrowsableAttribute. IsProcessCreated and FinishLoadProcess keep the process flag and the
 * loaded URL.
 */
namespace Awesomium.Windows.Forms {
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Security.Permissions;
    using System.Timers;
    using System.Windows.Forms;
    using Awesomium.Core;
    using Awesomium.ComponentModel;


    public partial class WebControl : Control,
        IWebView, IWebViewInternal, ICustomTypeDescriptor {

        /// <summary>
        /// NoInlining, used on every member in this file, stops the JIT from inlining the method,
        /// so each forwarder keeps its own stack frame. This one passes the interface load request
        /// to the control's LoadURL.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebView.LoadURL (Uri url)
        {
            LoadURL (url);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebView.SelectPopupMenuItem (int itemIndex)
        {
            SelectPopupMenuItem (itemIndex);
        }

        /// <summary>
        /// The interface's cancel maps to the control's OnDidCancelPopupMenu handler rather than to
        /// a method with the same name.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebView.CancelPopupMenu ()
        {
            OnDidCancelPopupMenu ();
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebView.DidChooseFiles (string[] files, bool shouldWriteFiles)
        {
            DidChooseFiles (files, shouldWriteFiles);
        }

        /// <summary>
        /// The credentials and requestId go unchanged to OnDidLogin, and CancelLogin below takes a
        /// requestId in the same way.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebView.Login (int requestId, string username, string password)
        {
            OnDidLogin (requestId, username, password);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebView.CancelLogin (int requestId)
        {
            CancelLogin (requestId);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebView.DidOverrideCertificateError ()
        {
            OnDidOverrideCertificateError ();
        }

        /// <summary>
        /// This overload passes an updateCycles count through, while the next one raises the change
        /// with the property name alone.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.RaisePropertyChanged (string propertyName, int updateCycles)
        {
            RaisePropertyChanged (propertyName, updateCycles);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.RaisePropertyChanged (string propertyName)
        {
            RaisePropertyChanged (propertyName);
        }

        /// <summary>
        /// Whatever CreateDefaultSurface builds for these arguments goes straight back to the
        /// caller.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        ISurface IWebViewInternal.CreateDefaultSurface (CreateSurfaceEventArgs e)
        {
            return CreateDefaultSurface (e);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.ShowJSDialog (JavascriptDialogEventArgs e)
        {
            ShowJSDialog (e);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.ShowPopup (PopupMenuEventArgs e)
        {
            ShowPopup (e);
        }

        /// <summary>
        /// The cancel flag is passed through, so the control decides how closing differs from
        /// cancelling.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.HidePopup (bool cancel)
        {
            HidePopup (cancel);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.ShowChooseFilesDialog (FileDialogEventArgs e)
        {
            ShowChooseFilesDialog (e);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.ShowDownloadDialog (DownloadEventArgs e)
        {
            ShowDownloadDialog (e);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.ShowLoginDialog (LoginRequestEventArgs e)
        {
            ShowLoginDialog (e);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.ShowCertificateErrorDialog (CertificateErrorEventArgs e)
        {
            ShowCertificateErrorDialog (e);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.ViewCursorChanged (CursorChangedEventArgs e)
        {
            ViewCursorChanged (e);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.ShowToolTip (string toolTip)
        {
            ShowToolTip (toolTip);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.HideToolTip ()
        {
            HideToolTip ();
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.ShowWebContextMenu (WebContextMenuInfo info)
        {
            ShowWebContextMenu (info);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.ShowWebPageInfo (WebPageInfo info)
        {
            ShowWebPageInfo (info);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.Print ()
        {
            Print ();
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.NativeViewCrashed ()
        {
            NativeViewCrashed ();
        }

        /// <summary>
        /// The internal VerifyValid check is carried out by the control's VerifyLiveView.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.VerifyValid ()
        {
            VerifyLiveView ();
        }

        /// <summary>
        /// The parent is assigned through the ParentView property, so any logic in that setter runs
        /// here.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.SetParent (IWebView parent)
        {
            ParentView = parent;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.EnsureProcessCreated ()
        {
            EnsureProcessCreated ();
        }

        /// <summary>
        /// The JS method lists are set up by EnsureCollections.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.InitializeJSMethodLists ()
        {
            EnsureCollections ();
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.ClearRemoteObjectDelegates ()
        {
            ClearRemoteObjectDelegates ();
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.LoginRespond (LoginRequestEventArgs e)
        {
            LoginRespond (e);
        }

        /// <summary>
        /// A certificate error response is routed to OnCertificateErrorStateChanged, and the file
        /// choice response that follows goes to OnDialogRequest, so these Respond names map onto
        /// the control's event handlers.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.CertificateErrorRespond (CertificateErrorEventArgs e)
        {
            OnCertificateErrorStateChanged (e);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.ChooseFilesRespond (FileDialogEventArgs e)
        {
            OnDialogRequest (e);
        }

        /// <summary>
        /// The downloadId and chosen path are both passed on, and CancelDownload below takes the
        /// same kind of id.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.DidChooseDownloadPath (int downloadId, string path)
        {
            DidChooseDownloadPath (downloadId, path);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.CancelDownload (int downloadId)
        {
            CancelDownload (downloadId);
        }

        /// <summary>
        /// Handler registration goes to OnSetJSMethod with the object, the method name and the
        /// delegate, in that order.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.SetJavascriptMethodHandler (JSObject obj, string methodName, JSFunctionDelegate handler)
        {
            OnSetJSMethod (obj, methodName, handler);
        }

        /// <summary>
        /// The PDF view object is handed to OnAddFileJSObject together with its file path and frame
        /// id.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.SetPdfJSObject (string path, string frameId, JSObject pdfView)
        {
            OnAddFileJSObject (path, frameId, pdfView);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.OnJavascriptMethodCall (JavascriptMethodEventArgs e)
        {
            OnJavascriptMethodCall (e);
        }

        /// <summary>
        /// This is generic over the result type T, and the call passes T explicitly to the
        /// control's own generic method.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.OnJavascriptExecutionContext<T> (JavascriptExecutionEventArgs<T> e)
        {
            OnJavascriptExecutionContext<T>(e);
        }

        /// <summary>
        /// The IDisposable from GetSyncJavascriptContext goes back to the caller, which is given it
        /// to dispose.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        IDisposable IWebViewInternal.GetSyncJavascriptContext (bool activate)
        {
            return GetSyncJavascriptContext (activate);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        IDisposable IWebViewInternal.GetSyncMessageDispatcherContext ()
        {
            return GetSyncMessageDispatcherContext ();
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        void IWebViewInternal.UpdateSelectionStatus ()
        {
            UpdateSelectionStatus ();
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        int IWebViewInternal.GetNextRoutingID ()
        {
            return GetNextRoutingID ();
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        string IWebViewInternal.GetSuggestedFileNameForImageInContext ()
        {
            return GetSuggestedFileNameForImageInContext ();
        }

        /// <summary>
        /// The bool result of DownloadImage is returned as is.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        bool IWebViewInternal.DownloadImage (Uri url)
        {
            return DownloadImage (url);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        string[] IWebViewInternal.GetTechnologyInfo ()
        {
            return GetTechnologyInfo ();
        }

        /// <summary>
        /// With no Site, the attributes are returned exactly as TypeDescriptor gives them. When
        /// sited, the collection is rebuilt in its original order and keeps every attribute, except
        /// for designers from the Awesomium.Windows.Forms.Design namespace whose type the host
        /// cannot resolve.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            // Passing true for noCustomTypeDesc makes TypeDescriptor read the attributes without
            // calling this ICustomTypeDescriptor again, which would otherwise recurse.
            var attributes = TypeDescriptor.GetAttributes(this, true);

            var site = Site;
            if (site != null)
            {
                // SingleOrDefault throws if more than one DynamicDesignerAttribute is present;
                // with none, dynamicDesigner is null and no designer is replaced.
                var dynamicDesigner = (from attr in attributes.OfType<Attribute>()
                               where attr is DynamicDesignerAttribute
                               select attr).SingleOrDefault() as DynamicDesignerAttribute;
                var list = new List<Attribute>();
                foreach (Attribute attr in attributes)
                {
                    var designerAttribute = attr as DesignerAttribute;
                    // Only DesignerAttribute instances with this type-name prefix are candidates
                    // for replacement, and all other designers pass through unchanged.
                    if (designerAttribute != null && designerAttribute.DesignerTypeName.StartsWith("Awesomium.Windows.Forms.Design"))
                    {
                        // The resolution service comes from the site; if the host offers none,
                        // resolution is null and the original designer is kept.
                        var resolution = (ITypeResolutionService)site.GetService(typeof (ITypeResolutionService));

                        // Replace the designer with the dynamic one when its type cannot be resolved.
                        if (resolution != null && resolution.GetType(designerAttribute.DesignerTypeName) == null && dynamicDesigner != null)
                        {
                            // The replacement carries the type name from
                            // DynamicDesignerAttribute.DesignerType, and the unresolvable
                            // attribute is dropped by the continue below.
                            list.Add(new DesignerAttribute(dynamicDesigner.DesignerType));
                            continue;
                        }
                    }

                    // Everything else should be preserved.
                    list.Add(attr);
                }

                // A new collection is built on each sited call, and the one returned by
                // TypeDescriptor is left as it was.
                return new AttributeCollection(list.ToArray());
            }

            return attributes;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        string ICustomTypeDescriptor.GetClassName ()
        {
            // Like the members that follow, this passes noCustomTypeDesc as true so that the
            // defaults are read directly.
            return TypeDescriptor.GetClassName (this, true);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        string ICustomTypeDescriptor.GetComponentName ()
        {
            return TypeDescriptor.GetComponentName (this, true);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        TypeConverter ICustomTypeDescriptor.GetConverter ()
        {
            return TypeDescriptor.GetConverter (this, true);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent ()
        {
            return TypeDescriptor.GetDefaultEvent (this, true);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty ()
        {
            return TypeDescriptor.GetDefaultProperty (this, true);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        object ICustomTypeDescriptor.GetEditor (Type editorBaseType)
        {
            return TypeDescriptor.GetEditor (this, editorBaseType, true);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents (Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents (this, attributes, true);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents ()
        {
            return TypeDescriptor.GetEvents (this, true);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties (Attribute[] attributes)
        {
            // props is computed before the try, so the catch can fall back to the unfiltered set
            // on any failure during filtering.
            var props = TypeDescriptor.GetProperties (this, attributes, true);
            try {
            // The collection of the unfiltered call is built once and cached; a call with
            // attributes builds its own from the set its filter gives.
            var shown = attributes == null ? designerProperties : null;
            if (shown == null) {
                // A property is kept only when none of its attributes is an AweBrowsableAttribute,
                // whatever that attribute's value. For example, IsProcessCreated below is marked
                // AweBrowsableAttribute(false) and so is left out.
                shown = new PropertyDescriptorCollection ((from PropertyDescriptor prop in props
                 where (from attr in prop.Attributes.OfType<Attribute>()
                  where attr is AweBrowsableAttribute
                  select attr).FirstOrDefault() == null
                 select prop).ToArray());
                if (attributes == null)
                    designerProperties = shown;
            }
            // Outside the designer the filtered set is still built, and cached on the unfiltered
            // call, but props is what gets returned.
            return InDesigner ? shown : props;
            } catch { return props; }
        }

        /// <summary>
        /// Builds a one-element array holding AweBrowsableAttribute(false) on the first read and
        /// returns the same array on later reads.
        /// </summary>
        private static Attribute[] HiddenAttributes
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            get {
                if (hiddenAttributes == null)
                    hiddenAttributes = new Attribute[] { new AweBrowsableAttribute (false) };
                return hiddenAttributes;
            }
        }

        /// <summary>
        /// This uses the same lazy pattern as HiddenAttributes, holding BrowsableAttribute.No.
        /// </summary>
        private static Attribute[] NonBrowsableAttributes
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            get {
                if (nonBrowsableAttributes == null)
                    nonBrowsableAttributes = new Attribute[] { BrowsableAttribute.No };
                return nonBrowsableAttributes;
            }
        }

        /// <summary>
        /// Passing null takes the cached, unfiltered path of the overload above.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties ()
        {
            return ((ICustomTypeDescriptor)this).GetProperties (null);
        }

        /// <summary>
        /// Every property descriptor resolves to this control as its owner.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        object ICustomTypeDescriptor.GetPropertyOwner (PropertyDescriptor pd)
        {
            return this;
        }

        [EditorBrowsable (EditorBrowsableState.Advanced),
        AweBrowsableAttribute (false)]
        public bool IsProcessCreated
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            get { return isProcessCreated; }
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal set {
                // A repeated set with the same value returns at once, so neither the change notice
                // nor the reset event fires.
                if (isProcessCreated == value)  return;
                isProcessCreated = value;
                RaisePropertyChanged ("IsProcessCreated");
                // Only the change to true goes further; a change to false just raises the property
                // notice. The reset event is raised through the NoWait variant.
                if (value != true) return;
                this.RaiseWebViewNotifyEventNoWait (new WebViewEventArgs (WebViewEventType.ResetDelegates));
            }
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        private void FinishLoadProcess ()
        {
            // The stored value is kept only while navigation info is set and the string is
            // non-empty; in every other case it is reloaded from the view.
            if (NavigationInfo != NavigationInfo.None && !String.IsNullOrEmpty (loadedUrl)) return;
            // The native URL for the view handle goes through GetAbsoluteUri, and the result is
            // cast to string and kept in loadedUrl for the early-return check above.
            loadedUrl = (string)GetAbsoluteUri (NativeGetUrl (ToHandleRef (instance)));
        }
    }
}
