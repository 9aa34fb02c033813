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
        public void CanMonitoringResultsComeScaledWithTheirLimits()
        {
            using var bench = Bench.For("6", "pid 0C 1A F8", "mid 21 80 24 00 49 00 00 00 64");
            var results = new List<ObdReading>();
            bench.Run(() => bench.Engine.Reset += (s, e) => { foreach (ObdReading r in e.Records) results.Add(r); });
            bench.Do(() => bench.Engine.StartOnboardMonitoring(), OBDMode.SET_HEADERS_OFFCOMPLETE);
            Assert.Single(results);
            Assert.Equal(0x21, results[0].MonitorId);
            Assert.Equal("73 counts", results[0].FormattedCurrentValue);
            Assert.True(results[0].Status);
        }

        [Fact]
        public void MonitoringResultsOnOlderProtocolsComeOneTestPerMessage()
        {
            using var bench = Bench.For("3", "pid 0C 1A F8", "mid 01 10 01 90 02 00", "mid 01 11 00 20 00 40");
            var results = new List<string>();
            bench.Run(() => bench.Engine.ThirdEvent += (s, e) => results.Add($"{e.TestId} {e.ComponentId:X2} {e.TestValue} {e.TestLimit}"));
            bench.Do(() => bench.Engine.StartOnboardMonitoring(), OBDMode.READ_ONBOARDMONITORINGCOMPLETE);
            Assert.Equal(new[] { "1 10 400 512", "1 11 32 64" }, results);
        }
    }
}
