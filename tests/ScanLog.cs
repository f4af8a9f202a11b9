/*
 * Subscribes to a BrasatecScanner's state, progress and data events and appends each event, with
 * its sender, to two parallel lists under one lock. Each append pulses waiters, and WaitFor
 * re-checks a caller's condition against the live list until it holds or a 60-second deadline
 * passes. Readers get copies taken under the lock, so tests can inspect events while the scanner
 * keeps raising them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Brimeto.Brasatec.DriverProxy.Scanner.Bridge.Features.Scan;
using Brimeto.Brasatec.Interfaces.Scanner;

namespace Brimeto.Brasatec.Scanner.Tests
{
    /// <summary>
    /// Records, in order, the events a scanner's handlers get, with the points of each batch read
    /// while the handler runs.
    /// </summary>
    internal sealed class ScanLog
    {
        /// <summary>
        /// One deadline per WaitFor call, counted from the moment that call starts.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(60);
        private readonly List<EventArgs> _events = new List<EventArgs>();
        /// <summary>
        /// Shares its index with _events, and _events also serves as the lock for both lists.
        /// </summary>
        private readonly List<object> _senders = new List<object>();

        public ScanLog(BrasatecScanner scanner)
        {
            scanner.ScanStateChanged += (sender, e) => Add(sender, e);
            scanner.ScanProgress += (sender, e) => Add(sender, e);
            scanner.ScanData += OnData;
        }

        public void OnData(object sender, ScanDataEventArgs e)
        {
            // ToList reads the batch now, and a new args object holding that copy is logged in
            // place of e.
            Add(sender, new ScanDataEventArgs(e.Points.ToList(), e.PointFormatType));
        }

        private void Add(object sender, EventArgs e)
        {
            lock (_events)
            {
                _events.Add(e);
                _senders.Add(sender);
                // Wakes every WaitFor caller so each one re-checks its own condition.
                Monitor.PulseAll(_events);
            }
        }

        public List<EventArgs> Events
        {
            get { lock (_events) return _events.ToList(); }
        }

        public List<object> Senders
        {
            get { lock (_events) return _senders.ToList(); }
        }

        public List<ScanState> States => Events.OfType<ScanStateChangeEventArgs>().Select(e => e.ScanState).ToList();

        public List<ScanDataEventArgs> Batches => Events.OfType<ScanDataEventArgs>().ToList();

        public int PointCount => Batches.Sum(b => b.Points.Count());

        /// <summary>
        /// Waits until the events so far fulfil the condition; fails after a generous timeout.
        /// </summary>
        public void WaitFor(Func<List<EventArgs>, bool> condition)
        {
            var end = DateTime.UtcNow + Timeout;
            lock (_events)
            {
                while (!condition(_events))
                {
                    var left = end - DateTime.UtcNow;
                    // Throws once the deadline has passed, or when Wait times out and one final
                    // check still fails. A pulse sends control back to the loop to re-check.
                    if (left <= TimeSpan.Zero || !Monitor.Wait(_events, left) && !condition(_events))
                        throw new TimeoutException("The scanner did not report the awaited events");
                }
            }
        }

        public void WaitForState(ScanState state, int occurrence = 1)
        {
            // Counts matching states cumulatively. For example, occurrence 2 waits until the state
            // has been reported twice.
            WaitFor(events => events.OfType<ScanStateChangeEventArgs>().Count(e => e.ScanState == state) >= occurrence);
        }

        public void WaitForData()
        {
            WaitFor(events => events.OfType<ScanDataEventArgs>().Any());
        }
    }
}
