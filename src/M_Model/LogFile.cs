using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace M_Model
{
    internal static class LogFile
    {
        /// <summary>
        /// Appends one line with the time and the message to OcrLauncher/OcrLauncher.log under the
        /// user's application-data folder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteLog(string message)
        {
            // The folder is read here and not from GlobalMemory.AppData, because the catch in Main
            // can log before that is set.
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "OcrLauncher");
            // A new home has no such folder yet.
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, "OcrLauncher.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + message + Environment.NewLine);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteLog(string message, Exception exception)
        {
            WriteLog(message + " " + exception);
        }
    }
}
