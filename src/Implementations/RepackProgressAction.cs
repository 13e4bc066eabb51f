/*
 * Wraps HuaweiRepack as an IProgressAction. The constructor builds the repacker over the folder
 * and file list. OnProgress hands subscriptions straight to the repacker's OnLoadFile. Execute
 * repacks the selection into the package path, using the sign and timestamp settings read when it
 * runs.
 */
using System;
using System.Collections.Generic;
using HuaweiUpdateExtractor.Core;
using HuaweiUpdateExtractor.Interfaces;
using HuaweiUpdateExtractor.Properties;
using File = HuaweiUpdateExtractor.Core.File;

namespace HuaweiUpdateExtractor.Implementations
{
    /// <summary>
    /// Repacks the selected images of a folder into a package.
    /// </summary>
    public class RepackProgressAction : IProgressAction
    {
        private readonly HuaweiRepack _repack;
        private readonly FileSelection _selected;
        private readonly string _package;

        public RepackProgressAction(string folder, List<File> files, FileSelection selected, string package)
        {
            _repack = new HuaweiRepack(folder, files);
            _selected = selected;
            _package = package;
        }

        public event EventHandler<FileArgs> OnProgress
        {
            // Handlers live on the repacker itself, so they must be added before Execute to see
            // any progress, and removing one uses the same delegate it was added with.
            add { _repack.OnLoadFile += value; }
            remove { _repack.OnLoadFile -= value; }
        }

        public void Execute()
        {
            // The settings are read here, not in the constructor, so a change made after the
            // action is built still applies to this run.
            _repack.Repack(_selected, _package, Settings.Default.SignAlgorithm, Settings.Default.SignKeyFile, Settings.Default.UpdateTimestamps);
        }
    }
}
