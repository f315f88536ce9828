/*
 * Fills the shared static lookup state of Utilities once, before any of its static members can be
 * used. It builds a case-sensitive table from bare file extensions to MIME type strings, a cache
 * of the numbers 0 to 199 as zero-padded strings, and two compiled regular expressions that match
 * line comments, whitespace and line breaks in script-like text. It also sets the FILETIME epoch
 * of 1601 UTC, an empty type list, a flag for Unix-like platforms and a shared empty string array.
 * The table and the number cache are each built in a local variable and stored in their field only
 * when complete, so a reader of those fields never sees a partly filled table. A single static
 * constructor does all of this, so one failure anywhere leaves the whole class unusable.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace Awesomium.Core
{
    /// <summary>
    /// A Utility class for general High-level tasks.
    /// </summary>
    public static partial class Utilities
	{

		#region Fields

		/// <summary>
		/// Dictionary containing all known and registered MIME types.
		/// </summary>
		private static readonly Dictionary<string, string> MimeTypes;

		/// <summary>
		/// A shared empty string array.
		/// </summary>
		public static readonly string[] EmptyStrings;

        /// <summary>
        /// RegularExpressions used to minify JavaScript/JScript code.
        /// </summary>
        static Regex NoWhitespaceRegex, NewLinesRegex;

		/// <summary>
		/// Midnight of January 1st, 1601 (UTC).
		/// </summary>
		private static readonly DateTime FileTimeEpoch;

	    /// <summary>
	    /// List of registered types.
	    /// </summary>
	    private static List<Type> ValuableTypeList;

        /// <summary>
        /// The numbers 0 to 199 as strings, padded to at least two digits.
        /// </summary>
        private static readonly string[] TwoDigitNumbers;

        /// <summary>
        /// True for Unix and Mac OS X platforms, false otherwise.
        /// </summary>
        private static readonly bool IsUnixPlatform;
		#endregion

        #region Static Constructor

        /// <summary>
        /// Because the class declares an explicit static constructor, the runtime runs it exactly
        /// once, right before the first access to any static member, and other threads wait until
        /// it has finished. If any statement here throws, every later use of Utilities in that
        /// AppDomain throws TypeInitializationException; the constructor is not retried. Until a
        /// field is assigned below it still holds null or false, so code called from inside this
        /// constructor must not rely on fields that are set later.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static Utilities()
        {
            // 1601-01-01 00:00 UTC is the epoch that Windows FILETIME values count from, in
            // 100-nanosecond units. That is the same unit as DateTime ticks, and this value's
            // Ticks is 504911232000000000, so a FILETIME of 0 is this instant. DateTimeKind.Utc
            // matters: ToUniversalTime returns a Utc value unchanged, while an Unspecified value
            // would be shifted as if it were local time.
            FileTimeEpoch = new DateTime(1601, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // The list starts empty. The field is not readonly, and List<T> has no
            // synchronization, so concurrent adds need an outside lock. Adding while another
            // thread enumerates makes that enumeration throw InvalidOperationException.
            ValuableTypeList = new List<Type>();
            // Five alternatives are tried left to right at each position: a '//' at a line start
            // or after whitespace, up to that line's end; whitespace right after one of . , ; : (
            // { ) } + - = " ' < > | !; whitespace right before one of those characters, except
            // that the lookahead list has no single quote, so a space before ' stays; leading
            // whitespace on each line; and the empty spot at each line end. Because \s also covers
            // \r and \n, 'a ;\r\n  b' gives matches ' ' and '\r\n  '. Compiled moves the
            // regex-to-IL work into this constructor.
            NoWhitespaceRegex = new Regex(@"((?<=^|\s+)\/\/.*?$|((?<=\.|\,|\;|\:|\(|\{|\)|\}|\+|\-|\=|\""|\'|\<|\>|\||\!)(\s*|\t*|\r*|\n*))|((\s*|\t*|\r*|\n*)(?=\.|\,|\;|\:|\(|\{|\)|\}|\+|\-|\=|\""|\<|\>|\||\!))|^\s*|(?<=\s*)$)", RegexOptions.Multiline | RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.CultureInvariant);
            // Each match is a single '\r' or a single '\n', so a CRLF pair counts as two matches;
            // with an empty replacement 'a;\r\nb' becomes 'a;b'. An empty replacement also joins
            // tokens that only a line break kept apart. The comment branch of NoWhitespaceRegex
            // ends a '//' comment at the line end, so it must run while the breaks are still
            // present; once they are gone, $ matches only at the very end and a comment would run
            // over all the joined text after it.
            NewLinesRegex = new Regex(@"\n|\r", RegexOptions.Multiline | RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.CultureInvariant);

            // Dictionary.Add throws ArgumentException when a key is already present. Here that
            // surfaces as a failed type initializer, so each new extension must appear only once
            // in the list below; repeating a MIME type value is fine. The list adds 883 entries.
            // Its alphabetical order has no effect on lookup and only helps with finding entries
            // and spotting duplicates.
            Dictionary<string, string> tempMimeTypes = new Dictionary<string, string>();
            // Keys are bare extensions in lowercase, without the leading dot, and may start with a
            // digit, as this one does. The dictionary uses the default comparer for string, which
            // is ordinal and case-sensitive, so 'JPG' or '.jpg' finds nothing unless the key is
            // lowercased and the dot stripped before lookup. Each value is a MIME type string, and
            // many keys share the same value.
            tempMimeTypes.Add("123", "application/vnd.lotus-1-2-3");
            // Keys that begin with digits, such as 3dml, 3g2, 3gp and 7z, sort ahead of letters
            // because digits come before letters in this ordering. A key made only of digits, like
            // 123 above, is still a string, so a caller holding a number has to format it as text
            // before a lookup can find it.
            tempMimeTypes.Add("3dml", "text/vnd.in3d.3dml");
            // 3g2 and 3gp differ by one character and map to different types, video/3gpp2 and
            // video/3gpp. Lookup matches whole strings, so neither one ever falls back to the
            // other.
            tempMimeTypes.Add("3g2", "video/3gpp2");
            tempMimeTypes.Add("3gp", "video/3gpp");
            tempMimeTypes.Add("7z", "application/x-7z-compressed");
            // aab, u32, vox and x32 all map to application/x-authorware-bin, while aam and aas
            // have their own map and seg types. Related extensions are spread through the
            // alphabet, so changing a shared type means editing every entry that carries it.
            tempMimeTypes.Add("aab", "application/x-authorware-bin");
            tempMimeTypes.Add("aac", "audio/x-aac");
            tempMimeTypes.Add("aam", "application/x-authorware-map");
            tempMimeTypes.Add("aas", "application/x-authorware-seg");
            tempMimeTypes.Add("abw", "application/x-abiword");
            tempMimeTypes.Add("ac", "application/pkix-attr-cert");
            tempMimeTypes.Add("acc", "application/vnd.americandynamics.acc");
            tempMimeTypes.Add("ace", "application/x-ace-compressed");
            tempMimeTypes.Add("acu", "application/vnd.acucobol");
            tempMimeTypes.Add("acutc", "application/vnd.acucorp");
            tempMimeTypes.Add("adp", "audio/adpcm");
            tempMimeTypes.Add("aep", "application/vnd.audiograph");
            tempMimeTypes.Add("afm", "application/x-font-type1");
            tempMimeTypes.Add("afp", "application/vnd.ibm.modcap");
            tempMimeTypes.Add("ahead", "application/vnd.ahead.space");
            // ai, eps and ps all give application/postscript. Because one type has several keys, a
            // reverse map from type to extension built from this table would have to pick one of
            // several candidates, and Dictionary enumeration order does not promise which key
            // comes first.
            tempMimeTypes.Add("ai", "application/postscript");
            // aif, aifc and aiff share audio/x-aiff. The x- prefix marks an unregistered subtype,
            // and the stored string keeps it exactly as written.
            tempMimeTypes.Add("aif", "audio/x-aiff");
            tempMimeTypes.Add("aifc", "audio/x-aiff");
            tempMimeTypes.Add("aiff", "audio/x-aiff");
            // A value can carry a structured suffix after '+', such as +zip here and in epub, or
            // +xml in many entries. The part before '/' is the top-level type, and everything
            // after it, including the suffix, is one subtype string. Every value has exactly one
            // '/', so splitting a value on it always gives two pieces.
            tempMimeTypes.Add("air", "application/vnd.adobe.air-application-installer-package+zip");
            tempMimeTypes.Add("ait", "application/vnd.dvb.ait");
            tempMimeTypes.Add("ami", "application/vnd.amiga.ami");
            tempMimeTypes.Add("apk", "application/vnd.android.package-archive");
            // A key can be a whole English word: application here, and class, for, in, list, text
            // and book elsewhere. Such a key matches only when it is passed in as an extension, so
            // finding a key does not by itself prove that the string came from a file name.
            tempMimeTypes.Add("application", "application/x-ms-application");
            tempMimeTypes.Add("apr", "application/vnd.lotus-approach");
            // asc and sig both map to application/pgp-signature, while pgp maps to
            // application/pgp-encrypted. Signature files and encrypted files are told apart only
            // by their extension.
            tempMimeTypes.Add("asc", "application/pgp-signature");
            // asf and asx share video/x-ms-asf. The wm, wmv and wmx entries further down each
            // carry their own video/x-ms- subtype.
            tempMimeTypes.Add("asf", "video/x-ms-asf");
            tempMimeTypes.Add("asm", "text/x-asm");
            tempMimeTypes.Add("aso", "application/vnd.accpac.simply.aso");
            tempMimeTypes.Add("asx", "video/x-ms-asf");
            tempMimeTypes.Add("atc", "application/vnd.acucorp");
            // atom, atomcat and atomsvc are three different +xml types, and rss has its own
            // application/rss+xml. Feed formats therefore do not share one value, and a test for
            // feeds cannot compare against a single string.
            tempMimeTypes.Add("atom", "application/atom+xml");
            tempMimeTypes.Add("atomcat", "application/atomcat+xml");
            tempMimeTypes.Add("atomsvc", "application/atomsvc+xml");
            tempMimeTypes.Add("atx", "application/vnd.antix.game-component");
            tempMimeTypes.Add("au", "audio/basic");
            tempMimeTypes.Add("avi", "video/x-msvideo");
            tempMimeTypes.Add("aw", "application/applixware");
            tempMimeTypes.Add("azf", "application/vnd.airzip.filesecure.azf");
            tempMimeTypes.Add("azs", "application/vnd.airzip.filesecure.azs");
            tempMimeTypes.Add("azw", "application/vnd.amazon.ebook");
            // bat, com, dll, exe and msi all map to application/x-msdownload, so the type alone
            // does not tell a library from a program or an installer.
            tempMimeTypes.Add("bat", "application/x-msdownload");
            tempMimeTypes.Add("bcpio", "application/x-bcpio");
            tempMimeTypes.Add("bdf", "application/x-font-bdf");
            // bdm has the +wbxml suffix and xdm has the +xml form of the same syncml.dm subtype.
            // The suffix is part of the string, so the two values are never equal under any string
            // comparison.
            tempMimeTypes.Add("bdm", "application/vnd.syncml.dm+wbxml");
            tempMimeTypes.Add("bed", "application/vnd.realvnc.bed");
            tempMimeTypes.Add("bh2", "application/vnd.fujitsu.oasysprs");
            // This is one of several extensions mapped to the generic application/octet-stream:
            // bin, bpk, deploy, dist, distz, dmg, dms, dump, elc, iso, lha, lrf, lzh, pkg and so.
            // For these the type gives no hint of the actual content.
            tempMimeTypes.Add("bin", "application/octet-stream");
            tempMimeTypes.Add("bmi", "application/vnd.bmi");
            // bmp uses image/bmp with no x- prefix, while ico uses image/x-icon and pct and pic
            // use image/x-pict. To test whether a value is an image, check for the 'image/' top
            // level rather than listing subtypes.
            tempMimeTypes.Add("bmp", "image/bmp");
            tempMimeTypes.Add("book", "application/vnd.framemaker");
            tempMimeTypes.Add("box", "application/vnd.previewsystems.box");
            // boz and bz2 share application/x-bzip2, while bz maps to application/x-bzip, so one
            // extra character changes the type.
            tempMimeTypes.Add("boz", "application/x-bzip2");
            tempMimeTypes.Add("bpk", "application/octet-stream");
            tempMimeTypes.Add("btif", "image/prs.btif");
            tempMimeTypes.Add("bz", "application/x-bzip");
            tempMimeTypes.Add("bz2", "application/x-bzip2");
            // There are single-letter keys (c, f, h, p, s, t), so extension extraction has to keep
            // one-character suffixes.
            tempMimeTypes.Add("c", "text/x-c");
            // Keys mix letters and digits in any position, as in c11amc, c4d and h264. An
            // extension check that accepts letters only would reject valid keys.
            tempMimeTypes.Add("c11amc", "application/vnd.cluetrust.cartomobile-config");
            tempMimeTypes.Add("c11amz", "application/vnd.cluetrust.cartomobile-config-pkg");
            // c4d, c4f, c4g, c4p and c4u form one family that shares
            // application/vnd.clonk.c4group.
            tempMimeTypes.Add("c4d", "application/vnd.clonk.c4group");
            tempMimeTypes.Add("c4f", "application/vnd.clonk.c4group");
            tempMimeTypes.Add("c4g", "application/vnd.clonk.c4group");
            tempMimeTypes.Add("c4p", "application/vnd.clonk.c4group");
            tempMimeTypes.Add("c4u", "application/vnd.clonk.c4group");
            tempMimeTypes.Add("cab", "application/vnd.ms-cab-compressed");
            tempMimeTypes.Add("car", "application/vnd.curl.car");
            tempMimeTypes.Add("cat", "application/vnd.ms-pki.seccat");
            tempMimeTypes.Add("cc", "text/x-c");
            // cct, cst, cxt, dcr, dir, dxr, fgd, swa and w3d all give application/x-director. They
            // are scattered across the alphabet, so a change to that value has to be repeated at
            // each of these keys.
            tempMimeTypes.Add("cct", "application/x-director");
            tempMimeTypes.Add("ccxml", "application/ccxml+xml");
            tempMimeTypes.Add("cdbcmsg", "application/vnd.contact.cmsg");
            // cdf and nc share application/x-netcdf.
            tempMimeTypes.Add("cdf", "application/x-netcdf");
            tempMimeTypes.Add("cdkey", "application/vnd.mediastation.cdkey");
            // The five cdmi keys differ only in their last letter (a, c, d, o, q), and each one
            // maps to its own application/cdmi- subtype.
            tempMimeTypes.Add("cdmia", "application/cdmi-capability");
            tempMimeTypes.Add("cdmic", "application/cdmi-container");
            tempMimeTypes.Add("cdmid", "application/cdmi-domain");
            tempMimeTypes.Add("cdmio", "application/cdmi-object");
            tempMimeTypes.Add("cdmiq", "application/cdmi-queue");
            // cdx uses the chemical/ top level, as do cif, cmdf, cml, csml and xyz. The model/,
            // message/ and x-conference/ top levels also appear below, so code that branches on
            // the top-level name cannot assume only text, image, audio, video and application.
            tempMimeTypes.Add("cdx", "chemical/x-cdx");
            tempMimeTypes.Add("cdxml", "application/vnd.chemdraw+xml");
            tempMimeTypes.Add("cdy", "application/vnd.cinderella");
            // Certificate formats are split across several types. cer is application/pkix-cert,
            // crt and der are application/x-x509-ca-cert, crl is application/pkix-crl, and the p7,
            // p10, p12 and pfx entries use pkcs types. Two files holding the same certificate can
            // therefore give different MIME types.
            tempMimeTypes.Add("cer", "application/pkix-cert");
            tempMimeTypes.Add("cgm", "image/cgm");
            tempMimeTypes.Add("chat", "application/x-chat");
            tempMimeTypes.Add("chm", "application/vnd.ms-htmlhelp");
            tempMimeTypes.Add("chrt", "application/vnd.kde.kchart");
            tempMimeTypes.Add("cif", "chemical/x-cif");
            tempMimeTypes.Add("cii", "application/vnd.anser-web-certificate-issue-initiation");
            tempMimeTypes.Add("cil", "application/vnd.ms-artgalry");
            tempMimeTypes.Add("cla", "application/vnd.claymore");
            // class maps to application/java-vm and jar to application/java-archive, while the
            // source extension java gets the text/ type text/x-java-source.
            tempMimeTypes.Add("class", "application/java-vm");
            tempMimeTypes.Add("clkk", "application/vnd.crick.clicker.keyboard");
            tempMimeTypes.Add("clkp", "application/vnd.crick.clicker.palette");
            tempMimeTypes.Add("clkt", "application/vnd.crick.clicker.template");
            tempMimeTypes.Add("clkw", "application/vnd.crick.clicker.wordbank");
            tempMimeTypes.Add("clkx", "application/vnd.crick.clicker");
            tempMimeTypes.Add("clp", "application/x-msclip");
            tempMimeTypes.Add("cmc", "application/vnd.cosmocaller");
            tempMimeTypes.Add("cmdf", "chemical/x-cmdf");
            tempMimeTypes.Add("cml", "chemical/x-cml");
            tempMimeTypes.Add("cmp", "application/vnd.yellowriver-custom-menu");
            tempMimeTypes.Add("cmx", "image/x-cmx");
            tempMimeTypes.Add("cod", "application/vnd.rim.cod");
            // com maps to application/x-msdownload. Taking the text after the last dot of a host
            // name such as example.com would also give 'com', and org has a key too. The input
            // therefore has to be the last segment of a file path, not a whole URL.
            tempMimeTypes.Add("com", "application/x-msdownload");
            // Generic text formats (conf, def, in, list, log, text, txt) all map to text/plain.
            tempMimeTypes.Add("conf", "text/plain");
            // cpio, sv4cpio and sv4crc map to three different x- types, even though they share a
            // name root.
            tempMimeTypes.Add("cpio", "application/x-cpio");
            tempMimeTypes.Add("cpp", "text/x-c");
            tempMimeTypes.Add("cpt", "application/mac-compactpro");
            tempMimeTypes.Add("crd", "application/x-mscardfile");
            tempMimeTypes.Add("crl", "application/pkix-crl");
            tempMimeTypes.Add("crt", "application/x-x509-ca-cert");
            tempMimeTypes.Add("cryptonote", "application/vnd.rig.cryptonote");
            tempMimeTypes.Add("csh", "application/x-csh");
            tempMimeTypes.Add("csml", "chemical/x-csml");
            tempMimeTypes.Add("csp", "application/vnd.commonspace");
            // css is text/css and js is application/javascript. Because they sit under different
            // top-level types, grouping by the part before '/' puts stylesheets and scripts in
            // separate groups.
            tempMimeTypes.Add("css", "text/css");
            tempMimeTypes.Add("cst", "application/x-director");
            // csv maps to text/csv and tsv to text/tab-separated-values, so neither falls under
            // text/plain.
            tempMimeTypes.Add("csv", "text/csv");
            tempMimeTypes.Add("cu", "application/cu-seeme");
            tempMimeTypes.Add("curl", "text/vnd.curl");
            tempMimeTypes.Add("cww", "application/prs.cww");
            tempMimeTypes.Add("cxt", "application/x-director");
            tempMimeTypes.Add("cxx", "text/x-c");
            // dae uses the model/ top level with a +xml suffix. dwf, gdl, gtw, iges and vrml also
            // use model/, but without a suffix.
            tempMimeTypes.Add("dae", "model/vnd.collada+xml");
            tempMimeTypes.Add("daf", "application/vnd.mobius.daf");
            tempMimeTypes.Add("dataless", "application/vnd.fdsn.seed");
            tempMimeTypes.Add("davmount", "application/davmount+xml");
            tempMimeTypes.Add("dcr", "application/x-director");
            tempMimeTypes.Add("dcurl", "text/vnd.curl.dcurl");
            tempMimeTypes.Add("dd2", "application/vnd.oma.dd2+xml");
            tempMimeTypes.Add("ddd", "application/vnd.fujixerox.ddd");
            // deb and udeb share application/x-debian-package.
            tempMimeTypes.Add("deb", "application/x-debian-package");
            tempMimeTypes.Add("def", "text/plain");
            tempMimeTypes.Add("deploy", "application/octet-stream");
            tempMimeTypes.Add("der", "application/x-x509-ca-cert");
            tempMimeTypes.Add("dfac", "application/vnd.dreamfactory");
            // dic maps to text/x-c along with c, cc, cpp, cxx, h and hh, so the type does not tell
            // a header from a source file.
            tempMimeTypes.Add("dic", "text/x-c");
            tempMimeTypes.Add("dir", "application/x-director");
            tempMimeTypes.Add("dis", "application/vnd.mobius.dis");
            tempMimeTypes.Add("dist", "application/octet-stream");
            tempMimeTypes.Add("distz", "application/octet-stream");
            // djv and djvu share image/vnd.djvu.
            tempMimeTypes.Add("djv", "image/vnd.djvu");
            tempMimeTypes.Add("djvu", "image/vnd.djvu");
            tempMimeTypes.Add("dll", "application/x-msdownload");
            tempMimeTypes.Add("dmg", "application/octet-stream");
            tempMimeTypes.Add("dms", "application/octet-stream");
            tempMimeTypes.Add("dna", "application/vnd.dna");
            // doc and dot both use application/msword. The Open XML forms (docx, dotx) and the
            // macro-enabled forms (docm, dotm) each have a type of their own.
            tempMimeTypes.Add("doc", "application/msword");
            // Macro-enabled Office types are stored in lowercase, as in macroenabled.12. MIME type
            // and subtype names are compared without regard to case, so checking these values
            // against a header from elsewhere needs a case-insensitive comparison.
            tempMimeTypes.Add("docm", "application/vnd.ms-word.document.macroenabled.12");
            tempMimeTypes.Add("docx", "application/vnd.openxmlformats-officedocument.wordprocessingml.document");
            tempMimeTypes.Add("dot", "application/msword");
            tempMimeTypes.Add("dotm", "application/vnd.ms-word.template.macroenabled.12");
            tempMimeTypes.Add("dotx", "application/vnd.openxmlformats-officedocument.wordprocessingml.template");
            tempMimeTypes.Add("dp", "application/vnd.osgi.dp");
            tempMimeTypes.Add("dpg", "application/vnd.dpgraph");
            tempMimeTypes.Add("dra", "audio/vnd.dra");
            tempMimeTypes.Add("dsc", "text/prs.lines.tag");
            tempMimeTypes.Add("dssc", "application/dssc+der");
            tempMimeTypes.Add("dtb", "application/x-dtbook+xml");
            tempMimeTypes.Add("dtd", "application/xml-dtd");
            tempMimeTypes.Add("dts", "audio/vnd.dts");
            tempMimeTypes.Add("dtshd", "audio/vnd.dts.hd");
            tempMimeTypes.Add("dump", "application/octet-stream");
            tempMimeTypes.Add("dvi", "application/x-dvi");
            tempMimeTypes.Add("dwf", "model/vnd.dwf");
            // dwg and dxf are listed under image/ with vnd. subtypes, so the top level alone does
            // not mean the content is a picture a browser can show.
            tempMimeTypes.Add("dwg", "image/vnd.dwg");
            tempMimeTypes.Add("dxf", "image/vnd.dxf");
            tempMimeTypes.Add("dxp", "application/vnd.spotfire.dxp");
            tempMimeTypes.Add("dxr", "application/x-director");
            // The three ecelp keys end in different numbers, and each maps to the matching
            // audio/vnd.nuera subtype.
            tempMimeTypes.Add("ecelp4800", "audio/vnd.nuera.ecelp4800");
            tempMimeTypes.Add("ecelp7470", "audio/vnd.nuera.ecelp7470");
            tempMimeTypes.Add("ecelp9600", "audio/vnd.nuera.ecelp9600");
            // ecma maps to application/ecmascript and js to application/javascript, which are two
            // different strings.
            tempMimeTypes.Add("ecma", "application/ecmascript");
            tempMimeTypes.Add("edm", "application/vnd.novadigm.edm");
            tempMimeTypes.Add("edx", "application/vnd.novadigm.edx");
            tempMimeTypes.Add("efif", "application/vnd.picsel");
            tempMimeTypes.Add("ei6", "application/vnd.pg.osasli");
            tempMimeTypes.Add("elc", "application/octet-stream");
            // eml and mime both give message/rfc822.
            tempMimeTypes.Add("eml", "message/rfc822");
            tempMimeTypes.Add("emma", "application/emma+xml");
            tempMimeTypes.Add("eol", "audio/vnd.digital-winds");
            // Font types are spread over several values. eot uses application/vnd.ms-fontobject,
            // otf uses application/x-font-otf, ttf and ttc use application/x-font-ttf, woff uses
            // application/x-font-woff, and afm, pfa, pfb and pfm use application/x-font-type1. No
            // font/ top level appears in the table.
            tempMimeTypes.Add("eot", "application/vnd.ms-fontobject");
            tempMimeTypes.Add("eps", "application/postscript");
            tempMimeTypes.Add("epub", "application/epub+zip");
            tempMimeTypes.Add("es3", "application/vnd.eszigno3+xml");
            tempMimeTypes.Add("esf", "application/vnd.epson.esf");
            tempMimeTypes.Add("et3", "application/vnd.eszigno3+xml");
            tempMimeTypes.Add("etx", "text/x-setext");
            tempMimeTypes.Add("exe", "application/x-msdownload");
            tempMimeTypes.Add("exi", "application/exi");
            tempMimeTypes.Add("ext", "application/vnd.novadigm.ext");
            tempMimeTypes.Add("ez", "application/andrew-inset");
            tempMimeTypes.Add("ez2", "application/vnd.ezpix-album");
            tempMimeTypes.Add("ez3", "application/vnd.ezpix-package");
            // f, f77, f90 and for all map to text/x-fortran.
            tempMimeTypes.Add("f", "text/x-fortran");
            tempMimeTypes.Add("f4v", "video/x-f4v");
            tempMimeTypes.Add("f77", "text/x-fortran");
            tempMimeTypes.Add("f90", "text/x-fortran");
            tempMimeTypes.Add("fbs", "image/vnd.fastbidsheet");
            tempMimeTypes.Add("fcs", "application/vnd.isac.fcs");
            tempMimeTypes.Add("fdf", "application/vnd.fdf");
            // Keys can contain '_' and '-', as in fe_launch, n-gage and sfd-hdstx, so extension
            // parsing must not stop at those characters.
            tempMimeTypes.Add("fe_launch", "application/vnd.denovo.fcselayout-link");
            tempMimeTypes.Add("fg5", "application/vnd.fujitsu.oasysgp");
            tempMimeTypes.Add("fgd", "application/x-director");
            // fh, fh4, fh5, fh7 and fhc share image/x-freehand.
            tempMimeTypes.Add("fh", "image/x-freehand");
            tempMimeTypes.Add("fh4", "image/x-freehand");
            tempMimeTypes.Add("fh5", "image/x-freehand");
            tempMimeTypes.Add("fh7", "image/x-freehand");
            tempMimeTypes.Add("fhc", "image/x-freehand");
            tempMimeTypes.Add("fig", "application/x-xfig");
            tempMimeTypes.Add("fli", "video/x-fli");
            tempMimeTypes.Add("flo", "application/vnd.micrografx.flo");
            tempMimeTypes.Add("flv", "video/x-flv");
            tempMimeTypes.Add("flw", "application/vnd.kde.kivio");
            tempMimeTypes.Add("flx", "text/vnd.fmi.flexstor");
            tempMimeTypes.Add("fly", "text/vnd.fly");
            // book, fm, frame and maker share application/vnd.framemaker.
            tempMimeTypes.Add("fm", "application/vnd.framemaker");
            tempMimeTypes.Add("fnc", "application/vnd.frogans.fnc");
            tempMimeTypes.Add("for", "text/x-fortran");
            tempMimeTypes.Add("fpx", "image/vnd.fpx");
            tempMimeTypes.Add("frame", "application/vnd.framemaker");
            tempMimeTypes.Add("fsc", "application/vnd.fsc.weblaunch");
            tempMimeTypes.Add("fst", "image/vnd.fst");
            tempMimeTypes.Add("ftc", "application/vnd.fluxtime.clip");
            tempMimeTypes.Add("fti", "application/vnd.anser-web-funds-transfer-initiation");
            tempMimeTypes.Add("fvt", "video/vnd.fvt");
            tempMimeTypes.Add("fxp", "application/vnd.adobe.fxp");
            tempMimeTypes.Add("fxpl", "application/vnd.adobe.fxp");
            tempMimeTypes.Add("fzs", "application/vnd.fuzzysheet");
            tempMimeTypes.Add("g2w", "application/vnd.geoplan");
            tempMimeTypes.Add("g3", "image/g3fax");
            tempMimeTypes.Add("g3w", "application/vnd.geospace");
            tempMimeTypes.Add("gac", "application/vnd.groove-account");
            tempMimeTypes.Add("gdl", "model/vnd.gdl");
            tempMimeTypes.Add("geo", "application/vnd.dynageo");
            tempMimeTypes.Add("gex", "application/vnd.geometry-explorer");
            tempMimeTypes.Add("ggb", "application/vnd.geogebra.file");
            tempMimeTypes.Add("ggt", "application/vnd.geogebra.tool");
            tempMimeTypes.Add("ghf", "application/vnd.groove-help");
            tempMimeTypes.Add("gif", "image/gif");
            tempMimeTypes.Add("gim", "application/vnd.groove-identity-message");
            tempMimeTypes.Add("gmx", "application/vnd.gmx");
            tempMimeTypes.Add("gnumeric", "application/x-gnumeric");
            tempMimeTypes.Add("gph", "application/vnd.flographit");
            tempMimeTypes.Add("gqf", "application/vnd.grafeq");
            tempMimeTypes.Add("gqs", "application/vnd.grafeq");
            // gram maps to application/srgs and grxml to application/srgs+xml, and the +xml form
            // is a separate string.
            tempMimeTypes.Add("gram", "application/srgs");
            tempMimeTypes.Add("gre", "application/vnd.geometry-explorer");
            tempMimeTypes.Add("grv", "application/vnd.groove-injector");
            tempMimeTypes.Add("grxml", "application/srgs+xml");
            tempMimeTypes.Add("gsf", "application/x-font-ghostscript");
            tempMimeTypes.Add("gtar", "application/x-gtar");
            tempMimeTypes.Add("gtm", "application/vnd.groove-tool-message");
            tempMimeTypes.Add("gtw", "model/vnd.gtw");
            tempMimeTypes.Add("gv", "text/vnd.graphviz");
            tempMimeTypes.Add("gxt", "application/vnd.geonext");
            tempMimeTypes.Add("h", "text/x-c");
            // h261, h263 and h264 are separate video/ types named after the same digits as their
            // keys.
            tempMimeTypes.Add("h261", "video/h261");
            tempMimeTypes.Add("h263", "video/h263");
            tempMimeTypes.Add("h264", "video/h264");
            tempMimeTypes.Add("hal", "application/vnd.hal+xml");
            tempMimeTypes.Add("hbci", "application/vnd.hbci");
            tempMimeTypes.Add("hdf", "application/x-hdf");
            tempMimeTypes.Add("hh", "text/x-c");
            tempMimeTypes.Add("hlp", "application/winhlp");
            tempMimeTypes.Add("hpgl", "application/vnd.hp-hpgl");
            tempMimeTypes.Add("hpid", "application/vnd.hp-hpid");
            tempMimeTypes.Add("hps", "application/vnd.hp-hps");
            tempMimeTypes.Add("hqx", "application/mac-binhex40");
            tempMimeTypes.Add("htke", "application/vnd.kenameaapp");
            // htm and html give text/html, while xht and xhtml give application/xhtml+xml. An HTML
            // check that compares against text/html alone will not match XHTML files.
            tempMimeTypes.Add("htm", "text/html");
            tempMimeTypes.Add("html", "text/html");
            tempMimeTypes.Add("hvd", "application/vnd.yamaha.hv-dic");
            tempMimeTypes.Add("hvp", "application/vnd.yamaha.hv-voice");
            tempMimeTypes.Add("hvs", "application/vnd.yamaha.hv-script");
            tempMimeTypes.Add("i2g", "application/vnd.intergeo");
            tempMimeTypes.Add("icc", "application/vnd.iccprofile");
            // ice is the only entry under the x-conference/ top level.
            tempMimeTypes.Add("ice", "x-conference/x-cooltalk");
            tempMimeTypes.Add("icm", "application/vnd.iccprofile");
            tempMimeTypes.Add("ico", "image/x-icon");
            // ics and ifb share text/calendar, while vcs maps to text/x-vcalendar and vcf to
            // text/x-vcard.
            tempMimeTypes.Add("ics", "text/calendar");
            tempMimeTypes.Add("ief", "image/ief");
            tempMimeTypes.Add("ifb", "text/calendar");
            tempMimeTypes.Add("ifm", "application/vnd.shana.informed.formdata");
            // iges and igs share model/iges.
            tempMimeTypes.Add("iges", "model/iges");
            tempMimeTypes.Add("igl", "application/vnd.igloader");
            tempMimeTypes.Add("igm", "application/vnd.insors.igm");
            tempMimeTypes.Add("igs", "model/iges");
            tempMimeTypes.Add("igx", "application/vnd.micrografx.igx");
            tempMimeTypes.Add("iif", "application/vnd.shana.informed.interchange");
            tempMimeTypes.Add("imp", "application/vnd.accpac.simply.imp");
            tempMimeTypes.Add("ims", "application/vnd.ms-ims");
            tempMimeTypes.Add("in", "text/plain");
            tempMimeTypes.Add("ipfix", "application/ipfix");
            tempMimeTypes.Add("ipk", "application/vnd.shana.informed.package");
            tempMimeTypes.Add("irm", "application/vnd.ibm.rights-management");
            tempMimeTypes.Add("irp", "application/vnd.irepository.package+xml");
            tempMimeTypes.Add("iso", "application/octet-stream");
            tempMimeTypes.Add("itp", "application/vnd.shana.informed.formtemplate");
            tempMimeTypes.Add("ivp", "application/vnd.immervision-ivp");
            tempMimeTypes.Add("ivu", "application/vnd.immervision-ivu");
            tempMimeTypes.Add("jad", "text/vnd.sun.j2me.app-descriptor");
            tempMimeTypes.Add("jam", "application/vnd.jam");
            tempMimeTypes.Add("jar", "application/java-archive");
            tempMimeTypes.Add("java", "text/x-java-source");
            tempMimeTypes.Add("jisp", "application/vnd.jisp");
            tempMimeTypes.Add("jlt", "application/vnd.hp-jlyt");
            tempMimeTypes.Add("jnlp", "application/x-java-jnlp-file");
            tempMimeTypes.Add("joda", "application/vnd.joost.joda-archive");
            // jpe, jpeg and jpg give image/jpeg, but jpgm maps to video/jpm and jpgv to
            // video/jpeg, so keys that start with jpg are not all images.
            tempMimeTypes.Add("jpe", "image/jpeg");
            tempMimeTypes.Add("jpeg", "image/jpeg");
            tempMimeTypes.Add("jpg", "image/jpeg");
            tempMimeTypes.Add("jpgm", "video/jpm");
            tempMimeTypes.Add("jpgv", "video/jpeg");
            tempMimeTypes.Add("jpm", "video/jpm");
            tempMimeTypes.Add("js", "application/javascript");
            tempMimeTypes.Add("json", "application/json");
            // kar, mid, midi and rmi all map to audio/midi.
            tempMimeTypes.Add("kar", "audio/midi");
            tempMimeTypes.Add("karbon", "application/vnd.kde.karbon");
            tempMimeTypes.Add("kfo", "application/vnd.kde.kformula");
            tempMimeTypes.Add("kia", "application/vnd.kidspiration");
            // kml carries the +xml suffix, while the compressed kmz has a separate
            // vnd.google-earth.kmz type. Here, unlike with svg and svgz, compression changes the
            // type.
            tempMimeTypes.Add("kml", "application/vnd.google-earth.kml+xml");
            tempMimeTypes.Add("kmz", "application/vnd.google-earth.kmz");
            tempMimeTypes.Add("kne", "application/vnd.kinar");
            tempMimeTypes.Add("knp", "application/vnd.kinar");
            tempMimeTypes.Add("kon", "application/vnd.kde.kontour");
            tempMimeTypes.Add("kpr", "application/vnd.kde.kpresenter");
            tempMimeTypes.Add("kpt", "application/vnd.kde.kpresenter");
            tempMimeTypes.Add("ksp", "application/vnd.kde.kspread");
            tempMimeTypes.Add("ktr", "application/vnd.kahootz");
            tempMimeTypes.Add("ktx", "image/ktx");
            tempMimeTypes.Add("ktz", "application/vnd.kahootz");
            tempMimeTypes.Add("kwd", "application/vnd.kde.kword");
            tempMimeTypes.Add("kwt", "application/vnd.kde.kword");
            tempMimeTypes.Add("lasxml", "application/vnd.las.las+xml");
            // latex, tex, texi and texinfo map to application/ types rather than text/, and tfm
            // has its own x-tex-tfm type.
            tempMimeTypes.Add("latex", "application/x-latex");
            tempMimeTypes.Add("lbd", "application/vnd.llamagraphics.life-balance.desktop");
            tempMimeTypes.Add("lbe", "application/vnd.llamagraphics.life-balance.exchange+xml");
            tempMimeTypes.Add("les", "application/vnd.hhe.lesson-player");
            tempMimeTypes.Add("lha", "application/octet-stream");
            tempMimeTypes.Add("link66", "application/vnd.route66.link66+xml");
            tempMimeTypes.Add("list", "text/plain");
            // list3820, listafp and afp share application/vnd.ibm.modcap. list3820 begins with
            // list but is a separate key from list, which maps to text/plain.
            tempMimeTypes.Add("list3820", "application/vnd.ibm.modcap");
            tempMimeTypes.Add("listafp", "application/vnd.ibm.modcap");
            tempMimeTypes.Add("log", "text/plain");
            tempMimeTypes.Add("lostxml", "application/lost+xml");
            tempMimeTypes.Add("lrf", "application/octet-stream");
            tempMimeTypes.Add("lrm", "application/vnd.ms-lrm");
            tempMimeTypes.Add("ltf", "application/vnd.frogans.ltf");
            tempMimeTypes.Add("lvp", "audio/vnd.lucent.voice");
            tempMimeTypes.Add("lwp", "application/vnd.lotus-wordpro");
            tempMimeTypes.Add("lzh", "application/octet-stream");
            tempMimeTypes.Add("m13", "application/x-msmediaview");
            tempMimeTypes.Add("m14", "application/x-msmediaview");
            // m1v, m2v, mpe, mpeg and mpg map to video/mpeg, while m2a, m3a, mp2, mp2a, mp3 and
            // mpga map to audio/mpeg, so the letter after m does not decide audio versus video.
            tempMimeTypes.Add("m1v", "video/mpeg");
            tempMimeTypes.Add("m21", "application/mp21");
            tempMimeTypes.Add("m2a", "audio/mpeg");
            tempMimeTypes.Add("m2v", "video/mpeg");
            tempMimeTypes.Add("m3a", "audio/mpeg");
            tempMimeTypes.Add("m3u", "audio/x-mpegurl");
            // m3u8 and m3u map to different types. A key is matched as a whole string and never by
            // prefix.
            tempMimeTypes.Add("m3u8", "application/vnd.apple.mpegurl");
            // m4u and mxu share video/vnd.mpegurl, which differs from the audio/x-mpegurl of m3u.
            tempMimeTypes.Add("m4u", "video/vnd.mpegurl");
            tempMimeTypes.Add("m4v", "video/x-m4v");
            // ma, mb and nb all map to application/mathematica.
            tempMimeTypes.Add("ma", "application/mathematica");
            tempMimeTypes.Add("mads", "application/mads+xml");
            tempMimeTypes.Add("mag", "application/vnd.ecowin.chart");
            tempMimeTypes.Add("maker", "application/vnd.framemaker");
            // man, me, ms, roff, t and tr all map to text/troff.
            tempMimeTypes.Add("man", "text/troff");
            tempMimeTypes.Add("mathml", "application/mathml+xml");
            tempMimeTypes.Add("mb", "application/mathematica");
            tempMimeTypes.Add("mbk", "application/vnd.mobius.mbk");
            tempMimeTypes.Add("mbox", "application/mbox");
            tempMimeTypes.Add("mc1", "application/vnd.medcalcdata");
            tempMimeTypes.Add("mcd", "application/vnd.mcd");
            tempMimeTypes.Add("mcurl", "text/vnd.curl.mcurl");
            tempMimeTypes.Add("mdb", "application/x-msaccess");
            tempMimeTypes.Add("mdi", "image/vnd.ms-modi");
            tempMimeTypes.Add("me", "text/troff");
            // mesh, msh and silo share model/mesh.
            tempMimeTypes.Add("mesh", "model/mesh");
            tempMimeTypes.Add("meta4", "application/metalink4+xml");
            tempMimeTypes.Add("mets", "application/mets+xml");
            tempMimeTypes.Add("mfm", "application/vnd.mfmp");
            tempMimeTypes.Add("mgp", "application/vnd.osgeo.mapguide.package");
            tempMimeTypes.Add("mgz", "application/vnd.proteus.magazine");
            tempMimeTypes.Add("mid", "audio/midi");
            tempMimeTypes.Add("midi", "audio/midi");
            tempMimeTypes.Add("mif", "application/vnd.mif");
            tempMimeTypes.Add("mime", "message/rfc822");
            tempMimeTypes.Add("mj2", "video/mj2");
            tempMimeTypes.Add("mjp2", "video/mj2");
            tempMimeTypes.Add("mlp", "application/vnd.dolby.mlp");
            tempMimeTypes.Add("mmd", "application/vnd.chipnuts.karaoke-mmd");
            tempMimeTypes.Add("mmf", "application/vnd.smaf");
            tempMimeTypes.Add("mmr", "image/vnd.fujixerox.edmics-mmr");
            tempMimeTypes.Add("mny", "application/x-msmoney");
            tempMimeTypes.Add("mobi", "application/x-mobipocket-ebook");
            tempMimeTypes.Add("mods", "application/mods+xml");
            // mov and qt share video/quicktime.
            tempMimeTypes.Add("mov", "video/quicktime");
            tempMimeTypes.Add("movie", "video/x-sgi-movie");
            tempMimeTypes.Add("mp2", "audio/mpeg");
            tempMimeTypes.Add("mp21", "application/mp21");
            tempMimeTypes.Add("mp2a", "audio/mpeg");
            tempMimeTypes.Add("mp3", "audio/mpeg");
            // mp4, mp4v and mpg4 give video/mp4, mp4a gives audio/mp4 and mp4s gives
            // application/mp4, so the same container base name appears under three top-level
            // types.
            tempMimeTypes.Add("mp4", "video/mp4");
            tempMimeTypes.Add("mp4a", "audio/mp4");
            tempMimeTypes.Add("mp4s", "application/mp4");
            tempMimeTypes.Add("mp4v", "video/mp4");
            tempMimeTypes.Add("mpc", "application/vnd.mophun.certificate");
            tempMimeTypes.Add("mpe", "video/mpeg");
            tempMimeTypes.Add("mpeg", "video/mpeg");
            tempMimeTypes.Add("mpg", "video/mpeg");
            tempMimeTypes.Add("mpg4", "video/mp4");
            tempMimeTypes.Add("mpga", "audio/mpeg");
            tempMimeTypes.Add("mpkg", "application/vnd.apple.installer+xml");
            tempMimeTypes.Add("mpm", "application/vnd.blueice.multipass");
            tempMimeTypes.Add("mpn", "application/vnd.mophun.application");
            tempMimeTypes.Add("mpp", "application/vnd.ms-project");
            tempMimeTypes.Add("mpt", "application/vnd.ms-project");
            tempMimeTypes.Add("mpy", "application/vnd.ibm.minipay");
            tempMimeTypes.Add("mqy", "application/vnd.mobius.mqy");
            tempMimeTypes.Add("mrc", "application/marc");
            tempMimeTypes.Add("mrcx", "application/marcxml+xml");
            tempMimeTypes.Add("ms", "text/troff");
            tempMimeTypes.Add("mscml", "application/mediaservercontrol+xml");
            tempMimeTypes.Add("mseed", "application/vnd.fdsn.mseed");
            tempMimeTypes.Add("mseq", "application/vnd.mseq");
            tempMimeTypes.Add("msf", "application/vnd.epson.msf");
            tempMimeTypes.Add("msh", "model/mesh");
            tempMimeTypes.Add("msi", "application/x-msdownload");
            tempMimeTypes.Add("msl", "application/vnd.mobius.msl");
            tempMimeTypes.Add("msty", "application/vnd.muvee.style");
            tempMimeTypes.Add("mts", "model/vnd.mts");
            tempMimeTypes.Add("mus", "application/vnd.musician");
            tempMimeTypes.Add("musicxml", "application/vnd.recordare.musicxml+xml");
            tempMimeTypes.Add("mvb", "application/x-msmediaview");
            tempMimeTypes.Add("mwf", "application/vnd.mfer");
            tempMimeTypes.Add("mxf", "application/mxf");
            tempMimeTypes.Add("mxl", "application/vnd.recordare.musicxml");
            tempMimeTypes.Add("mxml", "application/xv+xml");
            tempMimeTypes.Add("mxs", "application/vnd.triscape.mxs");
            tempMimeTypes.Add("mxu", "video/vnd.mpegurl");
            tempMimeTypes.Add("n3", "text/n3");
            tempMimeTypes.Add("nb", "application/mathematica");
            tempMimeTypes.Add("nbp", "application/vnd.wolfram.player");
            tempMimeTypes.Add("nc", "application/x-netcdf");
            tempMimeTypes.Add("ncx", "application/x-dtbncx+xml");
            // n-gage sits among the ng entries as if the hyphen were not there. In ordinal
            // comparison '-' sorts before every letter, so this list is not in ordinal order, and
            // a search for duplicates cannot rely on neighbouring lines alone.
            tempMimeTypes.Add("n-gage", "application/vnd.nokia.n-gage.symbian.install");
            tempMimeTypes.Add("ngdat", "application/vnd.nokia.n-gage.data");
            tempMimeTypes.Add("nlu", "application/vnd.neurolanguage.nlu");
            tempMimeTypes.Add("nml", "application/vnd.enliven");
            tempMimeTypes.Add("nnd", "application/vnd.noblenet-directory");
            tempMimeTypes.Add("nns", "application/vnd.noblenet-sealer");
            tempMimeTypes.Add("nnw", "application/vnd.noblenet-web");
            tempMimeTypes.Add("npx", "image/vnd.net-fpx");
            tempMimeTypes.Add("nsf", "application/vnd.lotus-notes");
            tempMimeTypes.Add("oa2", "application/vnd.fujitsu.oasys2");
            tempMimeTypes.Add("oa3", "application/vnd.fujitsu.oasys3");
            tempMimeTypes.Add("oas", "application/vnd.fujitsu.oasys");
            tempMimeTypes.Add("obd", "application/x-msbinder");
            tempMimeTypes.Add("oda", "application/oda");
            // The OpenDocument entries pair each format with a template: odt with ott, ods with
            // ots, odp with otp, odg with otg, odc with otc, odi with oti and odf with odft. Each
            // template has its own -template subtype.
            tempMimeTypes.Add("odb", "application/vnd.oasis.opendocument.database");
            tempMimeTypes.Add("odc", "application/vnd.oasis.opendocument.chart");
            tempMimeTypes.Add("odf", "application/vnd.oasis.opendocument.formula");
            tempMimeTypes.Add("odft", "application/vnd.oasis.opendocument.formula-template");
            tempMimeTypes.Add("odg", "application/vnd.oasis.opendocument.graphics");
            tempMimeTypes.Add("odi", "application/vnd.oasis.opendocument.image");
            tempMimeTypes.Add("odm", "application/vnd.oasis.opendocument.text-master");
            tempMimeTypes.Add("odp", "application/vnd.oasis.opendocument.presentation");
            tempMimeTypes.Add("ods", "application/vnd.oasis.opendocument.spreadsheet");
            tempMimeTypes.Add("odt", "application/vnd.oasis.opendocument.text");
            // oga, ogg and spx give audio/ogg, ogv gives video/ogg and ogx gives application/ogg.
            tempMimeTypes.Add("oga", "audio/ogg");
            tempMimeTypes.Add("ogg", "audio/ogg");
            tempMimeTypes.Add("ogv", "video/ogg");
            tempMimeTypes.Add("ogx", "application/ogg");
            // onepkg, onetmp, onetoc and onetoc2 share application/onenote.
            tempMimeTypes.Add("onepkg", "application/onenote");
            tempMimeTypes.Add("onetmp", "application/onenote");
            tempMimeTypes.Add("onetoc", "application/onenote");
            tempMimeTypes.Add("onetoc2", "application/onenote");
            tempMimeTypes.Add("opf", "application/oebps-package+xml");
            tempMimeTypes.Add("oprc", "application/vnd.palm");
            tempMimeTypes.Add("org", "application/vnd.lotus-organizer");
            tempMimeTypes.Add("osf", "application/vnd.yamaha.openscoreformat");
            tempMimeTypes.Add("osfpvg", "application/vnd.yamaha.openscoreformat.osfpvg+xml");
            tempMimeTypes.Add("otc", "application/vnd.oasis.opendocument.chart-template");
            tempMimeTypes.Add("otf", "application/x-font-otf");
            tempMimeTypes.Add("otg", "application/vnd.oasis.opendocument.graphics-template");
            tempMimeTypes.Add("oth", "application/vnd.oasis.opendocument.text-web");
            tempMimeTypes.Add("oti", "application/vnd.oasis.opendocument.image-template");
            tempMimeTypes.Add("otp", "application/vnd.oasis.opendocument.presentation-template");
            tempMimeTypes.Add("ots", "application/vnd.oasis.opendocument.spreadsheet-template");
            tempMimeTypes.Add("ott", "application/vnd.oasis.opendocument.text-template");
            tempMimeTypes.Add("oxt", "application/vnd.openofficeorg.extension");
            // p and pas share text/x-pascal.
            tempMimeTypes.Add("p", "text/x-pascal");
            // p12 and pfx share application/x-pkcs12, p7b and spc share
            // application/x-pkcs7-certificates, and p7c and p7m share application/pkcs7-mime. Some
            // pkcs values carry the x- prefix and some do not, so a prefix test on these values
            // needs both forms.
            tempMimeTypes.Add("p10", "application/pkcs10");
            tempMimeTypes.Add("p12", "application/x-pkcs12");
            tempMimeTypes.Add("p7b", "application/x-pkcs7-certificates");
            tempMimeTypes.Add("p7c", "application/pkcs7-mime");
            tempMimeTypes.Add("p7m", "application/pkcs7-mime");
            tempMimeTypes.Add("p7r", "application/x-pkcs7-certreqresp");
            tempMimeTypes.Add("p7s", "application/pkcs7-signature");
            tempMimeTypes.Add("p8", "application/pkcs8");
            tempMimeTypes.Add("pas", "text/x-pascal");
            tempMimeTypes.Add("paw", "application/vnd.pawaafile");
            tempMimeTypes.Add("pbd", "application/vnd.powerbuilder6");
            // pbm, pgm, pnm and ppm each map to a separate image/x-portable- subtype.
            tempMimeTypes.Add("pbm", "image/x-portable-bitmap");
            tempMimeTypes.Add("pcf", "application/x-font-pcf");
            tempMimeTypes.Add("pcl", "application/vnd.hp-pcl");
            tempMimeTypes.Add("pclxl", "application/vnd.hp-pclxl");
            tempMimeTypes.Add("pct", "image/x-pict");
            tempMimeTypes.Add("pcurl", "application/vnd.curl.pcurl");
            tempMimeTypes.Add("pcx", "image/x-pcx");
            // pdb, pqa and oprc share application/vnd.palm.
            tempMimeTypes.Add("pdb", "application/vnd.palm");
            tempMimeTypes.Add("pdf", "application/pdf");
            tempMimeTypes.Add("pfa", "application/x-font-type1");
            tempMimeTypes.Add("pfb", "application/x-font-type1");
            tempMimeTypes.Add("pfm", "application/x-font-type1");
            tempMimeTypes.Add("pfr", "application/font-tdpfr");
            tempMimeTypes.Add("pfx", "application/x-pkcs12");
            tempMimeTypes.Add("pgm", "image/x-portable-graymap");
            tempMimeTypes.Add("pgn", "application/x-chess-pgn");
            tempMimeTypes.Add("pgp", "application/pgp-encrypted");
            tempMimeTypes.Add("pic", "image/x-pict");
            tempMimeTypes.Add("pkg", "application/octet-stream");
            tempMimeTypes.Add("pki", "application/pkixcmp");
            tempMimeTypes.Add("pkipath", "application/pkix-pkipath");
            tempMimeTypes.Add("plb", "application/vnd.3gpp.pic-bw-large");
            tempMimeTypes.Add("plc", "application/vnd.mobius.plc");
            tempMimeTypes.Add("plf", "application/vnd.pocketlearn");
            tempMimeTypes.Add("pls", "application/pls+xml");
            tempMimeTypes.Add("pml", "application/vnd.ctc-posml");
            tempMimeTypes.Add("png", "image/png");
            tempMimeTypes.Add("pnm", "image/x-portable-anymap");
            tempMimeTypes.Add("portpkg", "application/vnd.macports.portpkg");
            // pot, pps and ppt share application/vnd.ms-powerpoint, while the x and m variants of
            // each have their own type.
            tempMimeTypes.Add("pot", "application/vnd.ms-powerpoint");
            tempMimeTypes.Add("potm", "application/vnd.ms-powerpoint.template.macroenabled.12");
            tempMimeTypes.Add("potx", "application/vnd.openxmlformats-officedocument.presentationml.template");
            tempMimeTypes.Add("ppam", "application/vnd.ms-powerpoint.addin.macroenabled.12");
            tempMimeTypes.Add("ppd", "application/vnd.cups-ppd");
            tempMimeTypes.Add("ppm", "image/x-portable-pixmap");
            tempMimeTypes.Add("pps", "application/vnd.ms-powerpoint");
            tempMimeTypes.Add("ppsm", "application/vnd.ms-powerpoint.slideshow.macroenabled.12");
            tempMimeTypes.Add("ppsx", "application/vnd.openxmlformats-officedocument.presentationml.slideshow");
            tempMimeTypes.Add("ppt", "application/vnd.ms-powerpoint");
            tempMimeTypes.Add("pptm", "application/vnd.ms-powerpoint.presentation.macroenabled.12");
            tempMimeTypes.Add("pptx", "application/vnd.openxmlformats-officedocument.presentationml.presentation");
            tempMimeTypes.Add("pqa", "application/vnd.palm");
            // prc and mobi share application/x-mobipocket-ebook.
            tempMimeTypes.Add("prc", "application/x-mobipocket-ebook");
            tempMimeTypes.Add("pre", "application/vnd.lotus-freelance");
            tempMimeTypes.Add("prf", "application/pics-rules");
            tempMimeTypes.Add("ps", "application/postscript");
            tempMimeTypes.Add("psb", "application/vnd.3gpp.pic-bw-small");
            tempMimeTypes.Add("psd", "image/vnd.adobe.photoshop");
            tempMimeTypes.Add("psf", "application/x-font-linux-psf");
            tempMimeTypes.Add("pskcxml", "application/pskc+xml");
            tempMimeTypes.Add("ptid", "application/vnd.pvi.ptid1");
            tempMimeTypes.Add("pub", "application/x-mspublisher");
            tempMimeTypes.Add("pvb", "application/vnd.3gpp.pic-bw-var");
            tempMimeTypes.Add("pwn", "application/vnd.3m.post-it-notes");
            tempMimeTypes.Add("pya", "audio/vnd.ms-playready.media.pya");
            tempMimeTypes.Add("pyv", "video/vnd.ms-playready.media.pyv");
            tempMimeTypes.Add("qam", "application/vnd.epson.quickanime");
            tempMimeTypes.Add("qbo", "application/vnd.intu.qbo");
            tempMimeTypes.Add("qfx", "application/vnd.intu.qfx");
            tempMimeTypes.Add("qps", "application/vnd.publishare-delta-tree");
            tempMimeTypes.Add("qt", "video/quicktime");
            tempMimeTypes.Add("qwd", "application/vnd.quark.quarkxpress");
            tempMimeTypes.Add("qwt", "application/vnd.quark.quarkxpress");
            tempMimeTypes.Add("qxb", "application/vnd.quark.quarkxpress");
            tempMimeTypes.Add("qxd", "application/vnd.quark.quarkxpress");
            tempMimeTypes.Add("qxl", "application/vnd.quark.quarkxpress");
            tempMimeTypes.Add("qxt", "application/vnd.quark.quarkxpress");
            // ra and ram share audio/x-pn-realaudio, rmp has a -plugin variant, and rm uses
            // application/vnd.rn-realmedia rather than an audio type.
            tempMimeTypes.Add("ra", "audio/x-pn-realaudio");
            tempMimeTypes.Add("ram", "audio/x-pn-realaudio");
            tempMimeTypes.Add("rar", "application/x-rar-compressed");
            tempMimeTypes.Add("ras", "image/x-cmu-raster");
            tempMimeTypes.Add("rcprofile", "application/vnd.ipunplugged.rcprofile");
            tempMimeTypes.Add("rdf", "application/rdf+xml");
            tempMimeTypes.Add("rdz", "application/vnd.data-vision.rdz");
            tempMimeTypes.Add("rep", "application/vnd.businessobjects");
            tempMimeTypes.Add("res", "application/x-dtbresource+xml");
            tempMimeTypes.Add("rgb", "image/x-rgb");
            tempMimeTypes.Add("rif", "application/reginfo+xml");
            tempMimeTypes.Add("rip", "audio/vnd.rip");
            tempMimeTypes.Add("rl", "application/resource-lists+xml");
            tempMimeTypes.Add("rlc", "image/vnd.fujixerox.edmics-rlc");
            tempMimeTypes.Add("rld", "application/resource-lists-diff+xml");
            tempMimeTypes.Add("rm", "application/vnd.rn-realmedia");
            tempMimeTypes.Add("rmi", "audio/midi");
            tempMimeTypes.Add("rmp", "audio/x-pn-realaudio-plugin");
            tempMimeTypes.Add("rms", "application/vnd.jcp.javame.midlet-rms");
            tempMimeTypes.Add("rnc", "application/relax-ng-compact-syntax");
            tempMimeTypes.Add("roff", "text/troff");
            tempMimeTypes.Add("rp9", "application/vnd.cloanto.rp9");
            tempMimeTypes.Add("rpss", "application/vnd.nokia.radio-presets");
            tempMimeTypes.Add("rpst", "application/vnd.nokia.radio-preset");
            tempMimeTypes.Add("rq", "application/sparql-query");
            tempMimeTypes.Add("rs", "application/rls-services+xml");
            tempMimeTypes.Add("rsd", "application/rsd+xml");
            tempMimeTypes.Add("rss", "application/rss+xml");
            tempMimeTypes.Add("rtf", "application/rtf");
            tempMimeTypes.Add("rtx", "text/richtext");
            tempMimeTypes.Add("s", "text/x-asm");
            tempMimeTypes.Add("saf", "application/vnd.yamaha.smaf-audio");
            tempMimeTypes.Add("sbml", "application/sbml+xml");
            tempMimeTypes.Add("sc", "application/vnd.ibm.secure-container");
            tempMimeTypes.Add("scd", "application/x-msschedule");
            tempMimeTypes.Add("scm", "application/vnd.lotus-screencam");
            tempMimeTypes.Add("scq", "application/scvp-cv-request");
            tempMimeTypes.Add("scs", "application/scvp-cv-response");
            tempMimeTypes.Add("scurl", "text/vnd.curl.scurl");
            tempMimeTypes.Add("sda", "application/vnd.stardivision.draw");
            tempMimeTypes.Add("sdc", "application/vnd.stardivision.calc");
            tempMimeTypes.Add("sdd", "application/vnd.stardivision.impress");
            tempMimeTypes.Add("sdkd", "application/vnd.solent.sdkm+xml");
            tempMimeTypes.Add("sdkm", "application/vnd.solent.sdkm+xml");
            tempMimeTypes.Add("sdp", "application/sdp");
            tempMimeTypes.Add("sdw", "application/vnd.stardivision.writer");
            tempMimeTypes.Add("see", "application/vnd.seemail");
            tempMimeTypes.Add("seed", "application/vnd.fdsn.seed");
            tempMimeTypes.Add("sema", "application/vnd.sema");
            tempMimeTypes.Add("semd", "application/vnd.semd");
            tempMimeTypes.Add("semf", "application/vnd.semf");
            tempMimeTypes.Add("ser", "application/java-serialized-object");
            tempMimeTypes.Add("setpay", "application/set-payment-initiation");
            tempMimeTypes.Add("setreg", "application/set-registration-initiation");
            tempMimeTypes.Add("sfd-hdstx", "application/vnd.hydrostatix.sof-data");
            tempMimeTypes.Add("sfs", "application/vnd.spotfire.sfs");
            tempMimeTypes.Add("sgl", "application/vnd.stardivision.writer-global");
            // sgm and sgml share text/sgml.
            tempMimeTypes.Add("sgm", "text/sgml");
            tempMimeTypes.Add("sgml", "text/sgml");
            // sh, csh and tcl map to application/ types rather than text/, so a test for script
            // text under text/ will not match them.
            tempMimeTypes.Add("sh", "application/x-sh");
            tempMimeTypes.Add("shar", "application/x-shar");
            tempMimeTypes.Add("shf", "application/shf+xml");
            tempMimeTypes.Add("sig", "application/pgp-signature");
            tempMimeTypes.Add("silo", "model/mesh");
            // sis and sisx share application/vnd.symbian.install.
            tempMimeTypes.Add("sis", "application/vnd.symbian.install");
            tempMimeTypes.Add("sisx", "application/vnd.symbian.install");
            tempMimeTypes.Add("sit", "application/x-stuffit");
            tempMimeTypes.Add("sitx", "application/x-stuffitx");
            tempMimeTypes.Add("skd", "application/vnd.koan");
            tempMimeTypes.Add("skm", "application/vnd.koan");
            tempMimeTypes.Add("skp", "application/vnd.koan");
            tempMimeTypes.Add("skt", "application/vnd.koan");
            tempMimeTypes.Add("sldm", "application/vnd.ms-powerpoint.slide.macroenabled.12");
            tempMimeTypes.Add("sldx", "application/vnd.openxmlformats-officedocument.presentationml.slide");
            tempMimeTypes.Add("slt", "application/vnd.epson.salt");
            tempMimeTypes.Add("sm", "application/vnd.stepmania.stepchart");
            tempMimeTypes.Add("smf", "application/vnd.stardivision.math");
            // smi and smil share application/smil+xml.
            tempMimeTypes.Add("smi", "application/smil+xml");
            tempMimeTypes.Add("smil", "application/smil+xml");
            tempMimeTypes.Add("snd", "audio/basic");
            tempMimeTypes.Add("snf", "application/x-font-snf");
            tempMimeTypes.Add("so", "application/octet-stream");
            tempMimeTypes.Add("spc", "application/x-pkcs7-certificates");
            tempMimeTypes.Add("spf", "application/vnd.yamaha.smaf-phrase");
            tempMimeTypes.Add("spl", "application/x-futuresplash");
            tempMimeTypes.Add("spot", "text/vnd.in3d.spot");
            tempMimeTypes.Add("spp", "application/scvp-vp-response");
            tempMimeTypes.Add("spq", "application/scvp-vp-request");
            tempMimeTypes.Add("spx", "audio/ogg");
            tempMimeTypes.Add("src", "application/x-wais-source");
            tempMimeTypes.Add("sru", "application/sru+xml");
            tempMimeTypes.Add("srx", "application/sparql-results+xml");
            tempMimeTypes.Add("sse", "application/vnd.kodak-descriptor");
            tempMimeTypes.Add("ssf", "application/vnd.epson.ssf");
            tempMimeTypes.Add("ssml", "application/ssml+xml");
            tempMimeTypes.Add("st", "application/vnd.sailingtracker.track");
            tempMimeTypes.Add("stc", "application/vnd.sun.xml.calc.template");
            tempMimeTypes.Add("std", "application/vnd.sun.xml.draw.template");
            tempMimeTypes.Add("stf", "application/vnd.wt.stf");
            tempMimeTypes.Add("sti", "application/vnd.sun.xml.impress.template");
            tempMimeTypes.Add("stk", "application/hyperstudio");
            tempMimeTypes.Add("stl", "application/vnd.ms-pki.stl");
            tempMimeTypes.Add("str", "application/vnd.pg.format");
            tempMimeTypes.Add("stw", "application/vnd.sun.xml.writer.template");
            tempMimeTypes.Add("sub", "image/vnd.dvb.subtitle");
            tempMimeTypes.Add("sus", "application/vnd.sus-calendar");
            tempMimeTypes.Add("susp", "application/vnd.sus-calendar");
            tempMimeTypes.Add("sv4cpio", "application/x-sv4cpio");
            tempMimeTypes.Add("sv4crc", "application/x-sv4crc");
            tempMimeTypes.Add("svc", "application/vnd.dvb.service");
            tempMimeTypes.Add("svd", "application/vnd.svd");
            // svg and svgz share image/svg+xml. The compressed form keeps the same type, so the
            // type does not show whether the bytes are gzip-compressed.
            tempMimeTypes.Add("svg", "image/svg+xml");
            tempMimeTypes.Add("svgz", "image/svg+xml");
            tempMimeTypes.Add("swa", "application/x-director");
            tempMimeTypes.Add("swf", "application/x-shockwave-flash");
            tempMimeTypes.Add("swi", "application/vnd.aristanetworks.swi");
            tempMimeTypes.Add("sxc", "application/vnd.sun.xml.calc");
            tempMimeTypes.Add("sxd", "application/vnd.sun.xml.draw");
            tempMimeTypes.Add("sxg", "application/vnd.sun.xml.writer.global");
            tempMimeTypes.Add("sxi", "application/vnd.sun.xml.impress");
            tempMimeTypes.Add("sxm", "application/vnd.sun.xml.math");
            tempMimeTypes.Add("sxw", "application/vnd.sun.xml.writer");
            tempMimeTypes.Add("t", "text/troff");
            tempMimeTypes.Add("tao", "application/vnd.tao.intent-module-archive");
            // tar, gtar and ustar map to three separate x- types.
            tempMimeTypes.Add("tar", "application/x-tar");
            tempMimeTypes.Add("tcap", "application/vnd.3gpp2.tcap");
            tempMimeTypes.Add("tcl", "application/x-tcl");
            tempMimeTypes.Add("teacher", "application/vnd.smart.teacher");
            tempMimeTypes.Add("tei", "application/tei+xml");
            tempMimeTypes.Add("teicorpus", "application/tei+xml");
            tempMimeTypes.Add("tex", "application/x-tex");
            tempMimeTypes.Add("texi", "application/x-texinfo");
            tempMimeTypes.Add("texinfo", "application/x-texinfo");
            tempMimeTypes.Add("text", "text/plain");
            tempMimeTypes.Add("tfi", "application/thraud+xml");
            tempMimeTypes.Add("tfm", "application/x-tex-tfm");
            tempMimeTypes.Add("thmx", "application/vnd.ms-officetheme");
            // tif and tiff share image/tiff.
            tempMimeTypes.Add("tif", "image/tiff");
            tempMimeTypes.Add("tiff", "image/tiff");
            tempMimeTypes.Add("tmo", "application/vnd.tmobile-livetv");
            tempMimeTypes.Add("torrent", "application/x-bittorrent");
            tempMimeTypes.Add("tpl", "application/vnd.groove-tool-template");
            tempMimeTypes.Add("tpt", "application/vnd.trid.tpt");
            tempMimeTypes.Add("tr", "text/troff");
            tempMimeTypes.Add("tra", "application/vnd.trueapp");
            tempMimeTypes.Add("trm", "application/x-msterminal");
            tempMimeTypes.Add("tsd", "application/timestamped-data");
            tempMimeTypes.Add("tsv", "text/tab-separated-values");
            tempMimeTypes.Add("ttc", "application/x-font-ttf");
            tempMimeTypes.Add("ttf", "application/x-font-ttf");
            tempMimeTypes.Add("ttl", "text/turtle");
            tempMimeTypes.Add("twd", "application/vnd.simtech-mindmapper");
            tempMimeTypes.Add("twds", "application/vnd.simtech-mindmapper");
            tempMimeTypes.Add("txd", "application/vnd.genomatix.tuxedo");
            tempMimeTypes.Add("txf", "application/vnd.mobius.txf");
            tempMimeTypes.Add("txt", "text/plain");
            tempMimeTypes.Add("u32", "application/x-authorware-bin");
            tempMimeTypes.Add("udeb", "application/x-debian-package");
            tempMimeTypes.Add("ufd", "application/vnd.ufdl");
            tempMimeTypes.Add("ufdl", "application/vnd.ufdl");
            tempMimeTypes.Add("umj", "application/vnd.umajin");
            tempMimeTypes.Add("unityweb", "application/vnd.unity");
            tempMimeTypes.Add("uoml", "application/vnd.uoml+xml");
            // uri, uris and urls all give text/uri-list.
            tempMimeTypes.Add("uri", "text/uri-list");
            tempMimeTypes.Add("uris", "text/uri-list");
            tempMimeTypes.Add("urls", "text/uri-list");
            tempMimeTypes.Add("ustar", "application/x-ustar");
            tempMimeTypes.Add("utz", "application/vnd.uiq.theme");
            tempMimeTypes.Add("uu", "text/x-uuencode");
            // The DECE entries come in pairs: each uv key has a uvv twin with the same value, such
            // as uva and uvva or uvu and uvvu, and uvx and uvvx close the family.
            tempMimeTypes.Add("uva", "audio/vnd.dece.audio");
            tempMimeTypes.Add("uvd", "application/vnd.dece.data");
            tempMimeTypes.Add("uvf", "application/vnd.dece.data");
            tempMimeTypes.Add("uvg", "image/vnd.dece.graphic");
            tempMimeTypes.Add("uvh", "video/vnd.dece.hd");
            tempMimeTypes.Add("uvi", "image/vnd.dece.graphic");
            tempMimeTypes.Add("uvm", "video/vnd.dece.mobile");
            tempMimeTypes.Add("uvp", "video/vnd.dece.pd");
            tempMimeTypes.Add("uvs", "video/vnd.dece.sd");
            tempMimeTypes.Add("uvt", "application/vnd.dece.ttml+xml");
            tempMimeTypes.Add("uvu", "video/vnd.uvvu.mp4");
            tempMimeTypes.Add("uvv", "video/vnd.dece.video");
            tempMimeTypes.Add("uvva", "audio/vnd.dece.audio");
            tempMimeTypes.Add("uvvd", "application/vnd.dece.data");
            tempMimeTypes.Add("uvvf", "application/vnd.dece.data");
            tempMimeTypes.Add("uvvg", "image/vnd.dece.graphic");
            tempMimeTypes.Add("uvvh", "video/vnd.dece.hd");
            tempMimeTypes.Add("uvvi", "image/vnd.dece.graphic");
            tempMimeTypes.Add("uvvm", "video/vnd.dece.mobile");
            tempMimeTypes.Add("uvvp", "video/vnd.dece.pd");
            tempMimeTypes.Add("uvvs", "video/vnd.dece.sd");
            tempMimeTypes.Add("uvvt", "application/vnd.dece.ttml+xml");
            tempMimeTypes.Add("uvvu", "video/vnd.uvvu.mp4");
            tempMimeTypes.Add("uvvv", "video/vnd.dece.video");
            tempMimeTypes.Add("uvvx", "application/vnd.dece.unspecified");
            tempMimeTypes.Add("uvx", "application/vnd.dece.unspecified");
            tempMimeTypes.Add("vcd", "application/x-cdlink");
            tempMimeTypes.Add("vcf", "text/x-vcard");
            tempMimeTypes.Add("vcg", "application/vnd.groove-vcard");
            tempMimeTypes.Add("vcs", "text/x-vcalendar");
            tempMimeTypes.Add("vcx", "application/vnd.vcx");
            tempMimeTypes.Add("vis", "application/vnd.visionary");
            tempMimeTypes.Add("viv", "video/vnd.vivo");
            tempMimeTypes.Add("vor", "application/vnd.stardivision.writer");
            tempMimeTypes.Add("vox", "application/x-authorware-bin");
            tempMimeTypes.Add("vrml", "model/vrml");
            // vsd, vss, vst and vsw share application/vnd.visio.
            tempMimeTypes.Add("vsd", "application/vnd.visio");
            tempMimeTypes.Add("vsf", "application/vnd.vsf");
            tempMimeTypes.Add("vss", "application/vnd.visio");
            tempMimeTypes.Add("vst", "application/vnd.visio");
            tempMimeTypes.Add("vsw", "application/vnd.visio");
            tempMimeTypes.Add("vtu", "model/vnd.vtu");
            tempMimeTypes.Add("vxml", "application/voicexml+xml");
            tempMimeTypes.Add("w3d", "application/x-director");
            tempMimeTypes.Add("wad", "application/x-doom");
            tempMimeTypes.Add("wav", "audio/x-wav");
            tempMimeTypes.Add("wax", "audio/x-ms-wax");
            tempMimeTypes.Add("wbmp", "image/vnd.wap.wbmp");
            tempMimeTypes.Add("wbs", "application/vnd.criticaltools.wbs+xml");
            tempMimeTypes.Add("wbxml", "application/vnd.wap.wbxml");
            tempMimeTypes.Add("wcm", "application/vnd.ms-works");
            tempMimeTypes.Add("wdb", "application/vnd.ms-works");
            // weba gives audio/webm and webm gives video/webm, so in this table only the extension
            // separates the audio-only form from video.
            tempMimeTypes.Add("weba", "audio/webm");
            tempMimeTypes.Add("webm", "video/webm");
            tempMimeTypes.Add("webp", "image/webp");
            tempMimeTypes.Add("wg", "application/vnd.pmi.widget");
            tempMimeTypes.Add("wgt", "application/widget");
            // wcm, wdb, wks and wps share application/vnd.ms-works.
            tempMimeTypes.Add("wks", "application/vnd.ms-works");
            tempMimeTypes.Add("wm", "video/x-ms-wm");
            tempMimeTypes.Add("wma", "audio/x-ms-wma");
            tempMimeTypes.Add("wmd", "application/x-ms-wmd");
            tempMimeTypes.Add("wmf", "application/x-msmetafile");
            tempMimeTypes.Add("wml", "text/vnd.wap.wml");
            tempMimeTypes.Add("wmlc", "application/vnd.wap.wmlc");
            tempMimeTypes.Add("wmls", "text/vnd.wap.wmlscript");
            tempMimeTypes.Add("wmlsc", "application/vnd.wap.wmlscriptc");
            tempMimeTypes.Add("wmv", "video/x-ms-wmv");
            tempMimeTypes.Add("wmx", "video/x-ms-wmx");
            tempMimeTypes.Add("wmz", "application/x-ms-wmz");
            tempMimeTypes.Add("woff", "application/x-font-woff");
            tempMimeTypes.Add("wpd", "application/vnd.wordperfect");
            tempMimeTypes.Add("wpl", "application/vnd.ms-wpl");
            tempMimeTypes.Add("wps", "application/vnd.ms-works");
            tempMimeTypes.Add("wqd", "application/vnd.wqd");
            tempMimeTypes.Add("wri", "application/x-mswrite");
            tempMimeTypes.Add("wrl", "model/vrml");
            tempMimeTypes.Add("wsdl", "application/wsdl+xml");
            tempMimeTypes.Add("wspolicy", "application/wspolicy+xml");
            tempMimeTypes.Add("wtb", "application/vnd.webturbo");
            tempMimeTypes.Add("wvx", "video/x-ms-wvx");
            tempMimeTypes.Add("x32", "application/x-authorware-bin");
            tempMimeTypes.Add("x3d", "application/vnd.hzn-3d-crossword");
            tempMimeTypes.Add("xap", "application/x-silverlight-app");
            tempMimeTypes.Add("xar", "application/vnd.xara");
            tempMimeTypes.Add("xbap", "application/x-ms-xbap");
            tempMimeTypes.Add("xbd", "application/vnd.fujixerox.docuworks.binder");
            tempMimeTypes.Add("xbm", "image/x-xbitmap");
            tempMimeTypes.Add("xdf", "application/xcap-diff+xml");
            tempMimeTypes.Add("xdm", "application/vnd.syncml.dm+xml");
            tempMimeTypes.Add("xdp", "application/vnd.adobe.xdp+xml");
            tempMimeTypes.Add("xdssc", "application/dssc+xml");
            tempMimeTypes.Add("xdw", "application/vnd.fujixerox.docuworks");
            tempMimeTypes.Add("xenc", "application/xenc+xml");
            tempMimeTypes.Add("xer", "application/patch-ops-error+xml");
            tempMimeTypes.Add("xfdf", "application/vnd.adobe.xfdf");
            tempMimeTypes.Add("xfdl", "application/vnd.xfdl");
            tempMimeTypes.Add("xht", "application/xhtml+xml");
            tempMimeTypes.Add("xhtml", "application/xhtml+xml");
            tempMimeTypes.Add("xhvml", "application/xv+xml");
            tempMimeTypes.Add("xif", "image/vnd.xiff");
            // xla, xlc, xlm, xls, xlt and xlw share application/vnd.ms-excel. The binary,
            // macro-enabled and Open XML forms each have their own type.
            tempMimeTypes.Add("xla", "application/vnd.ms-excel");
            tempMimeTypes.Add("xlam", "application/vnd.ms-excel.addin.macroenabled.12");
            tempMimeTypes.Add("xlc", "application/vnd.ms-excel");
            tempMimeTypes.Add("xlm", "application/vnd.ms-excel");
            tempMimeTypes.Add("xls", "application/vnd.ms-excel");
            tempMimeTypes.Add("xlsb", "application/vnd.ms-excel.sheet.binary.macroenabled.12");
            tempMimeTypes.Add("xlsm", "application/vnd.ms-excel.sheet.macroenabled.12");
            tempMimeTypes.Add("xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
            tempMimeTypes.Add("xlt", "application/vnd.ms-excel");
            tempMimeTypes.Add("xltm", "application/vnd.ms-excel.template.macroenabled.12");
            tempMimeTypes.Add("xltx", "application/vnd.openxmlformats-officedocument.spreadsheetml.template");
            tempMimeTypes.Add("xlw", "application/vnd.ms-excel");
            // xml and xsl both give application/xml, while xslt gets application/xslt+xml, so xsl
            // and xslt map to different values.
            tempMimeTypes.Add("xml", "application/xml");
            tempMimeTypes.Add("xo", "application/vnd.olpc-sugar");
            tempMimeTypes.Add("xop", "application/xop+xml");
            tempMimeTypes.Add("xpi", "application/x-xpinstall");
            tempMimeTypes.Add("xpm", "image/x-xpixmap");
            tempMimeTypes.Add("xpr", "application/vnd.is-xpr");
            tempMimeTypes.Add("xps", "application/vnd.ms-xpsdocument");
            tempMimeTypes.Add("xpw", "application/vnd.intercon.formnet");
            tempMimeTypes.Add("xpx", "application/vnd.intercon.formnet");
            tempMimeTypes.Add("xsl", "application/xml");
            tempMimeTypes.Add("xslt", "application/xslt+xml");
            tempMimeTypes.Add("xsm", "application/vnd.syncml+xml");
            tempMimeTypes.Add("xspf", "application/xspf+xml");
            tempMimeTypes.Add("xul", "application/vnd.mozilla.xul+xml");
            // mxml, xhvml, xvm and xvml all map to application/xv+xml.
            tempMimeTypes.Add("xvm", "application/xv+xml");
            tempMimeTypes.Add("xvml", "application/xv+xml");
            tempMimeTypes.Add("xwd", "image/x-xwindowdump");
            tempMimeTypes.Add("xyz", "chemical/x-xyz");
            tempMimeTypes.Add("yang", "application/yang");
            tempMimeTypes.Add("yin", "application/yin+xml");
            tempMimeTypes.Add("zaz", "application/vnd.zzazz.deck+xml");
            // zip is application/zip. Other archive formats, such as 7z, rar, ace, cab, tar and
            // jar, each carry their own type, so archive detection cannot test for this one value.
            tempMimeTypes.Add("zip", "application/zip");
            tempMimeTypes.Add("zir", "application/vnd.zul");
            tempMimeTypes.Add("zirz", "application/vnd.zul");
            // This is the last Add in the constructor. A key added after the assignment below
            // would go into the shared table that readers may already be using, so new entries
            // belong in this block.
            tempMimeTypes.Add("zmm", "application/vnd.handheld-entertainment+xml");
            // The field is set only after every Add has succeeded, so it never holds a half-filled
            // table. Dictionary allows any number of concurrent readers only while no thread
            // writes, so any later change to this shared table would need a lock around both reads
            // and writes.
            MimeTypes = tempMimeTypes;

            // The index equals the value: [0] is "00", [7] is "07", [42] is "42" and [150] is
            // "150", because the "00" format pads to at least two digits and never cuts digits
            // off. Valid indexes are 0 to 199; 200 or any negative index throws
            // IndexOutOfRangeException, so any wider range has to be checked before lookup.
            string[] tempNumbers = new string[200];
            // The bound comes from tempNumbers.Length, so the loop always fills exactly the
            // allocated slots. Changing the array size to 1000 would fill indexes up to 999 with
            // no other change here; from 100 on, each string has three digits.
            for (int index = 0; index < tempNumbers.Length; index++)
            {
                // InvariantCulture makes the result independent of the current thread's culture.
                // Each string is built once here, so a lookup later returns a cached string
                // instead of formatting a new one.
                tempNumbers[index] = index.ToString("00", CultureInfo.InvariantCulture);
            }
            // The field is readonly, but the array elements are not. Writing to an element would
            // change it for every reader of this shared table.
            TwoDigitNumbers = tempNumbers;

            // The platform is queried once, so the flag stays fixed for the life of the AppDomain.
            PlatformID platform = Environment.OSVersion.Platform;
            // Working in a local lets the readonly field get one final value after the switch,
            // instead of being written inside a case section.
            bool tempIsUnixPlatform = false;
            // The switch has no default label. When no case matches, control goes on after the
            // switch and the local keeps its starting value.
            switch (platform)
            {
                // MacOSX and Unix both set the flag. Every other PlatformID value, such as Win32NT
                // or WinCE, falls through and leaves it false.
                case PlatformID.MacOSX:
                // MacOSX and Unix are stacked labels on one section, which C# allows because the
                // first label has no statements of its own. A runtime that reports macOS under
                // either value reaches the assignment below.
                case PlatformID.Unix:
                    tempIsUnixPlatform = true;
                    // C# requires a switch section to end with break, return, goto or throw, so
                    // control can never run on by accident into a case added later.
                    break;
            }
            // IsUnixPlatform is static readonly, so outside a field initializer only this static
            // constructor can assign it. Later code can read it but cannot change it.
            IsUnixPlatform = tempIsUnixPlatform;
            // A zero-length array has no elements that could be overwritten, so one instance can
            // be handed to every caller that needs an empty string array. Because it is assigned
            // last, code running inside this constructor would still see null here.
            EmptyStrings = new string[0];
        }
        #endregion
    }
}
