/*
 * Holds thin static wrappers that each make one call: string and StringBuilder operations, Uri and
 * query-string parsing, HttpWebRequest property setters, AppDomain creation and unloading, enum
 * lookups, and accessors for values held elsewhere in the library. It also holds small closure
 * classes that capture one value for use as a predicate or a two-argument combining step. Most
 * wrappers take and return object and cast inside, so a wrong runtime type fails with
 * InvalidCastException at the wrapper. Every method carries MethodImplOptions.NoInlining, which
 * keeps it as its own call frame that the JIT does not merge into callers. The wrappers share no
 * state, and each closure must have its field set before its method is called.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Awesomium.Core.Data;
using System.Web;
namespace Awesomium.Core
{
    /// <summary>
    /// This class provides access to various helper methods
    /// that Awesomium uses.
    /// </summary>
    /// <remarks>
    /// You generally do not need to use this class, but it is available if you wish
    /// to reuse the code that Awesomium uses internally.
    /// </remarks>
    public static partial class Utilities
    {
        /// <summary>
        /// Needs an array of at least two elements, else IndexOutOfRangeException; the second
        /// element is trimmed of leading and trailing whitespace, so { "key", " value " } yields
        /// "value".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string TrimSecondItem(string[] a) {
            return (string)TrimString(a[1]);
        }
        /// <summary>
        /// Returns the OperatingSystem boxed as object; GetPlatform casts it back, so the two are
        /// meant to be used together.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetOSVersion() {
            return Environment.OSVersion;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static PlatformID GetPlatform(object a) {
            return ((OperatingSystem)a).Platform;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RetrievePendingException() {
            return NativeMethods.PendingException.Retrieve();
        }
        /// <summary>
        /// Forwards to IsZero; PointersEqual below is the general two-pointer comparison.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsZeroPointer(IntPtr ptr) {
            return IsZero(ptr);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static HandleRef CreateHandleRef(IntPtr ptr) {
            return ToHandleRef(ptr);
        }
        /// <summary>
        /// Both ids pass through unchanged to GetViewId, which alone decides how they combine.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ComputeViewId(int procId, int routeId) {
            return GetViewId(procId, routeId);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object IntToString(int value) {
            return ToStringFast(value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool GetIsWindows() {
            return IsWindows;
        }
        /// <summary>
        /// MaxOf and MinOf are plain Math.Max and Math.Min on ints and cannot overflow.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int MaxOf(int a, int b) {
            return Math.Max(a, b);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int MinOf(int a, int b) {
            return Math.Min(a, b);
        }
        /// <summary>
        /// Compares identity only, so two equal strings that are separate instances return false,
        /// and two nulls return true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AreSameReference(object a, object b) {
            return object.ReferenceEquals(a, b);
        }
        /// <summary>
        /// Path.GetTempPath returns the path with a trailing directory separator, so a file name
        /// can be appended directly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetTempPath() {
            return Path.GetTempPath();
        }
        /// <summary>
        /// Returns null when the path is a root such as a drive root, and an empty string when the
        /// path has no directory part.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDirectoryName(object a) {
            return Path.GetDirectoryName((string)a);
        }
        /// <summary>
        /// AppDomainSetup expects a semicolon-separated list of directories here; it must be set
        /// before the setup object is passed to CreateAppDomain, because later changes do not
        /// affect an existing domain.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetShadowCopyDirectories(object a, object b) {
            ((AppDomainSetup)a).ShadowCopyDirectories = (string)b;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetChildProcessTestDomainName() {
            return CoreResources.ChildProcessTestDomainName;
        }
        /// <summary>
        /// The name, evidence and setup arrive as objects and are cast to string, Evidence and
        /// AppDomainSetup; a null evidence or setup is accepted by AppDomain.CreateDomain.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateAppDomain(object a, object b, object c) {
            return AppDomain.CreateDomain((string)a, (System.Security.Policy.Evidence)b, (AppDomainSetup)c);
        }
        /// <summary>
        /// Turns a RuntimeTypeHandle back into its Type; the handle must come from a loaded type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Type TypeFromHandle(RuntimeTypeHandle a) {
            return Type.GetTypeFromHandle(a);
        }
        /// <summary>
        /// Loads the assembly file at path b into domain a, creates the type named c there, and
        /// returns the unwrapped object, which for a MarshalByRefObject type is a proxy into that
        /// domain.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateInstanceFromAndUnwrap(object a, object b, object c) {
            return ((AppDomain)a).CreateInstanceFromAndUnwrap((string)b, (string)c);
        }
        /// <summary>
        /// The object must be a RemoteLoader, such as the one CreateInstanceFromAndUnwrap can
        /// produce inside a separate domain, so the call runs in that domain.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CanLoadAssembly(object a, object b) {
            return ((RemoteLoader)a).CanLoadAssembly((string)b);
        }
        /// <summary>
        /// After unloading, any proxy obtained from that domain throws AppDomainUnloadedException
        /// when used.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void UnloadAppDomain(object a) {
            AppDomain.Unload((AppDomain)a);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool DirectoryExists(object a) {
            return Directory.Exists((string)a);
        }
        /// <summary>
        /// The result includes the leading period, for example ".pdf"; a path without an extension
        /// gives an empty string and a null path gives null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetExtension(object a) {
            return Path.GetExtension((string)a);
        }
        /// <summary>
        /// When the char array is null or empty, String.TrimStart removes leading whitespace
        /// instead.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object TrimStartChars(object a, object b) {
            return ((string)a).TrimStart((char[])b);
        }
        /// <summary>
        /// The replacement may use substitutions such as $1 for a captured group, so a literal
        /// dollar sign must be written as $$.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RegexReplace(object a, object b, object c) {
            return ((Regex)a).Replace((string)b, (string)c);
        }
        /// <summary>
        /// An empty old value throws ArgumentException; a null new value removes every occurrence
        /// of the old one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object StringReplace(object a, object b, object c) {
            return ((string)a).Replace((string)b, (string)c);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object TrimString(object a) {
            return ((string)a).Trim();
        }
        /// <summary>
        /// An index outside 0 to Length-1 throws IndexOutOfRangeException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static char CharAt(object a, int b) {
            return ((string)a)[b];
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PrefixObject(object a, char prefix) {
            return Prefix((string)a, prefix);
        }
        /// <summary>
        /// A null reference returns true because the cast of null to string succeeds; only a
        /// non-string object throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsNullOrEmptyString(object a) {
            return string.IsNullOrEmpty((string)a);
        }
        /// <summary>
        /// Only one format argument is passed, so the format may reference {0} alone; {1} or higher
        /// throws FormatException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FormatString(object a, object b) {
            return string.Format((string)a, b);
        }
        /// <summary>
        /// Casts both to string so the string equality operator is used, which compares characters
        /// ordinally rather than references; two nulls are equal.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool StringEquals(object a, object b) {
            return (string)a == (string)b;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int StringLength(object a) {
            return ((string)a).Length;
        }
        /// <summary>
        /// A null separator is treated as empty and null array elements become empty strings, so {
        /// "a", null, "b" } joined with "," gives "a,,b".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object JoinStrings(object a, object b) {
            return string.Join((string)a, (string[])b);
        }
        /// <summary>
        /// OriginalString is the text the Uri was built from, unescaped and uncanonicalized, unlike
        /// GetAbsoluteUri.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetOriginalString(object a) {
            return ((Uri)a).OriginalString;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateWebURL(object a) {
            return WebURL.Create((string)a);
        }
        /// <summary>
        /// AbsoluteUri is the canonical, escaped form and throws InvalidOperationException for a
        /// relative Uri; Host below does the same.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetAbsoluteUri(object a) {
            return ((Uri)a).AbsoluteUri;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetPdfRequestHost() {
            return PdfDataSource.PdfRequestHost;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool StartsWithText(object a, object b) {
            return StartsWithString((string)a, (string)b);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetInspectorRequestHost() {
            return InspectorDataSource.InitializeRequestHost;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetUriHost(object a) {
            return ((Uri)a).Host;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static WebConfig GetConfiguration() {
            return WebCore.Configuration;
        }
        /// <summary>
        /// Returns null when the value matches no named constant of the enum type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEnumName(Type a, object b) {
            return Enum.GetName(a, b);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool PointersEqual(IntPtr a, IntPtr b) {
            return a == b;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetInvariantCulture() {
            return CultureInfo.InvariantCulture;
        }
        /// <summary>
        /// Pairs with Subtract below: Subtract(date, GetChromeEpoch()) gives the elapsed time since
        /// that epoch as a TimeSpan, negative for earlier dates.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DateTime GetChromeEpoch() {
            return ChromeEpoch;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static TimeSpan Subtract(DateTime a, DateTime b) {
            return a - b;
        }
        /// <summary>
        /// Null arguments become empty strings in string.Concat, so the result is never null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object a, object b, object c, object d) {
            return string.Concat((string)a, (string)b, (string)c, (string)d);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AppendText(object a, object b) {
            return ((StringBuilder)a).Append((string)b);
        }
        /// <summary>
        /// ClearBuilder sets Length to zero and returns the same builder, so BuilderLength reads 0
        /// afterwards.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int BuilderLength(object a) {
            return ((StringBuilder)a).Length;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ClearBuilder(object a) {
            return ((StringBuilder)a).Clear();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateRelativeWebURL(object a, object b) {
            return WebURL.Create((Uri)a, (string)b);
        }
        /// <summary>
        /// Uri's equality operator compares by value rather than by reference, so two separately
        /// parsed equal URLs are equal.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool UrisEqual(object a, object b) {
            return (Uri)a == (Uri)b;
        }
        /// <summary>
        /// Query keeps the leading question mark, for example "?a=1&amp;b=2"; ParseQuery skips it
        /// and yields a=1 and b=2.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetUriQuery(object a) {
            return ((Uri)a).Query;
        }
        /// <summary>
        /// Uses UTF-8 to decode percent-escapes; a null string throws ArgumentNullException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ParseQuery(object a) {
            return HttpUtility.ParseQueryString((string)a);
        }
        /// <summary>
        /// The supplied Encoding decodes percent-escaped bytes, so the same query can decode
        /// differently than with ParseQuery.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ParseQueryWithEncoding(object a, object b) {
            return HttpUtility.ParseQueryString((string)a, (Encoding)b);
        }
        /// <summary>
        /// The request, target HttpWebRequest and CookieContainer are cast from object before
        /// ToWebRequest copies from the first into the second.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ToWebRequestObject(object a, object b, object c) {
            return ToWebRequest((IResourceRequest)a, (HttpWebRequest)b, (CookieContainer)c);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetNullReferenceMessage() {
            return CoreResources.ERR_NullReference;
        }
        /// <summary>
        /// GetCookieContainer and SetCookieContainer read and replace the container on an
        /// HttpWebRequest; cookies are only sent and stored when one is set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCookieContainer(object a) {
            return ((HttpWebRequest)a).CookieContainer;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCookieContainer(object a, object b) {
            ((HttpWebRequest)a).CookieContainer = (CookieContainer)b;
        }
        /// <summary>
        /// Reads the method from the resource request; SetRequestMethod writes it onto the outgoing
        /// WebRequest.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRequestMethod(object a) {
            return ((IResourceRequest)a).Method;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetRequestMethod(object a, object b) {
            ((WebRequest)a).Method = (string)b;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetExtraHeaders(object a) {
            return ((IResourceRequest)a).ExtraHeaders;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetNewLine() {
            return Environment.NewLine;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEnumNames(Type a) {
            return Enum.GetNames(a);
        }
        /// <summary>
        /// The returned WebHeaderCollection rejects restricted headers such as Connection, Expect,
        /// Host, Date, Content-Length and Transfer-Encoding, which is why separate setters exist
        /// for them below.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRequestHeaders(object a) {
            return ((WebRequest)a).Headers;
        }
        /// <summary>
        /// Enum.Parse throws ArgumentException for a name that is not defined and accepts
        /// comma-separated names for flag enums.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ParseEnum(Type a, object b) {
            return Enum.Parse(a, (string)b);
        }
        /// <summary>
        /// HttpWebRequest throws ArgumentException if the value contains "keep-alive" or "close";
        /// those are controlled by KeepAlive instead.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetConnection(object a, object b) {
            ((HttpWebRequest)a).Connection = (string)b;
        }
        /// <summary>
        /// Parses with the current culture and throws FormatException for non-numeric text and
        /// OverflowException beyond the long range.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static long ParseLong(object a) {
            return long.Parse((string)a);
        }
        /// <summary>
        /// A negative length throws ArgumentOutOfRangeException, and setting it after the request
        /// has started throws InvalidOperationException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetContentLength(object a, long b) {
            ((WebRequest)a).ContentLength = b;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetContentType(object a, object b) {
            ((WebRequest)a).ContentType = (string)b;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDate(object a, DateTime b) {
            ((HttpWebRequest)a).Date = b;
        }
        /// <summary>
        /// HttpWebRequest rejects a value containing "100-continue" with ArgumentException; that
        /// behaviour is set through ServicePoint instead.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetExpect(object a, object b) {
            ((HttpWebRequest)a).Expect = (string)b;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetHost(object a, object b) {
            ((HttpWebRequest)a).Host = (string)b;
        }
        /// <summary>
        /// Uses the current culture's date formats, so the same header text can parse differently
        /// on another machine; invalid text throws FormatException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DateTime ParseDate(object a) {
            return DateTime.Parse((string)a);
        }
        /// <summary>
        /// HttpWebRequest throws InvalidOperationException unless SendChunked is already true, and
        /// ArgumentException if the value contains "chunked".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetTransferEncoding(object a, object b) {
            ((HttpWebRequest)a).TransferEncoding = (string)b;
        }
        /// <summary>
        /// NameValueCollection.Add appends to an existing key rather than replacing it, so adding
        /// "a" twice makes its value read as both values joined by a comma.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddNameValue(object a, object b, object c) {
            ((System.Collections.Specialized.NameValueCollection)a).Add((string)b, (string)c);
        }
        /// <summary>
        /// Disposing through the interface means a null argument throws NullReferenceException and
        /// a non-disposable one throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object a) {
            ((IDisposable)a).Dispose();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static uint GetRequestCount(object a) {
            return ((IResourceRequest)a).Count;
        }
        /// <summary>
        /// Returns false once the enumerator is past the last item; Current must not be read after
        /// that.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool MoveNextItem(object a) {
            return ((System.Collections.IEnumerator)a).MoveNext();
        }
        /// <summary>
        /// With RemoveEmptyEntries, "a,,b" split on ',' gives { "a", "b" }; with None it gives {
        /// "a", "", "b" }.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SplitString(object a, object b, StringSplitOptions c) {
            return ((string)a).Split((char[])b, c);
        }

        /// <summary>
        /// Captures an array so membership can be tested through a single-argument method; the
        /// field must be set before Contains runs, or Enumerable.Contains throws
        /// ArgumentNullException.
        /// </summary>
        private sealed class ContainsStringClosure
        {
            public string[] strings;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public bool Contains(string s)
            {
                // Uses default string equality, which is ordinal and case-sensitive, so "Get" does
                // not match "get".
                return strings.Contains(s);
            }
        }

        /// <summary>
        /// Captures the prefix char so a two-string combining step can apply it to both sides.
        /// </summary>
        private sealed class JoinPrefixedClosure
        {
            public char prefix;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string JoinPrefixed(string s1, string s2)
            {
                // Both sides pass through Prefix with the same captured char before joining, so
                // results r1 and r2 combine as "r1,r2".
                s1 = Prefix(s1, prefix);
                s2 = Prefix(s2, prefix);
                return (string)JoinStrings(",", new string[] { s1, s2 });
            }
            /// <summary>
            /// A private copy of the outer JoinStrings, with the same null handling: a null side
            /// becomes an empty string in the joined result.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object JoinStrings(object a, object b) {
                return string.Join((string)a, (string[])b);
            }
        }

        private sealed class LowerPrefixedClosure
        {
            public char prefix;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string LowerPrefixed(string s)
            {
                // ToLower uses the current culture, so the lowered text can differ between
                // cultures for letters such as I.
                return Prefix(s, prefix).ToLower();
            }
        }

        /// <summary>
        /// Captures the divider char for a step that appends one character at a time and marks word
        /// boundaries.
        /// </summary>
        private sealed class DividerClosure
        {
            public char divider;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string AppendWithDivider(string str, char c2)
            {
                // A divider goes in only when the new char is uppercase, the text so far is
                // non-empty, and its last char is not uppercase: with '_', "get" plus 'V' gives
                // "get_V", "ID" plus 'X' gives "IDX", and "" plus 'A' gives "A".
                if (char.IsUpper(c2) && !string.IsNullOrEmpty(str) && !IsUpperChar(str.Last()))
                {
                    return (string)ConcatThree(str, divider, c2);
                }
                // Digits and other non-letters are never uppercase, so they are appended without a
                // divider.
                return string.Concat(str, c2);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool IsUpperChar(char a) {
                return char.IsUpper(a);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ConcatThree(object a, object b, object c) {
                // string.Concat on objects calls ToString on each, so the char arguments appear as
                // their characters, not their numeric codes.
                return string.Concat(a, b, c);
            }
        }

        /// <summary>
        /// Captures an object array for a membership predicate; like the string version, the field
        /// must be set before Contains is called.
        /// </summary>
        private sealed class ContainsObjectClosure
        {
            public object[] objects;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public bool Contains(object s)
            {
                // Uses the default equality comparer, so boxed values match by Equals, for example
                // a boxed 5 matches another boxed 5.
                return objects.Contains(s);
            }
        }
    }
}
