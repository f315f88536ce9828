/*
 * One-way binding converter that reports whether an enum value has the flag passed as the
 * converter parameter, returning Binding.DoNothing for any other input and for every write back.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

namespace Awesomium.Windows.Controls
{
    internal class FlagsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Value and parameter must be the same enum type marked with FlagsAttribute; for
            // example a value of A|B with parameter B yields true.
            if (value is Enum && parameter is Enum && value.GetType() == parameter.GetType()
                && TypeDescriptor.GetAttributes(value.GetType()).Cast<Attribute>().Any(c => c is FlagsAttribute))
                return ((Enum)value).HasFlag((Enum)parameter);
            else
                return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
