using Brimeto.Brasatec.Interfaces.Scanner;

namespace Brimeto.Brasatec.DriverCommon.Interfaces.Scanner
{
    /// <summary>
    /// A resolution given as a distance between two measurements, in meters.
    /// </summary>
    public abstract class ResolutionSpatial : IScanResolution
    {
        public virtual double IntervalInMeter { get; set; }

        public abstract double ResolutionMax { get; }

        public abstract double ResolutionMin { get; }

        public virtual ResolutionType ResolutionType => ResolutionType.Spatial;
    }
}
