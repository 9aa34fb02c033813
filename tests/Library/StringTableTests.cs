using com.cynotec.OBDIIAndroid;
using Xunit;

namespace OBDNow.Tests.Library
{
    // The library reads its literals by number from the xSFO resource the build packs from StringTable.txt
    public class StringTableTests
    {
        [Fact]
        public void EngineRpmTakesItsNameUnitAndFormatFromThePackedTable()
        {
            EngineRpm reading = new EngineRpm(Sensor.x0C, 0x1AF8);
            Assert.Equal("Engine RPM", reading.Name);
            Assert.Equal("rpm", reading.Unit);
            Assert.Equal("1726 rpm", reading.RpmUnitText);
        }
    }
}
