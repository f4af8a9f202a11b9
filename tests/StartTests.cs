/*
 * Checks that a scanner keeps working after the sensor and interface objects handed to it have no
 * other references and collections are forced. It also checks that an RGB point proxy returns its
 * coordinates, luminance and colour through the point, luminance and colour views, and that a
 * luminance-only point gives no colour.
 */
using System;
using Brimeto.Brasatec.DriverCommon;
using Brimeto.Brasatec.DriverProxy.Common.Wrapper;
using Brimeto.Brasatec.DriverProxy.Scanner.Bridge.Features.Scan;
using Brimeto.Brasatec.DriverProxy.Scanner.Wrapper;
using Brimeto.Brasatec.Interfaces.Scanner;
using Xunit;

namespace Brimeto.Brasatec.Scanner.Tests
{
    public class StartTests
    {
        /// <summary>
        /// The sensor and interface objects are created inline, so the returned scanner is the only
        /// thing that references them.
        /// </summary>
        private static BrasatecScanner OpenScanner()
        {
            return new BrasatecScanner(new SensorBase(), new IBrasatecInterfaceProxy());
        }

        [Fact]
        public void OpenedScannerKeepsItsDeviceWhenTheInterfaceObjectIsCollected()
        {
            var scanner = OpenScanner();
            // A collect, finalize and collect cycle before scanning makes sure anything the
            // scanner does not hold has been reclaimed.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            var log = new ScanLog(scanner);

            scanner.StartScan(scanner.CreateScanParameter());
            log.WaitForState(ScanState.Idle);

            Assert.Equal(ScanState.Idle, scanner.ScanningState);
            Assert.Equal(new[] { ScanState.Starting, ScanState.Running, ScanState.Idle }, log.States);
        }

        [Fact]
        public void RgbPointReadsBackThroughTheViewsTheScanDataUses()
        {
            var point = new Cartesian3DPointLuminanceRgbProxy(1.5, -2.25, 3.125, 40, 10, 20, 30);
            // Takes the first point's colour model for a point with its own coordinates and
            // luminance 7, so the colour must carry over separately from the rest.
            var copy = new Cartesian3DPointLuminanceRgbProxy(4, 5, 6, 7, IColorProxy.getRGBColorModel(I2DPointProxy.getColor(point)));

            var position = I3DPointProxy.getCartesian3DPoint(point);
            var luminance = ILuminanceProxy.getOneByteLuminance(I2DPointProxy.getLuminance(point));
            var color = IColorProxy.getRGBColorModel(I2DPointProxy.getColor(copy));

            Assert.Equal(new[] { 1.5, -2.25, 3.125 }, new[] { position.getX(), position.getY(), position.getZ() });
            Assert.Equal(40, luminance.getLuminance());
            Assert.Equal(new byte[] { 10, 20, 30 }, new[] { color.getRed(), color.getGreen(), color.getBlue() });
            Assert.Equal(7, ILuminanceProxy.getOneByteLuminance(I2DPointProxy.getLuminance(copy)).getLuminance());
            // A luminance-only point has no colour, so getColor returns null.
            Assert.Null(I2DPointProxy.getColor(new Cartesian3DPointAndLuminanceProxy(0, 0, 0, 1)));
        }
    }
}
