using System.Dynamic;

namespace Awesomium.Core.Dynamic
{
    sealed partial class SetBinderAdapter : SetMemberBinder
    {
    }
}
