using System;

namespace Brimeto.Brasatec.DriverCommon
{
    /// <summary>
    /// Takes events from a driver listener; the handlers run later, on the sensor's queue.
    /// </summary>
    public interface IEventInvokeQueue<T> where T : EventArgs
    {
        void Enqueue(T args);
    }

    /// <summary>
    /// A driver listener that hands its events to a queue for the attached handler.
    /// </summary>
    public interface IListenerBridge<T> where T : EventArgs
    {
        IEventInvokeQueue<T> EventInvokeQueue { get; set; }
        EventHandler<T> EventHandler { get; set; }
    }

    /// <summary>
    /// Holds the handlers of one event and the one driver listener behind them: the first handler
    /// creates and registers the listener, the last removal unregisters and disposes it.
    /// </summary>
    public class ListenerBridgeContainer<TArgs, TListener> : IEventInvokeQueue<TArgs>
        where TArgs : EventArgs
        where TListener : IListenerBridge<TArgs>, IDisposable, new()
    {
        private readonly object _lock = new object();
        private readonly SensorBase _sensor;
        private readonly Action<TListener> _register;
        private readonly Action<TListener> _unregister;
        private TListener _listener;

        public ListenerBridgeContainer(SensorBase sensor, Action<TListener> register, Action<TListener> unregister)
        {
            _sensor = sensor;
            _register = register;
            _unregister = unregister;
        }

        public void Add(EventHandler<TArgs> handler)
        {
            lock (_lock)
            {
                if (_listener != null)
                {
                    _listener.EventHandler += handler;
                    return;
                }
                var listener = new TListener();
                listener.EventHandler = handler;
                listener.EventInvokeQueue = this;
                _register(listener);
                _listener = listener;
            }
        }

        public void Remove(EventHandler<TArgs> handler)
        {
            lock (_lock)
            {
                if (_listener == null) return;
                _listener.EventHandler -= handler;
                if (_listener.EventHandler != null) return;
                _listener.EventInvokeQueue = null;
                _unregister(_listener);
                _listener.Dispose();
                _listener = default(TListener);
            }
        }

        /// <summary>
        /// Returns at once; the handlers attached when the event's turn comes get it, with the
        /// sensor as sender.
        /// </summary>
        public void Enqueue(TArgs args)
        {
            _sensor.InvokeLater(() =>
            {
                EventHandler<TArgs> handler;
                lock (_lock)
                {
                    handler = _listener == null ? null : _listener.EventHandler;
                }
                if (handler != null) handler(_sensor, args);
            });
        }
    }
}
