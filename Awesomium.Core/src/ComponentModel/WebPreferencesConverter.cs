/*
 * Lets Core.WebPreferences values show as expandable property groups and be written out and
 * rebuilt at design time. ConvertTo describes any WebPreferences as a call to its one-bool
 * constructor with true, while CreateInstance builds a fresh instance and copies a value into
 * every public property from the supplied dictionary.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Collections;
using System.Globalization;
using System.Runtime.CompilerServices;
namespace Awesomium.ComponentModel
{
    internal class WebPreferencesConverter : ExpandableObjectConverter
    {
        #region ExpandableObjectConverter Members

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (((value is Core.WebPreferences) && (destinationType == typeof(InstanceDescriptor))))
            {
                // The descriptor names the constructor taking a single bool and passes true
                // whatever the value's own settings are; it is marked incomplete (false), so
                // property values must be serialized separately.
                ConstructorInfo constructor = typeof(Core.WebPreferences).GetConstructor(new Type[] { typeof(bool) });
                return new InstanceDescriptor(constructor, new bool[] { true }, false);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            object instance = new Core.WebPreferences();
            // Each public property is set from propertyValues by its name, so the dictionary is
            // expected to hold an entry for every property.
            foreach (PropertyInfo info in typeof(Core.WebPreferences).GetProperties())
            {
                info.SetValue(instance, propertyValues[info.Name], null);
            }
            return instance;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebPreferencesConverter()
        {
        }
        #endregion
    }
}
