/*
 * Swaps design-time designers for sited components whose types come from the WebControl assembly.
 * The provider wraps such a component's descriptor in DesignerAttributeTypeDescriptor, which keeps
 * the component's site as its service source. A DesignerAttribute naming an
 * Awesomium.Windows.Forms.Design type is replaced by one built from the type's
 * DynamicDesignerAttribute when the site's resolver cannot load that name; every other attribute
 * passes through.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Reflection;
using System.Security.Permissions;
using System.Windows.Forms;
using Awesomium.Windows.Forms;

namespace Awesomium.ComponentModel
{
    sealed class DynamicDesignerProvider : TypeDescriptionProvider
    {
        internal DynamicDesignerProvider(TypeDescriptionProvider parent)
            : base(parent)
        {
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            IComponent component = null;
            // Only instances that have a site are wrapped, because the replacement needs the
            // site's type resolver; unsited instances and types from other assemblies get the
            // plain descriptor.
            if (objectType.Assembly == typeof(WebControl).Assembly)
            {
                component = instance as IComponent;
                if (component != null && component.Site != null)
                    return new DesignerAttributeTypeDescriptor(base.GetTypeDescriptor(objectType, instance), component);
            }

            return base.GetTypeDescriptor(objectType, instance);
        }
    }

    sealed partial class DesignerAttributeTypeDescriptor : CustomTypeDescriptor
    {
        /// <summary>
        /// Holds the component's site, which GetAttributes asks for an ITypeResolutionService.
        /// </summary>
        private IServiceProvider serviceProvider;

        /// <summary>
        /// Wraps the descriptor of a sited component; its site resolves the designer types.
        /// </summary>
        internal DesignerAttributeTypeDescriptor(ICustomTypeDescriptor parent, IComponent component)
            : base(parent)
        {
            serviceProvider = component.Site;
        }

        public override AttributeCollection GetAttributes()
        {
            var attrs = base.GetAttributes();
            List<Attribute> attributes = new List<Attribute>();
            // SingleOrDefault yields null when the type has no DynamicDesignerAttribute and throws
            // if it has more than one.
            DynamicDesignerAttribute da = attrs.OfType<Attribute>().SingleOrDefault(e => e is DynamicDesignerAttribute) as DynamicDesignerAttribute;

            foreach (Attribute at in attrs)
            {
                if (!(at is DesignerAttribute))
                {
                    attributes.Add(at);
                    continue;
                }

                var der = (DesignerAttribute)at;
                if (!der.DesignerTypeName.Contains("Awesomium.Windows.Forms.Design"))
                {
                    attributes.Add(at);
                    continue;
                }


                ITypeResolutionService resolver = null;
                if (serviceProvider != null)
                    resolver = (ITypeResolutionService)serviceProvider.GetService(typeof(ITypeResolutionService));

                // The original attribute is kept when there is no resolver, the resolver already
                // finds the named designer, or there is no fallback. Only an unresolvable name
                // that has a fallback is replaced.
                if (resolver == null || resolver.GetType(der.DesignerTypeName) != null || da == null)
                {
                    attributes.Add(at);
                    continue;
                }

                attributes.Add(new DesignerAttribute(da.DesignerType));
            }

            return new AttributeCollection(attributes.ToArray());
        }
    }
}
