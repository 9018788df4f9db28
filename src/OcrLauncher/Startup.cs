using System;
using System.Windows.Forms;
using OCR340Library;
using GlobalParams;
using System.Runtime.CompilerServices;
using M_Model;
using System.ComponentModel;
using System.Diagnostics;
using OCR3_4;
namespace OcrLauncher
{
    internal static class Startup
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for COM-based features
        /// such as the clipboard and common dialogs.
        /// </summary>
        [STAThread, MethodImpl(MethodImplOptions.NoInlining)]
        private static void Main(string[] args)
        {
            AppBootstrapper.Initialize();
            try
            {
                // This runs before anything else is set up, so a new launch ends any copy that is
                // already running instead of opening beside it.
                KillOtherInstances(Process.GetCurrentProcess());
                GlobalMemory.AppStartFile = Application.ExecutablePath;
                GlobalMemory.AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // Both calls must come before the first window is created.
                // SetCompatibleTextRenderingDefault throws once any window exists.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                LibraryInitializer.Initialize();
                Form1 form = new Form1();
                LogFile.WriteLog(ResourceStrings.GetString(0x5e));
                Application.Run(form);
            }
            catch (Exception exception)
            {
                // Any exception from startup or from the message loop ends up here. It is logged
                // and not rethrown, so the process exits normally.
                LogFile.WriteLog(ResourceStrings.GetString(0x9c), exception);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void KillOtherInstances(object currentProcess)
        {
            string ownName = (string)ToLowerString(GetProcessName(currentProcess));
            // The name loses its last 4 characters when it ends with resource string 0xba, then 7
            // more when it ends with 0xc6. Every other process name below is trimmed the same way
            // so both sides compare alike.
            if (EndsWithText(ownName, GetResourceString(0xba)))
            {
                ownName = (string)GetSubstring(ownName, 0, GetStringLength(ownName) - 4);
            }
            if (EndsWithText(ownName, GetResourceString(0xc6)))
            {
                ownName = (string)GetSubstring(ownName, 0, GetStringLength(ownName) - 7);
            }
            Process[] processes = (Process[])GetAllProcesses();
            for (int i = 0; i < processes.Length; i++)
            {
                Process process = processes[i];
                if (GetStartInfo(process) != null)
                {
                    string name = (string)ToLowerString(GetProcessName(process));
                    if (EndsWithText(name, GetResourceString(0xba)))
                    {
                        name = (string)GetSubstring(name, 0, GetStringLength(name) - 4);
                    }
                    if (EndsWithText(name, GetResourceString(0xc6)))
                    {
                        name = (string)GetSubstring(name, 0, GetStringLength(name) - 7);
                    }
                    // The id check spares the process passed in, whose own name always matches.
                    if (StringsEqual(name, ownName) && GetProcessId(process) != GetProcessId(currentProcess))
                    {
                        try
                        {
                            // Kill can fail if the process has already exited or access is denied.
                            // The failure is ignored so the remaining processes are still checked.
                            KillProcess(process);
                        }
                        catch
                        {
                        }
                    }
                }
                // Each Process returned by GetProcesses is disposed, whether or not it was killed.
                DisposeComponent(process);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Startup()
        {
            // This runs the same bootstrap call as Main, before any static member of this class is
            // first used.
            InitializeApp();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetProcessName(object process)
        {
            return ((Process)process).ProcessName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToLowerString(object text)
        {
            return ((string)text).ToLower();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResourceString(int id)
        {
            return ResourceStrings.GetString(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool EndsWithText(object text, object suffix)
        {
            return ((string)text).EndsWith((string)suffix);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStringLength(object text)
        {
            return ((string)text).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSubstring(object text, int startIndex, int length)
        {
            return ((string)text).Substring(startIndex, length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAllProcesses()
        {
            return Process.GetProcesses();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStartInfo(object process)
        {
            return ((Process)process).StartInfo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringsEqual(object left, object right)
        {
            return (string)left == (string)right;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetProcessId(object process)
        {
            return ((Process)process).Id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void KillProcess(object process)
        {
            ((Process)process).Kill();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeComponent(object component)
        {
            ((Component)component).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeApp()
        {
            AppBootstrapper.Initialize();
        }
    }
}
