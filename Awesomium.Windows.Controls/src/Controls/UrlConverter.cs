/*
 * Converts between Uri and string in both directions, choosing by target type: a string target
 * gets the Uri's text, and any other target gets a Uri built from the string.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using Awesomium.Core;

namespace Awesomium.Windows.Controls
{
    [ValueConversion(typeof(Uri), typeof(string))]
    public class UrlConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ConvertCore(value, targetType);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ConvertCore(value, targetType);
        }

        private object ConvertCore(object value, Type targetType)
        {
            if (targetType == typeof(string)) {
                Uri uri = value as Uri;
                // Null Uris and those Utilities.IsBlank reports as blank both show as an empty
                // string.
                if (uri == null) return string.Empty;
                if (Awesomium.Core.Utilities.IsBlank(uri)) return string.Empty;
                else return uri.ToString();
            } else {
                string spec = value as string;
                // Null or empty text maps back to WebURL.Blank, the reverse of the blank-to-empty
                // rule above.
                if (string.IsNullOrEmpty(spec))
                    return WebURL.Blank;
                return Awesomium.Core.Utilities.ToUri(spec);
            }
        }
    }
}
