// Stand-in for the protected build's type lookup, whose runtime can't be had: it resolves a
// TypeDef token in this assembly's own module.
using System;
using System.Runtime.CompilerServices;

namespace OCR340Library
{
    internal static class TypeHandleResolver
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle GetTypeHandle(int token)
        {
            return typeof(TypeHandleResolver).Module.ResolveType(token).TypeHandle;
        }
    }
}
