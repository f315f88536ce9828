/*
 * Exposes struct values to the component-model type system, as used by property grids, by wrapping
 * each one in a reference type. StructWrapper<T> keeps the struct boxed and answers every
 * ICustomTypeDescriptor query by asking TypeDescriptor about that box, so descriptors read and
 * write the wrapped value rather than the wrapper. StructWrapperConverter is attached to the
 * wrapper through its TypeConverter attribute. It makes the wrapper expandable, lists the struct's
 * properties and shows the struct's type name as text. The provider and descriptor classes print
 * the name of each call through AweDebug.Print and then hand it to their parent, and
 * AweBrowsableAttribute carries a single read-only flag.
 */
namespace Awesomium.ComponentModel {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Globalization;
    using System.Reflection;
    using Awesomium.Core;

    /// <summary>
    /// Can be placed on fields, events and properties; AllowMultiple and Inherited keep their
    /// Attribute defaults.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field |
        AttributeTargets.Event | AttributeTargets.Property)]
    class AweBrowsableAttribute : Attribute {
        bool browsable;
        /// <summary>
        /// The flag is fixed when the attribute is constructed; there is no setter, so Browsable
        /// only reports it.
        /// </summary>
        public AweBrowsableAttribute(bool browsable) {
            this.browsable = browsable;
        }

        public bool Browsable {
            get { return browsable; }
        }
    }

    /// <summary>
    /// Every override prints its own name and then returns the base result. Because the constructor
    /// passes parent to the base class, whatever the parent provider answers is what callers get,
    /// apart from GetTypeDescriptor.
    /// </summary>
    class StructWrapperTypeDescriptionProvider : TypeDescriptionProvider {
        internal StructWrapperTypeDescriptionProvider
            (TypeDescriptionProvider parent) : base(parent)
        {
        }

        public override object CreateInstance(IServiceProvider provider,
            Type objectType, Type[] argTypes, object[] args)
        {
            AweDebug.Print("CreateInstance");
            return base.CreateInstance(provider, objectType, argTypes, args);
        }

        public override IDictionary GetCache(object instance) {
            AweDebug.Print("GetCache");
            return base.GetCache(instance);
        }

        public override ICustomTypeDescriptor
            GetExtendedTypeDescriptor(object instance)
        {
            AweDebug.Print("GetExtendedTypeDescriptor");
            return base.GetExtendedTypeDescriptor(instance);
        }

        protected override IExtenderProvider[]
            GetExtenderProviders(object instance)
        {
            AweDebug.Print("GetExtenderProviders");
            return base.GetExtenderProviders(instance);
        }

        public override string GetFullComponentName(object component) {
            AweDebug.Print("GetFullComponentName");
            return base.GetFullComponentName(component);
        }

        public override Type GetReflectionType
            (Type objectType, object instance)
        {
            AweDebug.Print("GetReflectionType");
            return base.GetReflectionType(objectType, instance);
        }

        public override Type GetRuntimeType(Type reflectionType) {
            AweDebug.Print("GetRuntimeType");
            return base.GetRuntimeType(reflectionType);
        }

        public override bool IsSupportedType(Type type) {
            AweDebug.Print("IsSupportedType");
            return base.IsSupportedType(type);
        }

        public override ICustomTypeDescriptor
            GetTypeDescriptor(Type objectType, object instance)
        {
            // The descriptor is built by the parent provider for the objectType and instance
            // passed, so every type this provider serves lists its own properties.
            var parent = base.GetTypeDescriptor
                (objectType, instance);
            AweDebug.Print("GetTypeDescriptor");
            // The parent descriptor is wrapped so that GetProperties and GetPropertyOwner calls
            // are printed. Any member this wrapper does not override passes straight to the parent
            // through CustomTypeDescriptor.
            return new StructWrapperTypeDescriptor(parent);
        }
    }

    /// <summary>
    /// Each override prints a label and defers to CustomTypeDescriptor, which answers from the
    /// parent descriptor given at construction.
    /// </summary>
    class StructWrapperTypeDescriptor : CustomTypeDescriptor {
        public StructWrapperTypeDescriptor
            (ICustomTypeDescriptor parent) : base(parent)
        {
        }

        /// <summary>
        /// With no parent, CustomTypeDescriptor answers with empty collections and null values, so
        /// a descriptor built this way lists no properties.
        /// </summary>
        public StructWrapperTypeDescriptor() : base()
        {
        }

        public override PropertyDescriptorCollection GetProperties() {
            AweDebug.Print("GetProperties 1");
            return base.GetProperties();
        }

        public override
            PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            AweDebug.Print("GetProperties 2");
            return base.GetProperties(attributes);
        }

        public override object GetPropertyOwner(PropertyDescriptor pd) {
            AweDebug.Print("GetPropertyOwner");
            return base.GetPropertyOwner(pd);
        }
    }

    /// <summary>
    /// Being an ExpandableObjectConverter lets a property grid show a wrapper as a node whose
    /// children are the struct's properties.
    /// </summary>
    class StructWrapperConverter : ExpandableObjectConverter {
        public override bool GetCreateInstanceSupported
            (ITypeDescriptorContext context)
        {
            // Returning false tells callers that no new value can be built from a set of child
            // property values. Edits therefore go through the property descriptors and their owner
            // instead of through CreateInstance.
            return false;
        }

        public override bool GetPropertiesSupported
            (ITypeDescriptorContext context)
        {
            AweDebug.Print("GetPropertiesSupported");
            return true;
        }

        public override PropertyDescriptorCollection GetProperties
            (ITypeDescriptorContext context, object value,
             Attribute[] attributes)
        {
            // The base result is discarded and only the call is kept; the returned collection
            // comes from value, so a wrapper lists the properties of the struct it wraps.
            base.GetProperties(context, value, attributes);
            // value is dereferenced here, so a null value throws before the lookup below. The same
            // holds for the prints in ConvertFrom and IsValid.
            AweDebug.Print("GetProperties: " + value.GetType().FullName);
            return TypeDescriptor.GetProperties(value,
                attributes);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context,
            Type sourceType)
        {
            AweDebug.Print("CanConvertFrom: " + sourceType.FullName);
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context,
            CultureInfo culture, object value)
        {
            AweDebug.Print("ConvertFrom: " + value.GetType().FullName);
            return base.ConvertFrom(context, culture, value);
        }

        public override bool IsValid(ITypeDescriptorContext context,
            object value)
        {
            AweDebug.Print("IsValid: " + value.GetType().FullName);
            return base.IsValid(context, value);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context,
            Type destinationType)
        {
            // Conversion to string is claimed for every context and value, even though ConvertTo
            // only builds its own text for wrappers.
            if (destinationType == typeof(String)) {
                return true;
            } else {
                return base.CanConvertTo(context, destinationType);
            }
        }

        public override object ConvertTo(ITypeDescriptorContext context,
            CultureInfo culture, object value, Type destinationType)
        {
            if (value is IStructWrapper &&
                destinationType == typeof(String))
            {
                // The text is the short name of the wrapped type, not the struct's contents. For
                // example, a StructWrapper<Int32> shows as "Int32" whatever number it holds.
                return (value as IStructWrapper).ValueType.Name;
            } else {
                // Non-wrapper values, and every other destination type, use
                // ExpandableObjectConverter's handling.
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
    }

    /// <summary>
    /// A class wrapper around a value of struct type T. Descriptors, editors and converters get the
    /// boxed struct as their subject, so tools see the struct's members through a reference they
    /// can hold.
    /// </summary>
    [TypeConverter(typeof(StructWrapperConverter))]
    class StructWrapper<T>
        : ICustomTypeDescriptor, IStructWrapper where T : struct
    {
        /// <summary>
        /// A static constructor runs once for each closed type, such as StructWrapper&lt;Int32&gt;,
        /// before that type is first used.
        /// </summary>
        static StructWrapper() {
            AweDebug.Print("StructWrapper");
        }

        /// <summary>
        /// The value is kept as object, so it stays in one box. Property setters applied to that
        /// box, through GetPropertyOwner, change the value this wrapper holds.
        /// </summary>
        private object _struct = new T();

        public StructWrapper(T instance) {
            this._struct = instance;
        }

        [Browsable(false)]
        public T Struct {
            // Unboxing returns a copy, so changing fields of the returned T leaves the wrapper
            // unchanged; assigning Struct stores a new box instead.
            get { return (T)_struct; }
            set { _struct = value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static implicit operator StructWrapper<T>(T value) {
            AweDebug.Print("TO");
            return new StructWrapper<T>(value);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public static implicit operator T(StructWrapper<T> value) {
            AweDebug.Print("FROM");
            if (value.Struct.GetType() != typeof(T)) {
                throw new InvalidCastException();
            }
            return value.Struct;
        }

        AttributeCollection ICustomTypeDescriptor.GetAttributes() {
            // _struct is kept boxed, so descriptors read the wrapped value itself.
            return TypeDescriptor.GetAttributes(this._struct);
        }

        String ICustomTypeDescriptor.GetClassName() {
            return TypeDescriptor.GetClassName(this._struct);
        }

        String ICustomTypeDescriptor.GetComponentName() {
            return TypeDescriptor.GetComponentName(this._struct);
        }

        TypeConverter ICustomTypeDescriptor.GetConverter() {
            return TypeDescriptor.GetConverter(this._struct);
        }

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() {
            return TypeDescriptor.GetDefaultEvent(this._struct);
        }

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() {
            return TypeDescriptor.GetDefaultProperty(this._struct);
        }

        Object ICustomTypeDescriptor.GetEditor(Type editorBaseType) {
            return TypeDescriptor.GetEditor(this._struct, editorBaseType);
        }

        EventDescriptorCollection
            ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this._struct, attributes);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() {
            return TypeDescriptor.GetEvents(this._struct);
        }

        PropertyDescriptorCollection
            ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            AweDebug.Print("GetProperties 1");
            // The attribute filter is passed on unchanged, so filtering (for example, on
            // BrowsableAttribute) is applied to the struct's properties.
            return TypeDescriptor.GetProperties(_struct, attributes);
        }

        PropertyDescriptorCollection
            ICustomTypeDescriptor.GetProperties()
        {
            AweDebug.Print("GetProperties 2");
            return TypeDescriptor.GetProperties(this._struct);
        }

        Object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) {
            AweDebug.Print("GetPropertyOwner");
            // The struct's own box is returned, so a property descriptor that sets a value on
            // this owner changes the wrapped struct.
            return this._struct;
        }

        /// <summary>
        /// Reports the compile-time type argument, which StructWrapperConverter uses as the
        /// wrapper's display text.
        /// </summary>
        Type IStructWrapper.ValueType {
            get { return typeof(T); }
        }
    }
}
