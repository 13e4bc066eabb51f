/*
 * Gives the window's strings by their resource keys. Each property asks one ResourceManager for
 * its key in the embedded resource of this assembly every time it is read.
 */
namespace HuaweiUpdateExtractor.Properties
{
    using System.Resources;

    /// <summary>
    /// The strings of Resources.resx.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The base name must match the embedded resource's full name, or every GetString call
        /// fails with a MissingManifestResourceException.
        /// </summary>
        private static readonly ResourceManager ResourceManager = new ResourceManager("HuaweiUpdateExtractor.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// Nothing is cached here: each read goes back to the manager, so the current UI culture at
        /// the time of the read picks the text. GetString gives null for a key the resource does
        /// not hold.
        /// </summary>
        internal static string OpenUpdateFileTitle
        {
            get { return ResourceManager.GetString("OpenUpdateFileTitle"); }
        }

        internal static string UpdateFileFilter
        {
            get { return ResourceManager.GetString("UpdateFileFilter"); }
        }

        internal static string ExtractFolderDescription
        {
            get { return ResourceManager.GetString("ExtractFolderDescription"); }
        }

        internal static string SaveUpdateZipTitle
        {
            get { return ResourceManager.GetString("SaveUpdateZipTitle"); }
        }

        internal static string UpdateZipFilter
        {
            get { return ResourceManager.GetString("UpdateZipFilter"); }
        }

        internal static string NotSuitableFilesSelected
        {
            get { return ResourceManager.GetString("NotSuitableFilesSelected"); }
        }

        internal static string RepackFolderDescription
        {
            get { return ResourceManager.GetString("RepackFolderDescription"); }
        }

        internal static string NoSignatureOrCrc
        {
            get { return ResourceManager.GetString("NoSignatureOrCrc"); }
        }

        internal static string Repack
        {
            get { return ResourceManager.GetString("Repack"); }
        }

        internal static string SaveUpdateFolderTitle
        {
            get { return ResourceManager.GetString("SaveUpdateFolderTitle"); }
        }

        internal static string OpenKeyFileTitle
        {
            get { return ResourceManager.GetString("OpenKeyFileTitle"); }
        }

        internal static string OpenKeyFileFilter
        {
            get { return ResourceManager.GetString("OpenKeyFileFilter"); }
        }
    }
}
