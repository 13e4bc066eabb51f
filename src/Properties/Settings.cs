/*
 * Holds the user's options behind one shared, synchronized instance, Default. Each property reads
 * and writes the base class's store under a key string. When nothing is saved yet, the text in
 * DefaultSettingValue is converted to the property's type. The extract, repack and window code
 * read these values, and tests set them before each run.
 */
namespace HuaweiUpdateExtractor.Properties
{
    using System.Configuration;

    /// <summary>
    /// The user's settings, kept between runs by Save().
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the store so it can be used from more than one thread, as when a
        /// progress action reads Settings.Default on its worker thread.
        /// </summary>
        private static readonly Settings DefaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return DefaultInstance; }
        }

        /// <summary>
        /// The indexer key must be the property's own name; a key that names no setting throws
        /// SettingsPropertyNotFoundException on first use.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("Generic")]
        public string LastUsedProfile
        {
            get { return (string)this["LastUsedProfile"]; }
            set { this["LastUsedProfile"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ExtractVerifyHeader
        {
            get { return (bool)this["ExtractVerifyHeader"]; }
            set { this["ExtractVerifyHeader"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ExtractVerifyFile
        {
            get { return (bool)this["ExtractVerifyFile"]; }
            set { this["ExtractVerifyFile"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool KeepTimestamps
        {
            get { return (bool)this["KeepTimestamps"]; }
            set { this["KeepTimestamps"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool RepackVerifyHeader
        {
            get { return (bool)this["RepackVerifyHeader"]; }
            set { this["RepackVerifyHeader"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UpdateTimestamps
        {
            get { return (bool)this["UpdateTimestamps"]; }
            set { this["UpdateTimestamps"] = value; }
        }

        /// <summary>
        /// The stored object is a boxed short, so the cast must be to short exactly; unboxing to
        /// int here would throw InvalidCastException.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("6")]
        public short ExtractCompressionLevel
        {
            get { return (short)this["ExtractCompressionLevel"]; }
            set { this["ExtractCompressionLevel"] = value; }
        }

        /// <summary>
        /// This text goes to HuaweiRepack.Repack as the sign algorithm name, the same name
        /// RepackTests gives to BouncyCastle's SignerUtilities.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("SHA-256withRSA")]
        public string SignAlgorithm
        {
            get { return (string)this["SignAlgorithm"]; }
            set { this["SignAlgorithm"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SignKeyFile
        {
            get { return (string)this["SignKeyFile"]; }
            set { this["SignKeyFile"] = value; }
        }

        /// <summary>
        /// Size's type converter turns the text into width 1011 and height 603; WindowLocation
        /// below is parsed the same way into a Point.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("1011, 603")]
        public global::System.Drawing.Size WindowSize
        {
            get { return (global::System.Drawing.Size)this["WindowSize"]; }
            set { this["WindowSize"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("100, 100")]
        public global::System.Drawing.Point WindowLocation
        {
            get { return (global::System.Drawing.Point)this["WindowLocation"]; }
            set { this["WindowLocation"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool WindowMaximised
        {
            get { return (bool)this["WindowMaximised"]; }
            set { this["WindowMaximised"] = value; }
        }
    }
}
