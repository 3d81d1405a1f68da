namespace GooglePlayGames
{
    /// <summary>
    /// Versioning for google play games plugin.  These are manually edited.
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        ///  The cpp plugin version at the time of the fork.
        /// </summary>
        public const string VersionKeyCPP = "00911";

        /// <summary>
        /// The U5 plugin version at the time of the fork
        /// </summary>
        public const string VersionKeyU5 = "00915";

        /// <summary>
        /// A tag just so it's 0.9.27 - 1 - does not include any player stats changes.
        /// </summary>
        public const string VersionKey27Patch = "00927a";

        /// <summary>
        /// Jar Resolver version key.
        /// </summary>
        public const string VersionKeyJarResolver = "00928";

        /// <summary>
        /// Moved over to Native CRM
        /// </summary>
        public const string VersionKeyNativeCRM = "00930";

        /// <summary>
        /// JNI Stats
        /// </summary>
        public const string VersionKeyJNIStats = "00934";

        /// <summary>
        /// Jar resolver for DLLs
        /// </summary>
        public const string VersionKeyJarResolverDLL = "00935";

        /// <summary>
        /// The VersionInt for the plugin
        /// </summary>
        public const int VersionInt = 2358;

        /// <summary>
        /// The format version for the release.  Format is MMmmBB where MM is the major version,
        /// mm is the minor version (usually zero or one digit), and BB is the build revision.  Only
        /// build revision will be reset to 0.  Cadence will mostly be build revision releases.
        /// MenloPark releases will be update the minor version.  GoldenGate releases will update the
        /// major version.
        /// </summary>
        public const string VersionString = "0.9.36";

        /// <summary>
        /// The VersionKey
        /// </summary>
        public const string VersionKey = "00936";

        /// <summary>
        /// The minimum version of GMSCore supported by this version of the plugin.
        /// </summary>
        public const int MinGmsCoreVersionCode = 8487000;

        /// <summary>
        ///  A "version constraint" string that specifies a set of compatible Play services
        ///  artifacts. It should match the version of the artifacts (not including revision number)
        /// that we were compiled against.
        /// </summary>
        public const string PlayServicesVersionConstraint = "9+";
    }
}
