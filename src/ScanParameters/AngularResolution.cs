/*
 * Exposes a scanner's angular resolution through the ResolutionAngular base, with a driver proxy
 * as the source of truth. Reads of the interval and limits go to the proxy each time. Writes
 * update both the inherited copy and the proxy, and UpdateFromProxy re-copies the proxy interval
 * into the inherited copy.
 */
using Brimeto.Brasatec.DriverCommon;
using Brimeto.Brasatec.DriverCommon.Interfaces.Scanner;
using Brimeto.Brasatec.DriverProxy.Common.Bridge;
using Brimeto.Brasatec.DriverProxy.Common.Wrapper;
using Brimeto.Brasatec.DriverProxy.Scanner.Wrapper;

namespace ScanParameters
{
	internal class AngularResolution : ResolutionAngular, IProxyObjectHolder<IScanResolutionProxy>
	{
		private readonly IScanResolutionProxy proxyObject;

		public AngularResolution(IScanResolutionProxy kp)
		{
			this.proxyObject = kp;
			// Seeds the inherited interval so it matches the proxy from construction on.
			UpdateFromProxy();
		}

		public IScanResolutionProxy ProxyObject => this.proxyObject;
		public override global::Brimeto.Brasatec.SphericalAngles IntervalInRadian
		{
			get
			{
				// Reads the proxy live rather than the inherited copy, so changes made through the
				// proxy show up without calling UpdateFromProxy.
				SphericalAnglesProxy intervalInRadian = this.AngularProxy.getIntervalInRadian();
				return new global::Brimeto.Brasatec.SphericalAngles(intervalInRadian.getHorizontalAngle(), intervalInRadian.getVerticalAngle());
			}
			set
			{
				base.IntervalInRadian = value;
				this.AngularProxy.setIntervalInRadian(new SphericalAnglesProxy(value.HorizontalAngle, value.VerticalAngle));
			}
		}
		public override global::Brimeto.Brasatec.SphericalAngles ResolutionMax => new global::Brimeto.Brasatec.SphericalAngles(AngularProxy.getResolutionMax().getHorizontalAngle(), AngularProxy.getResolutionMax().getVerticalAngle());

		public override global::Brimeto.Brasatec.SphericalAngles ResolutionMin => new global::Brimeto.Brasatec.SphericalAngles(AngularProxy.getResolutionMin().getHorizontalAngle(), AngularProxy.getResolutionMin().getVerticalAngle());

		/// <summary>
		/// Fetched anew from the proxy on every access, never cached.
		/// </summary>
		private IResolutionAngularProxy AngularProxy => IScanResolutionProxy.getResolutionAngular(ProxyObject);

		public void UpdateFromProxy()
		{
			SphericalAnglesProxy intervalInRadian = this.AngularProxy.getIntervalInRadian();
			base.IntervalInRadian = new global::Brimeto.Brasatec.SphericalAngles(intervalInRadian.getHorizontalAngle(), intervalInRadian.getVerticalAngle());
		}
	}
}
