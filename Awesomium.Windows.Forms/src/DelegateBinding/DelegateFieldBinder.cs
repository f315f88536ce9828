using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace DelegateBinding
{
    internal partial class DelegateFieldBinder
    {
        internal delegate void ObjectCallback(object o);

        internal static Module OwnModule;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindDelegateFields(int typeToken)
        {
            // Adding 0x02000000 turns a row number into a TypeDef token, e.g. 5 becomes
            // 0x02000005.
            Type ownerType = ResolveType(OwnModule, 0x02000000 + typeToken);
            // GetFields() with no flags returns only public fields.
            FieldInfo[] fields = ownerType.GetFields();
            for (int index = 0; index < fields.Length; index++)
            {
                FieldInfo field = fields[index];
                // Adding 0x06000000 to a field token lands in a different metadata table with the
                // same row, e.g. 0x04000010 becomes 0x0A000010, so each field must have a matching
                // method entry at that row.
                MethodInfo method = (MethodInfo)OwnModule.ResolveMethod(field.MetadataToken + 0x06000000);
                // The owner type itself is used as the delegate type, so it must derive from
                // Delegate and every method must match its signature, or CreateDelegate throws.
                // SetValue with null only works for static fields.
                field.SetValue(null, (MulticastDelegate)CreateDelegate(ownerType, method));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DelegateFieldBinder()
        {
            Initialize();
            p6GQ5Pibhmof9QpnTpo(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static DelegateFieldBinder()
        {
            Initialize();
            // 33554468 is 0x02000024, a TypeDef token in this module.
            OwnModule = GetTypeFromHandle(GetTypeHandle(33554468)).Assembly.ManifestModule;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type ResolveType(object module, int token)
        {
            return ((Module)module).ResolveType(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDelegate(Type delegateType, object method)
        {
            return Delegate.CreateDelegate(delegateType, (MethodInfo)method);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
            NlBHJQixS2jJGxhwWs.XhUSpFCroAJEvR2VY3.wBK8B35z2bp6V();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle GetTypeHandle(int token)
        {
            return A8GJpjLap1m8XKj0Z3.xLxROqP34yWo5bEe3v.rRe8B3doDj1sY(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }
    }
}
