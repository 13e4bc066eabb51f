/*
 * Builds exception messages with string.Format from a pattern and arguments.
 */
using System;

namespace HuaweiUpdateExtractor.Exceptions
{
    internal class FormattedException : Exception
    {
        /// <summary>
        /// Mismatched placeholders throw FormatException while this exception is being constructed.
        /// </summary>
        public FormattedException(string format, params object[] param) : base(string.Format(format, param))
        {
        }
    }
}
