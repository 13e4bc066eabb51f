using System;
using HuaweiUpdateExtractor.Core;

namespace HuaweiUpdateExtractor.Interfaces
{
    /// <summary>
    /// A job that ProgressForm runs off the UI thread while showing how far it got.
    /// </summary>
    public interface IProgressAction
    {
        /// <summary>
        /// Raised as the job goes on: TotalOffset of TotalSize is the part done.
        /// </summary>
        event EventHandler<FileArgs> OnProgress;

        void Execute();
    }
}
