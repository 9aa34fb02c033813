using System.Collections.Generic;
using com.cynotec.OBDIIAndroid;
using Xunit;

namespace OBDNow.Tests.Services
{
    // Fuel economy computed while polling: from the air flow (MAF) and speed, or from the engine fuel rate (PID 5E)
    [Collection("Adapter")]
    public class FuelTests
    {
        [Fact]
        public void EconomyFromAirFlowAndSpeed()
        {
            using var bench = Bench.For("6", "pid 0D 32", "pid 10 01 2C");
            var economy = new List<double>();
            bench.Run(() =>
            {
                bench.Engine.FuelMode = AdapterState.Disconnected;
                bench.Engine.AlertRaised += (s, e) => economy.Add(e.InstantLitresPer100Km);
                bench.Engine.ReceiveBuffer = new byte[] { 0x0D, 0x10 };
                bench.Engine.RunPollLoop();
            });
            bench.Until(() => economy.Count >= 2);
            bench.Do(() => bench.Engine.CancelRead(), OBDMode.SET_HEADERS_OFFCOMPLETE);
            Assert.Equal(2.0, economy[1], 2);
        }

        [Fact]
        public void EconomyFromTheEngineFuelRate()
        {
            using var bench = Bench.For("6", "pid 0D 32", "pid 5E 00 5A");
            var rate = new List<double>();
            var economy = new List<double>();
            bench.Run(() =>
            {
                bench.Engine.FuelMode = AdapterState.Connected;
                bench.Engine.EngineFuelRateSensorReceived += (s, e) => rate.Add(e.BaseVolumeValue);
                bench.Engine.FuelConsumption5eEngineRateReceived += (s, e) => economy.Add(e.InstantPer100);
                bench.Engine.ReceiveBuffer = new byte[] { 0x0D, 0x5E };
                bench.Engine.RunPollLoop();
            });
            bench.Until(() => rate.Count >= 1 && economy.Count >= 2);
            bench.Do(() => bench.Engine.CancelRead(), OBDMode.SET_HEADERS_OFFCOMPLETE);
            Assert.Equal(4.5, rate[0], 3);
            Assert.Equal(9.0, economy[1], 3);
        }
    }
}
