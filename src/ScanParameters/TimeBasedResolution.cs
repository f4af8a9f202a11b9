using Brimeto.Brasatec.DriverProxy.Common.Bridge;
using Brimeto.Brasatec.DriverProxy.Scanner.Wrapper;
using Brimeto.Brasatec.Interfaces.Scanner;

namespace ScanParameters
{
	/// <summary>
	/// Wraps a native time-based resolution. Its time limit is set on the proxy, through
	/// IScanResolutionProxy.getResolutionTimeBased(ProxyObject).
	/// </summary>
	internal class TimeBasedResolution : IScanResolution, IProxyObjectHolder<IScanResolutionProxy>
	{
		private readonly IScanResolutionProxy proxyObject;

		public TimeBasedResolution(IScanResolutionProxy proxy)
		{
			this.proxyObject = proxy;
		}

		public IScanResolutionProxy ProxyObject => this.proxyObject;

		public ResolutionType ResolutionType => ResolutionType.TimeBased;
	}
}
