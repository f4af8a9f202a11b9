/*
 * Names three point layouts; declaration order gives them values 0, 1 and 2.
 */
namespace Brimeto.Brasatec.Interfaces.Utilities.Types
{
    public enum PointFormatType
    {
        CartesianCoordinates,
        CartesianCoordinatesAndLuminance,
        CartesianCoordinatesLuminanceRGB
    }
}
