namespace Awesomium.Windows.Controls
{
    using Awesomium.Core;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Threading;
    using CursorType = Awesomium.Core.CursorType;

    /// <summary>
    /// A collection of static utilities that provide conversions between Awesomium.Core types and WPF types.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Identity matrix (M11 and M22 are 1, no shear, no offset), assigned in the static
        /// constructor; as a device transform it neither scales nor translates.
        /// </summary>
        internal static Matrix DEF_DEVICE_TRANSFORM;

        /// <summary>
        /// Runs once before any member of the class is used, so the cache dictionary exists before
        /// GetDependencyProperties first reads it.
        /// </summary>
        static Utilities()
        {
            DEF_DEVICE_TRANSFORM = new Matrix(1, 0, 0, 1, 0, 0);
            dependencyPropertyCache = new Dictionary<string, DependencyPropertyCollection>();
        }

        /// <summary>
        /// Maps a type's full name to the public static DependencyProperty fields found on that
        /// type and its bases; entries are only added, never removed or replaced, so repeated calls
        /// for one type return the same collection instance.
        /// </summary>
        private static Dictionary<string, DependencyPropertyCollection> dependencyPropertyCache;

        /// <summary>
        /// Extension method that collects every public static field, inherited ones included
        /// through FlattenHierarchy, whose declared type is DependencyProperty. GetValue(null) is
        /// valid because the fields are static. The field values are read only on the first call
        /// for a type; later calls return the cached collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DependencyPropertyCollection GetDependencyProperties(this DependencyObject o)
        {
            DependencyPropertyCollection properties = new DependencyPropertyCollection();
            Type type = o.GetType();
            FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.GetProperty
                | BindingFlags.Public | BindingFlags.FlattenHierarchy);

            // The key is the type's full name, so two types with the same full name share one
            // cache entry.
            if (dependencyPropertyCache.ContainsKey(type.FullName))
                return dependencyPropertyCache[type.FullName];

            foreach (FieldInfo field in fields)
            {
                if (field.FieldType == typeof(DependencyProperty))
                {
                    DependencyProperty property = (DependencyProperty)field.GetValue(null);
                    properties.Add(property);
                }
            }

