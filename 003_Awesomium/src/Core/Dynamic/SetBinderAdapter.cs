using System.Dynamic;
using System.Linq.Expressions;

namespace Awesomium.Core.Dynamic
{
    internal sealed partial class SetBinderAdapter : SetMemberBinder
    {
    }
}
