using System.Dynamic;
using System.Linq.Expressions;

namespace Awesomium.Core.Dynamic
{
    internal sealed partial class SetBinderAdapter : SetMemberBinder
    {
        internal SetBinderAdapter(string propertyName)
            : base(propertyName, false)
        {
        }

        /// <summary>
        /// Any member assignment that the target cannot bind throws, as for GetBinderAdapter.
        /// </summary>
        public override DynamicMetaObject FallbackSetMember(DynamicMetaObject target, DynamicMetaObject value, DynamicMetaObject errorSuggestion)
        {
            throw new System.NotSupportedException();
        }
    }
}
