using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HuaweiUpdateExtractor.Exceptions;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;

namespace HuaweiUpdateExtractor.Core
{
    /// <summary>
    /// Builds an update package from a folder of images and the header files that extract writes
    /// beside them.
    /// </summary>
    public class HuaweiRepack
    {
        /// <summary>
        /// The package opens with this many bytes before the first header, and Repack writes them
        /// as zeros.
        /// </summary>
        private const int PackageStart = 92;

        private readonly string _folder;
        private readonly List<File> _files;

        public HuaweiRepack(string folder, List<File> files)
        {
            _folder = folder;
            _files = files;
        }

        public event EventHandler<FileArgs> OnLoadFile;

        /// <summary>
        /// Reads the folder's header files, keyed by the file name of their image.
        /// </summary>
        public FileSelection CollectFiles(bool verifyHeader)
        {
            // Each header file stands for the image whose name is the header's file name without
            // its last extension.
            string[] paths = Directory.GetFiles(_folder, "*" + FileHeader.FileExtension);
            var files = new Dictionary<string, FileHeader>();

            for (int i = 0; i < paths.Length; i++)
            {
                FileHeader header;

                using (var stream = System.IO.File.OpenRead(paths[i]))
                    header = FileHeader.Read(stream);

                // Read gives null for a stream that holds no header, which is reported here
                // instead of failing later.
                if (header == null)
                    throw new FormattedException("{0} is no header file.", paths[i]);

                if (verifyHeader && !header.IsHeaderValid)
                    throw new FormattedException("The header file {0} has a wrong checksum.", paths[i]);

                string image = Path.GetFileNameWithoutExtension(paths[i]);

                if (!System.IO.File.Exists(Path.Combine(_folder, image)))
                    throw new FormattedException("The image {0} of the header file {1} is missing.", image, paths[i]);

                files.Add(image, header);
                // Progress here counts header files, not bytes, so the current offset and size
                // stay zero.
                RaiseLoadFile(0, 0, i + 1, paths.Length);
            }

            return new FileSelection(files);
        }

        /// <summary>
        /// Writes the selected images in rising sequence, each header rebuilt from its image. The
        /// profile's checksum image gets the checksum tables of the plain images, and its
        /// signature image the signature of all the other images' data, in the order written.
        /// </summary>
        public void Repack(FileSelection selected, string package, string signAlgorithm, string signKeyFile, bool updateTimestamps)
        {
            // OrderBy is stable, so headers with equal sequence numbers keep their order in the
            // selection.
            var entries = selected.OrderBy(s => s.Value.FileSequence).ToList();
            var rebuilt = new Dictionary<string, byte[]>();
            // A header that the profile does not list takes the kind of a default File.
            Func<FileHeader, FileType> kind = h => (File.GetDeviceFile(_files, h) ?? new File()).Filetype;

            // The plain images are rebuilt first, because the checksum image is built from their
            // rebuilt checksum tables.
            foreach (var entry in entries.Where(e => kind(e.Value) == FileType.Image))
                Update(entry, rebuilt, updateTimestamps);

            // Each image's checksums are turned into bytes with BitConverter, in the order the
            // images are written.
            byte[] checksums = entries.Where(e => kind(e.Value) == FileType.Image)
                                      .SelectMany(e => e.Value.Checksums.SelectMany(BitConverter.GetBytes))
                                      .ToArray();

            // This must run before the signature step, because the signature covers the checksum
            // image's rebuilt data.
            foreach (var entry in entries.Where(e => kind(e.Value) == FileType.Checksum))
            {
                rebuilt[entry.Key] = checksums;
                Update(entry, rebuilt, updateTimestamps);
            }

            foreach (var entry in entries.Where(e => kind(e.Value) == FileType.Signature))
            {
                // A missing key only fails when a signature image is selected.
                if (string.IsNullOrEmpty(signKeyFile))
                    throw new FormattedException("The signature image {0} needs a private key file (Settings, Sign).", entry.Key);

                // The algorithm name is one that BouncyCastle knows, such as the default
                // SHA-256withRSA.
                ISigner signer = SignerUtilities.GetSigner(signAlgorithm);

                signer.Init(true, ReadPrivateKey(signKeyFile));

                // Only data is signed, not headers, taken in package order and including the
                // rebuilt checksum data.
                foreach (var other in entries.Where(e => kind(e.Value) != FileType.Signature))
                    CopyData(other, rebuilt, (buffer, count, data) => signer.BlockUpdate(buffer, 0, count));

                rebuilt[entry.Key] = signer.GenerateSignature();
                Update(entry, rebuilt, updateTimestamps);
            }

            // Progress counts data bytes only, taken from each header's FileSize after its
            // rebuild.
            long total = entries.Sum(e => e.Value.FileSize), done = 0;

            using (var output = new FileStream(package, FileMode.Create, FileAccess.Write))
            {
                output.Write(new byte[PackageStart], 0, PackageStart);

                foreach (var entry in entries)
                {
                    // The header is serialised only now, after every rebuild has updated it.
                    byte[] header = entry.Value.ToArray();

                    output.Write(header, 0, header.Length);
                    CopyData(entry, rebuilt, (buffer, count, data) =>
                    {
                        output.Write(buffer, 0, count);
                        done += count;
                        RaiseLoadFile(data.Position, data.Length, done, total);
                    });
                    // Pads each entry with zeros to a multiple of 4 bytes; at position 5102, -5102
                    // & 3 gives 2.
                    output.Write(new byte[3], 0, (int)(-output.Position & 3));
                }
            }
        }

