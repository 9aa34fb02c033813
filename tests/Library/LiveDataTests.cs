using System;
using System.Globalization;
using com.cynotec.OBDIIAndroid;
using Xunit;

namespace OBDNow.Tests.Library
{
    // Mode 01 replies as the adapter sends them, handed to the engine's frame parser, come back as the reading events they imply
    public class LiveDataTests
    {
        readonly ObdEventHub engine = new ObdEventHub();

        [Fact]
        public void EngineSpeedIsTheTwoBytesInQuarterTurns()
        {
            EngineRpm reading = null;
            engine.DataReceived2 += (s, e) => reading = e;
            engine.ProcessRawResponse("41 0C 1A F8\r");
            Assert.Equal(Sensor.x0C, reading.Sensor);
            Assert.Equal(1726, reading.Rpm);
            Assert.Equal("1726 rpm", reading.RpmUnitText);
        }

        [Fact]
        public void CoolantTemperatureIsTheByteLessForty()
        {
            TemperatureReading reading = null;
            engine.ProtocolChanged += (s, e) => reading = e;
            engine.ProcessRawResponse("41 05 7B\r");
            Assert.Equal("Engine Coolant Temperature", reading.Name);
            Assert.Equal(83.0, reading.Celsius);
            Assert.Equal(181.0, reading.Fahrenheit);
        }

        [Fact]
        public void VehicleSpeedIsTheByteInKilometresPerHour()
        {
            SpeedSensor reading = null;
            engine.StatusChanged2 += (s, e) => reading = e;
            engine.ProcessRawResponse("41 0D 32\r");
            Assert.Equal("Vehicle speed", reading.Name);
            Assert.Equal(50, reading.SpeedKmh);
            Assert.Equal(31, reading.SpeedMph);
        }

        [Fact]
        public void CalculatedLoadIsTheByteInPercentOf255()
        {
            PercentReading reading = null;
            engine.ErrorRaised2 += (s, e) => reading = e;
            engine.ProcessRawResponse("41 04 FF\r");
            Assert.Equal("Calculated load value", reading.Name);
            Assert.Equal("%", reading.Unit);
            Assert.Equal(100, reading.PercentValue);
        }

        [Fact]
        public void ShortTermFuelTrimIsSignedAroundByte128()
        {
            ShortTermTrimReading reading = null;
            engine.ResponseParsed += (s, e) => reading = e;
            engine.ProcessRawResponse("41 06 60\r");
            Assert.Equal("STFT Bank 1", reading.Name);
            Assert.Equal(-25.0, reading.ShortTermTrim);
            Assert.Equal("-25.0", reading.ShortTermTrimDisplay);
        }

        [Fact]
        public void MassAirFlowIsTheTwoBytesInHundredthsOfGramsPerSecond()
        {
            PressureSensor reading = null;
            engine.Connected += (s, e) => reading = e;
            engine.ProcessRawResponse("41 10 01 2C\r");
            Assert.Equal("MAF air flow", reading.Name);
            Assert.Equal(3.0, reading.PressureKpa);
        }

        [Fact]
        public void WideRangeOxygenCurrentIsSignedAroundItsMidpoint()
        {
            ExtendedReading reading = null;
            engine.CommandCompleted += (s, e) => reading = e;
            engine.ProcessRawResponse("41 34 80 00 7F 00\r");
            Assert.Equal(-1.0, reading.Value);
            Assert.Equal("Ratio 0.999, -1.000 mA", reading.DisplayText);
        }

        [Fact]
        public void CommandedAndActualEgrAreTheirBytesInPercentOf255()
        {
            PercentageFlagsResponse reading = null;
            engine.ConnectionClosed2 += (s, e) => reading = e;
            engine.DecodeBuffer(new byte[] { 9, 0x41, 0x69, 0x07, 0x33, 0x66, 0x80, 0x00, 0x00, 0x00 });
            Assert.Equal("20.0", reading.Flag1Text);
            Assert.Equal("40.0", reading.Flag2Text);
            Assert.Equal("0.0", reading.FirstPercentText);
        }

        [Fact]
        public void SupportedPidBitmapFillsThePidList()
        {
            engine.ProcessRawResponse("41 00 BE 3F A8 13\r");
            Assert.True(engine.SupportsPid(0x0C));
            Assert.True(engine.SupportsPid(0x20));
            Assert.False(engine.SupportsPid(0x02));
        }

        [Fact]
        public void ErrorRepliesAreNotDecoded()
        {
            MessageEventArgs2 text = null;
            engine.ConnectionClosed += (s, e) => text = e;
            engine.DataReceived2 += (s, e) => throw new InvalidOperationException("decoded");
            engine.ProcessRawResponse("NO DATA\r");
            Assert.Equal("NO DATA", text.Message);
        }
    }

    // Readings whose unit follows the region: they change the process's culture, so they run alone
    [CollectionDefinition("Region", DisableParallelization = true)]
    public class RegionCollection { }

    [Collection("Region")]
    public class RegionalUnitTests
    {
        [Theory]
        [InlineData("", "L/hr", 5.0)]
        [InlineData("en-US", "Gal/hr", 5 * 0.264172052)]
        public void EngineFuelRateIsInLitresPerHourAndInTheUsInUsGallons(string culture, string unit, double volume)
        {
            var previous = CultureInfo.CurrentCulture;
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo(culture);
            CultureInfo.CurrentCulture.ClearCachedData();
            try
            {
                FuelConsumption reading = null;
                var engine = new ObdEventHub();
                engine.EngineFuelRateSensorReceived += (s, e) => reading = e;
                engine.ProcessRawResponse("41 5E 00 64\r");
                Assert.Equal("Engine fuel rate", reading.Name);
                Assert.Equal(unit, reading.Unit);
                Assert.Equal(volume, reading.LocalizedVolume, 3);
            }
            finally
            {
                CultureInfo.DefaultThreadCurrentCulture = null;
                CultureInfo.CurrentCulture = previous;
                previous.ClearCachedData();
            }
        }
    }
}
