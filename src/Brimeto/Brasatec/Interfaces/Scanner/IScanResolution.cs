/*
 * The common base of resolution settings, telling which ResolutionType a resolution is.
 */
namespace Brimeto.Brasatec.Interfaces.Scanner
{
    public interface IScanResolution
    {
        ResolutionType ResolutionType { get; }
    }
}
