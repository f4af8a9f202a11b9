/*
 * Stores three durations, elapsed, remaining and predicted, fixed at construction; the constructor
 * keeps them as given and checks no relation between them.
 */
using System;

namespace Brimeto.Brasatec.Interfaces.Utilities.Time
{
    public class TimeEstimate
    {
        public TimeEstimate(TimeSpan elapsed, TimeSpan remaining, TimeSpan predictedDuration)
        {
            Elapsed = elapsed;
            Remaining = remaining;
            PredictedDuration = predictedDuration;
        }

        public TimeSpan Elapsed { get; }
        public TimeSpan Remaining { get; }
        public TimeSpan PredictedDuration { get; }
    }
}
