namespace HuaweiUpdateExtractor.Core
{
    /// <summary>
    /// The kind of a profile entry. Signature and Checksum are also the state image indices of
    /// the list views.
    /// </summary>
    public enum FileType
    {
        Image = 0,
        Signature = 1,
        Checksum = 2
    }
}
