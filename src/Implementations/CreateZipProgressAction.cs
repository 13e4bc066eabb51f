using System;
using System.Collections.Generic;
using System.Text;
using HuaweiUpdateExtractor.Core;
using HuaweiUpdateExtractor.Interfaces;
using HuaweiUpdateExtractor.Properties;
using ICSharpCode.SharpZipLib.Zip;
using File = HuaweiUpdateExtractor.Core.File;

namespace HuaweiUpdateExtractor.Implementations
{
    /// <summary>
    /// Writes the selected flashable images into a zip, with an updater-script that flashes each
    /// to its profile's partition.
    /// </summary>
    public class CreateZipProgressAction : IProgressAction
    {
        /// <summary>
        /// The path the recovery updater runs; it is written last, after every image.
        /// </summary>
        private const string UpdaterScript = "META-INF/com/google/android/updater-script";

        private readonly HuaweiExtract _extract;
        private readonly List<File> _files;
        private readonly HeaderSelection _selected;
        private readonly string _zipFile;

        public CreateZipProgressAction(string package, List<File> files, HeaderSelection selected, string zipFile)
        {
            _extract = new HuaweiExtract(package, files);
            _files = files;
            _selected = selected;
            _zipFile = zipFile;
        }

        /// <summary>
        /// Progress comes straight from the extraction.
        /// </summary>
        public event EventHandler<FileArgs> OnProgress
        {
            add { _extract.OnLoadFile += value; }
            remove { _extract.OnLoadFile -= value; }
        }

        public void Execute()
        {
            var script = new StringBuilder();

            using (var zip = new ZipOutputStream(System.IO.File.Create(_zipFile)))
            {
                zip.SetLevel(Settings.Default.ExtractCompressionLevel);

                // Each image goes into its own zip entry, which the second callback closes; the
                // script gains one line per image.
                _extract.Extract(_selected, Settings.Default.ExtractVerifyFile, header =>
                {
                    string name = File.GetDeviceFilename(_files, header);

                    // Every selected header must be listed by the profile, since an unlisted one
                    // has no partition here.
                    script.AppendFormat("package_extract_file(\"{0}\", \"{1}\");\n", name, File.GetDeviceFile(_files, header).Partition);
                    zip.PutNextEntry(new ZipEntry(name));
                    return zip;
                }, (header, output) => zip.CloseEntry());

                // The script is only complete once extraction has finished; ASCII turns any
                // non-ASCII name into '?'.
                byte[] text = Encoding.ASCII.GetBytes(script.ToString());

                zip.PutNextEntry(new ZipEntry(UpdaterScript));
                zip.Write(text, 0, text.Length);
            }
        }
    }
}
