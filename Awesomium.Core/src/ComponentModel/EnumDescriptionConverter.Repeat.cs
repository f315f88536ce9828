/*
 * Converts enum values to and from the text of their DescriptionAttribute. It falls back to
 * EnumConverter's name-based behavior when a value has no description or when the text matches
 * none. ConvertTo and ConvertFrom read the same attributes, so a description that is written out
 * parses back to the same member unless another member shares that description.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Awesomium.ComponentModel
{
    internal class EnumDescriptionConverter : EnumConverter
    {

        /// <summary>
        /// Delegates unchanged to EnumConverter; ConvertTo below handles the string case itself.
        /// </summary>
        public override Boolean CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return base.CanConvertTo(context, destinationType);
        }

        public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
        {
            // IsDefined limits this path to values that are a single named member; a combined
            // flags value or an unnamed number goes to the base converter.
            if (destinationType == typeof(String) && Enum.IsDefined(this.EnumType, value))
            {
                // Reads only the DescriptionAttribute declared on the field whose name matches the
                // value.
                var descriptions =
                    from a in this.EnumType.GetField(
                        Enum.GetName(this.EnumType, value)).GetCustomAttributes(typeof(DescriptionAttribute), false).Cast<DescriptionAttribute>()
                    select a.Description;

                // A member with no description falls through to the base converter, so Red with no
                // attribute becomes "Red".
                if (descriptions.Count() > 0)
                    return descriptions.FirstOrDefault();
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override Object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
        {
            // Non-string, null, empty or unknown input, such as a plain member name, goes to the
            // base conversion.
            if (!(value is String))
                return base.ConvertFrom(context, culture, value);

            if (String.IsNullOrEmpty((String)value))
                return base.ConvertFrom(context, culture, value);

            // Both queries flatten attributes in field order, and fields without a description add
            // nothing to either, which keeps the two sequences index-aligned.
            var descriptions = this.EnumType.GetFields().
                SelectMany(a => a.GetCustomAttributes(
                    typeof(DescriptionAttribute), false).Cast<DescriptionAttribute>(), (a, b) => b.Description);
            // If two members share a description, IndexOf finds the first one, so the earlier
            // field wins.
            var names = this.EnumType.GetFields().
                SelectMany(a => a.GetCustomAttributes(
                    typeof(DescriptionAttribute), false).Cast<DescriptionAttribute>(), (a, b) => a.Name);

            if (!descriptions.Contains(Convert.ToString(value)))
                return base.ConvertFrom(context, culture, value);

            // The index into the description list is used as an index into the names of the
            // fields that carry the descriptions, collected in the same order.
            return Enum.Parse(this.EnumType, names.ElementAt(Array.IndexOf(descriptions.ToArray(), Convert.ToString(value))));
        }

    }
}
