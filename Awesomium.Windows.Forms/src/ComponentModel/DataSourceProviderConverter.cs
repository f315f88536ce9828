/*
 * Lets a designer show a DataSourceProvider as an expandable object with a one-line caption, and
 * serialize it as a call to its parameterless constructor. CanConvertTo advertises the two targets
 * that ConvertTo handles, and anything else falls back to the base converter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using Awesomium.Windows.Forms;
namespace Awesomium.ComponentModel
{
    internal class DataSourceProviderConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) || destinationType == typeof(string))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (value is DataSourceProvider)
            {
                if (destinationType == typeof(InstanceDescriptor))
                {
                    ConstructorInfo constructorInfo = value.GetType().GetConstructor(Type.EmptyTypes);
                    // Passing false marks the descriptor incomplete, so the serializer also writes
                    // the provider's settable properties after constructing it.
                    return new InstanceDescriptor(constructorInfo, null, false);
                }

                if (destinationType == typeof(string))
                {
                    return String.Format("{0}: {1}{2}",
                        value.GetType().Name,
                        "asset://",
                        ((DataSourceProvider)value).AssetHost);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
