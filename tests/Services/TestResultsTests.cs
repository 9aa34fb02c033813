using System.Collections.Generic;
using com.cynotec.OBDIIAndroid;
using Xunit;

namespace OBDNow.Tests.Services
{
    // Oxygen sensor tests ($05, not on CAN) and on-board monitoring ($06) on CAN and on the older protocols
    [Collection("Adapter")]
    public class TestResultsTests
    {
        [Fact]
        public void OxygenSensorTestsOfTheChosenSensorComeAsTheirReadings()
        {
            using var bench = Bench.For("3", "pid 06 80", "pid 0E 8C", "pid 13 03", "o2 01 01 73", "o2 02 01 5A", "o2 01 02 70");
            string richToLean = null, leanToRich = null;
            int sent = bench.Server.Commands.Count;
            bench.Run(() =>
            {
                bench.Engine.ErrorRaised8 += (s, e) => richToLean = e.VoltageText;
                bench.Engine.ConnectionOpened3 += (s, e) => leanToRich = e.PressureText;
            });
            bench.Do(() => bench.Engine.ReadOxygenSensors(0), OBDMode.READ_O2SENSORSCOMPLETE);
            Assert.Equal(new[] { "050101", "050201" }, bench.CommandsSince(sent));
            Assert.Equal("0.575V", richToLean);
            Assert.Equal("0.450V", leanToRich);
        }

        [Fact]
        public void CanMonitoringResultsComeScaledAndJudgedAgainstTheirLimits()
        {
            using var bench = Bench.For("6", "pid 0C 1A F8", "mid 01 01 0A 0D 8F 0B 54 0F A0", "mid 01 02 0A 0C 1C 07 D0 0B B8");
            var results = new List<ObdReading>();
            bench.Run(() => bench.Engine.Reset += (s, e) => { foreach (ObdReading r in e.Records) results.Add(r); });
            bench.Do(() => bench.Engine.StartOnboardMonitoring(), OBDMode.SET_HEADERS_OFFCOMPLETE);
            Assert.Equal(2, results.Count);
            Assert.Equal(0x01, results[0].MonitorId);
            Assert.Equal("423.462 mV", results[0].FormattedCurrentValue);
            Assert.True(results[0].Status);
            Assert.False(results[1].Status);
        }

        // the texts of the on-board monitoring screen: component id bit 7 puts the limit on the minimum side
        [Fact]
        public void MonitoringResultsOnOlderProtocolsComeOneTestPerMessageJudgedAgainstTheirLimit()
        {
            using var bench = Bench.For("3", "pid 0C 1A F8", "mid 01 10 01 90 02 00", "mid 01 91 00 20 00 40");
            var rows = new List<string>();
            bench.Run(() => bench.Engine.ThirdEvent += (s, e) =>
                rows.Add(string.Join("|", e.Make, e.Year, e.Model, e.Engine, e.Fuel, e.Transmission, e.Region)));
            bench.Do(() => bench.Engine.StartOnboardMonitoring(), OBDMode.READ_ONBOARDMONITORINGCOMPLETE);
            Assert.Equal(new[]
            {
                "TID: 01|CID: 10|Rich to lean sensor threshold voltage (constant)|400||512|Passed",
                "TID: 01|CID: 11|Rich to lean sensor threshold voltage (constant)|32|64||Failed",
            }, rows);
        }
    }
}
