/*
 * Turns the URL, target name and feature dictionary given to a script's window.open into a value
 * that describes the new window. The constructor maps the target name to flags, reads numeric keys
 * into a position rectangle and boolean keys into feature flags. It removes each key it consumes
 * from the caller's own dictionary, so UserSpecs ends up holding only keys it did not recognize.
 * Equality compares the public feature properties, the name, the position and whether the value is
 * empty.
 */
using System;
using System.Collections.Generic;

namespace Awesomium.Core {
    public struct JSWindowOpenSpecs {
        /// <summary>
        /// Default value: isValid is false so IsEmpty is true, and every flag, the name and the
        /// dictionary are unset.
        /// </summary>
        public static JSWindowOpenSpecs Empty;
        private static string[] IgnoredSpecsArray;
        private JSBooleanFormatter boolFormatter;
        private Uri targetUrl;
        private string targetName;
        private bool isBlank;
        private bool isParent;
        private bool isSelf;
        private bool isTop;
        private AweRect initialPosition;
        private bool channelMode;
        private bool fullScreen;
        private bool location;
        private bool menubar;
        private bool resizable;
        private bool scrollbars;
        private bool titlebar;
        private bool toolbar;
        private bool status;
        /// <summary>
        /// True only while the dictionary was non-empty and no key has yet been consumed or
        /// ignored; each consumed key clears it.
        /// </summary>
        private bool hasUserSpecs;
        private bool isValid;
        private IDictionary<string, string> userSpecs;

        static JSWindowOpenSpecs() {
            IgnoredSpecsArray = new string[] { "directories" };
            Empty = default(JSWindowOpenSpecs);
        }

        internal JSWindowOpenSpecs(Uri url, string name, IDictionary<string, string> specs) {
            // Zeroes every field first, so flags not set below, such as channelMode and
            // fullScreen, start false.
            this = new JSWindowOpenSpecs();
            boolFormatter = new JSBooleanFormatter();
            isValid = true;
            targetUrl = url;
            targetName = string.Empty;
            userSpecs = specs;

            // The four reserved targets set their flag and leave Name empty; any other name, null
            // included, is treated as a new window that keeps that name.
            switch (name) {
                case "_blank":
                    isBlank = true;
                    break;
                case "_parent":
                    isParent = true;
                    break;
                case "_self":
                    isSelf = true;
                    break;
                case "_top":
                    isTop = true;
                    break;
                default:
                    isBlank = true;
                    targetName = name;
                    break;
            }

            // These features start on and are turned off only by a matching key.
            location = true;
            menubar = true;
            resizable = true;
            scrollbars = true;
            titlebar = true;
            toolbar = true;
            status = true;

            // -1 marks a value the caller did not give; for example left=10 and width=400 build
            // the rectangle from left 10, top -1, width 400 and height -1.
            int top = -1;
            int left = -1;
            int width = -1;
            int height = -1;
            hasUserSpecs = specs != null && specs.Count > 0;

            ParseUserSpecs(specs, "top", ref top);
            ParseUserSpecs(specs, "left", ref left);
            ParseUserSpecs(specs, "width", ref width);
            ParseUserSpecs(specs, "height", ref height);
            initialPosition = new AweRect(left, top, width, height);

            ConvertUserSpecs(specs, "location", ref location);
            ConvertUserSpecs(specs, "menubar", ref menubar);
            ConvertUserSpecs(specs, "resizable", ref resizable);
            ConvertUserSpecs(specs, "scrollbars", ref scrollbars);
            ConvertUserSpecs(specs, "titlebar", ref titlebar);
            ConvertUserSpecs(specs, "toolbar", ref toolbar);
            ConvertUserSpecs(specs, "status", ref status);
            ConvertUserSpecs(specs, "channelmode", ref channelMode);
            ConvertUserSpecs(specs, "fullscreen", ref fullScreen);

            // Ignored keys are dropped without being applied, but they still count as consumed for
            // UserSpecsOnly.
            foreach (string ignored in IgnoredSpecs) {
                if (specs.ContainsKey(ignored)) {
                    specs.Remove(ignored);
                    hasUserSpecs = false;
                }
            }
        }

        private void ParseUserSpecs(IDictionary<string,string> specs, string name, ref int result) {
            // A value that is not an integer is left in specs and so remains visible as a user
            // setting, and the result keeps its value.
            int value;
            if (specs.ContainsKey(name) && int.TryParse(specs[name], out value)) {
                result = value;
                specs.Remove(name);
                hasUserSpecs = false;
            }
        }

