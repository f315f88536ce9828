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
			// Descriptions are collected in field order, and the index found here is applied to
			// Enum.GetNames, so the two orders must line up.
			IEnumerable<string> descriptions = this.EnumType.GetFields().SelectMany(e => e.GetCustomAttributes(typeof(DescriptionAttribute), false).Cast<DescriptionAttribute>(), (e, a) => a.Description);

			if ((value is string) && descriptions.Contains((string)value))
			{
				if (!string.IsNullOrEmpty((string)value))
					return Enum.Parse(this.EnumType, Enum.GetNames(this.EnumType)[Array.IndexOf(descriptions.ToArray(), Convert.ToString(value))]);
			}

			// Invalid value
			return 0;
		}
	}
}