            // Stored before returning, so the returned object is the same instance later calls
            // will get.
            dependencyPropertyCache.Add(type.FullName, properties);
            return dependencyPropertyCache[type.FullName];
        }

        /// <summary>
        /// Resolves a property by name through the cached collection and returns null when the
        /// object's type exposes no matching public static DependencyProperty field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DependencyProperty GetDependencyProperty(this DependencyObject o, string propertyName)
        {
            DependencyPropertyCollection properties = o.GetDependencyProperties();
            if (properties.Contains(propertyName))
                return properties[propertyName];
            return null;
        }

        /// <summary>
        /// The walk starts at the parent, so obj itself is never returned even when it is already a
        /// T. It climbs the logical tree until an ancestor of type T is found, and returns null
        /// once the root's parent is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static T FindLogicalAncestor<T>(this DependencyObject obj) where T : DependencyObject
        {
            obj = LogicalTreeHelper.GetParent(obj);

            while (obj != null && (!(obj is T)))
            {
                obj = LogicalTreeHelper.GetParent(obj);
            }

            return obj as T;
        }

        /// <summary>
        /// Same walk as FindLogicalAncestor but over the visual tree; WPF's
        /// VisualTreeHelper.GetParent expects a Visual or Visual3D, so obj should be one of those.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static T FindVisualAncestor<T>(this DependencyObject obj) where T : DependencyObject
        {
            obj = VisualTreeHelper.GetParent(obj);

            while (obj != null && (!(obj is T)))
            {
                obj = VisualTreeHelper.GetParent(obj);
            }

            return obj as T;
        }

        /// <summary>
        /// Tries the logical tree first and falls back to the visual tree only when the logical
        /// walk finds no T, which covers elements such as template parts whose logical parent chain
        /// does not reach the wanted ancestor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static T FindAncestor<T>(this DependencyObject obj) where T : DependencyObject
        {
            DependencyObject ancestor = FindLogicalAncestor<T>(obj);
            if (ancestor == null)
                ancestor = FindVisualAncestor<T>(obj);

            return ancestor as T;
        }

        /// <summary>
        /// Returns true only for input that really came from a mouse. WPF raises mouse events for
        /// stylus and touch input too, so the event counts as not-mouse when it carries a
        /// StylusDevice or when the most recent input device is a stylus or touch device. With
        /// handle left at its default of true, such events are also marked Handled so their routing
        /// stops here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsMouseEvent(this MouseEventArgs e, bool handle = true)
        {
            bool fromStylusOrTouch;
            if ((e.StylusDevice != null
                || InputManager.Current.MostRecentInputDevice is StylusDevice))
                fromStylusOrTouch = true;
            else
                fromStylusOrTouch = InputManager.Current.MostRecentInputDevice is TouchDevice;

            if (fromStylusOrTouch && handle)
                e.Handled = true;

            return !fromStylusOrTouch;
        }

        /// <summary>
        /// Pumps the dispatcher queue: Invoke blocks until the empty delegate runs at SystemIdle,
        /// so every operation already queued at a higher priority runs first. It returns without
        /// pumping when there is no application or dispatcher, or once shutdown has started or
        /// finished.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DoEvents(this Application app)
        {
            if (app == null)
                return;
            if (app.Dispatcher == null)
                return;
            if (app.Dispatcher.HasShutdownStarted)
                return;
            if (app.Dispatcher.HasShutdownFinished)
                return;
            app.Dispatcher.Invoke(new Action(delegate()
                    { }), DispatcherPriority.SystemIdle);
        }

        /// <summary>
        /// Same pump as the parameterless overload, but the caller picks the priority; the lower
        /// the priority, the more of the queue is drained before the call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DoEvents(this Application app, DispatcherPriority priority)
        {
            if (app == null)
                return;
            if (app.Dispatcher == null)
                return;
            if (app.Dispatcher.HasShutdownStarted)
                return;
            if (app.Dispatcher.HasShutdownFinished)
                return;
            app.Dispatcher.Invoke(new Action(delegate()
                    { }), priority);
        }

        /// <summary>
        /// Sets the culture on the dispatcher's own thread, which may differ from the calling
        /// thread, and returns false without changing anything when the application or its
        /// dispatcher is missing or shutting down.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SetCulture(this Application application, CultureInfo cultureInfo)
        {
            if (application == null)
                return false;
            if (application.Dispatcher == null)
                return false;
            if (application.Dispatcher.HasShutdownStarted)
                return false;
            if (application.Dispatcher.HasShutdownFinished)
                return false;

            application.Dispatcher.Thread.CurrentCulture = cultureInfo;
            application.Dispatcher.Thread.CurrentUICulture = cultureInfo;
            // OverrideMetadata throws if metadata for FrameworkElement has already been
            // overridden, so this can succeed only once per process. The language is the requested
            // culture's, whatever thread calls this.
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement),
                new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(cultureInfo.IetfLanguageTag)));
            return true;
        }

        /// <summary>
        /// Maps each CursorType to the closest WPF cursor, with several types sharing one cursor.
        /// For example, ColumnResize, EastResize, EastWestResize and WestResize all become SizeWE.
        /// Any value not listed falls through to Arrow.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Cursor GetCursor(this CursorType cursor)
        {
            switch (cursor)
            {
                case CursorType.ColumnResize:
                    return Cursors.SizeWE;
                case CursorType.Cross:
                    return Cursors.Cross;
                case CursorType.EastPanning:
                    return Cursors.ScrollE;
                case CursorType.EastResize:
                    return Cursors.SizeWE;
                case CursorType.EastWestResize:
                    return Cursors.SizeWE;
                case CursorType.Hand:
                    return Cursors.Hand;
                case CursorType.Help:
                    return Cursors.Help;
                case CursorType.IBeam:
                    return Cursors.IBeam;
                // MiddlePanning and Move both use the four-way ScrollAll cursor.
                case CursorType.MiddlePanning:
                    return Cursors.ScrollAll;
                case CursorType.Move:
                    return Cursors.ScrollAll;
                case CursorType.NoDrop:
                    return Cursors.No;
                case CursorType.None:
                    return Cursors.None;
                case CursorType.NorthEastPanning:
                    return Cursors.ScrollNE;
                case CursorType.NorthEastResize:
                    return Cursors.SizeNESW;
                case CursorType.NorthEastSouthWestResize:
                    return Cursors.SizeNESW;
                case CursorType.NorthPanning:
                    return Cursors.ScrollN;
                case CursorType.NorthResize:
                    return Cursors.SizeNS;
                case CursorType.NorthSouthResize:
                    return Cursors.SizeNS;
                case CursorType.NorthWestPanning:
                    return Cursors.ScrollNW;
                case CursorType.NorthWestResize:
                    return Cursors.SizeNWSE;
                case CursorType.NorthWestSouthEastResize:
                    return Cursors.SizeNWSE;
                case CursorType.NotAllowed:
                    return Cursors.No;
                case CursorType.Pointer:
                    return Cursors.Arrow;
                // Progress and Wait both map to the same Wait cursor.
                case CursorType.Progress:
                    return Cursors.Wait;
                case CursorType.RowResize:
                    return Cursors.SizeNS;
                case CursorType.SouthEastPanning:
                    return Cursors.ScrollSE;
                case CursorType.SouthEastResize:
                    return Cursors.SizeNWSE;
                case CursorType.SouthPanning:
                    return Cursors.ScrollS;
                case CursorType.SouthResize:
                    return Cursors.SizeNS;
                case CursorType.SouthWestPanning:
                    return Cursors.ScrollSW;
                case CursorType.SouthWestResize:
                    return Cursors.SizeNESW;
                // VerticalText has no WPF counterpart here and is shown as UpArrow.
                case CursorType.VerticalText:
                    return Cursors.UpArrow;
                case CursorType.Wait:
                    return Cursors.Wait;
                case CursorType.WestPanning:
                    return Cursors.ScrollW;
                case CursorType.WestResize:
                    return Cursors.SizeWE;
            }

            return Cursors.Arrow;
        }

        /// <summary>
        /// Tests each WPF modifier separately and sets the matching Modifiers flag, so the result
        /// does not rely on the two enums sharing numeric values; the Windows key becomes MetaKey.
        /// Example: Shift|Control gives ShiftKey|ControlKey, and None gives 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Modifiers GetModifiers(this ModifierKeys modifierKeys)
        {
            Modifiers modifiers = 0;
            if (modifierKeys.FlagDefined(ModifierKeys.Shift))
                modifiers = modifiers | Modifiers.ShiftKey;
            if (modifierKeys.FlagDefined(ModifierKeys.Control))
                modifiers = modifiers | Modifiers.ControlKey;
            if (modifierKeys.FlagDefined(ModifierKeys.Alt))
                modifiers = modifiers | Modifiers.AltKey;
            if (modifierKeys.FlagDefined(ModifierKeys.Windows))
                modifiers = modifiers | Modifiers.MetaKey;

            return modifiers;
        }

        /// <summary>
        /// Same mapping as GetModifiers, applied to the live keyboard state; Keyboard.Modifiers is
        /// read again for each flag rather than once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Modifiers GetCurrentModifiers()
        {
            Modifiers modifiers = 0;
            if (Keyboard.Modifiers.FlagDefined(ModifierKeys.Shift))
                modifiers = modifiers | Modifiers.ShiftKey;
            if (Keyboard.Modifiers.FlagDefined(ModifierKeys.Control))
                modifiers = modifiers | Modifiers.ControlKey;
            if (Keyboard.Modifiers.FlagDefined(ModifierKeys.Alt))
                modifiers = modifiers | Modifiers.AltKey;
            if (Keyboard.Modifiers.FlagDefined(ModifierKeys.Windows))
                modifiers = modifiers | Modifiers.MetaKey;

            return modifiers;
        }

        /// <summary>
        /// True when any bit of flag is set in value, so for a flag made of several bits one set
        /// bit is enough.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FlagDefined(this ModifierKeys value, ModifierKeys flag)
        {
            return ((value & flag) != 0);
        }

        /// <summary>
        /// WPF reports Key.System when Alt is involved and puts the real key in SystemKey, so that
        /// key is substituted before converting to a Win32 virtual key code. Modifiers come from
        /// the current keyboard state, not from e. Text is left unset; character input arrives
        /// through the TextCompositionEventArgs overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static WebKeyboardEvent GetKeyboardEvent(this KeyEventArgs e, WebKeyboardEventType eventType)
        {
            Key key = e.Key == Key.System ? e.SystemKey : e.Key;
            VirtualKey virtualKey = (VirtualKey)KeyInterop.VirtualKeyFromKey(key);

            WebKeyboardEvent keyboardEvent = new WebKeyboardEvent();
            keyboardEvent.Modifiers = Keyboard.Modifiers.GetModifiers();
            keyboardEvent.Type = eventType;
            keyboardEvent.VirtualKeyCode = virtualKey;
            keyboardEvent.KeyIdentifier = virtualKey.GetKeyIdentifierFromVirtualKeyCode();
            return keyboardEvent;
        }

        /// <summary>
        /// Builds a Char event from the first character of Text, or of SystemText when Text is
        /// empty, as with Alt combinations; any further characters are dropped. Returns null when
        /// both strings are empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static WebKeyboardEvent? GetKeyboardEvent(this TextCompositionEventArgs e)
        {
            char? character;
            if (e.Text.Length > 0)
            {
                character = new char?(e.Text[0]);
            }
            else if (e.SystemText.Length > 0)
            {
                character = new char?(e.SystemText[0]);
            }
            else
            {
                character = null;
            }

            if (character.HasValue)
            {
                // Text is a four-character string: the character followed by three NUL characters.
                return new WebKeyboardEvent()
                {
                    Text = new string(new char[] { character.Value, (char)0, (char)0, (char)0 }),
                    Type = WebKeyboardEventType.Char,
                    Modifiers = Keyboard.Modifiers.GetModifiers()
                };
            }
            return null;
        }

        /// <summary>
        /// Copies position and size field by field with no clamping or conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32Rect GetInt32Rect(this AweRect aweRect)
        {
            return new Int32Rect(aweRect.X, aweRect.Y, aweRect.Width, aweRect.Height);
        }

        /// <summary>
        /// Returns OKCancel only when both the OK and Cancel flags are set; every other
        /// combination, including no flags or Cancel alone, gives OK.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MessageBoxButton GetMessageBoxButton(this JSDialogFlags flags)
        {
            if (flags.FlagDefined(JSDialogFlags.HasOKButton) && flags.FlagDefined(JSDialogFlags.HasCancelButton))
                return MessageBoxButton.OKCancel;
            if (flags.FlagDefined(JSDialogFlags.HasOKButton))
                return MessageBoxButton.OK;
            return MessageBoxButton.OK;
        }

        /// <summary>
        /// Chooses the icon by flag combination: OK, Cancel and prompt field give None; OK and
        /// Cancel give Question; OK without Cancel gives Exclamation; no OK flag gives None.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MessageBoxImage GetMessageBoxImage(this JSDialogFlags flags)
        {
            if (flags.FlagDefined(JSDialogFlags.HasOKButton))
            {
                if (flags.FlagDefined(JSDialogFlags.HasCancelButton))
                {
                    if (flags.FlagDefined(JSDialogFlags.HasPromptField))
                        return MessageBoxImage.None;
                    else
                        return MessageBoxImage.Question;
                }

                return MessageBoxImage.Exclamation;
            }

            return MessageBoxImage.None;
        }
    }
}
