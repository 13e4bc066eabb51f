using System.Collections.Generic;

namespace HuaweiUpdateExtractor.Core
{
    /// <summary>
    /// Headers of a package, keyed by the offset of their image's data.
    /// </summary>
    public class HeaderSelection : Dictionary<long, FileHeader>
    {
        public HeaderSelection(IDictionary<long, FileHeader> headers) : base(headers)
        {
        }
    }
}
