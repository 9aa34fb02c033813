using System.Collections.Generic;
using System.Linq;
using com.cynotec.OBDIIAndroid;
using Xunit;

namespace OBDNow.Tests.Services
{
    // Live data ($01): the chosen PIDs (ReceiveBuffer) polled in turn from RunPollLoop until CancelRead, each answer
    // raised as its sensor's reading
    [Collection("Adapter")]
    public class LiveDataTests
    {
        [Fact]
        public void ChosenPidsArePolledInTurnAndRaisedAsTheirReadings()
        {
            using var bench = Bench.For("6", "pid 0C 1A F8", "pid 0D 32");
            var rpm = new List<double>();
            var speed = new List<int>();
            int sent = bench.Server.Commands.Count;
            bench.Run(() =>
            {
                bench.Engine.DataReceived2 += (s, e) => rpm.Add(e.Rpm);
                bench.Engine.StatusChanged2 += (s, e) => speed.Add(e.SpeedKmh);
                bench.Engine.ReceiveBuffer = new byte[] { 0x0C, 0x0D };
                bench.Engine.RunPollLoop();
            });
            bench.Until(() => rpm.Count >= 2 && speed.Count >= 2);
            bench.Do(() => bench.Engine.CancelRead(), OBDMode.SET_HEADERS_OFFCOMPLETE);
            Assert.Equal(1726.0, rpm[0]);
            Assert.Equal(50, speed[0]);
            Assert.Equal(new[] { "ATH1", "ATCRA7E8", "010C1", "010D1", "010C1" }, bench.CommandsSince(sent).Take(5));
        }

        [Fact]
        public void PidsTheCarDoesNotSupportAreLeftOut()
        {
            using var bench = Bench.For("6", "pid 0C 1A F8");
            int readings = 0;
            int sent = bench.Server.Commands.Count;
            bench.Run(() =>
            {
                bench.Engine.DataReceived2 += (s, e) => readings++;
                bench.Engine.ReceiveBuffer = new byte[] { 0x0F, 0x0C, 0x46 };
                bench.Engine.RunPollLoop();
            });
            bench.Until(() => readings >= 3);
            bench.Do(() => bench.Engine.CancelRead(), OBDMode.SET_HEADERS_OFFCOMPLETE);
            Assert.Equal(new[] { "010C1" }, bench.CommandsSince(sent).Where(c => c.StartsWith("01")).Distinct());
        }

        [Fact]
        public void CancellingTakesTheHeadersAndReceiveFilterOffForTheRawRequestsThatFollow()
        {
            using var bench = Bench.For("6", "pid 01 00 07 65 04", "pid 0C 1A F8");
            MonitorStatus status = null;
            bench.Run(() =>
            {
                bench.Engine.StateChanged += (s, e) => status = e.Protocol;
                bench.Engine.ReceiveBuffer = new byte[] { 0x0C };
                bench.Engine.RunPollLoop();
            });
            bench.Until(() => bench.Engine.Mode == OBDMode.READ_SENSORS);
            bench.Do(() => bench.Engine.CancelRead(), OBDMode.SET_HEADERS_OFFCOMPLETE);
            Assert.Equal(new[] { "ATAR", "ATH0" }, bench.Server.Commands.TakeLast(2));
            bench.Do(() => bench.Engine.ReadMilStatus(), OBDMode.PROCESSED_DTCSMIL);
            Assert.False(status.MilOn);
        }
    }
}
