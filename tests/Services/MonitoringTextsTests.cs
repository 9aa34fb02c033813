using System.Collections.Generic;
using com.cynotec.OBDIIAndroid;
using Xunit;

namespace OBDNow.Tests.Services
{
    // The texts the on-board monitoring screen shows for a result on the older protocols ($06, not CAN)
    [Collection("Adapter")]
    public class MonitoringTextsTests
    {
        [Fact]
        public void ComponentIdBit7PutsTheLimitOnTheMinimumSideAndJudgesTheValueAgainstIt()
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
