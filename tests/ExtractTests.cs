/*
 * Checks reading packages built by Package. It covers the command-line extract with header files
 * and timestamps, a header checksum error, a damaged data block, and inputs that hold no package.
 * Each check that can fail is tried with verification on and with it off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using HuaweiUpdateExtractor.Core;
using HuaweiUpdateExtractor.Exceptions;
using HuaweiUpdateExtractor.Properties;
using Xunit;

namespace HuaweiUpdateExtractor.Tests
{
    public class ExtractTests
    {
        private readonly string _folder = Package.Folder();

        /// <summary>
        /// Every test writes its package as UPDATE.APP in its own folder and passes that path on.
        /// </summary>
        private string Write(byte[] package)
        {
            string path = Path.Combine(_folder, "UPDATE.APP");
            System.IO.File.WriteAllBytes(path, package);
            return path;
        }

        [Fact]
        public void CommandLineExtractWritesEachImageWithItsHeaderFile()
        {
            Settings.Default.ExtractVerifyHeader = Settings.Default.ExtractVerifyFile = Settings.Default.KeepTimestamps = true;
            string output = Path.Combine(_folder, "out");

            // The profile name is given in lower case, while the profile is named Generic.
            Package.Run("extract", Write(Package.Sample()), output, "generic");

            Assert.Equal(Package.Bytes(5000, 7), System.IO.File.ReadAllBytes(Path.Combine(output, "boot.img")));
            Assert.Equal(Package.Bytes(301, 3), System.IO.File.ReadAllBytes(Path.Combine(output, "system.img")));
            Assert.Equal(Package.Bytes(10, 1), System.IO.File.ReadAllBytes(Path.Combine(output, "crc.img")));
            // A header file holds the entry's header: 98 fixed bytes plus 4 table bytes, which are
            // the two block checksums of BOOT's 5000 bytes.
            Assert.Equal(Package.Entry(1, "BOOT", Package.Bytes(5000, 7)).Take(98 + 4), System.IO.File.ReadAllBytes(Path.Combine(output, "boot.img.header")));
            // With KeepTimestamps on, the image takes the date and time text that Package.Entry
            // wrote into its header.
            Assert.Equal(new DateTime(2014, 5, 6, 12, 34, 56), System.IO.File.GetLastWriteTime(Path.Combine(output, "system.img")));
        }

        [Fact]
        public void HeaderWithAWrongChecksumFailsOnlyWhenVerified()
        {
            // Pins Crc16 to a known result for the usual nine-digit check string, so the header
            // and block checks below rest on a known function.
            Assert.Equal(0x906E, Crc16.Compute(Encoding.ASCII.GetBytes("123456789"), 0, 9));

            byte[] package = Package.Sample();
            package[92 + 28]++;
            // Offset 28 of the first header, after the 92-byte prefix, is the first byte of its
            // date text, so the header no longer matches its stored checksum.
            var extract = new HuaweiExtract(Write(package), null);

            // The error message names the BOOT entry whose header failed.
            Assert.Contains("BOOT", Assert.Throws<FormattedException>(() => extract.CollectHeaders(true)).Message);
            // Without checks, all three headers are still read, in sequence 1, 2, 3.
            Assert.Equal(new uint[] { 1, 2, 3 }, extract.CollectHeaders(false).Values.Select(h => h.FileSequence));
        }

        [Fact]
        public void DamagedBlockFailsOnlyWhenVerified()
        {
            byte[] package = Package.Sample();
            package[92 + 102 + 4500]++;
            // Byte 4500 of BOOT's data, after the 92-byte prefix and the 102-byte header, lies in
            // the second 4096-byte block, so that block's checksum fails.
            var extract = new HuaweiExtract(Write(package), new List<Core.File>());
            var headers = extract.CollectHeaders(true);

            // The block checksum is checked only while extracting, not while the headers are
            // collected.
            Assert.Throws<FormattedException>(() => extract.Extract(headers, _folder, true, false));

            extract.Extract(headers, _folder, false, false);
            // With an empty file list the image takes its type name plus .img, and the damaged
            // bytes are written as they are.
            Assert.Equal(package.Skip(92 + 102).Take(5000), System.IO.File.ReadAllBytes(Path.Combine(_folder, "BOOT.img")));
        }

        [Fact]
        public void FileThatHoldsNoPackageFails()
        {
            // The three inputs are 1000 arbitrary bytes, a bare 92-byte prefix with no entry, and
            // the sample shifted by 4 bytes.
            foreach (byte[] file in new[] { Package.Bytes(1000, 5), new byte[92], Package.Bytes(4, 1).Concat(Package.Sample()).ToArray() })
                Assert.StartsWith("Invalid file...", Assert.Throws<FormattedException>(() => new HuaweiExtract(Write(file), null).CollectHeaders(false)).Message);
        }
    }
}
