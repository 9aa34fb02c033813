using System.Collections.Generic;
using com.cynotec.OBDIIAndroid;
using Xunit;

namespace OBDNow.Tests.Library
{
    // Diagnostic replies (monitor status, trouble codes, clearing, CAN multi-frame answers) through the engine's frame parsers
    public class DiagnosticsTests
    {
        readonly ObdEventHub engine = new ObdEventHub();

        [Fact]
        public void MonitorStatusGivesMilDtcCountAndReadiness()
        {
            MonitorStatus status = null;
            engine.StateChanged += (s, e) => status = e.Protocol;
            engine.ProcessRawResponse("41 01 82 07 65 04\r");
            Assert.True(status.MilOn);
            Assert.Equal(2u, status.DtcCount);
            Assert.Equal("Yes", status.MisfireSupported);
            Assert.Equal("No", status.BitThreeSupported);
            Assert.Equal("Completed", status.BitFourSupported);
            Assert.Equal("Not Completed", status.ByteABit2Ready);
            Assert.Equal("N/A", status.ByteABit1Ready);
            Assert.Equal(2, engine.TotalDataLength);
        }

        [Fact]
        public void StoredTroubleCodesAreDecodedFromTheirTwoBytes()
        {
            var codes = new List<string>();
            string label = null;
            engine.Protocol = ObdProtocol.Iso9141;
            engine.DataReceived8 += (s, e) => { codes.Add(e.Message.Key); label = e.Message.Label; };
            engine.ProcessRawResponse("43 01 33 C1 00 00 00\r");
            Assert.Equal(new[] { "P0133", "U0100" }, codes);
            Assert.Equal("Stored", label);
        }

        [Fact]
        public void ClearedCodesAreReported()
        {
            ConnectionStateEventArgs cleared = null;
            engine.FifthEvent += (s, e) => cleared = e;
            engine.ProcessRawResponse("44\r");
            Assert.True(cleared.IsConnected);
        }

        [Fact]
        public void CanVinIsJoinedFromItsFrames()
        {
            SensorTextEventArgs vin = null;
            engine.Protocol = ObdProtocol.Can11Bit500;
            engine.ErrorRaised9 += (s, e) => vin = e;
            engine.ProcessHexResponse("7E8 10 14 49 02 01 31 47 4E\r7E8 21 45 4B 31 33 5A 58 33\r7E8 22 52 32 39 38 39 38 34\r");
            Assert.Equal("1GNEK13ZX3R298984", vin.Text);
        }

        [Fact]
        public void CanMonitoringTestResultsAreScaledByTheirUnit()
        {
            ObdReadingList results = null;
            engine.Protocol = ObdProtocol.Can11Bit500;
            engine.Reset += (s, e) => results = e.Records;
            engine.ProcessHexResponse("7E8 10 13 46 01 01 0A 0D 8F\r7E8 21 0B 54 0F A0 01 02 0A\r7E8 22 0C 1C 07 D0 0B B8 00\r");
            Assert.Equal(2, results.Count);
            Assert.True(results[0].Status);
            Assert.False(results[1].Status);
            Assert.Equal("423.462 mV", results[0].FormattedCurrentValue);
        }
    }
}
