using System;
using System.Windows.Forms;

namespace HuaweiUpdateExtractor
{
    internal static class Program
    {
        /// <summary>
        /// With arguments the command line runs; without any the window opens.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                new MainConsole().Handle(args);
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
