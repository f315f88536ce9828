/*
 * Converts an enum value to its member name for a string target, or to the full set of its type's
 * values for any other target or when given a Type, and parses names back.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Awesomium.Windows.Controls
{
    internal class EnumConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Type enumType;
            if (value is Enum) {
                enumType = value.GetType();
                if (targetType == typeof(string)) {
                    // Undefined or combined flags values have no name and fall through to
                    // Binding.DoNothing.
                    if (Enum.IsDefined(enumType, value))
                        return Enum.GetName(enumType, value);
                } else {
                    return Enum.GetValues(enumType);
                }
            } else if (value is Type) {
                enumType = (Type)value;
                return Enum.GetValues(enumType);
            }

            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string) {
                try {
                    // Parse failures leave the source unchanged rather than throwing.
                    return Enum.Parse(targetType, (string)value);
                } catch {
                    return Binding.DoNothing;
                }
            }

            return Binding.DoNothing;
        }
    }
}
