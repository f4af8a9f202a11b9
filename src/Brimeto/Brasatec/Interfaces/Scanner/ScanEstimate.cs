/*
 * IScanEstimate and its immutable implementation hold a time estimate and three point counts
 * exactly as passed to the constructor. Nothing checks that scanned plus remaining equals
 * predicted.
 */
using Brimeto.Brasatec.Interfaces.Utilities.Time;

namespace Brimeto.Brasatec.Interfaces.Scanner
{
    public interface IScanEstimate
    {
        TimeEstimate TimeEstimate { get; }
        int PointsNumberScanned { get; }
        int PointsNumberRemaining { get; }
        int PointsNumberPredicted { get; }
    }

    public class ScanEstimate : IScanEstimate
    {
        public ScanEstimate(TimeEstimate timeEstimate, int pointsNumberScanned, int pointsNumberRemaining, int pointsNumberPredicted)
        {
            TimeEstimate = timeEstimate;
            PointsNumberScanned = pointsNumberScanned;
            PointsNumberRemaining = pointsNumberRemaining;
            PointsNumberPredicted = pointsNumberPredicted;
        }

        public TimeEstimate TimeEstimate { get; }
        public int PointsNumberScanned { get; }
        public int PointsNumberRemaining { get; }
        public int PointsNumberPredicted { get; }
    }
}
