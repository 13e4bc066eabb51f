using System;
using System.Runtime.InteropServices;

namespace HuaweiUpdateExtractor.Core
{
    /// <summary>
    /// A thin wrapper over libmagic (libmagic.so.1 and its default database) that describes the
    /// type of a block of data.
    /// </summary>
    public class LibMagic
    {
        private readonly IntPtr _cookie;

        [DllImport("libmagic.so.1")]
        private static extern IntPtr magic_open(int flags);

        [DllImport("libmagic.so.1")]
        private static extern int magic_load(IntPtr cookie, string filename);

        [DllImport("libmagic.so.1")]
        private static extern IntPtr magic_buffer(IntPtr cookie, byte[] buffer, UIntPtr length);

        [DllImport("libmagic.so.1")]
        private static extern IntPtr magic_error(IntPtr cookie);

        public LibMagic(int flags)
        {
            _cookie = magic_open(flags);

            if (_cookie == IntPtr.Zero || magic_load(_cookie, null) != 0)
                throw new InvalidOperationException("libmagic could not load its database: " + Marshal.PtrToStringAnsi(magic_error(_cookie)));
        }

        /// <summary>
        /// libmagic's description of the data, or its error.
        /// </summary>
        public string Buffer(byte[] buffer)
        {
            lock (this)
            {
                IntPtr description = magic_buffer(_cookie, buffer, (UIntPtr)buffer.Length);

                return Marshal.PtrToStringAnsi(description != IntPtr.Zero ? description : magic_error(_cookie));
            }
        }
    }
}
