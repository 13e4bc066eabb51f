/*
 * Checks that a one-argument extract and an unknown three-argument command both print only the two
 * usage lines.
 */
using System;
using Xunit;

namespace HuaweiUpdateExtractor.Tests
{
    public class ConsoleTests
    {
        [Fact]
        public void TooFewArgumentsOrAnUnknownCommandPrintTheUsage()
        {
            // Called only to reset the working folder; the folder it makes is not used.
            Package.Folder();

            foreach (var args in new[] { new[] { "extract" }, new[] { "list", "a", "b" } })
            {
                string[] lines = Package.Run(args).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

                Assert.Equal(2, lines.Length);
                Assert.EndsWith(" extract input output [profile]", lines[0]);
                Assert.EndsWith(" repack input output [profile]", lines[1]);
            }
        }
    }
}
