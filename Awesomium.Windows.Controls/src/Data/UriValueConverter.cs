using System;
using System.Windows.Data;
using Awesomium.Core;
using System.Globalization;

namespace Awesomium.Windows.Data
{
    /// <summary>
    /// A Value Converter to convert to and from the WebURL class.
    /// </summary>
    public class UriValueConverter : IValueConverter
    {
        /// <summary>
        /// While set, Convert returns Binding.DoNothing, so the bound target keeps its current text
        /// instead of being overwritten.
        /// </summary>
        private bool isPaused;

        internal void Pause()
        {
            isPaused = true;
        }

        internal void Resume()
        {
            isPaused = false;
        }

        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (isPaused)
            {
                return Binding.DoNothing;
            }
            else if (value is Uri && targetType == typeof(String))
            {
                // A WebURL with errors may have no valid AbsoluteUri, so its own text is shown as
                // it stands.
                if (value is WebURL && ((WebURL)value).HasErrors)
                    return value.ToString();

                return ((Uri)value).AbsoluteUri;
            }
            else if (value == null && targetType == typeof(String))
                return WebURL.Blank.AbsoluteUri;
            else
                return Binding.DoNothing;
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only strings bound to a target that holds a WebURL are converted back; anything else
            // leaves the source untouched.
            if (value is String && targetType.IsAssignableFrom(typeof(WebURL)))
                return WebURL.Create((String)value);
            else
                return Binding.DoNothing;
        }
    }
}
