using System;
using System.ComponentModel;
using Awesomium.Core;

namespace Awesomium.Core
{
    [TypeConverter(typeof(Awesomium.ComponentModel.UriConverter))]
    partial class WebURL : Uri
    {
        public static WebURL Blank;

        static WebURL(){
          // Built once, so every null or empty input to Create returns this same instance.
          Blank = new WebURL ("about:blank", false);
        }

        /// <summary>
        /// Text flagged with errors that Uri cannot hold is kept only in OriginalString; the base
        /// then holds an empty relative address.
        /// </summary>
        internal WebURL(string url, bool hasErrors)
          : base (GetParsableString (url, hasErrors), UriKind.RelativeOrAbsolute) {
          originalString = url ?? string.Empty;
          this.hasErrors = hasErrors;
        }

        private static string GetParsableString(string url, bool hasErrors) {
          Uri dummy;
          if (string.IsNullOrEmpty (url))
            return string.Empty;
          if (!hasErrors)
            return url;
          // Flagged text reaches the Uri constructor only if Uri accepts it; otherwise an empty
          // string is passed so the base constructor does not throw on it.
          return Uri.TryCreate (url, UriKind.RelativeOrAbsolute, out dummy) ? url : string.Empty;
        }

        public static WebURL Create(Uri baseUri, string url) {
          if (string.IsNullOrEmpty (url)) return Blank;
          Uri result;
          // With no base, or with text that is already a well-formed absolute address, the
          // single-argument Create decides.
          if (baseUri == null || Uri.IsWellFormedUriString (url, UriKind.Absolute))
            return Create (url);

          if (Uri.TryCreate (baseUri, url, out result) && result != null)
            return new WebURL (result.ToString (), false);
          else
            return new WebURL (url, true);
        }

        public static WebURL Create(string url) {
          Uri result;

          if (string.IsNullOrEmpty (url))
            return Blank;

          if (!Uri.TryCreate (url, UriKind.RelativeOrAbsolute, out result) || result == null)
            return new WebURL (url, true);

          if (result.IsAbsoluteUri)
            return new WebURL (url, false);

          if (Uri.TryCreate ("http://" + url.TrimStart (new char[] { '/' }), UriKind.Absolute, out result) &&
              result != null)
            return new WebURL (result.ToString (), false);

          return new WebURL(url, true);
        }

        public override string ToString() { return originalString; }

        public override bool Equals(object comparand) {
          if (comparand == null)
            return false;

          if ((object)this == comparand)
            return true;

          WebURL wu = comparand as WebURL;
          if (wu == null) {
            // A string comparand counts only if Utilities.ToUri turns it into a WebURL.
            string sWv = comparand as string;

            if (string.IsNullOrEmpty (sWv))
              return false;

            wu = Utilities.ToUri (sWv) as WebURL;

            if (wu == null)
              return false;
          }

          // Both sides must agree on being absolute and on the error flag before any text is
          // compared.
          if (this.IsAbsoluteUri == wu.IsAbsoluteUri &&
            this.HasErrors == wu.HasErrors) {

            if (!this.IsAbsoluteUri || this.HasErrors)
              return this.OriginalString.Equals (wu.OriginalString);

            if (!base.Equals (comparand))
              return false;

            // Uri equality ignores the fragment, so fragments are checked here.
            return Fragment == wu.Fragment;
          }

          return false;
        }

        /// <summary>
        /// Flagged addresses hash their kept text, matching Equals, which compares that text for
        /// them.
        /// </summary>
        public override int GetHashCode() { return !hasErrors ? base.GetHashCode() : originalString.GetHashCode(); }

        public string OriginalString { get { return originalString; } }

        public bool HasErrors { get { return hasErrors; } }

        public Uri PreFilterUri { get { return preFilterUri; } set { preFilterUri = value; } }
        
        public object Tag { get { return tag; } set { tag = value; } }

        public static bool operator ==(WebURL wu1, WebURL wu2) {
          if ((object)wu1 == (object)wu2)
            return true;

          if ((object)wu1 == null)
            return false;

          if ((object)wu2 == null)
            return false;

          // References are checked first, so null never reaches Equals; otherwise the result comes
          // from the right operand's Equals.
          return wu2.Equals(wu1);
        }

        public static bool operator !=(WebURL wu1, WebURL wu2) {
          if ((object)wu1 == (object)wu2)
            return false;
          if ((object)wu1 == null)
            return true;
          if ((object)wu2 == null)
            return true;
          return !wu2.Equals(wu1);
        }

        private string originalString;
        private bool hasErrors;
        private Uri preFilterUri;
        private object tag;
    }
}
