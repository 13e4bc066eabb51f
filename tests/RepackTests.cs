/*
 * Checks repacking of folders made by the command-line extract. The covered cases are a byte-exact
 * round trip, a changed image, checksum and signature images rebuilt from the others, and the
 * errors for a bad key path, a bad header file and a missing image. Images reads a package back
 * into memory, keyed by type, so results can be compared.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HuaweiUpdateExtractor.Core;
using HuaweiUpdateExtractor.Exceptions;
using HuaweiUpdateExtractor.Properties;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using Xunit;
using File = HuaweiUpdateExtractor.Core.File;

namespace HuaweiUpdateExtractor.Tests
{
    public class RepackTests
    {
        private readonly string _folder = Package.Folder();
        private readonly string _images;

        public RepackTests()
        {
            _images = Path.Combine(_folder, "images");
            // Header checks stay on for extracting and repacking, and timestamps are off, so the
            // repacked bytes depend only on the images.
            Settings.Default.ExtractVerifyHeader = Settings.Default.ExtractVerifyFile = Settings.Default.RepackVerifyHeader = true;
            Settings.Default.KeepTimestamps = Settings.Default.UpdateTimestamps = false;
        }

        /// <summary>
        /// Writes the package as UPDATE.APP, extracts it with the named profile into the images
        /// folder, and returns the package path.
        /// </summary>
        private string Extract(byte[] package, string profile)
        {
            string path = Path.Combine(_folder, "UPDATE.APP");
            System.IO.File.WriteAllBytes(path, package);
            Package.Run("extract", path, _images, profile);
            return path;
        }

        private static Dictionary<string, byte[]> Images(string package)
        {
            var extract = new HuaweiExtract(package, new List<File>());
            var images = new Dictionary<string, byte[]>();
            // The first callback gives a new MemoryStream per header to extract into; the second
            // stores that stream's bytes under the header's type.
            extract.Extract(extract.CollectHeaders(true), true, h => new MemoryStream(), (h, s) => images[h.FileType] = ((MemoryStream)s).ToArray());
            return images;
        }

        [Fact]
        public void CommandLineRepackOfAnExtractedFolderGivesBackThePackage()
        {
            // Under the unsigned profile nothing is rebuilt, so repacking the untouched folder
            // must give back the same bytes.
            string original = Extract(Package.Sample(), "generic (unsigned)");
            string repacked = Path.Combine(_folder, "NEW.APP");

            Package.Run("repack", _images, repacked, "generic (unsigned)");

            Assert.Equal(System.IO.File.ReadAllBytes(original), System.IO.File.ReadAllBytes(repacked));
        }

        [Fact]
        public void ChangedImageIsRepackedWithItsNewSizeAndChecksums()
        {
            Extract(Package.Sample(), "generic");
            // The new SYSTEM image is 9000 bytes, three blocks, so its size and its checksum table
            // must both change in the repacked header.
            System.IO.File.WriteAllBytes(Path.Combine(_images, "system.img"), Package.Bytes(9000, 11));
            string repacked = Path.Combine(_folder, "NEW.APP");

            // The empty profile list marks no image for rebuilding, and the null algorithm and key
            // mean nothing is signed.
            new HuaweiRepack(_images, new List<File>()).Repack(new HuaweiRepack(_images, null).CollectFiles(true), repacked, null, null, false);

            Assert.Equal(Package.Bytes(9000, 11), Images(repacked)["SYSTEM"]);
        }

        [Fact]
        public void ChecksumAndSignatureImagesAreRebuiltFromTheOtherImages()
        {
            // The CRC and SHA256RSA images are zero-filled here; repacking with the Generic
            // profile must replace them.
            Extract(Package.Build(Package.Entry(1, "BOOT", Package.Bytes(5000, 7)), Package.Entry(2, "CRC", new byte[6]), Package.Entry(3, "SHA256RSA", new byte[8]), Package.Entry(4, "SYSTEM", Package.Bytes(301, 3))), "generic");
            var generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
            AsymmetricCipherKeyPair key = generator.GenerateKeyPair();
            string keyFile = Path.Combine(_folder, "key.pem");
            using (var writer = System.IO.File.CreateText(keyFile))
                new PemWriter(writer).WriteObject(key.Private);
            string repacked = Path.Combine(_folder, "NEW.APP");
            var profile = new ProfileFile("Profiles.xml").GetProfiles().First(p => p.Name == "Generic");

            new HuaweiRepack(_images, profile.GetFiles()).Repack(new HuaweiRepack(_images, null).CollectFiles(true), repacked, "SHA-256withRSA", keyFile, false);

            var images = Images(repacked);
            var extract = new HuaweiExtract(repacked, null);
            // The CRC image must equal the block checksum tables of BOOT and then SYSTEM, joined
            // in package order.
            var tables = extract.CollectHeaders(true).Values.Where(h => h.FileType == "BOOT" || h.FileType == "SYSTEM").SelectMany(h => h.Checksums);
            Assert.Equal(tables.SelectMany(System.BitConverter.GetBytes), images["CRC"]);

            ISigner signer = SignerUtilities.GetSigner("SHA-256withRSA");
            signer.Init(false, key.Public);
            // The signature must verify over BOOT, CRC and SYSTEM in that order; the signature
            // image itself is not part of the signed data.
            foreach (string type in new[] { "BOOT", "CRC", "SYSTEM" })
                signer.BlockUpdate(images[type], 0, images[type].Length);
            Assert.True(signer.VerifySignature(images["SHA256RSA"]));
        }

        [Fact]
        public void BadHeaderFileMissingImageOrMissingKeyFileFail()
        {
            // The profile marks SHA256RSA for signing, so repacking needs a key.
            Extract(Package.Build(Package.Entry(1, "BOOT", Package.Bytes(50, 7)), Package.Entry(2, "SHA256RSA", new byte[8])), "generic");
            var profile = new ProfileFile("Profiles.xml").GetProfiles().First(p => p.Name == "Generic");
            var repack = new HuaweiRepack(_images, profile.GetFiles());

            // With no key file given, repacking fails with a message about the private key.
            var error = Assert.Throws<FormattedException>(() => repack.Repack(repack.CollectFiles(true), Path.Combine(_folder, "NEW.APP"), "SHA-256withRSA", "", false));
            Assert.Contains("private key", error.Message);

            byte[] header = System.IO.File.ReadAllBytes(Path.Combine(_images, "boot.img.header"));
            // Offset 30 falls in the header's date text, so the header file no longer matches its
            // checksum.
            header[30]++;
            System.IO.File.WriteAllBytes(Path.Combine(_images, "boot.img.header"), header);
            Assert.Throws<FormattedException>(() => repack.CollectFiles(true));
            // Without checks, the damaged header is still taken, and both images are collected.
            Assert.Equal(2, repack.CollectFiles(false).Count);

            System.IO.File.Delete(Path.Combine(_images, "boot.img"));
            // A header file whose image is gone fails even with checks off, with a message that
            // says the image is missing.
            Assert.Contains("missing", Assert.Throws<FormattedException>(() => repack.CollectFiles(false)).Message);
        }
    }
}
