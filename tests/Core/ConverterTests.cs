using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Linq;
using Awesomium.ComponentModel;
using Awesomium.Core;
using Xunit;

namespace Tests.Core
{
    public class ConverterTests
    {
        public enum Shade
        {
            [Description("Light grey")]
            Light,
            [Description("Dark grey")]
            Dark,
            Plain
        }

        /// <summary>
        /// Declared out of value order, and Plain has no description, so it converts by its name.
        /// </summary>
        public enum Tint
        {
            Plain,
            [Description("Deep red")]
            Red = 5,
            [Description("Pale blue")]
            Blue = 3
        }

        public struct Extent
        {
            public int Width { get; set; }
            public int Height { get; set; }
        }

        [Fact]
        public void UriConverterMapsNullToBlankAndTextToWebURL()
        {
            var converter = new UriConverter();

            // Null becomes the shared blank URL instance, and a null URL becomes "about:blank" as
            // text.
            Assert.Same(WebURL.Blank, converter.ConvertFrom(null, null, null));
            object converted = converter.ConvertFrom(null, null, new Uri("http://a.com/x#y"));
            Assert.IsType<WebURL>(converted);
            // The fragment survives the conversion.
            Assert.Equal("http://a.com/x#y", converted.ToString());
            Assert.Equal("about:blank", converter.ConvertTo(null, null, null, typeof(string)));
            Assert.True(converter.CanConvertTo(null, typeof(WebURL)));
        }

        [Fact]
        public void EnumDescriptionConverterUsesDescriptionsBothWays()
        {
            var converter = new Awesomium.ComponentModel.EnumDescriptionConverter(typeof(Shade));

            Assert.Equal("Dark grey", converter.ConvertTo(null, null, Shade.Dark, typeof(string)));
            Assert.Equal("Plain", converter.ConvertTo(null, null, Shade.Plain, typeof(string)));
            Assert.Equal(Shade.Dark, converter.ConvertFrom(null, null, "Dark grey"));
            // Unknown text throws instead of falling back to a default member.
            Assert.Throws<FormatException>(() => converter.ConvertFrom(null, null, "No such shade"));
        }

        [Fact]
        public void EnumDescriptionConvertersGiveBackTheMemberOfADescriptionOrPlainName()
        {
            // Both converters are held to the same rules.
            foreach (TypeConverter converter in new TypeConverter[] { new Awesomium.ComponentModel.EnumDescriptionConverter(typeof(Tint)), new Awesomium.Core.EnumDescriptionConverter(typeof(Tint)) })
            {
                Assert.Equal(Tint.Red, converter.ConvertFrom(null, null, "Deep red"));
                Assert.Equal(Tint.Blue, converter.ConvertFrom(null, null, "Pale blue"));
                // Round trip of a member without a description.
                Assert.Equal(Tint.Plain, converter.ConvertFrom(null, null, converter.ConvertTo(null, null, Tint.Plain, typeof(string))));
                Assert.Throws<FormatException>(() => converter.ConvertFrom(null, null, "No such tint"));
            }
        }

        [Fact]
        public void StructWrapperListsAndEditsTheWrappedStruct()
        {
            var wrapper = new StructWrapper<Extent>(new Extent { Width = 1, Height = 2 });
            PropertyDescriptorCollection properties = new StructWrapperConverter().GetProperties(null, wrapper, null);

            // Sorted because the descriptor order is not fixed.
            Assert.Equal(new[] { "Height", "Width" }, properties.Cast<PropertyDescriptor>().Select(p => p.Name).OrderBy(n => n));
            PropertyDescriptor width = properties["Width"];
            // Set through the property owner so the edit lands in the wrapper's copy of the
            // struct, not in a boxed copy.
            width.SetValue(((ICustomTypeDescriptor)wrapper).GetPropertyOwner(width), 5);
            Assert.Equal(5, wrapper.Struct.Width);
        }

        [Fact]
        public void WebPreferencesConverterSerializesThroughTheBoolConstructorAndRebuildsFromValues()
        {
            var converter = new WebPreferencesConverter();
            var descriptor = (InstanceDescriptor)converter.ConvertTo(null, null, new WebPreferences(true), typeof(InstanceDescriptor));

            // The bool reaches the constructor. An incomplete descriptor means further properties
            // are set after construction.
            Assert.Equal(new object[] { true }, descriptor.Arguments.Cast<object>().ToArray());
            Assert.False(descriptor.IsComplete);

            var values = new Hashtable();
            // Starting from Default gives every property a value; only Javascript differs.
            foreach (var property in typeof(WebPreferences).GetProperties())
                values[property.Name] = property.GetValue(WebPreferences.Default, null);
            values["Javascript"] = false;
            var rebuilt = (WebPreferences)converter.CreateInstance(null, values);

            Assert.False(rebuilt.Javascript);
            Assert.Equal(WebPreferences.Default.Plugins, rebuilt.Plugins);
        }
    }
}