        private void ConvertUserSpecs(IDictionary<string,string> specs, string name, ref bool result) {
            if (specs.ContainsKey(name)) {
                // The value is passed through the boolean formatter before bool.Parse, which
                // throws if the formatted text is not a true or false string; the key is removed
                // only after a successful parse.
                result = bool.Parse(string.Format(boolFormatter, "{0}", specs[name]));
                specs.Remove(name);
                hasUserSpecs = false;
            }
        }

        /// <summary>
        /// Hashes only the position; since == requires equal positions, values that compare equal
        /// still hash alike.
        /// </summary>
        public override int GetHashCode() {
            return InitialPosition.GetHashCode();
        }

        public override bool Equals(object obj) {
            return obj is JSWindowOpenSpecs && AreEqual(this, (JSWindowOpenSpecs)obj);
        }

        internal Uri Url { get { return targetUrl; } }
        internal bool IsBlank { get { return isBlank; } }
        internal bool IsParent { get { return isParent; } }
        internal bool IsSelf { get { return isSelf; } }
        internal bool IsTop { get { return isTop; } }
        internal bool UserSpecsOnly { get { return hasUserSpecs; } }
        /// <summary>
        /// Unlike UserSpecsOnly, this counts the entries left after parsing, so unrecognized keys
        /// alone make it true.
        /// </summary>
        internal bool HasUserSpecs { get { return userSpecs != null && GetCount(userSpecs) > 0; } }
        internal static string[] IgnoredSpecs { get { return IgnoredSpecsArray; } }

        public string Name { get { return targetName; } }
        public AweRect InitialPosition { get { return initialPosition; } }
        public bool ChannelMode { get { return channelMode; } }
        public bool FullScreen { get { return fullScreen; } }
        /// <summary>
        /// Channel mode turns the location bar on, but full screen wins and turns it off;
        /// location=no with channelmode=yes gives true, and adding fullscreen=yes gives false.
        /// </summary>
        public bool Location { get { return (location || channelMode) && !fullScreen; } }
        public bool Menubar { get { return menubar; } }
        public bool Resizable { get { return resizable; } }
        public bool Scrollbars { get { return scrollbars; } }
        public bool Titlebar { get { return titlebar; } }
        /// <summary>
        /// Same rule as Location: channel mode forces the toolbar on unless full screen is set.
        /// </summary>
        public bool Toolbar { get { return (toolbar || channelMode) && !fullScreen; } }
        public bool Status { get { return status; } }
        public IDictionary<string,string> UserSpecs { get { return userSpecs; } }
        public bool IsEmpty { get { return !isValid; } }

        /// <summary>
        /// Compares the derived properties, so values built from different raw location or toolbar
        /// settings can still be equal; ChannelMode, FullScreen, Url, the target flags and
        /// UserSpecs are not compared directly.
        /// </summary>
        public static bool operator ==(JSWindowOpenSpecs wo1, JSWindowOpenSpecs wo2) {
            if (wo1.Titlebar != wo2.Titlebar || wo1.Toolbar != wo2.Toolbar) return false;
            if (wo1.Menubar != wo2.Menubar || wo1.Resizable != wo2.Resizable) return false;
            if (wo1.Scrollbars != wo2.Scrollbars || wo1.Location != wo2.Location) return false;
            if (AreReferenceEqual(wo2, null)) return AreReferenceEqual(wo1, null);
            if (!AreEqual(wo1.Name, wo2.Name)) return false;
            if (!AreEqual(wo1.InitialPosition, wo2.InitialPosition)) return false;
            if (wo1.Status != wo2.Status) return false;
            return wo1.IsEmpty == wo2.IsEmpty;
        }

        public static bool operator !=(JSWindowOpenSpecs wo1, JSWindowOpenSpecs wo2) {
            return !(wo1 == wo2);
        }

        internal static bool AreEqual(JSWindowOpenSpecs wo1, JSWindowOpenSpecs wo2) {
            return wo1 == wo2;
        }

        internal static int GetCount(object a) {
            // Casts to the key-value collection interface, so the argument must implement it.
            return ((ICollection<KeyValuePair<string,string>>)a).Count;
        }

        internal static bool AreReferenceEqual(object a, object b) {
            return object.ReferenceEquals(a, b);
        }

        internal static bool AreEqual(object a, object b) {
            return (string)a == (string)b;
        }

        internal static bool AreEqual(AweRect ar1, AweRect ar2) {
            return ar1 == ar2;
        }
    }
}
