/*
 * Spatial counterpart of the angular wrapper. The interval in meters and its limits are read from
 * the proxy on each access, and writes go to both the inherited copy and the proxy. The
 * constructor and UpdateFromProxy copy the proxy interval into the inherited copy.
 */
using Brimeto.Brasatec.DriverCommon.Interfaces.Scanner;
using Brimeto.Brasatec.DriverProxy.Common.Bridge;
using Brimeto.Brasatec.DriverProxy.Scanner.Wrapper;

namespace ScanParameters
{
	internal class SpatialResolution : ResolutionSpatial, IProxyObjectHolder<IScanResolutionProxy>
	{
		public override double IntervalInMeter
		{
			get
			{
				return SpatialProxy.getIntervalInMeter();
			}
			set
			{
				base.IntervalInMeter = value;
				SpatialProxy.setIntervalInMeter(value);
			}
		}

		public override double ResolutionMax => SpatialProxy.getResolutionMax();

		public override double ResolutionMin => SpatialProxy.getResolutionMin();

		public IScanResolutionProxy ProxyObject => this.proxyObject;

		private readonly IScanResolutionProxy proxyObject;

		/// <summary>
		/// Fetched anew from the proxy on each use.
		/// </summary>
		private IResolutionSpatialProxy SpatialProxy => IScanResolutionProxy.getResolutionSpatial(ProxyObject);

		protected internal SpatialResolution(IScanResolutionProxy ks)
		{
			this.proxyObject = ks;
			UpdateFromProxy();
		}

		public void UpdateFromProxy()
		{
			base.IntervalInMeter = SpatialProxy.getIntervalInMeter();
		}
	}
}
