namespace Brimeto.Brasatec.Interfaces.Utilities.Frame
{
    /// <summary>
    /// The coordinate frame a scan is taken in.
    /// </summary>
    public interface IFrame
    {
    }

    public enum FrameType
    {
        Scanner,
        Project
    }
}
