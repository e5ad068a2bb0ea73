using System;
using Prisarix.OPS.GostTable;
using Xunit;

namespace Prisarix.Tests.Ops
{
    public class PointSensorTableTests
    {
        private static PointTable SmokeTable()
        {
            var table = new PointTable("point_smoke.xml", "Smoke", "Smoke", OpsTableEnum.POINT_SMOKE);
            table.RecordList.Add(new PointSensorRecord { HeightFrom = 0, HeightTo = 3.5, ZoneRadius = 6.36 });
            table.RecordList.Add(new PointSensorRecord { HeightFrom = 3.5, HeightTo = 6, ZoneRadius = 6.01 });
            return table;
        }

        [Fact]
        public void AHeightGivesTheSpacingOfItsBandWithTheTopOfABandInsideIt()
        {
            var atBandTop = SmokeTable().GetValue(3.5);
            var inSecondBand = SmokeTable().GetValue(5);

            Assert.Equal(6.36, atBandTop.CoverRadius);
            Assert.Equal(6.36 * Math.Sqrt(2), atBandTop.BetweenEntities, 9);
            Assert.Equal(6.36 * Math.Sqrt(2) / 2, atBandTop.BetweenEntityAndWall, 9);
            Assert.Equal(6.01, inSecondBand.CoverRadius);
        }

        [Fact]
        public void AHeightOutsideEveryBandAndAnEmptyTableAreRefused()
        {
            Assert.Throws<RecordNotFoundException>(() => SmokeTable().GetValue(0));
            Assert.Throws<RecordNotFoundException>(() => SmokeTable().GetValue(6.5));
            Assert.Throws<RecordNotFoundException>(() => new PointTable("f.xml", "t", "d", OpsTableEnum.POINT_THERMAL).GetValue(2));
        }
    }
}
