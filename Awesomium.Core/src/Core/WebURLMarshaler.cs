using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Awesomium.Core
{
    /// <summary>
    /// Carries a URL read from the native engine to the <see cref="WebURLMarshaler.FilterUri"/>
    /// handlers, which may substitute another address.
    /// </summary>
    internal class FilterUriEventArgs : EventArgs
    {
        private readonly string spec;
        private Uri url;
        private bool handled;

        public FilterUriEventArgs(string spec)
        {
            this.spec = spec;
        }

        /// <summary>
        /// Gets the URL text as the native engine gave it.
        /// </summary>
        public string Spec
        {
            get { return spec; }
        }

        /// <summary>
        /// Gets or sets the address handed to managed code when <see cref="Handled"/> is set.
        /// </summary>
        public Uri Url
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        /// Gets or sets if a handler supplied <see cref="Url"/>.
        /// </summary>
        public bool Handled
        {
            get { return handled; }
            set { handled = value; }
        }
    }

    /// <summary>
    /// Marshals <see cref="Uri"/> to and from native WebURL objects. The cookie "NotOwned" marks
    /// native URLs that the engine owns: they are read but never deleted. URLs built here for a
    /// call are always deleted when the call returns.
    /// </summary>
    internal sealed class WebURLMarshaler : ICustomMarshaler
    {
        public const string NOT_OWNED = "NotOwned";

        private static readonly WebURLMarshaler OwnedInstance = new WebURLMarshaler(true);
        private static readonly WebURLMarshaler NotOwnedInstance = new WebURLMarshaler(false);

        /// <summary>
        /// Native URLs created by MarshalManagedToNative on this thread and not yet cleaned up.
        /// </summary>
        [ThreadStatic]
        private static HashSet<IntPtr> created;

        private static EventHandler<FilterUriEventArgs> filterUri;
        private static readonly object filterLock = new object();

        private readonly bool ownsNativeData;

        private WebURLMarshaler(bool ownsNativeData)
        {
            this.ownsNativeData = ownsNativeData;
        }

        /// <summary>
        /// Raised for every URL read from the native engine, before it is wrapped.
        /// </summary>
        public static event EventHandler<FilterUriEventArgs> FilterUri
        {
            add { lock (filterLock) filterUri += value; }
            remove { lock (filterLock) filterUri -= value; }
        }

        public static ICustomMarshaler GetInstance(string cookie)
        {
            return string.Equals(cookie, NOT_OWNED, StringComparison.Ordinal) ? NotOwnedInstance : OwnedInstance;
        }

        /// <summary>
        /// Gets the text sent to the native engine for an address.
        /// </summary>
        internal static string GetSpec(Uri uri)
        {
            WebURL url = uri as WebURL;
            if (url != null && (url.HasErrors || !url.IsAbsoluteUri))
                return url.OriginalString;
            return uri.IsAbsoluteUri ? uri.AbsoluteUri : uri.OriginalString;
        }

        public IntPtr MarshalManagedToNative(object managedObj)
        {
            Uri uri = managedObj as Uri;
            IntPtr native = (uri == null) ? NativeMethods.new_WebURL_0() : NativeMethods.new_WebURL_1(GetSpec(uri));

            if (native != IntPtr.Zero)
            {
                if (created == null)
                    created = new HashSet<IntPtr>();
                created.Add(native);
            }
            return native;
        }

        public object MarshalNativeToManaged(IntPtr pNativeData)
        {
            if (pNativeData == IntPtr.Zero)
                return null;

            string spec;
            bool isValid;
            // The wrapper does not own the native URL; CleanUpNativeData decides on deletion.
            using (WebURLImpl url = new WebURLImpl(pNativeData, false))
            {
                spec = url.Spec;
                isValid = url.IsValid;
            }

            if (string.IsNullOrEmpty(spec))
                return isValid ? WebURL.Blank : null;

            EventHandler<FilterUriEventArgs> handler = filterUri;
            if (handler != null)
            {
                FilterUriEventArgs e = new FilterUriEventArgs(spec);
                handler(this, e);

                if (e.Handled && e.Url != null)
                {
                    WebURL filtered = e.Url as WebURL;
                    if (filtered != null && filtered.PreFilterUri == null)
                        filtered.PreFilterUri = WebURL.Create(spec);
                    return e.Url;
                }
            }

            return WebURL.Create(spec);
        }

        public void CleanUpNativeData(IntPtr pNativeData)
        {
            if (pNativeData == IntPtr.Zero)
                return;

            // URLs built for a call are ours whatever the cookie; the others only when owned.
            bool ours = (created != null) && created.Remove(pNativeData);
            if (ours || ownsNativeData)
                NativeMethods.delete_WebURL(new HandleRef(this, pNativeData));
        }

        public void CleanUpManagedData(object managedObj)
        {
            // The managed side is a plain Uri; the garbage collector reclaims it.
        }

        public int GetNativeDataSize()
        {
            // Reference type: no fixed native size.
            return -1;
        }
    }
}
