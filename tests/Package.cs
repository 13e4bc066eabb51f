/*
 * Builds update packages for the tests and runs the console. Entry lays out one header, block
 * checksums and data. Build puts entries after a 92-byte zero prefix, each padded to 4 bytes.
 * Tests share the working folder, Settings.Default and Console.Out, so the assembly attribute
 * turns off parallel runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using HuaweiUpdateExtractor.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HuaweiUpdateExtractor.Tests
{
    /// <summary>
    /// Writes update packages byte by byte as the format describes them, and gives each test a
    /// folder of its own in which the program's Profiles.xml is the working folder's.
    /// </summary>
    internal static class Package
    {
        /// <summary>
        /// Returns one entry: a header whose size field counts its own bytes, followed by the data
        /// unpadded.
        /// </summary>
        public static byte[] Entry(uint sequence, string type, byte[] data)
        {
            var table = new List<byte>();

            // One 2-byte checksum per 4096-byte block; 5000 bytes gives blocks of 4096 and 904, so
            // the table is 4 bytes.
            for (int i = 0; i < data.Length; i += 4096)
                table.AddRange(BitConverter.GetBytes(Crc16.Compute(data, i, Math.Min(4096, data.Length - i))));

            var header = new MemoryStream();
            var writer = new BinaryWriter(header);

            writer.Write(0xA55AAA55);
            // The fixed fields add up to 98 bytes: 4+4+4+8+4+4, then four 16-byte fields, then
            // three ushorts.
            writer.Write(98 + table.Count);
            writer.Write(1);
            writer.Write(new byte[] { 0x48, 0x57, 0x37, 0x58, 0xFF, 0xFF, 0xFF, 0xFF });
            writer.Write(sequence);
            writer.Write(data.Length);
            writer.Write(Text("2014.05.06"));
            writer.Write(Text("12.34.56"));
            writer.Write(Text(type));
            writer.Write(new byte[16]);
            // This ushort at offset 92 is the header checksum. It is left 0 while the checksum is
            // computed, then filled in below.
            writer.Write((ushort)0);
            // The block size that the table above is built with.
            writer.Write((ushort)4096);
            writer.Write((ushort)0);
            writer.Write(table.ToArray());

            byte[] bytes = header.ToArray();
            // The checksum covers the whole header, table included, with its own field still 0.
            Array.Copy(BitConverter.GetBytes(Crc16.Compute(bytes, 0, bytes.Length)), 0, bytes, 92, 2);

            return bytes.Concat(data).ToArray();
        }

        public static byte[] Build(params byte[][] entries)
        {
            // The package starts with 92 zero bytes before the first entry.
            var package = new List<byte>(new byte[92]);

            // After each entry, -Count & 3 zero bytes pad the length to a multiple of 4: 92 + 102
            // + 5000 = 5194 gets 2.
            foreach (byte[] entry in entries)
            {
                package.AddRange(entry);
                package.AddRange(new byte[-package.Count & 3]);
            }

            return package.ToArray();
        }

        /// <summary>
        /// A package of three images: BOOT over two blocks, SYSTEM and CRC.
        /// </summary>
        public static byte[] Sample()
        {
            return Build(Entry(1, "BOOT", Bytes(5000, 7)), Entry(2, "SYSTEM", Bytes(301, 3)), Entry(3, "CRC", Bytes(10, 1)));
        }

        /// <summary>
        /// Byte i is (i + 1) * seed, kept to its low 8 bits, so different seeds give different data
        /// of the same length.
        /// </summary>
        public static byte[] Bytes(int count, int seed)
        {
            return Enumerable.Range(0, count).Select(i => (byte)(i * seed + seed)).ToArray();
        }

        public static string Folder()
        {
            // Resetting the working folder to the test binaries' folder lets relative paths such
            // as Profiles.xml resolve there.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

            // A fresh GUID name keeps each test's files apart; the folders are not deleted.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);

            return folder;
        }

        public static string Run(params string[] args)
        {
            var output = new StringWriter();
            TextWriter console = Console.Out;

            // Captures all console output of Handle, so tests can check the printed text.
            Console.SetOut(output);

            try
            {
                new MainConsole().Handle(args);
            }
            finally
            {
                // Restored in finally, so a throwing command does not leave later tests writing to
                // this StringWriter.
                Console.SetOut(console);
            }

            return output.ToString();
        }

        /// <summary>
        /// Gives a 16-byte zero-padded ASCII field; text longer than 16 characters makes GetBytes
        /// throw ArgumentException.
        /// </summary>
        private static byte[] Text(string text)
        {
            var bytes = new byte[16];
            Encoding.ASCII.GetBytes(text, 0, text.Length, bytes, 0);
            return bytes;
        }
    }
}
