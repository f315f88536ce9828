using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Globalization;
using System.Reflection;
namespace Awesomium.ComponentModel
{
	internal class EnumDescriptionConverter : EnumConverter
	{
		public EnumDescriptionConverter(Type type)
			: base(type)
		{
		}

		public override bool CanConvertTo(ITypeDescriptorContext context,
		   Type destinationType)
		{
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context,
			CultureInfo culture, object value, Type destinationType)
		{
			var isValid = (destinationType == typeof(string)) && (value != null) && (Enum.IsDefined(this.EnumType, value));
			var attributes = (isValid) ?   // No Attributes for null, don't throw an exception
				this.EnumType.GetField(Enum.GetName(this.EnumType, value))
				.GetCustomAttributes(typeof(DescriptionAttribute), false).Cast<DescriptionAttribute>().Select(a => a.Description)
				: null;

			// Uses the first description only when the value is a defined member carrying one;
			// otherwise the base converter produces the plain member name.
			return (isValid && attributes.Count() > 0) ? attributes.FirstOrDefault() : base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context,
		   CultureInfo culture, object value)
		{
			// Descriptions and the names of the fields carrying them are collected in the same
			// field order, so the index found here is applied to the names.
			IEnumerable<string> descriptions = this.EnumType.GetFields().SelectMany(e => e.GetCustomAttributes(typeof(DescriptionAttribute), false).Cast<DescriptionAttribute>(), (e, a) => a.Description);
			IEnumerable<string> names = this.EnumType.GetFields().SelectMany(e => e.GetCustomAttributes(typeof(DescriptionAttribute), false).Cast<DescriptionAttribute>(), (e, a) => e.Name);

			if ((value is string) && descriptions.Contains((string)value))
			{
				if (!string.IsNullOrEmpty((string)value))
					return Enum.Parse(this.EnumType, names.ElementAt(Array.IndexOf(descriptions.ToArray(), Convert.ToString(value))));
			}

			// A plain member name, or an invalid value, goes to the base conversion.
			return base.ConvertFrom(context, culture, value);
		}
	}
}
