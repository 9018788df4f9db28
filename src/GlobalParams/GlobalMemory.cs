namespace GlobalParams
{
    /// <summary>
    /// Values that Main sets at start-up for the rest of the program to read.
    /// </summary>
    internal static class GlobalMemory
    {
        internal static string AppStartFile;

        internal static string AppData;
    }
}
