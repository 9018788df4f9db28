using System;
using OCR340Library;
using System.Runtime.CompilerServices;
using System.Reflection;

namespace EventBinding
{
    internal partial class EventBinder
    {
        internal static object TargetModule;

        internal delegate void GenericEventHandler(object o);

        /// <summary>
        /// Sets every public field of the resolved type to a delegate of that same type, bound to a
        /// method found by metadata token.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindEvents(int typeRow)
        {
            // 0x02000000 marks the TypeDef table, so typeRow is a row number. For example, 5 gives
            // token 0x02000005.
            Type type = ResolveTypeByToken(TargetModule, 0x2000000 + typeRow);
            FieldInfo[] fields = type.GetFields();
            for (int i = 0; i < fields.Length; i++)
            {
                FieldInfo field = fields[i];
                // Adding 0x06000000 to a field token (0x04xxxxxx) gives 0x0Axxxxxx, a MemberRef
                // token: field 0x04000012 maps to 0x0A000012. A token that does not resolve to a
                // method throws here.
                MethodInfo method = (MethodInfo)ResolveMethodByToken(TargetModule, GetMetadataToken(field) + 0x6000000);
                // The target is null, so the fields must be static and each method static with a
                // signature matching the delegate type.
                SetFieldValue(field, null, CreateDelegateFromMethod(type, method));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EventBinder()
        {
            InitializeLibrary();
            InitializeInstance(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static EventBinder()
        {
            InitializeLibrary();
            // All tokens resolve against the manifest module of the assembly that defines type
            // token 0x0200000D.
            TargetModule = GetManifestModule(ToType(GetTypeHandleFromToken(0x200000D)).Assembly);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type ResolveTypeByToken(object module, int token)
        {
            return ((Module)module).ResolveType(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMetadataToken(object member)
        {
            return ((MemberInfo)member).MetadataToken;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveMethodByToken(object module, int token)
        {
            return ((Module)module).ResolveMethod(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDelegateFromMethod(Type delegateType, object method)
        {
            return Delegate.CreateDelegate(delegateType, (MethodInfo)method);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFieldValue(object field, object target, object value)
        {
            ((FieldInfo)field).SetValue(target, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeLibrary()
        {
            LibraryInitializer.Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle GetTypeHandleFromToken(int token)
        {
            return TypeHandleResolver.GetTypeHandle(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type ToType(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetManifestModule(object assembly)
        {
            return ((Assembly)assembly).ManifestModule;
        }
    }

}
