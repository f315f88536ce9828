/*
 * Converts between text, Uri and Core.WebURL values for the component model, so properties of
 * these types can be edited and serialized as strings. ConvertFrom turns text or a Uri into a
 * WebURL and maps null to WebURL.Blank. ConvertTo renders a WebURL as its ToString text, maps null
 * to the blank URI's absolute form, and reuses ConvertFrom when the target is WebURL.
 * CanConvertFrom and CanConvertTo announce those same source and target types, and every other
 * case falls through to UriTypeConverter.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Runtime.CompilerServices;
namespace Awesomium.ComponentModel
{
    internal class UriConverter : UriTypeConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object ConvertFrom(ITypeDescriptorContext context, 
                                           CultureInfo culture, 
                                           object value)
        {
            // A Uri is rebuilt from its OriginalString, so the text as first given is kept rather
            // than a normalized form; values that are neither text nor Uri are handed to the base
            // converter.
            if (value != null)
                if (value is string)
                    return Core.WebURL.Create((string)value);
                else if (value is Uri)
                    return Core.WebURL.Create(((Uri)value).OriginalString);
                else
                    return base.ConvertFrom(context, culture, value) as Uri;
            else
                return Core.WebURL.Blank;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            return base.IsValid(context, value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CanConvertFrom(ITypeDescriptorContext context, 
                                            Type sourceType)
        {
            // These checks mirror the type tests in ConvertFrom, since callers ask here before
            // converting.
            return sourceType == typeof(Uri) ||
              sourceType == typeof(string)
              || base.CanConvertFrom(context, sourceType);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return base.GetPropertiesSupported(context);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object ConvertTo(ITypeDescriptorContext context, 
                                         CultureInfo culture, 
                                         object value, 
                                         Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // Null never reaches the base converter here: it becomes the blank URI's absolute
                // text, the string counterpart of the WebURL.Blank that ConvertFrom returns for
                // null.
                if (value != null)
                    if (value is Core.WebURL)
                        return value.ToString();
                    else
                        return base.ConvertTo(context, culture, value, destinationType);
                else
                    return Core.Utilities.BlankUri.AbsoluteUri;
            }
            else if (destinationType == typeof(Core.WebURL))
            {
                // Null, text and Uri values are converted as ConvertFrom does.
                return ConvertFrom(context, culture, value);
            }
            else
                return base.ConvertTo(context, culture, value, destinationType);

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CanConvertTo(ITypeDescriptorContext context, 
                                          Type destinationType)
        {
            // WebURL is accepted as a target because ConvertTo passes that case back to
            // ConvertFrom.
            return destinationType == typeof(string) || 
                destinationType == typeof(Core.WebURL) || 
                base.CanConvertTo(context, destinationType);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return base.GetCreateInstanceSupported(context);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object CreateInstance(ITypeDescriptorContext context, 
                                              IDictionary propertyValues)
        {
            return base.CreateInstance(context, propertyValues);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UriConverter()
        {
        }
    }
}
