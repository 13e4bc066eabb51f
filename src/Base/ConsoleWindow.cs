using System;
using System.Runtime.InteropServices;

namespace HuaweiUpdateExtractor.Base
{
    /// <summary>
    /// The program is built as a windowed program, which Windows starts without a console. The
    /// base attaches to the console of the calling process, so that the output of Handle is seen
    /// there. Elsewhere (Mono) the standard streams are already the caller's.
    /// </summary>
    internal abstract class ConsoleWindow
    {
        private const int AttachParentProcess = -1;

        [DllImport("kernel32.dll")]
        private static extern bool AttachConsole(int processId);

        protected ConsoleWindow()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                AttachConsole(AttachParentProcess);
        }

        public abstract void Handle(string[] args);
    }
}
