// Stand-in for the protected build's string store, whose runtime can't be had. The real strings
// stay hidden: each entry is answered with a label that names it, so the log shows which one
// was asked for.
using System.Runtime.CompilerServices;

namespace OCR340Library
{
    internal static class ResourceStrings
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetString(int id)
        {
            return "[string 0x" + id.ToString("x") + "]";
        }
    }
}
