/*
 * Drives the three progress actions directly, without the dialog. The constructor writes the
 * sample package into a fresh folder, loads the Generic profile and reads the headers with checks
 * on. It also fixes the timestamp settings so that outputs can be compared byte for byte. Each
 * test then runs one action and checks what it wrote.
 */
using System.IO;
using System.Linq;
using HuaweiUpdateExtractor.Core;
using HuaweiUpdateExtractor.Implementations;
using HuaweiUpdateExtractor.Properties;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;
using File = HuaweiUpdateExtractor.Core.File;

namespace HuaweiUpdateExtractor.Tests
{
    /// <summary>
    /// The actions as the window builds them for its progress dialog.
    /// </summary>
    public class ActionTests
    {
        /// <summary>
        /// Package.Folder also resets the working folder, so the relative Profiles.xml below is
        /// found.
        /// </summary>
        private readonly string _folder = Package.Folder();
        private readonly string _package;
        private readonly System.Collections.Generic.List<File> _files;
        private readonly HeaderSelection _headers;

        public ActionTests()
        {
            _package = Path.Combine(_folder, "UPDATE.APP");
            System.IO.File.WriteAllBytes(_package, Package.Sample());
            _files = new ProfileFile("Profiles.xml").GetProfiles().First(p => p.Name == "Generic").GetFiles();
            // Reading with verification on means any header checksum error would stop the test
            // here, before an action runs.
            _headers = new HuaweiExtract(_package, _files).CollectHeaders(true);
            Settings.Default.ExtractVerifyFile = true;
            Settings.Default.KeepTimestamps = Settings.Default.UpdateTimestamps = false;
        }

        [Fact]
        public void ExtractActionWritesTheSelectedImagesAndReportsProgress()
        {
            // Only the SYSTEM header is selected, so the action must write that image alone.
            var action = new ExtractProgressAction(_package, _files, new HeaderSelection(_headers.Where(h => h.Value.FileType == "SYSTEM").ToDictionary(h => h.Key, h => h.Value)), _folder);
            FileArgs last = null;
            action.OnProgress += (sender, args) => last = args;

            action.Execute();

            // Bytes(301, 3) is the SYSTEM data that Package.Sample put in the package.
            Assert.Equal(Package.Bytes(301, 3), System.IO.File.ReadAllBytes(Path.Combine(_folder, "system.img")));
            Assert.False(System.IO.File.Exists(Path.Combine(_folder, "boot.img")));
            // The last progress event must report the whole size as done, which is what lets the
            // dialog's bar reach 100.
            Assert.Equal(last.TotalSize, last.TotalOffset);
        }

        [Fact]
        public void ZipActionWritesTheImagesAndAnUpdaterScript()
        {
            string zipFile = Path.Combine(_folder, "update.zip");
            // Only headers whose profile entry allows flashing are kept; ProfileTests shows that
            // CRC is not, so two images remain.
            var flashable = _headers.Where(h => File.IsDeviceFileValid(_files, h.Value)).ToDictionary(h => h.Key, h => h.Value);

            new CreateZipProgressAction(_package, _files, new HeaderSelection(flashable), zipFile).Execute();

            using (var zip = new ZipFile(zipFile))
            {
                // The images come in package order, and the updater script is the last entry.
                Assert.Equal(new[] { "boot.img", "system.img", "META-INF/com/google/android/updater-script" }, zip.Cast<ZipEntry>().Select(e => e.Name));
                // Asking for 6000 bytes of a 5000-byte entry proves that the entry holds the boot
                // data exactly, with nothing after it.
                Assert.Equal(Package.Bytes(5000, 7), new BinaryReader(zip.GetInputStream(zip.GetEntry("boot.img"))).ReadBytes(6000));
                // The script has one package_extract_file line per image, naming its partition,
                // each ended by a bare line feed.
                Assert.Equal("package_extract_file(\"boot.img\", \"boot\");\npackage_extract_file(\"system.img\", \"system\");\n",
                             new StreamReader(zip.GetInputStream(zip.GetEntry("META-INF/com/google/android/updater-script"))).ReadToEnd());
            }
        }

        [Fact]
        public void RepackActionWritesThePackageOfAFolder()
        {
            var files = new ProfileFile("Profiles.xml").GetProfiles().First(p => p.Name == "Generic (unsigned)").GetFiles();
            // Extracting with checks on and without timestamps writes the images and their header
            // files, which repacking reads back.
            new HuaweiExtract(_package, files).Extract(_headers, _folder, true, false);
            string repacked = Path.Combine(_folder, "NEW.APP");

            // The selection comes from scanning the folder with a null file list. The result must
            // match the sample byte for byte, padding and header checksums included.
            new RepackProgressAction(_folder, files, new HuaweiRepack(_folder, null).CollectFiles(true), repacked).Execute();

            Assert.Equal(Package.Sample(), System.IO.File.ReadAllBytes(repacked));
        }
    }
}
