/*
 * Immutable point classes in a chain. The first holds a position, the next adds a one-byte
 * luminance, and the last adds red, green and blue bytes. Each constructor passes the shared
 * values on to its base.
 */
using Brimeto.Brasatec.Interfaces.Utilities.Point;

namespace Brimeto.Brasatec.Interfaces.Scanner.Points
{
    public class Cartesian3DPoint : I3DPoint
    {
        public Cartesian3DPoint(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }

    /// <summary>
    /// Also a Cartesian3DPoint, so a test for the base type matches all three classes.
    /// </summary>
    public class Cartesian3DPointAndLuminance : Cartesian3DPoint
    {
        public Cartesian3DPointAndLuminance(double x, double y, double z, byte luminance) : base(x, y, z)
        {
            Luminance = luminance;
        }

        public byte Luminance { get; }
    }

    public class Cartesian3DPointLuminanceRgb : Cartesian3DPointAndLuminance
    {
        public Cartesian3DPointLuminanceRgb(double x, double y, double z, byte luminance, byte red, byte green, byte blue)
            : base(x, y, z, luminance)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }

        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
    }
}
