/*
 * Turning off warning 1591, which reports public members without XML documentation comments, keeps
 * the build quiet for these bare declarations until the matching restore at the end. Managed code
 * reaches exported native functions through these declarations, one static extern method per
 * export. The wrapper types and the rest of the partial NativeMethods class use them to create,
 * query, change and release native objects by pointer. Native objects come back as IntPtr from the
 * new_ and factory calls, go back in as HandleRef so the owning wrapper stays reachable for the
 * length of each call, and are released by the matching delete_ or release call. Managed listener,
 * handler and surface classes pass delegates to the director_connect entry points, which is how
 * native code calls back into managed code. Strings, URIs, rectangles and other structs are
 * converted at the boundary by the marshaling attributes on each parameter or return value.
 */
#pragma warning disable 1591

using System;
using System.Runtime.InteropServices;

namespace Awesomium.Core
{
    internal partial class NativeMethods
    {
		/// <summary>
		/// Protected static helpers shared by every part of this partial class and by any class
		/// that derives from it. Because they are static, one value serves all callers in the
		/// application domain, so assigning a new helper replaces it for every caller at once. Code
		/// that reads them should expect null until something has assigned them.
		/// </summary>
		protected static AweExceptionHelper ExceptionHelper;
		/// <summary>
		/// A separate field from WStringHelper, so each of the two string helpers can be assigned
		/// and replaced on its own without touching the other.
		/// </summary>
		protected static AweStringHelper StringHelper;
		protected static AweWStringHelper WStringHelper;

		/// <summary>
		/// Three constructors for the native URL object, each bound to its own export. The numeric
		/// suffix, not C# overload resolution, picks the native function: _0 takes nothing, _1
		/// takes a managed string, and _2 takes a HandleRef to another native object. Each returns
		/// a raw IntPtr that nothing here tracks, so the caller has to wrap it at once and pass
		/// that wrapper to delete_WebURL exactly once when done. No CallingConvention is named, so
		/// the platform default applies, which is StdCall on 32-bit Windows.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_WebURL_0")]
		public static extern IntPtr new_WebURL_0();

		/// <summary>
		/// The string is marshaled as a null-terminated UTF-16 pointer that is valid only for the
		/// duration of the call; native code that wants to keep the text has to copy it before
		/// returning. A null managed string arrives as a null pointer, not as an empty one.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_WebURL_1")]
		public static extern IntPtr new_WebURL_1([MarshalAs(UnmanagedType.LPWStr)]string jarg1);

		/// <summary>
		/// Because the argument is a HandleRef, the wrapper it names cannot be collected while the
		/// native constructor reads from it, even if the caller holds no other reference after the
		/// call starts.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_WebURL_2")]
		public static extern IntPtr new_WebURL_2(HandleRef jarg1);

		/// <summary>
		/// Releases a URL that one of the three constructors created. Passing a HandleRef keeps the
		/// wrapper reachable until the release finishes, which matters when this call runs from a
		/// Dispose or finalizer path. The same pointer must not be passed to any WebURL_ function
		/// after this call returns.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_delete_WebURL")]
		public static extern void delete_WebURL(HandleRef jarg1);

		/// <summary>
		/// Without a MarshalAs on the return value, bool is read as a 4-byte Win32 BOOL, so any
		/// nonzero 32-bit result becomes true and only zero becomes false. The same rule applies to
		/// every bool return in this class except IsChildProcessPosix, which asks for a one-byte
		/// result.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebURL_IsValid")]
		public static extern bool WebURL_IsValid(HandleRef jarg1);

		/// <summary>
		/// A separate export from WebURL_IsValid, so each check costs its own transition into
		/// native code; a caller that needs both makes two calls.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebURL_IsEmpty")]
		public static extern bool WebURL_IsEmpty(HandleRef jarg1);

		/// <summary>
		/// The accessors from here down to WebURL_filename each return a fresh managed string. With
		/// LPWStr on the return, the interop marshaler copies the UTF-16 text into a new string and
		/// then frees the returned pointer with CoTaskMemFree. The export must therefore return
		/// memory from CoTaskMemAlloc rather than a pointer into the URL object. A null pointer
		/// comes back as a null string, so callers should check for null as well as for empty.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebURL_spec")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebURL_spec(HandleRef jarg1);

		/// <summary>
		/// Every call re-reads the part from the native object and allocates a new managed string,
		/// so a caller that reads the scheme many times in a loop should keep the result in a
		/// local.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebURL_scheme")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebURL_scheme(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebURL_username")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebURL_username(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebURL_password")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebURL_password(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebURL_host")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebURL_host(HandleRef jarg1);

		/// <summary>
		/// The port comes back as text like the other parts rather than as a number, so a value
		/// such as "8080" has to be parsed by the caller. A URL with no port may give back an empty
		/// string or null, and the parse has to allow for both.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebURL_port")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebURL_port(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebURL_path")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebURL_path(HandleRef jarg1);

		/// <summary>
		/// The query part arrives as one string; splitting it into names and values is left to the
		/// caller.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebURL_query")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebURL_query(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebURL_anchor")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebURL_anchor(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebURL_filename")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebURL_filename(HandleRef jarg1);

