using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Awesomium.ComponentModel
{
    /// <summary>
    /// Converts enum values to and from the text of their DescriptionAttribute, and falls back to
    /// the base EnumConverter when a value has no description.
    /// </summary>
    internal class EnumDescriptionConverter : EnumConverter
    {

        public override Boolean CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return base.CanConvertTo(context, destinationType);
        }

        public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
        {
            // Undefined values (for example combined flags) go to the base converter, since
            // GetName would return null for them.
            if (destinationType == typeof(String) && Enum.IsDefined(this.EnumType, value))
            {
                var descriptions =
                    from a in this.EnumType.GetField(
                        Enum.GetName(this.EnumType, value)).GetCustomAttributes(typeof(DescriptionAttribute), false).Cast<DescriptionAttribute>()
                    select a.Description;

                // A member with no description falls through to the base name conversion.
                if (descriptions.Count() > 0)
                    return descriptions.FirstOrDefault();
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override Object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
        {
            // Non-string, null, empty or unknown input all yield the integer 0 and not an enum
            // value, so callers must handle a boxed Int32.
            if (!(value is String))
                return 0;

            if (String.IsNullOrEmpty((String)value))
                return 0;

            var descriptions = this.EnumType.GetFields().
                SelectMany(a => a.GetCustomAttributes(
                    typeof(DescriptionAttribute), false).Cast<DescriptionAttribute>(), (a, b) => b.Description);

            if (!descriptions.Contains(Convert.ToString(value)))
                return 0;

            // The index into the description list is used as an index into GetNames, so this lines
            // up only when every field carries exactly one description.
            return Enum.Parse(this.EnumType, Enum.GetNames(this.EnumType)[Array.IndexOf(descriptions.ToArray(), Convert.ToString(value))]);
        }

    }
}
