namespace ScanParameters
{
    internal static class BuildInfo
    {
        internal const string Company = "Brimeto Inc.";
        internal const string Product = "Brimeto Precision SDK";
        internal const string Copyright = "Copyright (c) 2016, Brimeto Inc.";
        /// <summary>
        /// The assembly version is kept apart from the informational version, which holds the full
        /// build number.
        /// </summary>
        internal const string AssemblyVersion = "2018.0.0.0";
        internal const string InformationalVersion = "2018.0.153.16647";
    }

}
