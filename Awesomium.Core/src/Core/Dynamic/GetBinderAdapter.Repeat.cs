/*
 * Member-get binder whose fallback always throws NotSupportedException instead of resolving the
 * member.
 */
using System;
using System.Dynamic;

namespace Awesomium.Core.Dynamic
{
    sealed partial class GetBinderAdapter : GetMemberBinder
    {

        public override DynamicMetaObject FallbackGetMember(DynamicMetaObject target, DynamicMetaObject errorSuggestion)
        {
            throw new NotSupportedException();
        }

    }
}
