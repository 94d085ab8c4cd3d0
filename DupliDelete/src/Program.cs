using System;
using System.Windows.Forms;

namespace DupliDelete
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Visual styles must be enabled before any window is created, because the result list
            // paints with ScrollBarRenderer.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // An exception that reaches the message loop is shown as .NET shows it on Windows, and
            // the program goes on unless Quit (Abort) is chosen.
            Application.ThreadException += delegate(object sender, System.Threading.ThreadExceptionEventArgs e)
            {
                if (new ThreadExceptionDialog(e.Exception).ShowDialog() == DialogResult.Abort)
                    Application.Exit();
            };
            Application.Run(new Form1());
        }
    }
}
