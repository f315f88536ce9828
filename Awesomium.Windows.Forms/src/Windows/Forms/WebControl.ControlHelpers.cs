/*
 * Provides a flat set of internal static helpers. Each one takes its operands as object, or as a
 * HandleRef for a native view, casts them to the concrete Windows Forms, Awesomium or BCL type,
 * and performs a single call, property read or property write. Because the helpers sit inside
 * WebControl, they can reach members that Control declares as protected, such as OnPaint,
 * SetStyle, ProcessDialogKey and Dispose(bool), which code outside the class could not call on a
 * WebControl. Every helper carries MethodImplOptions.NoInlining, so the JIT keeps each one as a
 * separate call instead of folding it into its caller. The class declares no fields here, and a
 * wrong argument type shows up as an InvalidCastException at the cast.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Awesomium.Core;

namespace Awesomium.Windows.Forms
{
    /// <summary>
    /// Represents a Windows Forms control that wraps an Awesomium web-view.
    /// </summary>
    public partial class WebControl : Control, IWebViewListener, IWebViewInternal, IWebView,
        IDisposable, IServiceProvider, ISynchronizeInvoke, ICustomTypeDescriptor, INotifyPropertyChanged
    {
        #region Methods

        /// <summary>
        /// Returns the raw integer that the native library reports for the view. The HandleRef
        /// keeps its wrapper reachable until the native call returns, so the garbage collector
        /// cannot finalize the wrapper during the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetNativeViewType(HandleRef view)
        {
            return Awesomium.Core.NativeMethods.WebView_type(view);
        }

        /// <summary>
        /// Casts to WebControl, so passing any other Control throws InvalidCastException.
        /// Dispose(bool) is protected, which is why the call has to be made from inside this class.
        /// ComponentDispose takes exactly the same path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ControlDispose(object control, bool disposing)
        {
            ((WebControl)control).Dispose(disposing);
        }

        /// <summary>
        /// Once this is called, the garbage collector will not run the target's finalizer. Any
        /// cleanup that exists only in the finalizer must therefore already have happened.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuppressFinalizeOf(object target)
        {
            GC.SuppressFinalize(target);
        }

        /// <summary>
        /// Reads WebCore's shutdown flag at the moment of the call, so the result is a snapshot
        /// that can be out of date as soon as it returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsCoreShuttingDown()
        {
            return WebCore.IsShuttingDown;
        }

        /// <summary>
        /// Like IsCoreShuttingDown, this returns the update state as it is at the moment of the
        /// call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static WebCoreUpdateState GetCoreUpdateState()
        {
            return WebCore.UpdateState;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CoreUpdateThunk()
        {
            WebCore.UpdateThunk();
        }

        /// <summary>
        /// Performs the same cast and call as ControlDispose. Both accept object, but both require
        /// an actual WebControl instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ComponentDispose(object component, bool disposing)
        {
            ((WebControl)component).Dispose(disposing);
        }

        /// <summary>
        /// SetStyle is protected on Control. The flags and the value pass through unchanged, so
        /// several ControlStyles bits can be set or cleared in one call. For example, UserPaint |
        /// AllPaintingInWmPaint with value true turns both bits on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlStyle(object control, ControlStyles flag, bool value)
        {
            ((WebControl)control).SetStyle(flag, value);
        }

        /// <summary>
        /// The cast to EventArgs accepts any subclass and lets null through unchanged. The call
        /// lands in the protected OnEnabledChanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ControlOnEnabledChanged(object control, object e)
        {
            ((WebControl)control).OnEnabledChanged((EventArgs)e);
        }

        /// <summary>
        /// Reaches the protected OnResize, so the control's own resize handling runs as if Windows
        /// Forms had raised it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ControlOnResize(object control, object e)
        {
            ((WebControl)control).OnResize((EventArgs)e);
        }

        /// <summary>
        /// Goes through the IWebView interface rather than WebControl, so any object implementing
        /// IWebView is accepted. Width and height are not clamped, so zero or negative sizes reach
        /// Resize exactly as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResizeView(object view, int width, int height)
        {
            ((IWebView)view).Resize(width, height);
        }

        /// <summary>
        /// OnGotFocus here and OnLostFocus below are both protected. They form a pair that lets the
        /// managed focus handling be driven from outside the class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ControlOnGotFocus(object control, object e)
        {
            ((WebControl)control).OnGotFocus((EventArgs)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ControlOnLostFocus(object control, object e)
        {
            ((WebControl)control).OnLostFocus((EventArgs)e);
        }

        /// <summary>
        /// Returns the Graphics that belongs to the paint event. It is only valid while that paint
        /// is being handled, so it must not be kept after the handler returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPaintGraphics(object e)
        {
            return ((PaintEventArgs)e).Graphics;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ControlOnPaint(object control, object e)
        {
            ((WebControl)control).OnPaint((PaintEventArgs)e);
        }

        /// <summary>
        /// ProcessDialogKey is protected. It returns true when the control or its parent chain
        /// consumed the key, which stops further dialog processing such as Tab navigation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ControlProcessDialogKey(object control, Keys keyData)
        {
            return ((WebControl)control).ProcessDialogKey(keyData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ControlOnKeyPress(object control, object e)
        {
            ((WebControl)control).OnKeyPress((KeyPressEventArgs)e);
        }

        /// <summary>
        /// The cast to KeyPressEventArgs selects the character-press overload of
        /// Utilities.GetKeyboardEvent. Passing a KeyEventArgs here throws instead of reaching the
        /// other overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static WebKeyboardEvent GetKeyPressEvent(object e)
        {
            return Utilities.GetKeyboardEvent((KeyPressEventArgs)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ControlOnKeyDown(object control, object e)
        {
            ((WebControl)control).OnKeyDown((KeyEventArgs)e);
        }

        /// <summary>
        /// Selects the KeyEventArgs overload, so the same Windows Forms arguments can become
        /// different engine event kinds depending on eventType.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static WebKeyboardEvent GetKeyEvent(object e, WebKeyboardEventType eventType)
        {
            return Utilities.GetKeyboardEvent((KeyEventArgs)e, eventType);
        }

        /// <summary>
        /// Setting Handled to true tells Windows Forms the key was consumed. IsKeyHandled reads the
        /// same flag back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetKeyHandled(object e, bool handled)
        {
            ((KeyEventArgs)e).Handled = handled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ControlOnKeyUp(object control, object e)
        {
            ((WebControl)control).OnKeyUp((KeyEventArgs)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsKeyHandled(object e)
        {
            return ((KeyEventArgs)e).Handled;
        }

        /// <summary>
        /// Returns the button or buttons involved. On a mouse move with no button pressed, this is
        /// MouseButtons.None.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static MouseButtons GetMouseButton(object e)
        {
            return ((MouseEventArgs)e).Button;
        }

        /// <summary>
        /// While Capture is true, mouse messages keep going to this control even after the pointer
        /// leaves its bounds. This lasts until Capture is set to false or the window loses capture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlCapture(object control, bool value)
        {
            ((Control)control).Capture = value;
        }

        /// <summary>
        /// Location is in the client coordinates of the control that raised the event, so its
        /// top-left corner is (0,0).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point GetMouseLocation(object e)
        {
            return ((MouseEventArgs)e).Location;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ControlOnMouseUp(object control, object e)
        {
            ((WebControl)control).OnMouseUp((MouseEventArgs)e);
        }

        /// <summary>
        /// Goes through IWebViewInternal, so the view object must implement that interface in
        /// addition to IWebView.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeUpdateSelectionStatus(object view)
        {
            ((IWebViewInternal)view).UpdateSelectionStatus();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearJavascriptSelection(object helper)
        {
            ((JavascriptHelper)helper).ClearSelection();
        }

        /// <summary>
        /// The coordinates are passed unchanged, with no offset or scaling applied in between.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ViewInjectMouseMove(object view, int x, int y)
        {
            ((IWebView)view).InjectMouseMove(x, y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ViewInjectMouseUp(object view, MouseButton button)
        {
            ((IWebView)view).InjectMouseUp(button);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ControlOnMouseMove(object control, object e)
        {
            ((WebControl)control).OnMouseMove((MouseEventArgs)e);
        }

        /// <summary>
        /// Exposes only the vertical coordinate; GetMouseLocation returns both.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMouseY(object e)
        {
            return ((MouseEventArgs)e).Y;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ControlOnMouseWheel(object control, object e)
        {
            ((WebControl)control).OnMouseWheel((MouseEventArgs)e);
        }

        /// <summary>
        /// Delta is the signed wheel movement. It is positive when the wheel turns away from the
        /// user, and one standard notch is 120, so two notches toward the user read -240.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMouseDelta(object e)
        {
            return ((MouseEventArgs)e).Delta;
        }

        /// <summary>
        /// The vertical amount comes first and the horizontal second. Swapping the arguments would
        /// scroll the wrong axis.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ViewInjectMouseWheel(object view, int scrollVert, int scrollHorz)
        {
            ((IWebView)view).InjectMouseWheel(scrollVert, scrollHorz);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ControlOnMouseLeave(object control, object e)
        {
            ((WebControl)control).OnMouseLeave((EventArgs)e);
        }

        /// <summary>
        /// The cast to IWebView lets a null view through unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetContextMenuView(object menu, object view)
        {
            ((WebControlContextMenu)menu).View = (IWebView)view;
        }

        /// <summary>
        /// With performLayout true, ResumeLayout also runs any layout that was deferred since
        /// SuspendLayout. With false, it only lowers the suspend count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ControlResumeLayout(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }

        /// <summary>
        /// Calls OnInitializeView through the IWebViewListener interface, so any listener
        /// implementation can receive it, not only WebControl.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ListenerInitializeView(object listener, object e)
        {
            ((IWebViewListener)listener).OnInitializeView((WebViewEventArgs)e);
        }

        /// <summary>
        /// Reading Control.Handle creates the window handle if it does not exist yet. This call can
        /// therefore trigger handle creation and the events tied to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr GetControlHandle(object control)
        {
            return ((Control)control).Handle;
        }

        /// <summary>
        /// Returns local time, not UTC. The difference between two readings can jump when
        /// daylight-saving time changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime GetCurrentTime()
        {
            return DateTime.Now;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPopupMenuInfo(object e)
        {
            return ((PopupMenuEventArgs)e).Info;
        }

        /// <summary>
        /// Owner must be a Control and info must be a WebPopupMenuInfo; any other type throws at
        /// the cast before the menu appears.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowPopupMenu(object menu, object view, object owner, object info)
        {
            ((WebPopupMenu)menu).Show((IWebView)view, (Control)owner, (WebPopupMenuInfo)info);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static JSDialogFlags GetDialogFlags(object e)
        {
            return ((JavascriptDialogEventArgs)e).DialogFlags;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsDialogFlagDefined(JSDialogFlags flags, JSDialogFlags flag)
        {
            return Awesomium.Core.Utilities.FlagDefined(flags, flag);
        }

        /// <summary>
        /// ShowDialog is modal: it blocks until the form closes and then returns its DialogResult.
        /// The owner must implement IWin32Window, which every Control does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowFormDialog(object form, object owner)
        {
            return ((Form)form).ShowDialog((IWin32Window)owner);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDialogMessage(object e)
        {
            return ((JavascriptDialogEventArgs)e).Message;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static MessageBoxIcon GetDialogIcon(JSDialogFlags flags)
        {
            return Utilities.GetMessageBoxIcon(flags);
        }

        /// <summary>
        /// MessageBox.Show blocks until the user answers. Text and caption must be strings or null;
        /// any other type throws at the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowMessageBox(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show((string)text, (string)caption, buttons, icon);
        }

        /// <summary>
        /// Accepts any CancelEventArgs subclass. Setting Cancel to true marks the operation as
        /// cancelled for whoever raised the event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCancel(object e, bool cancel)
        {
            ((CancelEventArgs)e).Cancel = cancel;
        }

        /// <summary>
        /// Works for any CommonDialog, including the file and folder dialogs handled by the helpers
        /// below. It blocks until the dialog closes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowCommonDialog(object dialog, object owner)
        {
            return ((CommonDialog)dialog).ShowDialog((IWin32Window)owner);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFileDialogTitle(object dialog, object title)
        {
            ((FileDialog)dialog).Title = (string)title;
        }

        /// <summary>
        /// The enum value picks the folder, for example Environment.SpecialFolder.MyDocuments, and
        /// the path comes back typed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSpecialFolderPath(Environment.SpecialFolder folder)
        {
            return Environment.GetFolderPath(folder);
        }

        /// <summary>
        /// Only OpenFileDialog has Multiselect, so passing a SaveFileDialog here throws
        /// InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMultiselect(object dialog, bool value)
        {
            ((OpenFileDialog)dialog).Multiselect = value;
        }

        /// <summary>
        /// FileNames is a string array holding every selected file; with Multiselect off it holds
        /// at most one entry. Its type is exactly what SetSelectedFiles casts to.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileDialogFileNames(object dialog)
        {
            return ((FileDialog)dialog).FileNames;
        }

        /// <summary>
        /// Files must be exactly a string[]. A List&lt;string&gt;, or an object[] even if it holds
        /// only strings, throws at the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectedFiles(object e, object files)
        {
            ((FileDialogEventArgs)e).SelectedFiles = (string[])files;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSuggestedFileName(object e)
        {
            return ((DownloadEventArgs)e).SuggestedFileName;
        }

        /// <summary>
        /// Path.GetExtension keeps the leading dot. For example, "report.pdf" gives ".pdf", a name
        /// with no dot gives an empty string, and null gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPathExtension(object path)
        {
            return Path.GetExtension((string)path);
        }

        /// <summary>
        /// Strips any run of the given characters, but only from the start. For example, ".pdf" or
        /// "..pdf" with { '.' } both give "pdf". A null or empty trimChars array trims white space
        /// instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TrimStartChars(object text, object trimChars)
        {
            return ((string)text).TrimStart((char[])trimChars);
        }

        /// <summary>
        /// When this is true, the dialog warns and stays open if the typed directory does not
        /// exist.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCheckPathExists(object dialog, bool value)
        {
            ((FileDialog)dialog).CheckPathExists = value;
        }

        /// <summary>
        /// ToUpper uses the current culture, so some letters map differently by locale. For
        /// example, under a Turkish culture 'i' becomes a dotted capital İ rather than 'I'.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToUpperText(object text)
        {
            return ((string)text).ToUpper();
        }

        /// <summary>
        /// The filter is a list of description and pattern pairs separated by '|', for example "PDF
        /// files|*.pdf|All files|*.*". A malformed string makes the setter throw ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFileDialogFilter(object dialog, object filter)
        {
            ((FileDialog)dialog).Filter = (string)filter;
        }

        /// <summary>
        /// Returns the first selected file, or the name typed into a save dialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileDialogFileName(object dialog)
        {
            return ((FileDialog)dialog).FileName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDownloadSelectedFile(object e, object file)
        {
            ((DownloadEventArgs)e).SelectedFile = (string)file;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIgnoreCertificateError(object e, bool ignore)
        {
            ((CertificateErrorEventArgs)e).Ignore = ignore;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CursorType GetCursorType(object e)
        {
            return ((CursorChangedEventArgs)e).CursorType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCursorFor(CursorType cursor)
        {
            return Utilities.GetCursor(cursor);
        }

        /// <summary>
        /// Hide has to receive the same window that was passed to Show for the tip to be removed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowToolTip(object toolTip, object text, object window)
        {
            ((ToolTip)toolTip).Show((string)text, (IWin32Window)window);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void HideToolTip(object toolTip, object window)
        {
            ((ToolTip)toolTip).Hide((IWin32Window)window);
        }

        /// <summary>
        /// The menu is shown relative to the given control, which must be a Control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowContextMenu(object menu, object control)
        {
            ((WebControlContextMenu)menu).Show((Control)control);
        }

        /// <summary>
        /// Sets the text shown above the folder tree. GetSelectedPath reads the folder the user
        /// chose after the dialog closes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFolderDescription(object dialog, object description)
        {
            ((FolderBrowserDialog)dialog).Description = (string)description;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedPath(object dialog)
        {
            return ((FolderBrowserDialog)dialog).SelectedPath;
        }

        /// <summary>
        /// Focus and unfocus go straight to the native view through its HandleRef. Neither one
        /// raises the managed focus events that OnGotFocus and OnLostFocus handle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeFocus(HandleRef view)
        {
            Awesomium.Core.NativeMethods.WebView_Focus(view);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeUnfocus(HandleRef view)
        {
            Awesomium.Core.NativeMethods.WebView_Unfocus(view);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeInjectMouseMove(HandleRef view, int x, int y)
        {
            Awesomium.Core.NativeMethods.WebView_InjectMouseMove(view, x, y);
        }

        /// <summary>
        /// The button arrives as a raw int and goes to the native call as given; no mapping from
        /// Windows Forms buttons happens here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeInjectMouseDown(HandleRef view, int button)
        {
            Awesomium.Core.NativeMethods.WebView_InjectMouseDown(view, button);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeInjectMouseWheel(HandleRef view, int scrollVert, int scrollHorz)
        {
            Awesomium.Core.NativeMethods.WebView_InjectMouseWheel(view, scrollVert, scrollHorz);
        }

        /// <summary>
        /// The keyboard event is an unmanaged pointer, so the memory it points to has to stay valid
        /// until the native call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeInjectKeyboardEvent(HandleRef view, IntPtr keyboardEvent)
        {
            Awesomium.Core.NativeMethods.WebView_InjectKeyboardEvent(view, keyboardEvent);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeInjectTouchEvent(HandleRef view, WebTouchEventImpl touchEvent)
        {
            Awesomium.Core.NativeMethods.WebView_InjectTouchEvent(view, touchEvent);
        }

        /// <summary>
        /// Style holds the window style bits the window will be created with; individual bits are
        /// tested with &amp; masks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCreateParamsStyle(object createParams)
        {
            return ((CreateParams)createParams).Style;
        }

        /// <summary>
        /// The handler must be an actual EventHandler. Another delegate type with the same
        /// signature throws at the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddForeColorChanged(object control, object handler)
        {
            ((Control)control).ForeColorChanged += (EventHandler)handler;
        }

        /// <summary>
        /// Font is an ambient property: when it was never set on the control, the parent's font is
        /// returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlFont(object control)
        {
            return ((Control)control).Font;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlFont(object control, object font)
        {
            ((Control)control).Font = (Font)font;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RightToLeft GetControlRightToLeft(object control)
        {
            return ((Control)control).RightToLeft;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlRightToLeft(object control, RightToLeft value)
        {
            ((Control)control).RightToLeft = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddRightToLeftChanged(object control, object handler)
        {
            ((Control)control).RightToLeftChanged += (EventHandler)handler;
        }

        /// <summary>
        /// Removal needs a delegate equal to the one that was added, meaning the same target and
        /// method. Removing a delegate that was never added does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveRightToLeftChanged(object control, object handler)
        {
            ((Control)control).RightToLeftChanged -= (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlText(object control)
        {
            return ((Control)control).Text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveTextChanged(object control, object handler)
        {
            ((Control)control).TextChanged -= (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetControlAllowDrop(object control)
        {
            return ((Control)control).AllowDrop;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddCausesValidationChanged(object control, object handler)
        {
            ((Control)control).CausesValidationChanged += (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CollectionContains(object collection, IntPtr handle)
        {
            return ((WebViewCollection)collection).Contains(handle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetViewWrappedError()
        {
            return CoreResources.ERR_ViewWrapped;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static NativeHandle ToNativeHandle(IntPtr handle, object wrapper)
        {
            return Awesomium.Core.Utilities.ToHandle(handle, wrapper);
        }

        /// <summary>
        /// The work must be an Action. Other delegate types, such as MethodInvoker, throw at the
        /// cast even though their signature is the same.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void QueueCoreWork(object work, int priority)
        {
            WebCore.QueueWork((Action)work, priority);
        }

        /// <summary>
        /// Invokes the handler directly, so a null handler throws NullReferenceException. The
        /// caller has to check for subscribers first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokePropertyChanged(object handler, object sender, object e)
        {
            ((PropertyChangedEventHandler)handler).Invoke(sender, (PropertyChangedEventArgs)e);
        }

        /// <summary>
        /// Any PropertyDescriptor or EventDescriptor qualifies, since both derive from
        /// MemberDescriptor. The result is its AttributeCollection, typed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDescriptorAttributes(object descriptor)
        {
            return ((MemberDescriptor)descriptor).Attributes;
        }

        #endregion
    }
}
