/*
 * Wraps a property name in a member-get binder that offers no fallback binding of its own.
 */
#region

using System;
using System.Dynamic;

#endregion

namespace Awesomium.Core.Dynamic
{
    internal sealed class GetBinderAdapter : GetMemberBinder
    {
        #region Public Constructors and Destructors

        /// <summary>
        /// Passing false for ignoreCase makes member-name matching case-sensitive.
        /// </summary>
        internal GetBinderAdapter(string propertyName)
            : base(propertyName, false)
        {
        }

        #endregion

        #region Public Methods and Operators

        public override DynamicMetaObject FallbackGetMember(DynamicMetaObject target, DynamicMetaObject errorSuggestion)
        {
            // This runs when the target object does not resolve the member itself, so such gets
            // fail instead of using default binding.
            throw new NotSupportedException();
        }

        #endregion
    }
}
