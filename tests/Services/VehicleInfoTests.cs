using System.Collections.Generic;
using com.cynotec.OBDIIAndroid;
using Xunit;

namespace OBDNow.Tests.Services
{
    // Vehicle information ($09): a multi-frame CAN answer joined into one text, and the 4-byte messages of the
    // older protocols joined across messages
    [Collection("Adapter")]
    public class VehicleInfoTests
    {
        [Fact]
        public void VinOfAMultiFrameCanAnswerIsJoined()
        {
            using var bench = Bench.For("6", "pid 0C 1A F8", "vin 1GNEK13ZX3R298984", "calid OBDNOW-CAL-0001");
            string vin = null;
            var calibrations = new List<string>();
            bench.Run(() =>
            {
                bench.Engine.ErrorRaised9 += (s, e) => vin = e.Text;
                bench.Engine.StatusChanged9 += (s, e) => calibrations.Add(e.Label);
            });
            bench.Do(() => bench.Engine.StartInfoTypes(), OBDMode.SET_HEADERS_OFFCOMPLETE);
            Assert.Equal("1GNEK13ZX3R298984", vin);
            Assert.Single(calibrations);
        }

        [Fact]
        public void VinOfTheOlderProtocolsIsJoinedFromItsFiveMessages()
        {
            using var bench = Bench.For("3", "pid 0C 1A F8", "vin 1GNEK13ZX3R298984");
            var vins = new List<string>();
            bench.Run(() => bench.Engine.SeventhEvent += (s, e) => vins.Add(e.PackedData));
            bench.Do(() => bench.Engine.StartInfoTypes(), OBDMode.READ_INFOTYPESCOMPLETE);
            Assert.Equal(new[] { "", "", "", "", "1GNEK13ZX3R298984" }, vins);
        }
    }
}
