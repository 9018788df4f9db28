// Stand-in for the part of EventBinder that the protected build generated, which can't be had.
// The constructor calls this in place of the object constructor, which C# already runs before
// the constructor's body, so there is nothing left for it to do.
using System.Runtime.CompilerServices;

namespace EventBinding
{
    internal partial class EventBinder
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeInstance(object instance)
        {
        }
    }
}
