/*
 * Checks how profile entries match headers. Header parses a one-entry package of 4 zero bytes into
 * a FileHeader of the given type. The tests cover case-insensitive matching by type, the file
 * name, the partition and the flashing flag, for known, checksum and unknown types, and
 * File.Create's kinds.
 */
using System.IO;
using System.Linq;
using HuaweiUpdateExtractor.Core;
using Xunit;
using File = HuaweiUpdateExtractor.Core.File;

namespace HuaweiUpdateExtractor.Tests
{
    public class ProfileTests
    {
        private static FileHeader Header(string type)
        {
            return FileHeader.Read(new MemoryStream(Package.Entry(1, type, new byte[4])));
        }

        [Fact]
        public void EntriesMatchHeadersByTypeAndDecideNamesAndFlashing()
        {
            Package.Folder();
            Profile profile = new ProfileFile("Profiles.xml").GetProfiles().First(p => p.Name == "Generic");
            var files = profile.GetFiles();

            // GetFiles builds a new list on each call, so a caller can change its copy without
            // touching the profile.
            Assert.NotSame(files, profile.GetFiles());

            // The types boot, Boot and BOOT all find the same entry, so matching ignores case.
            Assert.Equal("boot.img", File.GetDeviceFilename(files, Header("boot")));
            Assert.Equal("boot", File.GetDeviceFile(files, Header("Boot")).Partition);
            Assert.True(File.IsDeviceFileValid(files, Header("BOOT")));

            Assert.Equal(FileType.Checksum, File.GetDeviceFile(files, Header("CRC")).Filetype);
            // CRC is a checksum entry and is never offered for flashing.
            Assert.False(File.IsDeviceFileValid(files, Header("CRC")));

            Assert.Null(File.GetDeviceFile(files, Header("MODEM")));
            // A type with no entry gets no entry, its type name plus .img as the file name, and no
            // flashing.
            Assert.Equal("MODEM.img", File.GetDeviceFilename(files, Header("MODEM")));
            Assert.False(File.IsDeviceFileValid(files, Header("MODEM")));
        }

        [Fact]
        public void CreateMakesAnEntryOfTheGivenKindForTheHeader()
        {
            // The kind is given as lower-case text and must map to the FileType values checked
            // below.
            var files = new[] { File.Create(Header("MODEM"), "signature"), File.Create(Header("OEMINFO"), "checksum") }.ToList();

            Assert.Equal(FileType.Signature, File.GetDeviceFile(files, Header("MODEM")).Filetype);
            Assert.Equal(FileType.Checksum, File.GetDeviceFile(files, Header("OEMINFO")).Filetype);
        }
    }
}
