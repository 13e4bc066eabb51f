/*
 * The gzip output of 100 zero bytes must be described with "gzip" by LibMagic, and the raw zeros
 * must not.
 */
using System.IO;
using System.IO.Compression;
using HuaweiUpdateExtractor.Core;
using Xunit;

namespace HuaweiUpdateExtractor.Tests
{
    public class LibMagicTests
    {
        [Fact]
        public void BufferTellsGzipFromZeros()
        {
            var gzip = new MemoryStream();
            // Disposing the GZipStream writes the gzip trailer before ToArray takes the bytes.
            using (var stream = new GZipStream(gzip, CompressionMode.Compress))
                stream.Write(new byte[100], 0, 100);
            var magic = new LibMagic(0);

            Assert.Contains("gzip", magic.Buffer(gzip.ToArray()));
            Assert.DoesNotContain("gzip", magic.Buffer(new byte[100]));
        }
    }
}
