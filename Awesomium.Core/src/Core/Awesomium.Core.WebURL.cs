using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Awesomium.ComponentModel;

namespace Awesomium.Core
{
    [TypeConverter(typeof(UriConverter))]
    internal partial class WebURL : Uri
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static WebURL()
        {
            // Built as a valid address without errors.
            Blank = new WebURL("about:blank", false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static WebURL Create(string url)
        {
            // Null or empty input gives null, not Blank.
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }

            Uri uri;
            Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out uri);
            if (uri == null)
            {
                // Text that cannot be parsed at all is still wrapped, keeping its original text
                // and marked as having errors.
                return new WebURL(url, true);
            }
            if (uri.IsAbsoluteUri)
            {
                return new WebURL(url, false);
            }

            uri = null;
            Uri.TryCreate("http://" + url.TrimStart(new char[] { '/' }), UriKind.Absolute, out uri);
            if (uri == null)
            {
                // If the text with the web scheme added still fails to parse, the caller's text is
                // kept, not the prefixed one.
                return new WebURL(url, true);
            }
            return new WebURL(uri.OriginalString, false);
        }

        public string OriginalString
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return originalString;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return originalString;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            return obj is WebURL && this == (WebURL)obj;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            if (!hasErrors)
            {
                return base.GetHashCode();
            }
            return originalString.GetHashCode();
        }

        public bool HasErrors
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return hasErrors;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator ==(WebURL wu1, WebURL wu2)
        {
            // Two null addresses are equal, and a null address never equals a non-null one.
            if (object.ReferenceEquals(wu1, null))
            {
                return object.ReferenceEquals(wu2, null);
            }
            if (object.ReferenceEquals(wu2, null))
            {
                return false;
            }
            return wu1.OriginalString == wu2.OriginalString;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator !=(WebURL wu1, WebURL wu2)
        {
            return !(wu1 == wu2);
        }
    }
}