        /// <summary>
        /// Rebuilds the header from the image's data (the rebuilt data, else the file on disk);
        /// with updateTimestamps its date and time become the file's.
        /// </summary>
        private void Update(KeyValuePair<string, FileHeader> entry, Dictionary<string, byte[]> rebuilt, bool updateTimestamps)
        {
            if (updateTimestamps)
            {
                // This is local time, the same clock that GetLastWriteTime reports on extract.
                DateTime modified = System.IO.File.GetLastWriteTime(Path.Combine(_folder, entry.Key));

                entry.Value.FileDate = modified.ToString("yyyy.MM.dd");
                entry.Value.FileTime = modified.ToString("HH.mm.ss");
            }

            using (Stream stream = OpenData(entry, rebuilt))
                entry.Value.Update(stream);
        }

        private Stream OpenData(KeyValuePair<string, FileHeader> entry, Dictionary<string, byte[]> rebuilt)
        {
            byte[] data;

            // Rebuilt data takes precedence over the file on disk, so the checksum and signature
            // images are never read from the folder.
            if (rebuilt.TryGetValue(entry.Key, out data))
                return new MemoryStream(data);

            return System.IO.File.OpenRead(Path.Combine(_folder, entry.Key));
        }

        /// <summary>
        /// Hands the image's data to write block by block, with the stream it is read from.
        /// </summary>
        private void CopyData(KeyValuePair<string, FileHeader> entry, Dictionary<string, byte[]> rebuilt, Action<byte[], int, Stream> write)
        {
            using (Stream data = OpenData(entry, rebuilt))
            {
                var buffer = new byte[4096];
                int count;

                while ((count = data.Read(buffer, 0, buffer.Length)) > 0)
                    write(buffer, count, data);
            }
        }

        private static AsymmetricKeyParameter ReadPrivateKey(string signKeyFile)
        {
            using (var reader = System.IO.File.OpenText(signKeyFile))
            {
                // A PEM key pair gives its private half; any other object is cast as it is, and a
                // PEM object that is not a key throws.
                object key = new PemReader(reader).ReadObject();
                var pair = key as AsymmetricCipherKeyPair;

                return pair != null ? pair.Private : (AsymmetricKeyParameter)key;
            }
        }

        private void RaiseLoadFile(long currentOffset, long currentSize, long totalOffset, long totalSize)
        {
            // Copies the handler first, so an unsubscribe between the null check and the call
            // cannot leave it null.
            var handler = OnLoadFile;

            if (handler != null)
                handler(this, new FileArgs { CurrentOffset = currentOffset, CurrentSize = currentSize, TotalOffset = totalOffset, TotalSize = totalSize });
        }
    }
}
