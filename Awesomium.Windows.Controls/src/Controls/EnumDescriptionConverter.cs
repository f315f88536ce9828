using System;
using System.Linq;
using System.Windows.Data;
using System.Globalization;
using System.ComponentModel;

namespace Awesomium.Windows.Controls
{
    internal class EnumDescriptionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Type enumType;
            if (targetType == typeof(string)) {
                // A combined flags value or an undefined value has no member of its own, so it
                // leaves the target unchanged like a member without a description.
                if (value is Enum && Enum.IsDefined(value.GetType(), value)) {
                    enumType = value.GetType();
                    // Only the first DescriptionAttribute on the member is used.
                    var results = enumType.GetField(Enum.GetName(enumType, value)).GetCustomAttributes(typeof(DescriptionAttribute), false).Cast<DescriptionAttribute>().Select(item => item.Description);
                    // Members without a description leave the target unchanged rather than showing
                    // the raw name.
                    if (results.Count() > 0)
                        return results.FirstOrDefault();
                }
            }

            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing; // not implemented
        }
    }
}
