using System;
using System.Threading.Tasks;

namespace Brimeto.Brasatec.DriverCommon
{
    /// <summary>
    /// A sensor's shared part: its one background queue, on which event handlers run one at a time
    /// in the order their events were queued.
    /// </summary>
    public class SensorBase
    {
        private readonly object _queueLock = new object();
        private Task _lastQueued = Task.CompletedTask;

        internal void InvokeLater(Action action)
        {
            lock (_queueLock)
            {
                _lastQueued = _lastQueued.ContinueWith(_ => action(), TaskScheduler.Default);
            }
        }
    }
}
