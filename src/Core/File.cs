using System;
using System.Collections.Generic;
using System.Linq;

namespace HuaweiUpdateExtractor.Core
{
    /// <summary>
    /// A profile entry: one kind of image in a package, matched by the header's file type.
    /// </summary>
    public class File
    {
        public string Type { get; set; }
        public string Filename { get; set; }
        public string Partition { get; set; }
        public FileType Filetype { get; set; }

        public static File GetDeviceFile(List<File> files, FileHeader header)
        {
            return files.FirstOrDefault(f => string.Equals(f.Type, header.FileType, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The entry's file name, or for an image the profile does not name one made from its
        /// header's file type.
        /// </summary>
        public static string GetDeviceFilename(List<File> files, FileHeader header)
        {
            File file = GetDeviceFile(files, header);

            return file != null && !string.IsNullOrEmpty(file.Filename) ? file.Filename : header.FileType + ".img";
        }

        /// <summary>
        /// True for an image that can be flashed: a plain image entry with a partition.
        /// </summary>
        public static bool IsDeviceFileValid(List<File> files, FileHeader header)
        {
            File file = GetDeviceFile(files, header);

            return file != null && file.Filetype == FileType.Image && !string.IsNullOrEmpty(file.Partition);
        }

        /// <summary>
        /// A new entry for the header's file type, of the kind named by type ("checksum" or
        /// "signature", case ignored).
        /// </summary>
        public static File Create(FileHeader header, string type)
        {
            return new File
            {
                Type = header.FileType,
                Filetype = (FileType)Enum.Parse(typeof(FileType), type, true)
            };
        }
    }
}
