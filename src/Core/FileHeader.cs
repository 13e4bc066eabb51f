using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace HuaweiUpdateExtractor.Core
{
    /// <summary>
    /// The header of one image in a package: 98 bytes of fields (little-endian), then one CRC for
    /// each block of the image's data. The fields are kept as read, so that a header written back
    /// holds the same bytes.
    /// </summary>
    public class FileHeader
    {
        /// <summary>
        /// Extract writes each header beside its image, in a file named after the image with this
        /// extension.
        /// </summary>
        public const string FileExtension = ".header";

        private const int FixedLength = 98;
        private const uint Magic = 0xA55AAA55;

        private readonly byte[] _fields;
        private ushort[] _checksums;

        private FileHeader(byte[] fields, ushort[] checksums)
        {
            _fields = fields;
            _checksums = checksums;
        }

        public uint FileSequence
        {
            get { return BitConverter.ToUInt32(_fields, 20); }
        }

        public long FileSize
        {
            get { return BitConverter.ToUInt32(_fields, 24); }
        }

        public string FileDate
        {
            get { return GetText(28); }
            set { SetText(28, value); }
        }

        public string FileTime
        {
            get { return GetText(44); }
            set { SetText(44, value); }
        }

        public string FileType
        {
            get { return GetText(60); }
        }

        /// <summary>
        /// One char for each byte, padded with 'ÿ' (0xFF).
        /// </summary>
        public char[] HardwareId
        {
            get { return _fields.Skip(12).Take(8).Select(b => (char)b).ToArray(); }
        }

        public ushort HeaderChecksum
        {
            get { return BitConverter.ToUInt16(_fields, 92); }
        }

        public int BlockSize
        {
            get { return BitConverter.ToUInt16(_fields, 94); }
        }

        /// <summary>
        /// The CRC of each block of the image's data.
        /// </summary>
        public ushort[] Checksums
        {
            get { return _checksums; }
        }

        public int HeaderLength
        {
            get { return FixedLength + _checksums.Length * 2; }
        }

        public bool IsHeaderValid
        {
            get { return ComputeHeaderChecksum() == HeaderChecksum; }
        }

        /// <summary>
        /// Reads a header at the stream's position; null when no header starts there.
        /// </summary>
        public static FileHeader Read(Stream stream)
        {
            var reader = new BinaryReader(stream);
            byte[] fields = reader.ReadBytes(FixedLength);

            if (fields.Length < FixedLength || BitConverter.ToUInt32(fields, 0) != Magic)
                return null;

            int headerLength = BitConverter.ToInt32(fields, 4);
            var checksums = new ushort[Math.Max(0, headerLength - FixedLength) / 2];

            for (int i = 0; i < checksums.Length; i++)
                checksums[i] = reader.ReadUInt16();

            return new FileHeader(fields, checksums);
        }

        /// <summary>
        /// The header's bytes, checksum table included, as the package holds them.
        /// </summary>
        public byte[] ToArray()
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);

            writer.Write(_fields);

            foreach (ushort checksum in _checksums)
                writer.Write(checksum);

            return stream.ToArray();
        }

        /// <summary>
        /// The CRC of the whole header with its checksum field read as zero.
        /// </summary>
        public ushort ComputeHeaderChecksum()
        {
            byte[] header = ToArray();

            header[92] = 0;
            header[93] = 0;

            return Crc16.Compute(header, 0, header.Length);
        }

        /// <summary>
        /// Takes the size and block checksums from the image's data, then the header checksum.
        /// </summary>
        public void Update(Stream data)
        {
            var buffer = new byte[BlockSize];
            var checksums = new List<ushort>();
            long size = 0;
            int count;

            while ((count = ReadBlock(data, buffer, buffer.Length)) > 0)
            {
                checksums.Add(Crc16.Compute(buffer, 0, count));
                size += count;
            }

            _checksums = checksums.ToArray();
            Array.Copy(BitConverter.GetBytes(HeaderLength), 0, _fields, 4, 4);
            Array.Copy(BitConverter.GetBytes((uint)size), 0, _fields, 24, 4);
            Array.Copy(BitConverter.GetBytes(ComputeHeaderChecksum()), 0, _fields, 92, 2);
        }

        /// <summary>
        /// Reads count bytes into the buffer, fewer only at the stream's end; returns the bytes read.
        /// </summary>
        public static int ReadBlock(Stream stream, byte[] buffer, int count)
        {
            int total = 0, read;

            while (total < count && (read = stream.Read(buffer, total, count - total)) > 0)
                total += read;

            return total;
        }

        private string GetText(int offset)
        {
            string text = Encoding.ASCII.GetString(_fields, offset, 16);
            int end = text.IndexOf('\0');

            return end < 0 ? text : text.Substring(0, end);
        }

        private void SetText(int offset, string value)
        {
            var text = new byte[16];

            Encoding.ASCII.GetBytes(value, 0, Math.Min(value.Length, text.Length), text, 0);
            Array.Copy(text, 0, _fields, offset, text.Length);
        }
    }
}
