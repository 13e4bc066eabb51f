using System;

namespace HuaweiUpdateExtractor.Core
{
    /// <summary>
    /// Progress of a package job. While headers are collected, CurrentOffset of CurrentSize is the
    /// position in the package and TotalSize the count of images found; while a folder is
    /// collected, TotalOffset of TotalSize counts its header files; while images are extracted or
    /// repacked, CurrentOffset of CurrentSize are the bytes of the current image and TotalOffset
    /// of TotalSize those of all.
    /// </summary>
    public class FileArgs : EventArgs
    {
        public long CurrentOffset { get; set; }
        public long CurrentSize { get; set; }
        public long TotalOffset { get; set; }
        public long TotalSize { get; set; }
    }
}
