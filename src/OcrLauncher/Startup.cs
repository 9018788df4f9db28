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
            AppBootstrapper.kLjw4iIsCLsZtxc4lksN0j();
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
                LibraryInitializer.bXpdOPmzic1LO();
                Form1 form = new Form1();
                LogFile.WriteLog(ResourceStrings.dFgxg0BvW(0x5e));
                Application.Run(form);
            }
            catch (Exception exception)
            {
                // Any exception from startup or from the message loop ends up here. It is logged
                // and not rethrown, so the process exits normally.
                LogFile.WriteLog(ResourceStrings.dFgxg0BvW(0x9c), exception);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void KillOtherInstances(object o)
        {
            string s = (string)ToLowerString(GetProcessName(o));
            // The name loses its last 4 characters when it ends with resource string 0xba, then 7
            // more when it ends with 0xc6. Every other process name below is trimmed the same way
            // so both sides compare alike.
            if (EndsWithText(s, GetResourceString(0xba)))
            {
                s = (string)GetSubstring(s, 0, GetStringLength(s) - 4);
            }
            if (EndsWithText(s, GetResourceString(0xc6)))
            {
                s = (string)GetSubstring(s, 0, GetStringLength(s) - 7);
            }
            Process[] processArray = (Process[])GetAllProcesses();
            for (int num2 = 0; num2 < processArray.Length; num2++)
            {
                Process current = processArray[num2];
                if (GetStartInfo(current) != null)
                {
                    string s2 = (string)ToLowerString(GetProcessName(current));
                    if (EndsWithText(s2, GetResourceString(0xba)))
                    {
                        s2 = (string)GetSubstring(s2, 0, GetStringLength(s2) - 4);
                    }
                    if (EndsWithText(s2, GetResourceString(0xc6)))
                    {
                        s2 = (string)GetSubstring(s2, 0, GetStringLength(s2) - 7);
                    }
                    // The id check spares the process passed in, whose own name always matches.
                    if (StringsEqual(s2, s) && GetProcessId(current) != GetProcessId(o))
                    {
                        try
                        {
                            // Kill can fail if the process has already exited or access is denied.
                            // The failure is ignored so the remaining processes are still checked.
                            KillProcess(current);
                        }
                        catch
                        {
                        }
                    }
                }
                // Each Process returned by GetProcesses is disposed, whether or not it was killed.
                DisposeComponent(current);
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
        internal static object GetProcessName(object o)
        {
            return ((Process)o).ProcessName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToLowerString(object o)
        {
            return ((string)o).ToLower();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResourceString(int o)
        {
            return ResourceStrings.dFgxg0BvW(o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool EndsWithText(object o, object z)
        {
            return ((string)o).EndsWith((string)z);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStringLength(object o)
        {
            return ((string)o).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSubstring(object o, int z, int aa)
        {
            return ((string)o).Substring(z, aa);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAllProcesses()
        {
            return Process.GetProcesses();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStartInfo(object o)
        {
            return ((Process)o).StartInfo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringsEqual(object o, object z)
        {
            return (string)o == (string)z;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetProcessId(object o)
        {
            return ((Process)o).Id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void KillProcess(object o)
        {
            ((Process)o).Kill();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeComponent(object o)
        {
            ((Component)o).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeApp()
        {
            AppBootstrapper.kLjw4iIsCLsZtxc4lksN0j();
        }
    }
}
