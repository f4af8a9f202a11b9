/*
 * Wraps an IFrameProxy as an IFrame and keeps it reachable through ProxyObject. The only way to
 * construct a Frame is MapFrame, which returns a new wrapper on each call. FrameTypeMap pairs
 * managed and proxy frame kinds.
 */
using Brimeto.Brasatec.DriverCommon;
using Brimeto.Brasatec.DriverProxy.Common.Wrapper;
using Brimeto.Brasatec.Interfaces.Utilities.Frame;

namespace Brimeto.Brasatec.DriverProxy.Common.Bridge.Utilities.Frame
{
    /// <summary>
    /// Wraps a driver frame.
    /// </summary>
    public class Frame : IFrame, IProxyObjectHolder<IFrameProxy>
    {
        private readonly IFrameProxy _proxy;

        private Frame(IFrameProxy proxy)
        {
            _proxy = proxy;
        }

        public IFrameProxy ProxyObject
        {
            get { return _proxy; }
        }

        public static IFrame MapFrame(IFrameProxy proxy)
        {
            return new Frame(proxy);
        }

        /// <summary>
        /// Holds two pairs. Any other FrameType or FrameTypeProxy makes MappingTable's lookups
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        public class FrameTypeMap : MappingTable<FrameTypeMap, FrameType, FrameTypeProxy>
        {
            protected override void Fill()
            {
                Add(FrameType.Scanner, FrameTypeProxy.FrameType_Scanner);
                Add(FrameType.Project, FrameTypeProxy.FrameType_Project);
            }
        }
    }
}
