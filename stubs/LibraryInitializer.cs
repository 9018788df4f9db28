// Stand-in for the protected build's library start-up call, whose runtime can't be had. Main and
// static constructors call it, so more than once; there is nothing here for it to set up.
using System.Runtime.CompilerServices;

namespace OCR340Library
{
    internal static class LibraryInitializer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }
    }
}
