using System.Collections.Generic;
using com.cynotec.OBDIIAndroid;
using Xunit;

namespace OBDNow.Tests.Services
{
    // Readiness ($01 01), trouble codes ($03, $07, $0A), clearing ($04) and the freeze frame ($02), each from the
    // engine's request to the events the diagnostics screens handle
    [Collection("Adapter")]
    public class DiagnosticsTests
    {
        const string Car = "pid 01 82 07 65 04\nstored P0133 U0100\npending P0171\npermanent P0133\nfreeze 02 P0133\nfreeze 0C 0C 1C";

        [Fact]
        public void MilStatusComesAsTheMonitorStatusOfEachEcu()
        {
            using var bench = Bench.For("6", Car);
            var status = new List<MonitorStatus>();
            bench.Run(() => bench.Engine.StateChanged += (s, e) => status.Add(e.Protocol));
            bench.Do(() => bench.Engine.ReadMilStatus(), OBDMode.PROCESSED_DTCSMIL);
            Assert.Single(status);
            Assert.True(status[0].MilOn);
            Assert.Equal(2u, status[0].DtcCount);
            Assert.Equal(1, status[0].SelectedIndex);
            Assert.Equal("Yes", status[0].MisfireSupported);
            Assert.Equal("No", status[0].BitThreeSupported);
            Assert.Equal("Completed", status[0].BitFourSupported);
            Assert.Equal("Not Completed", status[0].ByteABit2Ready);
            Assert.Equal("N/A", status[0].ByteABit1Ready);
        }

        [Fact]
        public void StoredAndPendingCodesAreRaisedOneByOne()
        {
            using var bench = Bench.For("6", Car);
            var codes = new List<string>();
            bench.Run(() => bench.Engine.DataReceived8 += (s, e) => codes.Add(e.Message.Key + " " + e.Message.Label));
            bench.Do(() => bench.Engine.StartSession(), OBDMode.SET_HEADERS_OFFCOMPLETE);
            Assert.Equal(new[] { "P0133 Stored", "U0100 Stored", "P0171 Pending" }, codes);
        }

        [Fact]
        public void StoredCodesOnTheOlderProtocolsAreDecodedFromTheirMessages()
        {
            using var bench = Bench.For("3", "pid 0C 1A F8", "stored P0133 U0100");
            var codes = new List<string>();
            bench.Run(() => bench.Engine.DataReceived8 += (s, e) => codes.Add(e.Message.Key + " " + e.Message.Label));
            bench.Do(() => bench.Engine.StartSession(), OBDMode.READ_TROUBLESCODESREADCOMPLETE);
            Assert.Equal(new[] { "P0133 Stored", "U0100 Stored" }, codes);
        }

        [Fact]
        public void PermanentCodesAreReadOnCan()
        {
            using var bench = Bench.For("6", Car);
            var codes = new List<string>();
            bench.Run(() => bench.Engine.DataReceived8 += (s, e) => codes.Add(e.Message.Key + " " + e.Message.Label));
            bench.Do(() => bench.Engine.StartHeadersSession(), OBDMode.SET_HEADERS_OFFCOMPLETE);
            Assert.Equal(new[] { "P0133 Permanent" }, codes);
        }

        [Fact]
        public void ClearedCodesAreGoneFromTheNextReading()
        {
            using var bench = Bench.For("6", Car);
            ConnectionStateEventArgs cleared = null;
            var codes = new List<string>();
            bench.Run(() =>
            {
                bench.Engine.FifthEvent += (s, e) => cleared = e;
                bench.Engine.DataReceived8 += (s, e) => codes.Add(e.Message.Key);
            });
            bench.Do(() => bench.Engine.ClearTroubleCodes(), OBDMode.OBD_TROUBLECODESCLEARED);
            bench.Do(() => bench.Engine.StartSession(), OBDMode.SET_HEADERS_OFFCOMPLETE);
            Assert.True(cleared.IsConnected);
            Assert.Empty(codes);
        }

        [Fact]
        public void FreezeFrameGivesTheCodeThatStoredItAndItsValues()
        {
            using var bench = Bench.For("6", Car);
            string code = null;
            double rpm = 0;
            bench.Run(() =>
            {
                bench.Engine.ConnectionChanged += (s, e) => code = e.TroubleCode;
                bench.Engine.DataReceived2 += (s, e) => rpm = e.Rpm;
            });
            bench.Do(() => bench.Engine.StartFreezeFrame(), OBDMode.READ_FREEZEFRAMECOMPLETE);
            Assert.Equal("P0133", code);
            Assert.Equal(775.0, rpm);
        }

        [Fact]
        public void FreezeFrameAnsweredNoDataEndsWithoutReadings()
        {
            using var bench = Bench.For("6", Car);
            var texts = new List<string>();
            int readings = 0;
            bench.Do(() => bench.Engine.ClearTroubleCodes(), OBDMode.OBD_TROUBLECODESCLEARED);
            bench.Run(() =>
            {
                bench.Engine.ConnectionChanged += (s, e) => readings++;
                bench.Engine.DataReceived2 += (s, e) => readings++;
                bench.Engine.ConnectionClosed += (s, e) => texts.Add(e.Message);
            });
            bench.Do(() => bench.Engine.StartFreezeFrame(), OBDMode.READ_FREEZEFRAMECOMPLETE);
            Assert.Equal(0, readings);
            Assert.Equal(new[] { "NO DATA", "NO DATA" }, texts);
        }

        // the engine names the ECU of an answer that takes several frames (more than two codes); a single frame's codes
        // go through the frame parser that has no ECU
        [Fact]
        public void CodesOfSeveralEcusAreAllRaisedWithTheEcuOfEachMultiFrameAnswer()
        {
            using var bench = Bench.For("6", "ecu 7E8", "pid 0C 1A F8", "stored P0133 P0171 P0300", "ecu 7E9", "stored P0700");
            var codes = new List<string>();
            bench.Run(() => bench.Engine.DataReceived8 += (s, e) => codes.Add(e.Message.Key + " " + e.Message.Note));
            bench.Do(() => bench.Engine.StartSession(), OBDMode.SET_HEADERS_OFFCOMPLETE);
            Assert.Equal(new[] { "P0133 7E8", "P0171 7E8", "P0300 7E8", "P0700 " }, codes);
        }
    }
}
