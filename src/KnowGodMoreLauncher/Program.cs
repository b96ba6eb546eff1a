/*
 * Starts the app by running a PowerShell script that sits beside the executable in a separate
 * Windows PowerShell process, then exits without waiting for it. Main returns 0 once that process
 * starts, and returns 1 after showing an error dialog if the script is missing or any step throws.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace KnowGodMoreLauncher
{
    internal static class Program
    {
        private const string AppName = "Know God More";

        [STAThread]
        private static int Main()
        {
            try
            {
                // The script is looked up next to the executable, so it must be installed in the
                // same folder.
                var baseDir = AppDomain.CurrentDomain.BaseDirectory;
                var scriptPath = Path.Combine(baseDir, "launch.ps1");
                // Builds the full path from the Windows folder instead of relying on a PATH lookup
                // for powershell.exe.
                var powerShellPath = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.Windows),
                    "System32",
                    "WindowsPowerShell",
                    "v1.0",
                    "powershell.exe"
                );

                if (!File.Exists(scriptPath))
                {
                    MessageBox.Show(
                        "Know God More files were not found. Please reinstall the app.",
                        AppName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                    );
                    return 1;
                }

                var start = new ProcessStartInfo();
                start.FileName = powerShellPath;
                // The quotes keep a script path that contains spaces as one argument.
                start.Arguments = "-NoLogo -NoProfile -ExecutionPolicy Bypass -File \"" + scriptPath + "\"";
                start.WorkingDirectory = baseDir;
                start.UseShellExecute = false;
                start.WindowStyle = ProcessWindowStyle.Minimized;

                // Start returns without waiting, so exit code 0 reflects only a successful launch.
                Process.Start(start);
                return 0;
            }
            catch (Exception ex)
            {
                // The exception text is appended after a blank line, so failures such as
                // powershell.exe not starting show their cause.
                MessageBox.Show(
                    "Know God More could not open.\n\n" + ex.Message,
                    AppName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
                return 1;
            }
        }
    }
}
