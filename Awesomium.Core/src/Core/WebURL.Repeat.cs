/*
 * Builds and compares URL values derived from Uri. Empty input becomes the shared Blank instance,
 * absolute strings are kept as given, relative strings are resolved against a base or given an
 * http scheme, and true goes to the constructor when nothing parses. ToString returns the original
 * string.
 */
using System;
using System.ComponentModel;
using Awesomium.ComponentModel;

namespace Awesomium.Core {
	[TypeConverter(typeof(UriConverter))]
	internal partial class WebURL : Uri {
		static WebURL() {
			Blank = new WebURL("about:blank", false);
		}

		public static WebURL Create(Uri baseUri, string url) {
			if (!string.IsNullOrEmpty(url)) {
				if (baseUri != null) {
					if (Uri.IsWellFormedUriString(url, UriKind.Absolute))
						return Create(url);
					Uri dummyUri;
					return Uri.TryCreate(baseUri, url, out dummyUri) && dummyUri != null ?
						new WebURL(dummyUri.ToString(), false) :
						new WebURL(url, true);
				}
				else
					return Create(url);
			}
			else
				return Blank;
		}

		public static WebURL Create(string url) {
			if (!string.IsNullOrEmpty(url)) {
				Uri absoluteUri = null;
				if (Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out absoluteUri) && absoluteUri != null) {
					if (absoluteUri.IsAbsoluteUri)
						return new WebURL(url, false);

					if (Uri.TryCreate("http://" + url.TrimStart('/'), UriKind.Absolute,
						out absoluteUri) && absoluteUri != null)
						return new WebURL(absoluteUri.ToString(), false);
				}
				return new WebURL(url, true);
			}
			else
				return Blank;
		}

		public override string ToString() {
			return OriginalString;
		}

		public override bool Equals(object comparand) {
			if ((object)this == comparand) return true;

			WebURL url = comparand as WebURL;
			if (url == null) {
				string str = comparand as string;
				if (string.IsNullOrEmpty(str)) return false;
				url = Utilities.ToUri(str) as WebURL;
				if (url == null) return false;
			}

			if (IsAbsoluteUri != url.IsAbsoluteUri) return false;
			if (HasErrors != url.HasErrors) return false;
			// Relative or error-flagged values are not compared as URIs, so their original strings
			// must match exactly.
			if (!IsAbsoluteUri || HasErrors) return OriginalString.Equals(url.OriginalString);
			if (!base.Equals(comparand)) return false;

			// Uri.Equals ignores the fragment, so it is compared here to tell page#a from page#b.
			return Fragment == url.Fragment;
		}

		public override int GetHashCode() {
			return HasErrors ? OriginalString.GetHashCode() :
				base.GetHashCode();
		}

		public string OriginalString {
			get { return m_originalString; }
		}

		public bool HasErrors {
			get { return m_hasErrors; }
		}

		public Uri PreFilterUri {
			get { return m_pf; }
			set { m_pf = value; }
		}

		public object Tag {
			get { return m_str; }
			set { m_str = value; }
		}

		/// <summary>
		/// Both operators call Equals after the reference and null checks.
		/// </summary>
		public static bool operator ==(WebURL wu1, WebURL wu2) {
			if ((object)wu1 == (object)wu2)
				return true;

			if ((object)wu1 == null ||
				(object)wu2 == null)
				return false;

			return wu2.Equals((object)wu1);
		}

		public static bool operator !=(WebURL wu1, WebURL wu2) {
			if ((object)wu1 == (object)wu2)
				return false;

			if ((object)wu1 == null ||
				(object)wu2 == null)
				return true;

			return !wu2.Equals((object)wu1);
		}
	}
}
