/*
 * Wraps another invoke-member binder held in m_binder and forwards every fallback and
 * delegate-binding request to it unchanged, while two read-only flags expose extra call
 * information kept in fields.
 */
namespace Awesomium.Core.Dynamic {
	internal sealed partial class InvokeMemberProxy : System.Dynamic.InvokeMemberBinder {
		public override System.Dynamic.DynamicMetaObject FallbackInvoke(System.Dynamic.DynamicMetaObject target, System.Dynamic.DynamicMetaObject[] args, System.Dynamic.DynamicMetaObject errorSuggestion) {
			return m_binder.FallbackInvoke(target, args, errorSuggestion);
		}

		public override System.Dynamic.DynamicMetaObject FallbackInvokeMember(System.Dynamic.DynamicMetaObject target, System.Dynamic.DynamicMetaObject[] args, System.Dynamic.DynamicMetaObject errorSuggestion) {
			return m_binder.FallbackInvokeMember(target, args, errorSuggestion);
		}

		/// <summary>
		/// Returns whatever delegate the wrapped binder produces for the call site, so its
		/// fast-path binding is reused.
		/// </summary>
		public override T BindDelegate<T>(System.Runtime.CompilerServices.CallSite<T> site, object[] args) {
			return m_binder.BindDelegate<T>(site, args);
		}

		public bool IsAsynchronous {
			get { return m_isAsynchronous; }
		}

		public bool IsVisualBasic {
			get { return m_isVisualBasic; }
		}
	}
}
