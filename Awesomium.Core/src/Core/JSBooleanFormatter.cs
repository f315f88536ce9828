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
            // An actual bool keeps its value; any other argument that is not a string, including
            // null, yields False.
            if (!(arg is string)) return arg is bool && (bool)arg ? bool.TrueString : bool.FalseString;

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
