using System.Collections.Generic;

namespace HuaweiUpdateExtractor.Core
{
    /// <summary>
    /// Headers of a folder of extracted images, keyed by the image's file name.
    /// </summary>
    public class FileSelection : Dictionary<string, FileHeader>
    {
        public FileSelection(IDictionary<string, FileHeader> headers) : base(headers)
        {
        }
    }
}
