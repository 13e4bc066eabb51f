using System;
using System.Collections.Generic;
using HuaweiUpdateExtractor.Core;
using HuaweiUpdateExtractor.Interfaces;
using HuaweiUpdateExtractor.Properties;
using File = HuaweiUpdateExtractor.Core.File;

namespace HuaweiUpdateExtractor.Implementations
{
    /// <summary>
    /// Extracts the selected images and their header files into a folder.
    /// </summary>
    public class ExtractProgressAction : IProgressAction
    {
        private readonly HuaweiExtract _extract;
        private readonly HeaderSelection _selected;
        private readonly string _folder;

        public ExtractProgressAction(string package, List<File> files, HeaderSelection selected, string folder)
        {
            _extract = new HuaweiExtract(package, files);
            _selected = selected;
            _folder = folder;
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
            // The settings are read when the action runs, not when it is built.
            _extract.Extract(_selected, _folder, Settings.Default.ExtractVerifyFile, Settings.Default.KeepTimestamps);
        }
    }
}
