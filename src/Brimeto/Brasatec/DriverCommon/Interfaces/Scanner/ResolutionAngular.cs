using System;
using Brimeto.Brasatec.Interfaces.Scanner;

namespace Brimeto.Brasatec.DriverCommon.Interfaces.Scanner
{
    /// <summary>
    /// A resolution given as an angle between two measurements, in radians.
    /// </summary>
    public abstract class ResolutionAngular : IScanResolution, IEquatable<IScanResolution>
    {
        public virtual SphericalAngles IntervalInRadian { get; set; }

        public abstract SphericalAngles ResolutionMax { get; }

        public abstract SphericalAngles ResolutionMin { get; }

        public virtual ResolutionType ResolutionType => ResolutionType.Angular;

        /// <summary>
        /// Equal when the other is an angular resolution of the same type and interval.
        /// </summary>
        public bool Equals(IScanResolution other)
        {
            var angular = other as ResolutionAngular;
            return angular != null && angular.ResolutionType == ResolutionType
                && angular.IntervalInRadian.Equals(IntervalInRadian);
        }
    }
}
