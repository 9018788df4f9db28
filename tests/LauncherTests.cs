using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace OcrLauncher.Tests
{
    // Each launch ends every other running copy, so the tests are in one class and never run side
    // by side.
    public class LauncherTests
    {
        const string StartLine = "[string 0x5e]";

        /// <summary>
        /// Four levels up from the test output directory to the program's build output, so moving
        /// either output directory breaks every test.
        /// </summary>
        static readonly string ProgramDir = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../src/bin/Debug/net48"));

        // Started as `mono OcrLauncher.exe`, every copy would show as mono-sgen to the others. A copy
        // of the runtime named after the program makes them show as OcrLauncher, as the README's
        // start command does.
        static string Runtime()
        {
            string runtime = Path.Combine(ProgramDir, "OcrLauncher");
            if (!File.Exists(runtime))
            {
                // Follows the whole link chain so the copy is the runtime file itself, not a link
                // to it; a path that is not a link gives null and is used as is.
                string mono = new FileInfo("/usr/bin/mono").ResolveLinkTarget(true)?.FullName ?? "/usr/bin/mono";
                // Made once, then reused by later runs.
                File.Copy(mono, runtime);
            }
            return runtime;
        }

        // A new HOME and no XDG_CONFIG_HOME give each launch a log of its own.
        static (Process process, string log) Launch(bool display = true)
        {
            string home = Directory.CreateTempSubdirectory().FullName;
            var info = new ProcessStartInfo(Runtime(), Path.Combine(ProgramDir, "OcrLauncher.exe"));
            info.Environment["HOME"] = home;
            info.Environment.Remove("XDG_CONFIG_HOME");
            if (!display)
            {
                info.Environment.Remove("DISPLAY");
            }
            return (Process.Start(info), Path.Combine(home, ".config/OcrLauncher/OcrLauncher.log"));
        }

        static string WaitForLog(string log, string text)
        {
            // 300 tries of 100 ms give about 30 s, the same limit as the WaitForExit calls.
            for (int i = 0; i < 300; i++)
            {
                // A log not yet created counts as empty.
                string content = File.Exists(log) ? File.ReadAllText(log) : "";
                if (content.Contains(text))
                {
                    return content;
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException(text + " not in " + log);
        }

        static void End(Process process)
        {
            if (!process.HasExited)
            {
                process.Kill();
            }
            process.WaitForExit();
        }

        [Fact]
        public void StartLogsAndRunsTheMessageLoop()
        {
            var (process, log) = Launch();
            try
            {
                WaitForLog(log, StartLine);
                // Still running after one second means the message loop keeps it alive.
                Assert.False(process.WaitForExit(1000));
            }
            finally
            {
                End(process);
            }
        }

        [Fact]
        public void SecondStartEndsTheFirst()
        {
            var (first, firstLog) = Launch();
            try
            {
                WaitForLog(firstLog, StartLine);
                var (second, secondLog) = Launch();
                try
                {
                    // The second copy must end the first within 30 s.
                    Assert.True(first.WaitForExit(30000));
                    WaitForLog(secondLog, StartLine);
                    Assert.False(second.HasExited);
                }
                finally
                {
                    End(second);
                }
            }
            finally
            {
                End(first);
            }
        }

        [Fact]
        public void StartWithoutDisplayLogsTheFailureAndExitsNormally()
        {
            var (process, log) = Launch(display: false);
            try
            {
                Assert.True(process.WaitForExit(30000));
                Assert.Equal(0, process.ExitCode);
                // The process has already exited, so the log is complete.
                Assert.Contains("[string 0x9c] System.TypeInitializationException", WaitForLog(log, "Could not open display"));
            }
            finally
            {
                End(process);
            }
        }
    }
}
