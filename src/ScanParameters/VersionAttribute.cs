/*
 * Defines an assembly-level attribute, allowed at most once per assembly, that carries a version
 * string. The constructor rejects null, and the value cannot be changed afterwards.
 */
using System;

namespace ScanParameters
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    internal class VersionAttribute : Attribute
    {
        private string _version;

        public VersionAttribute(string version)
        {
            if (version == null)
                throw new ArgumentNullException(nameof(version));

            Version = version;
        }

        public string Version
        {
            get { return _version; }
            private set { _version = value; }
        }
    }
}
