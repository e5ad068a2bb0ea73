using System.Linq;
using Moq;
using Prisarix.CAE.RoomsAndFloors.EntityInstaller;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Module.SensorInstaller;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The placement of linear smoke detectors in a zone rectangle that the sensor installer asks for a number of rows:
    /// the rows share the width evenly, the length is cut into equal cells past a wall margin of half the 9 m beam
    /// (halved again when two detectors must cover each point), and a beam longer than its cell keeps 0.25 m off the cell's ends.
    /// </summary>
    public sealed class LinearSensorPlacementTests
    {
        [Fact]
        public void Rows_share_the_width_beams_fill_the_length_cells_and_double_cover_takes_one_cell_more()
        {
            var single = Place(length: 30, beam: 5, cover: 1);
            Assert.Equal(15, single.Length);
            Assert.Equal(new[] { 3000.0, 6000.0, 9000.0 }, single.Take(3).Select(s => s.FirstC1.X));
            Assert.Equal(new[] { 500.0, 5500.0 }, new[] { single[0].FirstC1.Y, single[0].FirstC2.Y });
            Assert.Equal(new[] { 24500.0, 29500.0 }, new[] { single[14].FirstC1.Y, single[14].FirstC2.Y });

            Assert.Equal(18, Place(length: 30, beam: 5, cover: 2).Length);

            var cut = Assert.Single(Place(length: 12, beam: 20, cover: 1, rows: 1));
            Assert.Equal(new[] { 250.0, 11750.0 }, new[] { cut.FirstC1.Y, cut.FirstC2.Y });
        }

        private static LinearSensorCoord[] Place(double length, double beam, int cover, int rows = 3)
        {
            var zone = new Mock<IEntityToRectZoneInstallData>();
            zone.SetupGet(z => z.ZoneLength).Returns(length);
            zone.SetupGet(z => z.ZoneWidth).Returns(12);
            zone.SetupGet(z => z.ZoneHeight).Returns(3);
            zone.Setup(z => z.GetPointEntitiesToCoverZone()).Returns(cover);
            return new OpsLinearFirePointCoordinateGenerator(new Quantizer(100), OpsFireLinearSensorTypeEnum.SmokeLine, false)
                .GetLinearSensorByNumber(zone.Object, beam, rows).ToArray();
        }
    }
}
