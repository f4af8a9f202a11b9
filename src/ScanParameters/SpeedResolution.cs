using Brimeto.Brasatec.DriverProxy.Common.Bridge;
using Brimeto.Brasatec.DriverProxy.Scanner.Wrapper;
using Brimeto.Brasatec.Interfaces.Scanner;

namespace ScanParameters
{
	/// <summary>
	/// Wraps a native speed resolution. Its values are set on the proxy, through
	/// IScanResolutionProxy.getResolutionSpeed(ProxyObject).
	/// </summary>
	internal class SpeedResolution : IScanResolution, IProxyObjectHolder<IScanResolutionProxy>
	{
		private readonly IScanResolutionProxy proxyObject;

		public SpeedResolution(IScanResolutionProxy proxy)
		{
			this.proxyObject = proxy;
		}

		public IScanResolutionProxy ProxyObject => this.proxyObject;

		public ResolutionType ResolutionType => ResolutionType.Speed;
	}
}
