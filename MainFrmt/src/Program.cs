/*
 * Starts the Windows Forms message loop on MainFrame and shows the message of any exception thrown
 * during startup or while the form runs.
 */
namespace MainFrmt
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;

    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            try
            {
                var processName = Process.GetCurrentProcess().ProcessName;
                Process.GetProcessesByName(processName);
                Application.EnableVisualStyles();
                // These settings must come before any form is created.
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainFrame());
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }
    }
}
