using System;

namespace Awesomium.Core {
    /// <summary>
    /// A custom format provider that formats boolean values into strings
    /// which can be easily parsed by JavaScript.
    /// </summary>
    class JSBooleanFormatter : IFormatProvider, ICustomFormatter {
        object IFormatProvider.GetFormat(Type formatType) {
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        string ICustomFormatter.Format(string format, object arg, IFormatProvider formatProvider) {
            // Any argument that is not a string, including null or an actual bool, yields False.
            if (!(arg is string)) return bool.FalseString;

            var s = (string)arg;
            bool b;

            // Text that bool.TryParse accepts is returned unchanged, keeping its casing.
            if (bool.TryParse(s, out b)) return s;

            switch (s) {
                // Matching is exact and case-sensitive, so "Yes" gives False.
                case "1": case "-1": case "yes": return bool.TrueString;
                case "0": case "no": default: return bool.FalseString;
            }
        }
    }
}
