namespace Brimeto.Brasatec
{
    /// <summary>
    /// A pair of angles in radians: horizontal and vertical.
    /// </summary>
    public struct SphericalAngles
    {
        public SphericalAngles(double horizontalAngle, double verticalAngle)
        {
            HorizontalAngle = horizontalAngle;
            VerticalAngle = verticalAngle;
        }

        public double HorizontalAngle { get; }
        public double VerticalAngle { get; }
    }
}