		/// <summary>
		/// Constructors for the native string array. _0 takes nothing, _1 takes one unsigned value,
		/// and _2 takes a HandleRef to another native object. All return a raw IntPtr that has to
		/// be wrapped and later released through delete_WebStringArray.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_WebStringArray_0")]
		public static extern IntPtr new_WebStringArray_0();

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_WebStringArray_1")]
		public static extern IntPtr new_WebStringArray_1(uint jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_WebStringArray_2")]
		public static extern IntPtr new_WebStringArray_2(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_delete_WebStringArray")]
		public static extern void delete_WebStringArray(HandleRef jarg1);

		/// <summary>
		/// The size and the index taken by WebStringArray_At_0 are both uint. A loop written as i
		/// &lt;= size - 1 never ends for an empty array: with size 0, size - 1 wraps in the default
		/// unchecked context to 4294967295. Writing the loop as i &lt; size avoids this.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebStringArray_size")]
		public static extern uint WebStringArray_size(HandleRef jarg1);

		/// <summary>
		/// Nothing here checks the uint index against WebStringArray_size; the caller must keep
		/// index &lt; size before calling. The element comes back as a new managed string whose
		/// native buffer the marshaler frees with CoTaskMemFree after copying it.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebStringArray_At_0")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebStringArray_At_0(HandleRef jarg1, uint jarg2);

		/// <summary>
		/// The pushed string is marshaled as UTF-16 for the call only, so the array has to keep its
		/// own copy of the text. The managed string is left unchanged by the call.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebStringArray_Push")]
		public static extern void WebStringArray_Push(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		/// <summary>
		/// Creates a native menu item with no arguments; every field is then written and read
		/// through the _set/_get pairs below, one native call per field.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_WebMenuItem")]
		public static extern IntPtr new_WebMenuItem();

		/// <summary>
		/// The item type crosses as a plain int, so the managed enum it comes from must use the
		/// same numeric values as the native type. Casting a number that is not a defined enum
		/// member passes it through unchecked.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebMenuItem_type_set")]
		public static extern void WebMenuItem_type_set(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebMenuItem_type_get")]
		public static extern int WebMenuItem_type_get(HandleRef jarg1);

		/// <summary>
		/// Label and tooltip setters take UTF-16 strings valid only during the call, and the
		/// getters return copies that the marshaler frees on the native side after copying.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebMenuItem_label_set")]
		public static extern void WebMenuItem_label_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebMenuItem_label_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebMenuItem_label_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebMenuItem_tooltip_set")]
		public static extern void WebMenuItem_tooltip_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebMenuItem_tooltip_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebMenuItem_tooltip_get(HandleRef jarg1);

		/// <summary>
		/// The action is an unsigned 32-bit value. A negative int cast to uint in the default
		/// unchecked context wraps, so -1 arrives as 4294967295.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebMenuItem_action_set")]
		public static extern void WebMenuItem_action_set(HandleRef jarg1, uint jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebMenuItem_action_get")]
		public static extern uint WebMenuItem_action_get(HandleRef jarg1);

		/// <summary>
		/// Each bool argument is marshaled as a 4-byte BOOL, true as 1 and false as 0, which the
		/// native export has to read as a 32-bit value.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebMenuItem_right_to_left_set")]
		public static extern void WebMenuItem_right_to_left_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebMenuItem_right_to_left_get")]
		public static extern bool WebMenuItem_right_to_left_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebMenuItem_has_directional_override_set")]
		public static extern void WebMenuItem_has_directional_override_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebMenuItem_has_directional_override_get")]
		public static extern bool WebMenuItem_has_directional_override_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebMenuItem_enabled_set")]
		public static extern void WebMenuItem_enabled_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebMenuItem_enabled_get")]
		public static extern bool WebMenuItem_enabled_get(HandleRef jarg1);

		/// <summary>
		/// WebMenuItem__checked_set and WebMenuItem__checked_get bind different exports from
		/// WebMenuItem_checked_set and WebMenuItem_checked_get further down. The names differ only
		/// by the extra underscore and the signatures are identical, so the compiler cannot catch a
		/// call to the wrong pair.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebMenuItem__checked_set")]
		public static extern void WebMenuItem__checked_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebMenuItem__checked_get")]
		public static extern bool WebMenuItem__checked_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebMenuItem_checked_set")]
		public static extern void WebMenuItem_checked_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebMenuItem_checked_get")]
		public static extern bool WebMenuItem_checked_get(HandleRef jarg1);

		/// <summary>
		/// Releases an item made by new_WebMenuItem. After this call the same pointer must not
		/// reach any other WebMenuItem_ function.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_delete_WebMenuItem")]
		public static extern void delete_WebMenuItem(HandleRef jarg1);

		/// <summary>
		/// Constructors for the native menu item array, numbered the same way as the WebStringArray
		/// constructors: no argument, one uint, or a HandleRef to another native object.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_WebMenuItemArray_0")]
		public static extern IntPtr new_WebMenuItemArray_0();

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_WebMenuItemArray_1")]
		public static extern IntPtr new_WebMenuItemArray_1(uint jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_WebMenuItemArray_2")]
		public static extern IntPtr new_WebMenuItemArray_2(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_delete_WebMenuItemArray")]
		public static extern void delete_WebMenuItemArray(HandleRef jarg1);

		/// <summary>
		/// Returns the element count as uint. The same unsigned loop rule as for
		/// WebStringArray_size applies to indices passed to WebMenuItemArray_At_0.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebMenuItemArray_size")]
		public static extern uint WebMenuItemArray_size(HandleRef jarg1);

		/// <summary>
		/// Unlike WebStringArray_At_0, which copies text into a managed string, this returns a raw
		/// pointer. The declaration carries no ownership information, so a wrapper built around the
		/// result must follow the native side's rule on whether the caller or the array releases
		/// it.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebMenuItemArray_At_0")]
		public static extern IntPtr WebMenuItemArray_At_0(HandleRef jarg1, uint jarg2);

		/// <summary>
		/// The item is passed as a bare IntPtr rather than a HandleRef. Nothing keeps its managed
		/// wrapper reachable during the call, so the caller must hold the wrapper, for example with
		/// GC.KeepAlive after the call, until this returns.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebMenuItemArray_Push")]
		public static extern void WebMenuItemArray_Push(HandleRef jarg1, IntPtr jarg2);

		/// <summary>
		/// Two constructors for the native keyboard event. _0 takes nothing. _1 takes one uint and
		/// two IntPtr values that cross unchanged as pointer-sized integers, so they are 32 bits
		/// wide in a 32-bit process and 64 bits wide in a 64-bit one.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_WebKeyboardEvent_0")]
		public static extern IntPtr new_WebKeyboardEvent_0();

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_WebKeyboardEvent_1")]
		public static extern IntPtr new_WebKeyboardEvent_1(uint jarg1, IntPtr jarg2, IntPtr jarg3);

		/// <summary>
		/// The event type, modifiers and both key codes below are all plain int fields, each read
		/// or written with its own native call; combining several modifier values into one int is
		/// done by the caller before the set call.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebKeyboardEvent_type_set")]
		public static extern void WebKeyboardEvent_type_set(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebKeyboardEvent_type_get")]
		public static extern int WebKeyboardEvent_type_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebKeyboardEvent_modifiers_set")]
		public static extern void WebKeyboardEvent_modifiers_set(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebKeyboardEvent_modifiers_get")]
		public static extern int WebKeyboardEvent_modifiers_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebKeyboardEvent_virtual_key_code_set")]
		public static extern void WebKeyboardEvent_virtual_key_code_set(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebKeyboardEvent_virtual_key_code_get")]
		public static extern int WebKeyboardEvent_virtual_key_code_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebKeyboardEvent_native_key_code_set")]
		public static extern void WebKeyboardEvent_native_key_code_set(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebKeyboardEvent_native_key_code_get")]
		public static extern int WebKeyboardEvent_native_key_code_get(HandleRef jarg1);

		/// <summary>
		/// This setter and its getter carry no MarshalAs, and DllImport defaults to the ANSI
		/// character set. The text therefore crosses as a char* in the current code page, and
		/// characters that page cannot hold are replaced during conversion. The getter's returned
		/// buffer is freed by the marshaler with CoTaskMemFree after copying, as with the UTF-16
		/// getters.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebKeyboardEvent_key_identifier_set")]
		public static extern void WebKeyboardEvent_key_identifier_set(HandleRef jarg1, string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebKeyboardEvent_key_identifier_get")]
		public static extern string WebKeyboardEvent_key_identifier_get(HandleRef jarg1);

		/// <summary>
		/// Unlike key_identifier, the text and unmodified_text fields cross as UTF-16, so any
		/// character a managed string holds reaches native code unchanged.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebKeyboardEvent_text_set")]
		public static extern void WebKeyboardEvent_text_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebKeyboardEvent_text_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebKeyboardEvent_text_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebKeyboardEvent_unmodified_text_set")]
		public static extern void WebKeyboardEvent_unmodified_text_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebKeyboardEvent_unmodified_text_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebKeyboardEvent_unmodified_text_get(HandleRef jarg1);

		/// <summary>
		/// The system-key flag is a 4-byte BOOL both ways, like the other bool fields in this
		/// class.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebKeyboardEvent_is_system_key_set")]
		public static extern void WebKeyboardEvent_is_system_key_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebKeyboardEvent_is_system_key_get")]
		public static extern bool WebKeyboardEvent_is_system_key_get(HandleRef jarg1);

		/// <summary>
		/// Releases an event made by either WebKeyboardEvent constructor; the event must not be
		/// passed to WebView_InjectKeyboardEvent or any other call after this.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_delete_WebKeyboardEvent")]
		public static extern void delete_WebKeyboardEvent(HandleRef jarg1);

		/// <summary>
		/// The result text comes back through the StringBuilder argument rather than as a return
		/// value, which is passed by reference. No MarshalAs or CharSet is given, so the text uses
		/// the ANSI default.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_GetKeyIdentifierFromVirtualKeyCode")]
		public static extern void GetKeyIdentifierFromVirtualKeyCode(int jarg1, ref System.Text.StringBuilder jarg2);

		/// <summary>
		/// JSValue constructors, one export per argument kind: bool, int, double, UTF-16 string,
		/// then three that each take a HandleRef. Because each binds its own export, calling
		/// new_JSValue_3 with the int 5 widens it to 5.0 and builds a double value rather than an
		/// integer one. Choosing the suffix decides the native type.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_JSValue_0")]
		public static extern IntPtr new_JSValue_0();

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_JSValue_1")]
		public static extern IntPtr new_JSValue_1(bool jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_JSValue_2")]
		public static extern IntPtr new_JSValue_2(int jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_JSValue_3")]
		public static extern IntPtr new_JSValue_3(double jarg1);

		/// <summary>
		/// The string is copied from a UTF-16 buffer valid only during the call, so the native
		/// value has to hold its own copy of the text.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_JSValue_4")]
		public static extern IntPtr new_JSValue_4([MarshalAs(UnmanagedType.LPWStr)]string jarg1);

		/// <summary>
		/// new_JSValue_5, new_JSValue_6 and new_JSValue_7 share the exact same C# signature. Only
		/// the chosen export decides what the HandleRef is read as, so swapping one for another
		/// compiles and runs without warning.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_JSValue_5")]
		public static extern IntPtr new_JSValue_5(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_JSValue_6")]
		public static extern IntPtr new_JSValue_6(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_JSValue_7")]
		public static extern IntPtr new_JSValue_7(HandleRef jarg1);

		/// <summary>
		/// Releases a JSValue made by one of the numbered constructors; the pointer must not reach
		/// any JSValue_ call afterwards.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_delete_JSValue")]
		public static extern void delete_JSValue(HandleRef jarg1);

		/// <summary>
		/// JSValue_Undefined and JSValue_Null take no arguments and return raw pointers. The
		/// declarations do not say whether each call makes a new object or returns a shared one, so
		/// a wrapper must follow the native release rule before calling delete_JSValue on them.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSValue_Undefined")]
		public static extern IntPtr JSValue_Undefined();

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSValue_Null")]
		public static extern IntPtr JSValue_Null();

		/// <summary>
		/// The type tests below are separate exports, so checking several kinds in a row costs one
		/// native transition each. A caller normally picks the matching To- conversion only after
		/// the right test returns true.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSValue_IsBoolean")]
		public static extern bool JSValue_IsBoolean(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSValue_IsInteger")]
		public static extern bool JSValue_IsInteger(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSValue_IsDouble")]
		public static extern bool JSValue_IsDouble(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSValue_IsNumber")]
		public static extern bool JSValue_IsNumber(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSValue_IsString")]
		public static extern bool JSValue_IsString(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSValue_IsArray")]
		public static extern bool JSValue_IsArray(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSValue_IsObject")]
		public static extern bool JSValue_IsObject(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSValue_IsNull")]
		public static extern bool JSValue_IsNull(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSValue_IsUndefined")]
		public static extern bool JSValue_IsUndefined(HandleRef jarg1);

		/// <summary>
		/// Returns a managed copy of the value's text; the marshaler frees the native UTF-16 buffer
		/// with CoTaskMemFree after copying, and a null pointer becomes a null string.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSValue_ToString")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string JSValue_ToString(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSValue_ToInteger")]
		public static extern int JSValue_ToInteger(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSValue_ToDouble")]
		public static extern double JSValue_ToDouble(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSValue_ToBoolean")]
		public static extern bool JSValue_ToBoolean(HandleRef jarg1);

		/// <summary>
		/// ToArray_0 and ToObject_0 return raw pointers. Whether they point into the JSValue or at
		/// new objects is not stated here, so a wrapper must not outlive the JSValue unless the
		/// native side says the result is independent.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSValue_ToArray_0")]
		public static extern IntPtr JSValue_ToArray_0(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSValue_ToObject_0")]
		public static extern IntPtr JSValue_ToObject_0(HandleRef jarg1);

		/// <summary>
		/// JSArray constructors: no argument, one uint, or a HandleRef to another native object.
		/// Each returns a raw pointer that is later released through delete_JSArray.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_JSArray_0")]
		public static extern IntPtr new_JSArray_0();

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_JSArray_1")]
		public static extern IntPtr new_JSArray_1(uint jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_JSArray_2")]
		public static extern IntPtr new_JSArray_2(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_delete_JSArray")]
		public static extern void delete_JSArray(HandleRef jarg1);

		/// <summary>
		/// size and capacity are separate unsigned counts read with separate calls; indices for
		/// JSArray_At_0, JSArray_Insert and JSArray_Erase are uint too, so negative ints must not
		/// be cast into them.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSArray_size")]
		public static extern uint JSArray_size(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSArray_capacity")]
		public static extern uint JSArray_capacity(HandleRef jarg1);

		/// <summary>
		/// The returned element is a raw pointer, and the declaration gives no ownership for it, so
		/// the caller must not release it unless the native side hands ownership over.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSArray_At_0")]
		public static extern IntPtr JSArray_At_0(HandleRef jarg1, uint jarg2);

		/// <summary>
		/// The pushed value goes in as a bare IntPtr, so the managed wrapper that owns it has to
		/// stay reachable until this call returns.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSArray_Push")]
		public static extern void JSArray_Push(HandleRef jarg1, IntPtr jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSArray_Pop")]
		public static extern void JSArray_Pop(HandleRef jarg1);

		/// <summary>
		/// Insert takes the value pointer before the uint position. The two have different types,
		/// so passing them in the wrong order fails to compile rather than misbehaving at run time.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSArray_Insert")]
		public static extern void JSArray_Insert(HandleRef jarg1, IntPtr jarg2, uint jarg3);

		/// <summary>
		/// Erase takes only a uint position; bounds are not checked on the managed side, so the
		/// caller keeps position &lt; JSArray_size.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSArray_Erase")]
		public static extern void JSArray_Erase(HandleRef jarg1, uint jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSArray_Clear")]
		public static extern void JSArray_Clear(HandleRef jarg1);

		/// <summary>
		/// JSObject constructors: _0 with no argument and _1 with a HandleRef to another native
		/// object. Both return raw pointers released through delete_JSObject.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_JSObject_0")]
		public static extern IntPtr new_JSObject_0();

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_JSObject_1")]
		public static extern IntPtr new_JSObject_1(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_delete_JSObject")]
		public static extern void delete_JSObject(HandleRef jarg1);

		/// <summary>
		/// remote_id, ref_count, type and owner are read-only queries with no matching setters,
		/// each one native call. remote_id is unsigned while ref_count and type are signed ints.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSObject_remote_id")]
		public static extern uint JSObject_remote_id(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSObject_ref_count")]
		public static extern int JSObject_ref_count(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSObject_type")]
		public static extern int JSObject_type(HandleRef jarg1);

		/// <summary>
		/// owner returns a raw pointer with no ownership stated, so a wrapper built around it must
		/// not release it.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSObject_owner")]
		public static extern IntPtr JSObject_owner(HandleRef jarg1);

		/// <summary>
		/// GetPropertyNames and GetMethodNames return raw pointers rather than managed arrays, so
		/// the caller has to wrap the result in a type that matches the native layout before
		/// reading any names.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSObject_GetPropertyNames")]
		public static extern IntPtr JSObject_GetPropertyNames(HandleRef jarg1);

		/// <summary>
		/// The property name crosses as UTF-16 valid only for the call; the result is a 4-byte BOOL
		/// read as true for any nonzero value.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSObject_HasProperty")]
		public static extern bool JSObject_HasProperty(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSObject_GetProperty")]
		public static extern IntPtr JSObject_GetProperty(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		/// <summary>
		/// SetProperty and SetPropertyAsync have identical signatures and bind different exports,
		/// so the compiler cannot tell a synchronous call from an asynchronous one; only the chosen
		/// name decides. The value goes in as a bare IntPtr, so its owning wrapper must stay
		/// reachable until the call returns.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSObject_SetProperty")]
		public static extern void JSObject_SetProperty(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2, IntPtr jarg3);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSObject_SetPropertyAsync")]
		public static extern void JSObject_SetPropertyAsync(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2, IntPtr jarg3);

		/// <summary>
		/// Removes a property by UTF-16 name; passing a name that does not exist is left to the
		/// native side to handle.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSObject_RemoveProperty")]
		public static extern void JSObject_RemoveProperty(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSObject_GetMethodNames")]
		public static extern IntPtr JSObject_GetMethodNames(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSObject_HasMethod")]
		public static extern bool JSObject_HasMethod(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		/// <summary>
		/// Invoke and InvokeAsync take the method name and a raw argument pointer. Invoke returns a
		/// pointer to the result, while InvokeAsync returns nothing, so a caller that needs the
		/// result has to use Invoke.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSObject_Invoke")]
		public static extern IntPtr JSObject_Invoke(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2, IntPtr jarg3);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSObject_InvokeAsync")]
		public static extern void JSObject_InvokeAsync(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2, IntPtr jarg3);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSObject_ToString")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string JSObject_ToString(HandleRef jarg1);

		/// <summary>
		/// The bool is marshaled as a 4-byte BOOL alongside the UTF-16 method name.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSObject_SetCustomMethod")]
		public static extern void JSObject_SetCustomMethod(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2, bool jarg3);

		/// <summary>
		/// Reads an int error value from the object as a separate call, so it reflects whatever the
		/// native object holds at the moment of reading rather than being tied to any one earlier
		/// call.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSObject_last_error")]
		public static extern int JSObject_last_error(HandleRef jarg1);

		/// <summary>
		/// These two exports call the native handler's own method directly. The second argument is
		/// a raw pointer and the fifth a raw argument pointer, so the objects behind both must stay
		/// alive until the call returns.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSMethodHandler_OnMethodCall")]
		public static extern void JSMethodHandler_OnMethodCall(HandleRef jarg1, IntPtr jarg2, uint jarg3, [MarshalAs(UnmanagedType.LPWStr)]string jarg4, IntPtr jarg5);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSMethodHandler_OnMethodCallWithReturnValue")]
		public static extern IntPtr JSMethodHandler_OnMethodCallWithReturnValue(HandleRef jarg1, IntPtr jarg2, uint jarg3, [MarshalAs(UnmanagedType.LPWStr)]string jarg4, IntPtr jarg5);

		/// <summary>
		/// Releases a handler made by new_JSMethodHandler; once released, any callbacks connected
		/// to it must no longer be reachable from native code.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_delete_JSMethodHandler")]
		public static extern void delete_JSMethodHandler(HandleRef jarg1);

		/// <summary>
		/// A handler is created here first and connected afterwards, since
		/// JSMethodHandler_director_connect needs the HandleRef of the new object as its first
		/// argument.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_JSMethodHandler")]
		public static extern IntPtr new_JSMethodHandler();

		/// <summary>
		/// Hands two managed delegates to the native handler. Each delegate is turned into a native
		/// function pointer that stays valid only while the delegate itself is alive; the marshaler
		/// keeps it reachable only for this call. The JSMethodHandler instance therefore has to
		/// hold both delegates in fields for as long as native code can call them. Otherwise the
		/// garbage collector may reclaim them, and a later callback would jump to a freed thunk.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_JSMethodHandler_director_connect")]
		public static extern void JSMethodHandler_director_connect(HandleRef jarg1, JSMethodHandler.DelegateJSMethodHandler_0 delegate0, JSMethodHandler.DelegateJSMethodHandler_1 delegate1);

		/// <summary>
		/// File chooser fields, each a _set/_get pair of native calls: mode as int, title and
		/// default file name as UTF-16 strings, and accept types as a raw pointer.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebFileChooserInfo_mode_set")]
		public static extern void WebFileChooserInfo_mode_set(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebFileChooserInfo_mode_get")]
		public static extern int WebFileChooserInfo_mode_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebFileChooserInfo_title_set")]
		public static extern void WebFileChooserInfo_title_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebFileChooserInfo_title_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebFileChooserInfo_title_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebFileChooserInfo_default_file_name_set")]
		public static extern void WebFileChooserInfo_default_file_name_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebFileChooserInfo_default_file_name_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebFileChooserInfo_default_file_name_get(HandleRef jarg1);

		/// <summary>
		/// accept_types crosses as a bare IntPtr both ways. The object passed in must outlive the
		/// native use of it, and the pointer returned by the getter carries no ownership, so it
		/// must not be released by the caller.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebFileChooserInfo_accept_types_set")]
		public static extern void WebFileChooserInfo_accept_types_set(HandleRef jarg1, IntPtr jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebFileChooserInfo_accept_types_get")]
		public static extern IntPtr WebFileChooserInfo_accept_types_get(HandleRef jarg1);

		/// <summary>
		/// Creates and releases the file chooser info object; every pointer from
		/// new_WebFileChooserInfo is given back through delete_WebFileChooserInfo once.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_WebFileChooserInfo")]
		public static extern IntPtr new_WebFileChooserInfo();

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_delete_WebFileChooserInfo")]
		public static extern void delete_WebFileChooserInfo(HandleRef jarg1);

		/// <summary>
		/// The setter copies an AweRect into the call by value, so later changes to the managed
		/// struct do not reach native code. The getter returns a pointer instead, so the rectangle
		/// has to be read from that address, for example with Marshal.PtrToStructure, rather than
		/// arriving as a value.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPopupMenuInfo_bounds_set")]
		public static extern void WebPopupMenuInfo_bounds_set(HandleRef jarg1, [MarshalAs(UnmanagedType.Struct)]AweRect jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPopupMenuInfo_bounds_get")]
		public static extern IntPtr WebPopupMenuInfo_bounds_get(HandleRef jarg1);

		/// <summary>
		/// Item height and selected item are ints, font size a double, and right alignment a 4-byte
		/// BOOL; each is read or written with its own call.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPopupMenuInfo_item_height_set")]
		public static extern void WebPopupMenuInfo_item_height_set(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPopupMenuInfo_item_height_get")]
		public static extern int WebPopupMenuInfo_item_height_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPopupMenuInfo_item_font_size_set")]
		public static extern void WebPopupMenuInfo_item_font_size_set(HandleRef jarg1, double jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPopupMenuInfo_item_font_size_get")]
		public static extern double WebPopupMenuInfo_item_font_size_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPopupMenuInfo_selected_item_set")]
		public static extern void WebPopupMenuInfo_selected_item_set(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPopupMenuInfo_selected_item_get")]
		public static extern int WebPopupMenuInfo_selected_item_get(HandleRef jarg1);

		/// <summary>
		/// The item list crosses as a raw pointer in both directions. The setter does not keep the
		/// managed wrapper alive, so the wrapper must outlive the native use of the list.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPopupMenuInfo_items_set")]
		public static extern void WebPopupMenuInfo_items_set(HandleRef jarg1, IntPtr jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPopupMenuInfo_items_get")]
		public static extern IntPtr WebPopupMenuInfo_items_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPopupMenuInfo_right_aligned_set")]
		public static extern void WebPopupMenuInfo_right_aligned_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPopupMenuInfo_right_aligned_get")]
		public static extern bool WebPopupMenuInfo_right_aligned_get(HandleRef jarg1);

		/// <summary>
		/// Creates and releases the popup menu info object; each pointer from new_WebPopupMenuInfo
		/// must reach delete_WebPopupMenuInfo exactly once.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_WebPopupMenuInfo")]
		public static extern IntPtr new_WebPopupMenuInfo();

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_delete_WebPopupMenuInfo")]
		public static extern void delete_WebPopupMenuInfo(HandleRef jarg1);

		/// <summary>
		/// Position, media type and media state are plain ints; the media values have to match the
		/// native numbering whenever a managed enum is cast to or from them.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebContextMenuInfo_pos_x_set")]
		public static extern void WebContextMenuInfo_pos_x_set(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebContextMenuInfo_pos_x_get")]
		public static extern int WebContextMenuInfo_pos_x_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebContextMenuInfo_pos_y_set")]
		public static extern void WebContextMenuInfo_pos_y_set(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebContextMenuInfo_pos_y_get")]
		public static extern int WebContextMenuInfo_pos_y_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebContextMenuInfo_media_type_set")]
		public static extern void WebContextMenuInfo_media_type_set(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebContextMenuInfo_media_type_get")]
		public static extern int WebContextMenuInfo_media_type_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebContextMenuInfo_media_state_set")]
		public static extern void WebContextMenuInfo_media_state_set(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebContextMenuInfo_media_state_get")]
		public static extern int WebContextMenuInfo_media_state_get(HandleRef jarg1);

		/// <summary>
		/// URLs in this group go through WebURLMarshaler, which turns a System.Uri into a native
		/// URL pointer on the way in and back into a Uri on the way out. The MarshalCookie text is
		/// handed to WebURLMarshaler.GetInstance as its only argument, so the marshaler can use it
		/// to decide how the native object is handled.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebContextMenuInfo_link_url_set")]
		public static extern void WebContextMenuInfo_link_url_set(HandleRef jarg1, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]System.Uri jarg2);

		/// <summary>
		/// On return the custom marshaler builds a new System.Uri from the native URL; the same
		/// cookie is used as on the setter, so both directions get the same marshaler treatment.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebContextMenuInfo_link_url_get")]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]
		public static extern System.Uri WebContextMenuInfo_link_url_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebContextMenuInfo_src_url_set")]
		public static extern void WebContextMenuInfo_src_url_set(HandleRef jarg1, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]System.Uri jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebContextMenuInfo_src_url_get")]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]
		public static extern System.Uri WebContextMenuInfo_src_url_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebContextMenuInfo_page_url_set")]
		public static extern void WebContextMenuInfo_page_url_set(HandleRef jarg1, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]System.Uri jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebContextMenuInfo_page_url_get")]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]
		public static extern System.Uri WebContextMenuInfo_page_url_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebContextMenuInfo_frame_url_set")]
		public static extern void WebContextMenuInfo_frame_url_set(HandleRef jarg1, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]System.Uri jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebContextMenuInfo_frame_url_get")]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]
		public static extern System.Uri WebContextMenuInfo_frame_url_get(HandleRef jarg1);

		/// <summary>
		/// The frame id is a signed 64-bit value, so an id such as 3000000000 crosses intact.
		/// Storing it in an int on the managed side would wrap it to a negative number.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebContextMenuInfo_frame_id_set")]
		public static extern void WebContextMenuInfo_frame_id_set(HandleRef jarg1, Int64 jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebContextMenuInfo_frame_id_get")]
		public static extern Int64 WebContextMenuInfo_frame_id_get(HandleRef jarg1);

		/// <summary>
		/// Selection text crosses as UTF-16 in both directions; the getter's buffer is freed by the
		/// marshaler with CoTaskMemFree after copying.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebContextMenuInfo_selection_text_set")]
		public static extern void WebContextMenuInfo_selection_text_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebContextMenuInfo_selection_text_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebContextMenuInfo_selection_text_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebContextMenuInfo_is_editable_set")]
		public static extern void WebContextMenuInfo_is_editable_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebContextMenuInfo_is_editable_get")]
		public static extern bool WebContextMenuInfo_is_editable_get(HandleRef jarg1);

		/// <summary>
		/// Edit flags are held as one plain int, so any combination of values passes through
		/// unchanged; testing individual bits is left to the caller.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebContextMenuInfo_edit_flags_set")]
		public static extern void WebContextMenuInfo_edit_flags_set(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebContextMenuInfo_edit_flags_get")]
		public static extern int WebContextMenuInfo_edit_flags_get(HandleRef jarg1);

		/// <summary>
		/// Creates and releases the context menu info object; each pointer from
		/// new_WebContextMenuInfo is released once through delete_WebContextMenuInfo.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_WebContextMenuInfo")]
		public static extern IntPtr new_WebContextMenuInfo();

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_delete_WebContextMenuInfo")]
		public static extern void delete_WebContextMenuInfo(HandleRef jarg1);

		/// <summary>
		/// Login dialog fields. The request id is an int, and the request URL is plain UTF-16 text
		/// rather than a System.Uri. Unlike the context menu URLs it skips WebURLMarshaler, so no
		/// URI parsing happens and malformed text passes through unchanged.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebLoginDialogInfo_request_id_set")]
		public static extern void WebLoginDialogInfo_request_id_set(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebLoginDialogInfo_request_id_get")]
		public static extern int WebLoginDialogInfo_request_id_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebLoginDialogInfo_request_url_set")]
		public static extern void WebLoginDialogInfo_request_url_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebLoginDialogInfo_request_url_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebLoginDialogInfo_request_url_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebLoginDialogInfo_is_proxy_set")]
		public static extern void WebLoginDialogInfo_is_proxy_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebLoginDialogInfo_is_proxy_get")]
		public static extern bool WebLoginDialogInfo_is_proxy_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebLoginDialogInfo_host_set")]
		public static extern void WebLoginDialogInfo_host_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebLoginDialogInfo_host_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebLoginDialogInfo_host_get(HandleRef jarg1);

		/// <summary>
		/// The port is a ushort, which holds 0 to 65535. An int needs an explicit cast, and in the
		/// default unchecked context 70000 becomes 4464, that is 70000 minus 65536.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebLoginDialogInfo_port_set")]
		public static extern void WebLoginDialogInfo_port_set(HandleRef jarg1, ushort jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebLoginDialogInfo_port_get")]
		public static extern ushort WebLoginDialogInfo_port_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebLoginDialogInfo_scheme_set")]
		public static extern void WebLoginDialogInfo_scheme_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebLoginDialogInfo_scheme_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebLoginDialogInfo_scheme_get(HandleRef jarg1);

		/// <summary>
		/// Scheme and realm are UTF-16 strings copied in on set and copied out on get, like host.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebLoginDialogInfo_realm_set")]
		public static extern void WebLoginDialogInfo_realm_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebLoginDialogInfo_realm_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebLoginDialogInfo_realm_get(HandleRef jarg1);

		/// <summary>
		/// Creates and releases the login dialog info object; each pointer from
		/// new_WebLoginDialogInfo is released once through delete_WebLoginDialogInfo.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_WebLoginDialogInfo")]
		public static extern IntPtr new_WebLoginDialogInfo();

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_delete_WebLoginDialogInfo")]
		public static extern void delete_WebLoginDialogInfo(HandleRef jarg1);

		/// <summary>
		/// The page URL goes through WebURLMarshaler with the same cookie as the context menu URLs,
		/// so a System.Uri is converted on every set and a new Uri built on every get.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPageInfo_page_url_set")]
		public static extern void WebPageInfo_page_url_set(HandleRef jarg1, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]System.Uri jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPageInfo_page_url_get")]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]
		public static extern System.Uri WebPageInfo_page_url_get(HandleRef jarg1);

		/// <summary>
		/// Security status, content status and certificate error are plain ints; managed enums cast
		/// to or from them must match the native numbering.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPageInfo_security_status_set")]
		public static extern void WebPageInfo_security_status_set(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPageInfo_security_status_get")]
		public static extern int WebPageInfo_security_status_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPageInfo_content_status_set")]
		public static extern void WebPageInfo_content_status_set(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPageInfo_content_status_get")]
		public static extern int WebPageInfo_content_status_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPageInfo_cert_error_set")]
		public static extern void WebPageInfo_cert_error_set(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPageInfo_cert_error_get")]
		public static extern int WebPageInfo_cert_error_get(HandleRef jarg1);

		/// <summary>
		/// Certificate subject and issuer cross as UTF-16 text, copied into new managed strings on
		/// each get.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPageInfo_cert_subject_set")]
		public static extern void WebPageInfo_cert_subject_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPageInfo_cert_subject_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebPageInfo_cert_subject_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPageInfo_cert_issuer_set")]
		public static extern void WebPageInfo_cert_issuer_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPageInfo_cert_issuer_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebPageInfo_cert_issuer_get(HandleRef jarg1);

		/// <summary>
		/// Creates and releases the page info object; each pointer from new_WebPageInfo is released
		/// once through delete_WebPageInfo.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_WebPageInfo")]
		public static extern IntPtr new_WebPageInfo();

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_delete_WebPageInfo")]
		public static extern void delete_WebPageInfo(HandleRef jarg1);

		/// <summary>
		/// The View_On exports call the native listener's own handlers directly. The first argument
		/// is the listener as a HandleRef and the second a bare IntPtr, so whatever that pointer
		/// names has to stay alive by other means until the call returns.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_View_OnChangeTitle")]
		public static extern void View_OnChangeTitle(HandleRef jarg1, IntPtr jarg2, [MarshalAs(UnmanagedType.LPWStr)]string jarg3);

		/// <summary>
		/// The URL travels through WebURLMarshaler with the NotOwned cookie, like the other URL
		/// arguments in the listener calls.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_View_OnChangeAddressBar")]
		public static extern void View_OnChangeAddressBar(HandleRef jarg1, IntPtr jarg2, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]System.Uri jarg3);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_View_OnChangeTooltip")]
		public static extern void View_OnChangeTooltip(HandleRef jarg1, IntPtr jarg2, [MarshalAs(UnmanagedType.LPWStr)]string jarg3);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_View_OnChangeTargetURL")]
		public static extern void View_OnChangeTargetURL(HandleRef jarg1, IntPtr jarg2, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]System.Uri jarg3);

		/// <summary>
		/// Cursor and focus values are plain ints; a managed enum passed here must use the native
		/// numbering.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_View_OnChangeCursor")]
		public static extern void View_OnChangeCursor(HandleRef jarg1, IntPtr jarg2, int jarg3);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_View_OnChangeFocus")]
		public static extern void View_OnChangeFocus(HandleRef jarg1, IntPtr jarg2, int jarg3);

		/// <summary>
		/// Two UTF-16 strings with an int between them; all three are valid only for the duration
		/// of the call.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_View_OnAddConsoleMessage")]
		public static extern void View_OnAddConsoleMessage(HandleRef jarg1, IntPtr jarg2, [MarshalAs(UnmanagedType.LPWStr)]string jarg3, int jarg4, [MarshalAs(UnmanagedType.LPWStr)]string jarg5);

		/// <summary>
		/// Carries two URLs through WebURLMarshaler, a rectangle copied by value and a 4-byte BOOL.
		/// The AweRect is copied in, so later changes to the managed struct have no effect on the
		/// call.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_View_OnShowCreatedWebView")]
		public static extern void View_OnShowCreatedWebView(HandleRef jarg1, IntPtr jarg2, IntPtr jarg3, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]System.Uri jarg4, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]System.Uri jarg5, [MarshalAs(UnmanagedType.Struct)]AweRect jarg6, bool jarg7);

		/// <summary>
		/// A view listener object is made here and then connected with View_director_connect, which
		/// needs the HandleRef of the new object.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_View")]
		public static extern IntPtr new_View();

		/// <summary>
		/// Connects eight managed delegates, one per listener slot. Each parameter has its own
		/// delegate type, so passing them in the wrong order fails to compile. The WebViewListener
		/// instance has to keep all eight delegates in fields while native code can call them, or a
		/// collected delegate leaves a dangling function pointer.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_View_director_connect")]
		public static extern void View_director_connect(HandleRef jarg1, WebViewListener.DelegateView_0 delegate0, WebViewListener.DelegateView_1 delegate1, WebViewListener.DelegateView_2 delegate2, WebViewListener.DelegateView_3 delegate3, WebViewListener.DelegateView_4 delegate4, WebViewListener.DelegateView_5 delegate5, WebViewListener.DelegateView_6 delegate6, WebViewListener.DelegateView_7 delegate7);

		/// <summary>
		/// Frame ids in the load calls are 64-bit and the URLs go through WebURLMarshaler; each
		/// bool crosses as a 4-byte BOOL.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Load_OnBeginLoadingFrame")]
		public static extern void Load_OnBeginLoadingFrame(HandleRef jarg1, IntPtr jarg2, Int64 jarg3, bool jarg4, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]System.Uri jarg5, bool jarg6);

		/// <summary>
		/// The failure call adds an int and a UTF-16 string after the URL, in that order.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Load_OnFailLoadingFrame")]
		public static extern void Load_OnFailLoadingFrame(HandleRef jarg1, IntPtr jarg2, Int64 jarg3, bool jarg4, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]System.Uri jarg5, int jarg6, [MarshalAs(UnmanagedType.LPWStr)]string jarg7);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Load_OnFinishLoadingFrame")]
		public static extern void Load_OnFinishLoadingFrame(HandleRef jarg1, IntPtr jarg2, Int64 jarg3, bool jarg4, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]System.Uri jarg5);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Load_OnDocumentReady")]
		public static extern void Load_OnDocumentReady(HandleRef jarg1, IntPtr jarg2, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]System.Uri jarg3);

		/// <summary>
		/// A load listener is created here and then connected, since Load_director_connect needs
		/// its HandleRef.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_Load")]
		public static extern IntPtr new_Load();

		/// <summary>
		/// Connects four load delegates. As with the view listener, the owning object must keep
		/// them referenced for as long as native code can call through them.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Load_director_connect")]
		public static extern void Load_director_connect(HandleRef jarg1, WebViewListener.DelegateLoad_0 delegate0, WebViewListener.DelegateLoad_1 delegate1, WebViewListener.DelegateLoad_2 delegate2, WebViewListener.DelegateLoad_3 delegate3);

		/// <summary>
		/// Process listener calls. The first three carry only the listener and a raw pointer, and
		/// Process_OnCrashed adds an int.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Process_OnLaunch")]
		public static extern void Process_OnLaunch(HandleRef jarg1, IntPtr jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Process_OnUnresponsive")]
		public static extern void Process_OnUnresponsive(HandleRef jarg1, IntPtr jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Process_OnResponsive")]
		public static extern void Process_OnResponsive(HandleRef jarg1, IntPtr jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Process_OnCrashed")]
		public static extern void Process_OnCrashed(HandleRef jarg1, IntPtr jarg2, int jarg3);

		/// <summary>
		/// A process listener is created here before Process_director_connect can wire its four
		/// delegates.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_Process")]
		public static extern IntPtr new_Process();

		/// <summary>
		/// Each delegate has its own type, so argument order is checked at compile time; delegate
		/// lifetime is the caller's responsibility, as with the other director connections.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Process_director_connect")]
		public static extern void Process_director_connect(HandleRef jarg1, WebViewListener.DelegateProcess_0 delegate0, WebViewListener.DelegateProcess_1 delegate1, WebViewListener.DelegateProcess_2 delegate2, WebViewListener.DelegateProcess_3 delegate3);

		/// <summary>
		/// Both menu calls pass the second and third arguments as raw pointers, so the objects
		/// behind them must stay alive until the call returns.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Menu_OnShowPopupMenu")]
		public static extern void Menu_OnShowPopupMenu(HandleRef jarg1, IntPtr jarg2, IntPtr jarg3);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Menu_OnShowContextMenu")]
		public static extern void Menu_OnShowContextMenu(HandleRef jarg1, IntPtr jarg2, IntPtr jarg3);

		/// <summary>
		/// A menu listener is created here and then connected with Menu_director_connect, which
		/// takes two delegates that must stay referenced while native code can use them.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_Menu")]
		public static extern IntPtr new_Menu();

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Menu_director_connect")]
		public static extern void Menu_director_connect(HandleRef jarg1, WebViewListener.DelegateMenu_0 delegate0, WebViewListener.DelegateMenu_1 delegate1);

		/// <summary>
		/// Dialog calls: file chooser, login and page info pass raw info pointers, while the
		/// certificate error call passes a 4-byte BOOL, a URL through WebURLMarshaler and an int.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Dialog_OnShowFileChooser")]
		public static extern void Dialog_OnShowFileChooser(HandleRef jarg1, IntPtr jarg2, IntPtr jarg3);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Dialog_OnShowLoginDialog")]
		public static extern void Dialog_OnShowLoginDialog(HandleRef jarg1, IntPtr jarg2, IntPtr jarg3);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Dialog_OnShowCertificateErrorDialog")]
		public static extern void Dialog_OnShowCertificateErrorDialog(HandleRef jarg1, IntPtr jarg2, bool jarg3, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]System.Uri jarg4, int jarg5);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Dialog_OnShowPageInfoDialog")]
		public static extern void Dialog_OnShowPageInfoDialog(HandleRef jarg1, IntPtr jarg2, IntPtr jarg3);

		/// <summary>
		/// A dialog listener is created here and then connected with four delegates through
		/// Dialog_director_connect.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_Dialog")]
		public static extern IntPtr new_Dialog();

		/// <summary>
		/// The four dialog delegates have distinct types, so their order is checked by the
		/// compiler; they must stay referenced by the owning object while native code can call
		/// them.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Dialog_director_connect")]
		public static extern void Dialog_director_connect(HandleRef jarg1, WebViewListener.DelegateDialog_0 delegate0, WebViewListener.DelegateDialog_1 delegate1, WebViewListener.DelegateDialog_2 delegate2, WebViewListener.DelegateDialog_3 delegate3);

		/// <summary>
		/// Print calls: a request with no extra data, a failure with one int, and a finish with an
		/// int and a raw pointer.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Print_OnRequestPrint")]
		public static extern void Print_OnRequestPrint(HandleRef jarg1, IntPtr jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Print_OnFailPrint")]
		public static extern void Print_OnFailPrint(HandleRef jarg1, IntPtr jarg2, int jarg3);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Print_OnFinishPrint")]
		public static extern void Print_OnFinishPrint(HandleRef jarg1, IntPtr jarg2, int jarg3, IntPtr jarg4);

		/// <summary>
		/// A print listener is created here and then connected with three delegates through
		/// Print_director_connect.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_Print")]
		public static extern IntPtr new_Print();

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Print_director_connect")]
		public static extern void Print_director_connect(HandleRef jarg1, WebViewListener.DelegatePrint_0 delegate0, WebViewListener.DelegatePrint_1 delegate1, WebViewListener.DelegatePrint_2 delegate2);

		/// <summary>
		/// The download request carries an int, a URL through WebURLMarshaler and two UTF-16
		/// strings.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Download_OnRequestDownload")]
		public static extern void Download_OnRequestDownload(HandleRef jarg1, IntPtr jarg2, int jarg3, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]System.Uri jarg4, [MarshalAs(UnmanagedType.LPWStr)]string jarg5, [MarshalAs(UnmanagedType.LPWStr)]string jarg6);

		/// <summary>
		/// Three signed 64-bit values follow the int, so values above int.MaxValue, 2147483647,
		/// cross without loss.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Download_OnUpdateDownload")]
		public static extern void Download_OnUpdateDownload(HandleRef jarg1, IntPtr jarg2, int jarg3, Int64 jarg4, Int64 jarg5, Int64 jarg6);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Download_OnFinishDownload")]
		public static extern void Download_OnFinishDownload(HandleRef jarg1, IntPtr jarg2, int jarg3, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]System.Uri jarg4, [MarshalAs(UnmanagedType.LPWStr)]string jarg5);

		/// <summary>
		/// A download listener is created here and connected with Download_director_connect. Its
		/// delegate types are nested in WebSession rather than WebViewListener, unlike the other
		/// listener groups in this class.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_Download")]
		public static extern IntPtr new_Download();

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Download_director_connect")]
		public static extern void Download_director_connect(HandleRef jarg1, WebSession.DelegateDownload_0 delegate0, WebSession.DelegateDownload_1 delegate1, WebSession.DelegateDownload_2 delegate2);

		/// <summary>
		/// IME calls: an update with three ints, a cancel with none, and a range change with two
		/// unsigned values, so a negative int cast into them wraps.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_InputMethodEditor_OnUpdateIME")]
		public static extern void InputMethodEditor_OnUpdateIME(HandleRef jarg1, IntPtr jarg2, int jarg3, int jarg4, int jarg5);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_InputMethodEditor_OnCancelIME")]
		public static extern void InputMethodEditor_OnCancelIME(HandleRef jarg1, IntPtr jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_InputMethodEditor_OnChangeIMERange")]
		public static extern void InputMethodEditor_OnChangeIMERange(HandleRef jarg1, IntPtr jarg2, uint jarg3, uint jarg4);

		/// <summary>
		/// An IME listener is created here and then connected with three delegates through
		/// InputMethodEditor_director_connect.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_InputMethodEditor")]
		public static extern IntPtr new_InputMethodEditor();

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_InputMethodEditor_director_connect")]
		public static extern void InputMethodEditor_director_connect(HandleRef jarg1, WebViewListener.DelegateInputMethodEditor_0 delegate0, WebViewListener.DelegateInputMethodEditor_1 delegate1, WebViewListener.DelegateInputMethodEditor_2 delegate2);

		/// <summary>
		/// Each interceptor hook has two exports with identical signatures, the plain one and the
		/// one ending in ExplicitResourceInterceptor. The compiler cannot catch a call to the wrong
		/// one; only the name decides which native function runs.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceInterceptor_OnRequest")]
		public static extern IntPtr ResourceInterceptor_OnRequest(HandleRef jarg1, IntPtr jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceInterceptor_OnRequestExplicitResourceInterceptor")]
		public static extern IntPtr ResourceInterceptor_OnRequestExplicitResourceInterceptor(HandleRef jarg1, IntPtr jarg2);

		/// <summary>
		/// The filter result is a 4-byte BOOL read as true for any nonzero value; the arguments are
		/// two ints, a UTF-16 string, a URL through WebURLMarshaler and a BOOL.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceInterceptor_OnFilterNavigation")]
		public static extern bool ResourceInterceptor_OnFilterNavigation(HandleRef jarg1, int jarg2, int jarg3, [MarshalAs(UnmanagedType.LPWStr)]string jarg4, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]System.Uri jarg5, bool jarg6);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceInterceptor_OnFilterNavigationExplicitResourceInterceptor")]
		public static extern bool ResourceInterceptor_OnFilterNavigationExplicitResourceInterceptor(HandleRef jarg1, int jarg2, int jarg3, [MarshalAs(UnmanagedType.LPWStr)]string jarg4, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]System.Uri jarg5, bool jarg6);

		/// <summary>
		/// Download notices carry two ints and a URL, with no return value, in both the plain and
		/// the explicit form.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceInterceptor_OnWillDownload")]
		public static extern void ResourceInterceptor_OnWillDownload(HandleRef jarg1, int jarg2, int jarg3, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]System.Uri jarg4);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceInterceptor_OnWillDownloadExplicitResourceInterceptor")]
		public static extern void ResourceInterceptor_OnWillDownloadExplicitResourceInterceptor(HandleRef jarg1, int jarg2, int jarg3, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]System.Uri jarg4);

		/// <summary>
		/// Releases an interceptor made by new_ResourceInterceptor; if it is still registered with
		/// WebCore_set_resource_interceptor, that registration has to be replaced first so native
		/// code no longer reaches it.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_delete_ResourceInterceptor")]
		public static extern void delete_ResourceInterceptor(HandleRef jarg1);

		/// <summary>
		/// The interceptor is created here and then connected with three delegates, which must stay
		/// referenced while native code can call them.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_ResourceInterceptor")]
		public static extern IntPtr new_ResourceInterceptor();

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceInterceptor_director_connect")]
		public static extern void ResourceInterceptor_director_connect(HandleRef jarg1, ResourceInterceptor.DelegateResourceInterceptor_0 delegate0, ResourceInterceptor.DelegateResourceInterceptor_1 delegate1, ResourceInterceptor.DelegateResourceInterceptor_2 delegate2);

		/// <summary>
		/// Request calls all take the request as a HandleRef, so the wrapper stays reachable during
		/// each call even when the caller drops it right after.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceRequest_Cancel")]
		public static extern void ResourceRequest_Cancel(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceRequest_origin_process_id")]
		public static extern int ResourceRequest_origin_process_id(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceRequest_origin_routing_id")]
		public static extern int ResourceRequest_origin_routing_id(HandleRef jarg1);

		/// <summary>
		/// This URL return uses WebURLMarshaler without a MarshalCookie, unlike the NotOwned URL
		/// parameters, so GetInstance receives no cookie for it. A marshaler that looks at the
		/// cookie treats this return differently from those.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceRequest_url")]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler))]
		public static extern System.Uri ResourceRequest_url(HandleRef jarg1);

		/// <summary>
		/// Method, referrer and extra headers are each a UTF-16 getter and setter pair; the getters
		/// return fresh managed copies.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceRequest_method")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string ResourceRequest_method(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceRequest_set_method")]
		public static extern void ResourceRequest_set_method(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceRequest_referrer")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string ResourceRequest_referrer(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceRequest_set_referrer")]
		public static extern void ResourceRequest_set_referrer(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceRequest_extra_headers")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string ResourceRequest_extra_headers(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceRequest_set_extra_headers")]
		public static extern void ResourceRequest_set_extra_headers(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		/// <summary>
		/// Appends one header from two UTF-16 strings; both are valid only during the call, so the
		/// request has to copy them.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceRequest_AppendExtraHeader")]
		public static extern void ResourceRequest_AppendExtraHeader(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2, [MarshalAs(UnmanagedType.LPWStr)]string jarg3);

		/// <summary>
		/// The upload element count is unsigned, and GetUploadElement takes a uint index, so the
		/// unsigned loop rule applies: iterate with i &lt; count, never i &lt;= count - 1.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceRequest_num_upload_elements")]
		public static extern uint ResourceRequest_num_upload_elements(HandleRef jarg1);

		/// <summary>
		/// The element comes back as a raw pointer with no ownership stated, so a wrapper must not
		/// release it on its own.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceRequest_GetUploadElement")]
		public static extern IntPtr ResourceRequest_GetUploadElement(HandleRef jarg1, uint jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceRequest_ClearUploadElements")]
		public static extern void ResourceRequest_ClearUploadElements(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceRequest_AppendUploadFilePath")]
		public static extern void ResourceRequest_AppendUploadFilePath(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		/// <summary>
		/// The string parameter has no MarshalAs, so it crosses with the default ANSI conversion,
		/// one byte per character in the current code page; the uint crosses as a separate
		/// argument.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceRequest_AppendUploadBytes")]
		public static extern void ResourceRequest_AppendUploadBytes(HandleRef jarg1, string jarg2, uint jarg3);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceRequest_set_ignore_data_source_handler")]
		public static extern void ResourceRequest_set_ignore_data_source_handler(HandleRef jarg1, bool jarg2);

		/// <summary>
		/// Response factories: _0 takes a uint, a raw pointer and a UTF-16 string, and _1 a single
		/// UTF-16 string. If the raw pointer refers to managed memory, that memory must be pinned
		/// until the call returns.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceResponse_Create_0")]
		public static extern IntPtr ResourceResponse_Create_0(uint jarg1, IntPtr jarg2, [MarshalAs(UnmanagedType.LPWStr)]string jarg3);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ResourceResponse_Create_1")]
		public static extern IntPtr ResourceResponse_Create_1([MarshalAs(UnmanagedType.LPWStr)]string jarg1);

		/// <summary>
		/// Upload element queries: IsFilePath and IsBytes are 4-byte BOOL tests, and the remaining
		/// calls read size, bytes and path.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_UploadElement_IsFilePath")]
		public static extern bool UploadElement_IsFilePath(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_UploadElement_IsBytes")]
		public static extern bool UploadElement_IsBytes(HandleRef jarg1);

		/// <summary>
		/// num_bytes is a uint while Marshal.Copy takes int lengths. With 1024 bytes the copy is
		/// Marshal.Copy(ptr, buffer, 0, 1024) after a cast, and any count above int.MaxValue cannot
		/// be copied in one call.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_UploadElement_num_bytes")]
		public static extern uint UploadElement_num_bytes(HandleRef jarg1);

		/// <summary>
		/// Returns a raw pointer to the element's bytes; copy them out into a managed array of
		/// num_bytes length before the element is released or changed.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_UploadElement_bytes")]
		public static extern IntPtr UploadElement_bytes(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_UploadElement_file_path")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string UploadElement_file_path(HandleRef jarg1);

		/// <summary>
		/// Surface calls: release, paint with a raw pointer, an int and two rectangles copied by
		/// value, and scroll with two ints and one rectangle.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_delete_Surface")]
		public static extern void delete_Surface(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Surface_Paint")]
		public static extern void Surface_Paint(HandleRef jarg1, IntPtr jarg2, int jarg3, [MarshalAs(UnmanagedType.Struct)]AweRect jarg4, [MarshalAs(UnmanagedType.Struct)]AweRect jarg5);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Surface_Scroll")]
		public static extern void Surface_Scroll(HandleRef jarg1, int jarg2, int jarg3, [MarshalAs(UnmanagedType.Struct)]AweRect jarg4);

		/// <summary>
		/// A surface is created here and then connected with two delegates through
		/// Surface_director_connect; those delegates must stay referenced while native code can
		/// call them.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_Surface")]
		public static extern IntPtr new_Surface();

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_Surface_director_connect")]
		public static extern void Surface_director_connect(HandleRef jarg1, Surface.DelegateSurface_0 delegate0, Surface.DelegateSurface_1 delegate1);

		/// <summary>
		/// Surface factory calls. CreateSurface takes a raw pointer and two ints and returns a raw
		/// surface pointer, while DestroySurface takes such a pointer back.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_delete_SurfaceFactory")]
		public static extern void delete_SurfaceFactory(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_SurfaceFactory_CreateSurface")]
		public static extern IntPtr SurfaceFactory_CreateSurface(HandleRef jarg1, IntPtr jarg2, int jarg3, int jarg4);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_SurfaceFactory_DestroySurface")]
		public static extern void SurfaceFactory_DestroySurface(HandleRef jarg1, IntPtr jarg2);

		/// <summary>
		/// The factory is created here and then connected with two delegates, which the owning
		/// object keeps referenced for as long as native code can create or destroy surfaces
		/// through them.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_SurfaceFactory")]
		public static extern IntPtr new_SurfaceFactory();

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_SurfaceFactory_director_connect")]
		public static extern void SurfaceFactory_director_connect(HandleRef jarg1, SurfaceFactory.DelegateSurfaceFactory_0 delegate0, SurfaceFactory.DelegateSurfaceFactory_1 delegate1);

		/// <summary>
		/// Creates a bitmap surface from two ints and releases it with delete_BitmapSurface; the
		/// buffer pointer from BitmapSurface_buffer must not be used after that release.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_BitmapSurface")]
		public static extern IntPtr new_BitmapSurface(int jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_delete_BitmapSurface")]
		public static extern void delete_BitmapSurface(HandleRef jarg1);

		/// <summary>
		/// The buffer is a raw pointer, and width, height and row_span are separate calls, each
		/// returning a plain int; reading pixels means combining these values on the managed side.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_BitmapSurface_buffer")]
		public static extern IntPtr BitmapSurface_buffer(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_BitmapSurface_width")]
		public static extern int BitmapSurface_width(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_BitmapSurface_height")]
		public static extern int BitmapSurface_height(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_BitmapSurface_row_span")]
		public static extern int BitmapSurface_row_span(HandleRef jarg1);

		/// <summary>
		/// The dirty flag crosses as a 4-byte BOOL in both directions; clearing it after copying
		/// the pixels is the caller's choice.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_BitmapSurface_set_is_dirty")]
		public static extern void BitmapSurface_set_is_dirty(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_BitmapSurface_is_dirty")]
		public static extern bool BitmapSurface_is_dirty(HandleRef jarg1);

		/// <summary>
		/// Copies into a raw destination pointer with two ints and two BOOLs. A managed destination
		/// must be pinned until the call returns.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_BitmapSurface_CopyTo")]
		public static extern void BitmapSurface_CopyTo(HandleRef jarg1, IntPtr jarg2, int jarg3, int jarg4, bool jarg5, bool jarg6);

		/// <summary>
		/// Each save function has two forms: _0 takes one more argument than _1, so the value used
		/// for the omitted argument is decided on the native side. All four return a 4-byte BOOL.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_BitmapSurface_SaveToPNG_0")]
		public static extern bool BitmapSurface_SaveToPNG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2, bool jarg3);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_BitmapSurface_SaveToPNG_1")]
		public static extern bool BitmapSurface_SaveToPNG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_BitmapSurface_SaveToJPEG_0")]
		public static extern bool BitmapSurface_SaveToJPEG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2, int jarg3);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_BitmapSurface_SaveToJPEG_1")]
		public static extern bool BitmapSurface_SaveToJPEG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		/// <summary>
		/// Returns a single byte, so the alpha value lies between 0 and 255.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_BitmapSurface_GetAlphaAtPoint")]
		public static extern byte BitmapSurface_GetAlphaAtPoint(HandleRef jarg1, int jarg2, int jarg3);

		/// <summary>
		/// Paint and PaintExplicitBitmapSurface share a signature and bind different exports; only
		/// the chosen name decides which runs. Both rectangles are copied in by value.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_BitmapSurface_Paint")]
		public static extern void BitmapSurface_Paint(HandleRef jarg1, IntPtr jarg2, int jarg3, [MarshalAs(UnmanagedType.Struct)]AweRect jarg4, [MarshalAs(UnmanagedType.Struct)]AweRect jarg5);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_BitmapSurface_PaintExplicitBitmapSurface")]
		public static extern void BitmapSurface_PaintExplicitBitmapSurface(HandleRef jarg1, IntPtr jarg2, int jarg3, [MarshalAs(UnmanagedType.Struct)]AweRect jarg4, [MarshalAs(UnmanagedType.Struct)]AweRect jarg5);

		/// <summary>
		/// Scroll and ScrollExplicitBitmapSurface share a signature as well, so a call to the wrong
		/// one compiles without warning.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_BitmapSurface_Scroll")]
		public static extern void BitmapSurface_Scroll(HandleRef jarg1, int jarg2, int jarg3, [MarshalAs(UnmanagedType.Struct)]AweRect jarg4);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_BitmapSurface_ScrollExplicitBitmapSurface")]
		public static extern void BitmapSurface_ScrollExplicitBitmapSurface(HandleRef jarg1, int jarg2, int jarg3, [MarshalAs(UnmanagedType.Struct)]AweRect jarg4);

		/// <summary>
		/// Bitmap surfaces connect with the same Surface delegate types as plain surfaces, and the
		/// delegates must stay referenced in the same way.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_BitmapSurface_director_connect")]
		public static extern void BitmapSurface_director_connect(HandleRef jarg1, Surface.DelegateSurface_0 delegate0, Surface.DelegateSurface_1 delegate1);

		/// <summary>
		/// Takes two buffers as HandleRef values, so both wrappers stay reachable during the copy,
		/// together with ints and two BOOLs.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_CopyBuffers")]
		public static extern void CopyBuffers(int jarg1, int jarg2, HandleRef jarg3, int jarg4, HandleRef jarg5, int jarg6, int jarg7, bool jarg8, bool jarg9);

		/// <summary>
		/// WebConfig holds start-up settings as _set/_get pairs, one native call per field; the
		/// object is made here and released through delete_WebConfig.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_WebConfig")]
		public static extern IntPtr new_WebConfig();

		/// <summary>
		/// The log level is a plain int; a managed enum passed here must use the native numbering.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_log_level_set")]
		public static extern void WebConfig_log_level_set(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_log_level_get")]
		public static extern int WebConfig_log_level_get(HandleRef jarg1);

		/// <summary>
		/// Paths, user agent, scripts, stylesheet and asset protocol are all UTF-16 strings copied
		/// in on set and copied out on get.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_package_path_set")]
		public static extern void WebConfig_package_path_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_package_path_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebConfig_package_path_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_plugin_path_set")]
		public static extern void WebConfig_plugin_path_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_plugin_path_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebConfig_plugin_path_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_log_path_set")]
		public static extern void WebConfig_log_path_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_log_path_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebConfig_log_path_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_child_process_path_set")]
		public static extern void WebConfig_child_process_path_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_child_process_path_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebConfig_child_process_path_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_user_agent_set")]
		public static extern void WebConfig_user_agent_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_user_agent_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebConfig_user_agent_get(HandleRef jarg1);

		/// <summary>
		/// The remote debugging port is an int, unlike the ushort port in WebLoginDialogInfo, so a
		/// value such as 70000 reaches native code unchanged and any range check is left to the
		/// native side.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_remote_debugging_port_set")]
		public static extern void WebConfig_remote_debugging_port_set(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_remote_debugging_port_get")]
		public static extern int WebConfig_remote_debugging_port_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_remote_debugging_host_set")]
		public static extern void WebConfig_remote_debugging_host_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_remote_debugging_host_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebConfig_remote_debugging_host_get(HandleRef jarg1);

		/// <summary>
		/// The bool crosses as a 4-byte BOOL in both directions.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_reduce_memory_usage_on_navigation_set")]
		public static extern void WebConfig_reduce_memory_usage_on_navigation_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_reduce_memory_usage_on_navigation_get")]
		public static extern bool WebConfig_reduce_memory_usage_on_navigation_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_user_script_set")]
		public static extern void WebConfig_user_script_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_user_script_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebConfig_user_script_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_user_stylesheet_set")]
		public static extern void WebConfig_user_stylesheet_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_user_stylesheet_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebConfig_user_stylesheet_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_asset_protocol_set")]
		public static extern void WebConfig_asset_protocol_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_asset_protocol_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebConfig_asset_protocol_get(HandleRef jarg1);

		/// <summary>
		/// Additional options cross as a raw pointer both ways. The object passed in must outlive
		/// the native use of it, and the getter's pointer must not be released by the caller.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_additional_options_set")]
		public static extern void WebConfig_additional_options_set(HandleRef jarg1, IntPtr jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebConfig_additional_options_get")]
		public static extern IntPtr WebConfig_additional_options_get(HandleRef jarg1);

		/// <summary>
		/// Releases a config made by new_WebConfig; WebCore_Initialize takes the config as a
		/// HandleRef, so the config must not be released before that call returns.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_delete_WebConfig")]
		public static extern void delete_WebConfig(HandleRef jarg1);

		/// <summary>
		/// WebPreferences holds per-session settings as _set/_get pairs; it is made here and
		/// released through delete_WebPreferences.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_WebPreferences")]
		public static extern IntPtr new_WebPreferences();

		/// <summary>
		/// The cache storage limit is a signed int, so it tops out at 2147483647, and a negative
		/// value passes through unchecked.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_max_http_cache_storage_set")]
		public static extern void WebPreferences_max_http_cache_storage_set(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_max_http_cache_storage_get")]
		public static extern int WebPreferences_max_http_cache_storage_get(HandleRef jarg1);

		/// <summary>
		/// Each enable_ flag below is a 4-byte BOOL set and read with its own native call, so
		/// changing several flags costs one transition each.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_enable_javascript_set")]
		public static extern void WebPreferences_enable_javascript_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_enable_javascript_get")]
		public static extern bool WebPreferences_enable_javascript_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_enable_dart_set")]
		public static extern void WebPreferences_enable_dart_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_enable_dart_get")]
		public static extern bool WebPreferences_enable_dart_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_enable_plugins_set")]
		public static extern void WebPreferences_enable_plugins_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_enable_plugins_get")]
		public static extern bool WebPreferences_enable_plugins_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_enable_local_storage_set")]
		public static extern void WebPreferences_enable_local_storage_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_enable_local_storage_get")]
		public static extern bool WebPreferences_enable_local_storage_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_enable_databases_set")]
		public static extern void WebPreferences_enable_databases_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_enable_databases_get")]
		public static extern bool WebPreferences_enable_databases_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_enable_app_cache_set")]
		public static extern void WebPreferences_enable_app_cache_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_enable_app_cache_get")]
		public static extern bool WebPreferences_enable_app_cache_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_enable_web_audio_set")]
		public static extern void WebPreferences_enable_web_audio_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_enable_web_audio_get")]
		public static extern bool WebPreferences_enable_web_audio_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_enable_web_gl_set")]
		public static extern void WebPreferences_enable_web_gl_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_enable_web_gl_get")]
		public static extern bool WebPreferences_enable_web_gl_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_enable_web_security_set")]
		public static extern void WebPreferences_enable_web_security_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_enable_web_security_get")]
		public static extern bool WebPreferences_enable_web_security_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_enable_remote_fonts_set")]
		public static extern void WebPreferences_enable_remote_fonts_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_enable_remote_fonts_get")]
		public static extern bool WebPreferences_enable_remote_fonts_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_enable_smooth_scrolling_set")]
		public static extern void WebPreferences_enable_smooth_scrolling_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_enable_smooth_scrolling_get")]
		public static extern bool WebPreferences_enable_smooth_scrolling_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_enable_gpu_acceleration_set")]
		public static extern void WebPreferences_enable_gpu_acceleration_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_enable_gpu_acceleration_get")]
		public static extern bool WebPreferences_enable_gpu_acceleration_get(HandleRef jarg1);

		/// <summary>
		/// Stylesheet, script, proxy config, accept language, accept charset and default encoding
		/// are UTF-16 strings copied in on set and copied out on get.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_user_stylesheet_set")]
		public static extern void WebPreferences_user_stylesheet_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_user_stylesheet_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebPreferences_user_stylesheet_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_user_script_set")]
		public static extern void WebPreferences_user_script_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_user_script_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebPreferences_user_script_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_proxy_config_set")]
		public static extern void WebPreferences_proxy_config_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_proxy_config_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebPreferences_proxy_config_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_accept_language_set")]
		public static extern void WebPreferences_accept_language_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_accept_language_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebPreferences_accept_language_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_accept_charset_set")]
		public static extern void WebPreferences_accept_charset_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_accept_charset_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebPreferences_accept_charset_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_default_encoding_set")]
		public static extern void WebPreferences_default_encoding_set(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_default_encoding_get")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebPreferences_default_encoding_get(HandleRef jarg1);

		/// <summary>
		/// The remaining flags, from image shrinking to insecure content, follow the same 4-byte
		/// BOOL set and get pattern.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_shrink_standalone_images_to_fit_set")]
		public static extern void WebPreferences_shrink_standalone_images_to_fit_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_shrink_standalone_images_to_fit_get")]
		public static extern bool WebPreferences_shrink_standalone_images_to_fit_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_load_images_automatically_set")]
		public static extern void WebPreferences_load_images_automatically_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_load_images_automatically_get")]
		public static extern bool WebPreferences_load_images_automatically_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_allow_scripts_to_open_windows_set")]
		public static extern void WebPreferences_allow_scripts_to_open_windows_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_allow_scripts_to_open_windows_get")]
		public static extern bool WebPreferences_allow_scripts_to_open_windows_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_allow_scripts_to_close_windows_set")]
		public static extern void WebPreferences_allow_scripts_to_close_windows_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_allow_scripts_to_close_windows_get")]
		public static extern bool WebPreferences_allow_scripts_to_close_windows_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_allow_scripts_to_access_clipboard_set")]
		public static extern void WebPreferences_allow_scripts_to_access_clipboard_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_allow_scripts_to_access_clipboard_get")]
		public static extern bool WebPreferences_allow_scripts_to_access_clipboard_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_allow_universal_access_from_file_url_set")]
		public static extern void WebPreferences_allow_universal_access_from_file_url_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_allow_universal_access_from_file_url_get")]
		public static extern bool WebPreferences_allow_universal_access_from_file_url_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_allow_file_access_from_file_url_set")]
		public static extern void WebPreferences_allow_file_access_from_file_url_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_allow_file_access_from_file_url_get")]
		public static extern bool WebPreferences_allow_file_access_from_file_url_get(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_allow_running_insecure_content_set")]
		public static extern void WebPreferences_allow_running_insecure_content_set(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebPreferences_allow_running_insecure_content_get")]
		public static extern bool WebPreferences_allow_running_insecure_content_get(HandleRef jarg1);

		/// <summary>
		/// Releases preferences made by new_WebPreferences; a pointer from WebSession_preferences
		/// carries no ownership stated here and is not released through this call.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_delete_WebPreferences")]
		public static extern void delete_WebPreferences(HandleRef jarg1);

		/// <summary>
		/// DataSource calls: release, a request with an int, a raw pointer and a UTF-16 string, and
		/// a response that adds a uint.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_delete_DataSource")]
		public static extern void delete_DataSource(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_DataSource_OnRequest")]
		public static extern void DataSource_OnRequest(HandleRef jarg1, int jarg2, IntPtr jarg3, [MarshalAs(UnmanagedType.LPWStr)]string jarg4);

		/// <summary>
		/// The uint and the raw pointer travel as separate arguments. If the pointer refers to a
		/// managed array, that array must be pinned, for example with fixed or GCHandle, until the
		/// call returns.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_DataSource_SendResponse")]
		public static extern void DataSource_SendResponse(HandleRef jarg1, int jarg2, uint jarg3, IntPtr jarg4, [MarshalAs(UnmanagedType.LPWStr)]string jarg5);

		/// <summary>
		/// A data source is created here and then connected with one delegate through
		/// DataSource_director_connect, which must stay referenced while native code can call it.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_DataSource")]
		public static extern IntPtr new_DataSource();

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_DataSource_director_connect")]
		public static extern void DataSource_director_connect(HandleRef jarg1, Awesomium.Core.Data.DataSource.DelegateDataSource_0 delegate0);

		/// <summary>
		/// Three UTF-16 strings go in and a ushort comes back through the out parameter, written by
		/// native code before return; the 4-byte BOOL result is the separate success value.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WriteDataPak")]
		public static extern bool WriteDataPak([MarshalAs(UnmanagedType.LPWStr)]string jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2, [MarshalAs(UnmanagedType.LPWStr)]string jarg3, out ushort jarg4);

		/// <summary>
		/// DataPakSource is built from one UTF-16 string and released through delete_DataPakSource;
		/// its OnRequest exports come in plain and explicit forms with identical signatures.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_new_DataPakSource")]
		public static extern IntPtr new_DataPakSource([MarshalAs(UnmanagedType.LPWStr)]string jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_delete_DataPakSource")]
		public static extern void delete_DataPakSource(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_DataPakSource_OnRequest")]
		public static extern void DataPakSource_OnRequest(HandleRef jarg1, int jarg2, IntPtr jarg3, [MarshalAs(UnmanagedType.LPWStr)]string jarg4);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_DataPakSource_OnRequestExplicitDataPakSource")]
		public static extern void DataPakSource_OnRequestExplicitDataPakSource(HandleRef jarg1, int jarg2, IntPtr jarg3, [MarshalAs(UnmanagedType.LPWStr)]string jarg4);

		/// <summary>
		/// DataPakSource connects with the same DataSource delegate type as plain data sources.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_DataPakSource_director_connect")]
		public static extern void DataPakSource_director_connect(HandleRef jarg1, Awesomium.Core.Data.DataSource.DelegateDataSource_0 delegate0);

		/// <summary>
		/// Sessions are given up through WebSession_Release rather than a delete_ export. No new_
		/// export exists for them; sessions come from WebCore_CreateWebSession.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebSession_Release")]
		public static extern void WebSession_Release(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebSession_IsOnDisk")]
		public static extern bool WebSession_IsOnDisk(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebSession_data_path")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebSession_data_path(HandleRef jarg1);

		/// <summary>
		/// Returns a raw preferences pointer with no ownership stated, so it must not be handed to
		/// delete_WebPreferences.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebSession_preferences")]
		public static extern IntPtr WebSession_preferences(HandleRef jarg1);

		/// <summary>
		/// Adds a data source under a UTF-16 name; the source goes in as a bare IntPtr, so its
		/// wrapper must outlive the session's use of it.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebSession_AddDataSource")]
		public static extern void WebSession_AddDataSource(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2, IntPtr jarg3);

		/// <summary>
		/// A URL through WebURLMarshaler, a UTF-16 cookie string and two 4-byte BOOLs, in that
		/// order.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebSession_SetCookie")]
		public static extern void WebSession_SetCookie(HandleRef jarg1, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]System.Uri jarg2, [MarshalAs(UnmanagedType.LPWStr)]string jarg3, bool jarg4, bool jarg5);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebSession_ClearCookies")]
		public static extern void WebSession_ClearCookies(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebSession_ClearCache")]
		public static extern void WebSession_ClearCache(HandleRef jarg1);

		/// <summary>
		/// Returns an int for a URL passed through WebURLMarshaler.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebSession_GetZoomForURL")]
		public static extern int WebSession_GetZoomForURL(HandleRef jarg1, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]System.Uri jarg2);

		/// <summary>
		/// WebCore_Initialize takes the config as a HandleRef and returns the core pointer. The
		/// HandleRef that CreateWebSession, CreateWebView, Update and the other WebCore_ calls take
		/// wraps that pointer or the one from WebCore_instance, which takes no argument.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebCore_Initialize")]
		public static extern IntPtr WebCore_Initialize(HandleRef jarg1);

		/// <summary>
		/// Shutdown takes no argument. Nothing here stops later WebCore_ calls, so callers must
		/// stop using core, session and view pointers before calling it.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebCore_Shutdown")]
		public static extern void WebCore_Shutdown();

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebCore_instance")]
		public static extern IntPtr WebCore_instance();

		/// <summary>
		/// Creates a session from a UTF-16 path and a raw preferences pointer; the returned session
		/// is given up through WebSession_Release.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebCore_CreateWebSession")]
		public static extern IntPtr WebCore_CreateWebSession(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2, IntPtr jarg3);

		/// <summary>
		/// Three view factories: _0 takes two ints, a raw session pointer and an int, _1 drops the
		/// last int, and _2 takes only the two ints. The values used for the omitted arguments are
		/// decided on the native side.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebCore_CreateWebView_0")]
		public static extern IntPtr WebCore_CreateWebView_0(HandleRef jarg1, int jarg2, int jarg3, IntPtr jarg4, int jarg5);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebCore_CreateWebView_1")]
		public static extern IntPtr WebCore_CreateWebView_1(HandleRef jarg1, int jarg2, int jarg3, IntPtr jarg4);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebCore_CreateWebView_2")]
		public static extern IntPtr WebCore_CreateWebView_2(HandleRef jarg1, int jarg2, int jarg3);

		/// <summary>
		/// The factory and interceptor setters take bare pointers. The native core may keep them,
		/// so the managed wrappers must stay alive and connected for as long as the core can call
		/// them.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebCore_set_surface_factory")]
		public static extern void WebCore_set_surface_factory(HandleRef jarg1, IntPtr jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebCore_surface_factory")]
		public static extern IntPtr WebCore_surface_factory(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebCore_set_resource_interceptor")]
		public static extern void WebCore_set_resource_interceptor(HandleRef jarg1, IntPtr jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebCore_resource_interceptor")]
		public static extern IntPtr WebCore_resource_interceptor(HandleRef jarg1);

		/// <summary>
		/// Update takes only the core handle; a caller that relies on native callbacks calls it
		/// repeatedly.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebCore_Update")]
		public static extern void WebCore_Update(HandleRef jarg1);

		/// <summary>
		/// Logging takes two UTF-16 strings with an int after each, all valid only during the call.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebCore_Log")]
		public static extern void WebCore_Log(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2, int jarg3, [MarshalAs(UnmanagedType.LPWStr)]string jarg4, int jarg5);

		/// <summary>
		/// This return has no MarshalAs, so it is read as an ANSI char* and then freed by the
		/// marshaler with CoTaskMemFree, like the other string returns.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebCore_version_string")]
		public static extern string WebCore_version_string(HandleRef jarg1);

		/// <summary>
		/// Both memory counters are unsigned 32-bit values with no arguments, so they read at most
		/// 4294967295.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebCore_used_memory")]
		public static extern uint WebCore_used_memory();

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebCore_allocated_memory")]
		public static extern uint WebCore_allocated_memory();

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebCore_release_memory")]
		public static extern void WebCore_release_memory();

		/// <summary>
		/// Destroys a view made by a WebCore_CreateWebView call; no WebView_ function may receive
		/// the handle afterwards.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_Destroy")]
		public static extern void WebView_Destroy(HandleRef jarg1);

		/// <summary>
		/// Type, process id and routing ids are plain ints read with separate calls; the process
		/// handle and windows are raw pointers that carry no ownership.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_type")]
		public static extern int WebView_type(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_process_id")]
		public static extern int WebView_process_id(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_routing_id")]
		public static extern int WebView_routing_id(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_next_routing_id")]
		public static extern int WebView_next_routing_id(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_process_handle")]
		public static extern IntPtr WebView_process_handle(HandleRef jarg1);

		/// <summary>
		/// The parent window crosses as a bare pointer in both directions; the caller keeps that
		/// window valid while the view uses it.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_set_parent_window")]
		public static extern void WebView_set_parent_window(HandleRef jarg1, IntPtr jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_parent_window")]
		public static extern IntPtr WebView_parent_window(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_window")]
		public static extern IntPtr WebView_window(HandleRef jarg1);

		/// <summary>
		/// Each listener setter takes a bare IntPtr, so the listener wrapper must outlive the
		/// view's use of it. Setting one listener leaves the other seven untouched.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_set_view_listener")]
		public static extern void WebView_set_view_listener(HandleRef jarg1, IntPtr jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_set_load_listener")]
		public static extern void WebView_set_load_listener(HandleRef jarg1, IntPtr jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_set_process_listener")]
		public static extern void WebView_set_process_listener(HandleRef jarg1, IntPtr jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_set_menu_listener")]
		public static extern void WebView_set_menu_listener(HandleRef jarg1, IntPtr jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_set_dialog_listener")]
		public static extern void WebView_set_dialog_listener(HandleRef jarg1, IntPtr jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_set_print_listener")]
		public static extern void WebView_set_print_listener(HandleRef jarg1, IntPtr jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_set_download_listener")]
		public static extern void WebView_set_download_listener(HandleRef jarg1, IntPtr jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_set_input_method_editor_listener")]
		public static extern void WebView_set_input_method_editor_listener(HandleRef jarg1, IntPtr jarg2);

		/// <summary>
		/// The listener getters return raw pointers and give no managed object back, so mapping a
		/// pointer to its wrapper is up to the caller.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_view_listener")]
		public static extern IntPtr WebView_view_listener(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_load_listener")]
		public static extern IntPtr WebView_load_listener(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_process_listener")]
		public static extern IntPtr WebView_process_listener(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_menu_listener")]
		public static extern IntPtr WebView_menu_listener(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_dialog_listener")]
		public static extern IntPtr WebView_dialog_listener(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_print_listener")]
		public static extern IntPtr WebView_print_listener(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_download_listener")]
		public static extern IntPtr WebView_download_listener(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_input_method_editor_listener")]
		public static extern IntPtr WebView_input_method_editor_listener(HandleRef jarg1);

		/// <summary>
		/// Navigation: LoadURL converts the Uri through WebURLMarshaler, the history offset is a
		/// signed int, and Reload takes a 4-byte BOOL.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_LoadURL")]
		public static extern void WebView_LoadURL(HandleRef jarg1, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]System.Uri jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_GoBack")]
		public static extern void WebView_GoBack(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_GoForward")]
		public static extern void WebView_GoForward(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_GoToHistoryOffset")]
		public static extern void WebView_GoToHistoryOffset(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_Stop")]
		public static extern void WebView_Stop(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_Reload")]
		public static extern void WebView_Reload(HandleRef jarg1, bool jarg2);

		/// <summary>
		/// CanGoBack and CanGoForward are 4-byte BOOL queries made fresh on every call.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_CanGoBack")]
		public static extern bool WebView_CanGoBack(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_CanGoForward")]
		public static extern bool WebView_CanGoForward(HandleRef jarg1);

		/// <summary>
		/// The surface and session pointers are raw and carry no ownership. The url return uses
		/// WebURLMarshaler without a cookie, like ResourceRequest_url.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_surface")]
		public static extern IntPtr WebView_surface(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_url")]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler))]
		public static extern System.Uri WebView_url(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_title")]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string WebView_title(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_session")]
		public static extern IntPtr WebView_session(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_IsLoading")]
		public static extern bool WebView_IsLoading(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_IsCrashed")]
		public static extern bool WebView_IsCrashed(HandleRef jarg1);

		/// <summary>
		/// Resize takes two ints; transparency crosses as a 4-byte BOOL, and pause and resume take
		/// only the view.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_Resize")]
		public static extern void WebView_Resize(HandleRef jarg1, int jarg2, int jarg3);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_SetTransparent")]
		public static extern void WebView_SetTransparent(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_IsTransparent")]
		public static extern bool WebView_IsTransparent(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_PauseRendering")]
		public static extern void WebView_PauseRendering(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_ResumeRendering")]
		public static extern void WebView_ResumeRendering(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_Focus")]
		public static extern void WebView_Focus(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_Unfocus")]
		public static extern void WebView_Unfocus(HandleRef jarg1);

		/// <summary>
		/// The focused element type is a plain int; a managed enum cast from it must use the native
		/// numbering.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_focused_element_type")]
		public static extern int WebView_focused_element_type(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_ZoomIn")]
		public static extern void WebView_ZoomIn(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_ZoomOut")]
		public static extern void WebView_ZoomOut(HandleRef jarg1);

		/// <summary>
		/// SetZoom takes and GetZoom returns a plain int; ZoomIn, ZoomOut and ResetZoom take only
		/// the view.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_SetZoom")]
		public static extern void WebView_SetZoom(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_ResetZoom")]
		public static extern void WebView_ResetZoom(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_GetZoom")]
		public static extern int WebView_GetZoom(HandleRef jarg1);

		/// <summary>
		/// Mouse injection uses plain ints: two for a move, one for a button down or up, and two
		/// for the wheel.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_InjectMouseMove")]
		public static extern void WebView_InjectMouseMove(HandleRef jarg1, int jarg2, int jarg3);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_InjectMouseDown")]
		public static extern void WebView_InjectMouseDown(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_InjectMouseUp")]
		public static extern void WebView_InjectMouseUp(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_InjectMouseWheel")]
		public static extern void WebView_InjectMouseWheel(HandleRef jarg1, int jarg2, int jarg3);

		/// <summary>
		/// The keyboard event goes in as a bare pointer, so its wrapper must stay alive until the
		/// call returns, while the touch event struct is copied in by value.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_InjectKeyboardEvent")]
		public static extern void WebView_InjectKeyboardEvent(HandleRef jarg1, IntPtr jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_InjectTouchEvent")]
		public static extern void WebView_InjectTouchEvent(HandleRef jarg1, [MarshalAs(UnmanagedType.Struct)]WebTouchEventImpl jarg2);

		/// <summary>
		/// IME control: a 4-byte BOOL to activate, a UTF-16 composition string with three ints, a
		/// UTF-16 confirm string, and a cancel with no data.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_ActivateIME")]
		public static extern void WebView_ActivateIME(HandleRef jarg1, bool jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_SetIMEComposition")]
		public static extern void WebView_SetIMEComposition(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2, int jarg3, int jarg4, int jarg5);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_ConfirmIMEComposition")]
		public static extern void WebView_ConfirmIMEComposition(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_CancelIMEComposition")]
		public static extern void WebView_CancelIMEComposition(HandleRef jarg1);

		/// <summary>
		/// Editing commands take only the view, except CopyImageAt, which adds two ints.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_Undo")]
		public static extern void WebView_Undo(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_Redo")]
		public static extern void WebView_Redo(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_Cut")]
		public static extern void WebView_Cut(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_Copy")]
		public static extern void WebView_Copy(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_CopyImageAt")]
		public static extern void WebView_CopyImageAt(HandleRef jarg1, int jarg2, int jarg3);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_Paste")]
		public static extern void WebView_Paste(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_PasteAndMatchStyle")]
		public static extern void WebView_PasteAndMatchStyle(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_SelectAll")]
		public static extern void WebView_SelectAll(HandleRef jarg1);

		/// <summary>
		/// The print config struct is copied in by value and the path crosses as UTF-16; the int
		/// result is returned by copy.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_PrintToFile")]
		public static extern int WebView_PrintToFile(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2, [MarshalAs(UnmanagedType.Struct)]PrintConfigImpl jarg3);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_last_error")]
		public static extern int WebView_last_error(HandleRef jarg1);

		/// <summary>
		/// CreateGlobalJavascriptObject and ExecuteJavascriptWithResult return raw pointers with no
		/// ownership stated, while ExecuteJavascript returns nothing; all take UTF-16 strings valid
		/// only during the call.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_CreateGlobalJavascriptObject")]
		public static extern IntPtr WebView_CreateGlobalJavascriptObject(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_ExecuteJavascript")]
		public static extern void WebView_ExecuteJavascript(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2, [MarshalAs(UnmanagedType.LPWStr)]string jarg3);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_ExecuteJavascriptWithResult")]
		public static extern IntPtr WebView_ExecuteJavascriptWithResult(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2, [MarshalAs(UnmanagedType.LPWStr)]string jarg3);

		/// <summary>
		/// The method handler is set as a bare pointer, so the handler wrapper and its connected
		/// delegates must outlive the view's use of it.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_set_js_method_handler")]
		public static extern void WebView_set_js_method_handler(HandleRef jarg1, IntPtr jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_js_method_handler")]
		public static extern IntPtr WebView_js_method_handler(HandleRef jarg1);

		/// <summary>
		/// The sync message timeout is a plain int in both directions, and a negative value passes
		/// through unchecked.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_set_sync_message_timeout")]
		public static extern void WebView_set_sync_message_timeout(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_sync_message_timeout")]
		public static extern int WebView_sync_message_timeout(HandleRef jarg1);

		/// <summary>
		/// Replies to earlier listener events. Popup selection takes an int, file choice a raw
		/// pointer and a BOOL, login an int and two UTF-16 strings, and download choices an int
		/// with an optional path.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_DidSelectPopupMenuItem")]
		public static extern void WebView_DidSelectPopupMenuItem(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_DidCancelPopupMenu")]
		public static extern void WebView_DidCancelPopupMenu(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_DidChooseFiles")]
		public static extern void WebView_DidChooseFiles(HandleRef jarg1, IntPtr jarg2, bool jarg3);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_DidLogin")]
		public static extern void WebView_DidLogin(HandleRef jarg1, int jarg2, [MarshalAs(UnmanagedType.LPWStr)]string jarg3, [MarshalAs(UnmanagedType.LPWStr)]string jarg4);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_DidCancelLogin")]
		public static extern void WebView_DidCancelLogin(HandleRef jarg1, int jarg2);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_DidChooseDownloadPath")]
		public static extern void WebView_DidChooseDownloadPath(HandleRef jarg1, int jarg2, [MarshalAs(UnmanagedType.LPWStr)]string jarg3);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_DidCancelDownload")]
		public static extern void WebView_DidCancelDownload(HandleRef jarg1, int jarg2);

		/// <summary>
		/// Certificate override, page info request and memory reduction take only the view.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_DidOverrideCertificateError")]
		public static extern void WebView_DidOverrideCertificateError(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_RequestPageInfo")]
		public static extern void WebView_RequestPageInfo(HandleRef jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_ReduceMemoryUsage")]
		public static extern void WebView_ReduceMemoryUsage(HandleRef jarg1);

		/// <summary>
		/// IsChildProcess and IsChildProcessPosix bind the same export, Awe_IsChildProcess, with
		/// different signatures. The first uses the default calling convention and a 4-byte BOOL
		/// result. The Posix form uses Cdecl, reads a one-byte result and passes argv as an array
		/// of ANSI char pointers. Calling the one that does not match the native export misreads
		/// the result or unbalances the stack.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_IsChildProcess")]
		public static extern bool IsChildProcess(IntPtr jarg1);

		/// <summary>
		/// argc is passed separately and is not derived from argv, so for a three-element array the
		/// caller passes 3; a mismatch lets native code read past the array.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_IsChildProcess", CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		public static extern bool IsChildProcessPosix(int argc, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr)]string[] argv);

		/// <summary>
		/// ChildProcessMain and ChildProcessMainPosix also share one export, with the same split
		/// between the default calling convention and Cdecl with ANSI argv. The int result is
		/// returned by copy in both forms.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ChildProcessMain")]
		public static extern int ChildProcessMain(IntPtr jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_ChildProcessMain", CallingConvention = CallingConvention.Cdecl)]
		public static extern int ChildProcessMainPosix(int argc, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr)]string[] argv);

		/// <summary>
		/// The three Upcast exports each take and return a bare IntPtr with no HandleRef, so the
		/// owning wrapper must stay alive during the call. The returned value is the one to pass
		/// wherever the base type is expected, and it need not equal the input.
		/// </summary>
		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_BitmapSurface_Upcast")]
		public static extern IntPtr BitmapSurface_Upcast(IntPtr jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_BitmapSurfaceFactory_Upcast")]
		public static extern IntPtr BitmapSurfaceFactory_Upcast(IntPtr jarg1);

		[DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_DataPakSource_Upcast")]
		public static extern IntPtr DataPakSource_Upcast(IntPtr jarg1);

    }
}

#pragma warning restore 1591
