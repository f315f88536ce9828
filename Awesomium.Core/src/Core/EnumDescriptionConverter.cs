using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Awesomium.Core
{
    /// <summary>
    /// Shows enum members by their Description attribute text and maps that text back to the
    /// member.
    /// </summary>
    class EnumDescriptionConverter : EnumConverter
    {
        public EnumDescriptionConverter(Type type)
            : base(type)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return base.CanConvertTo(context, destinationType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // The IsDefined check keeps GetName from returning null for values with no single
            // named member, such as combined flags.
            if (destinationType == typeof(string) && Enum.IsDefined(EnumType, value))
            {
                var descriptions = EnumType.GetField(Enum.GetName(EnumType, value)).GetCustomAttributes(typeof(DescriptionAttribute), false)
                                                .Cast<DescriptionAttribute>()
                                                .Select(a => a.Description);

                // Only the first Description is used; a member without one falls through to the
                // base conversion, which yields its plain name.
                if (Enumerable.Count(descriptions) > 0)
                    return descriptions.FirstOrDefault();
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string && !string.IsNullOrEmpty((string)value))
            {
                // The description list holds one entry per Description attribute found on the
                // enum's fields, and the name list the name of the field each entry came from.
                var descriptions = EnumType.GetFields().SelectMany(a => a.GetCustomAttributes(typeof(DescriptionAttribute), false)
                        .Cast<DescriptionAttribute>(), (a, b) => b.Description);
                var names = EnumType.GetFields().SelectMany(a => a.GetCustomAttributes(typeof(DescriptionAttribute), false)
                        .Cast<DescriptionAttribute>(), (a, b) => a.Name);

                if (Enumerable.Contains(descriptions, Convert.ToString(value)))
                    return Enum.Parse(EnumType,
                        names.ElementAt(Array.IndexOf(descriptions.ToArray(), Convert.ToString(value))));
            }
            // A plain member name, as ConvertTo gives for a member without a description, and
            // any other value go to the base conversion.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
