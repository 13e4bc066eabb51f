using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using HuaweiUpdateExtractor.Exceptions;

namespace HuaweiUpdateExtractor.Core
{
    /// <summary>
    /// Reads an update package: 92 bytes of zeros, then each image as its header, its data and
    /// zeros up to the next multiple of 4.
    /// </summary>
    public class HuaweiExtract
    {
        private const int PackageStart = 92;

        private readonly string _package;
        private readonly List<File> _files;

        public HuaweiExtract(string package, List<File> files)
        {
            _package = package;
            _files = files;
        }

        public event EventHandler<FileArgs> OnLoadFile;

        /// <summary>
        /// Reads the headers up to the first that has no magic; keyed by the offset of the image's
        /// data.
        /// </summary>
        public HeaderSelection CollectHeaders(bool verifyHeader)
        {
            var headers = new Dictionary<long, FileHeader>();

            using (var package = OpenPackage())
            {
                long offset = PackageStart;

                while (offset < package.Length)
                {
                    package.Position = offset;
                    FileHeader header = FileHeader.Read(package);

                    if (header == null)
                        break;

                    if (verifyHeader && !header.IsHeaderValid)
                        throw new FormattedException("The header of {0} (sequence {1:X8}) at offset {2} has a wrong checksum.", header.FileType, header.FileSequence, offset);

                    offset += header.HeaderLength;

                    if (offset + header.FileSize > package.Length)
                        throw new FormattedException("The data of {0} (sequence {1:X8}) runs past the end of {2}.", header.FileType, header.FileSequence, _package);

                    headers.Add(offset, header);
                    offset = (offset + header.FileSize + 3) / 4 * 4;
                    RaiseLoadFile(Math.Min(offset, package.Length), package.Length, headers.Count, headers.Count);
                }
            }

            if (headers.Count == 0)
                throw new FormattedException("Invalid file... {0} holds no update package.", _package);

            return new HeaderSelection(headers);
        }

        /// <summary>
        /// Writes each selected image into the folder under its profile's file name, with its
        /// header in a header file beside it.
        /// </summary>
        public void Extract(HeaderSelection selected, string folder, bool verifyFile, bool keepTimestamps)
        {
            Directory.CreateDirectory(folder);

            Func<FileHeader, string> path = header => Path.Combine(folder, File.GetDeviceFilename(_files, header));

            Extract(selected, verifyFile, header =>
            {
                System.IO.File.WriteAllBytes(path(header) + FileHeader.FileExtension, header.ToArray());
                return new FileStream(path(header), FileMode.Create, FileAccess.Write);
            }, (header, output) =>
            {
                DateTime timestamp;

                output.Dispose();

                if (keepTimestamps && DateTime.TryParseExact(header.FileDate + " " + header.FileTime, "yyyy.MM.dd HH.mm.ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out timestamp))
                    System.IO.File.SetLastWriteTime(path(header), timestamp);
            });
        }

        /// <summary>
        /// Copies the data of each selected image, in package order, to the stream that open
        /// gives for it; close gets that stream after the image, also when the copy fails. With
        /// verifyFile a block whose CRC differs from the header's table stops the copy.
        /// </summary>
        public void Extract(HeaderSelection selected, bool verifyFile, Func<FileHeader, Stream> open, Action<FileHeader, Stream> close)
        {
            long total = selected.Values.Sum(h => h.FileSize), done = 0;

            using (var package = OpenPackage())
            {
                foreach (var pair in selected.OrderBy(p => p.Key))
                {
                    FileHeader header = pair.Value;
                    var buffer = new byte[header.BlockSize];
                    Stream output = open(header);

                    package.Position = pair.Key;

                    try
                    {
                        for (long read = 0, block = 0; read < header.FileSize; block++)
                        {
                            int count = FileHeader.ReadBlock(package, buffer, (int)Math.Min(buffer.Length, header.FileSize - read));

                            if (verifyFile && Crc16.Compute(buffer, 0, count) != header.Checksums[block])
                                throw new FormattedException("Block {0} of {1} (sequence {2:X8}) has a wrong checksum.", block, header.FileType, header.FileSequence);

                            output.Write(buffer, 0, count);
                            read += count;
                            done += count;
                            RaiseLoadFile(read, header.FileSize, done, total);
                        }
                    }
                    finally
                    {
                        close(header, output);
                    }
                }
            }
        }

        private FileStream OpenPackage()
        {
            return new FileStream(_package, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        private void RaiseLoadFile(long currentOffset, long currentSize, long totalOffset, long totalSize)
        {
            var handler = OnLoadFile;

            if (handler != null)
                handler(this, new FileArgs { CurrentOffset = currentOffset, CurrentSize = currentSize, TotalOffset = totalOffset, TotalSize = totalSize });
        }
    }
}
