using System.Linq;
using Prisarix.Electrica.Calc;
using Prisarix.ObjectLib.ESN.Db.KCC;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The utilisation factor (η) of a luminaire's light distribution curve at a room index, as the lighting
    /// calculation asks the registered calculator for it: interpolated between the curve's nearest points.
    /// </summary>
    public class LightUtilisationTests
    {
        [Fact]
        public void TheFactorIsInterpolatedBetweenTheNearestRoomIndicesAndTakenFromTheOnlySideThereIs()
        {
            IWsLightEtaCalc calculator = new LightEtaCalc();
            var curve = new LtLightCurve();
            curve.FactorList.Add(new LtKccRecord { RoomIndex = 1, ReflCoefCeiling = 0.7, ReflCoefWall = 0.5, ReflCoefWSurface = 0.3, ActivityFactor = 0.40 });
            curve.FactorList.Add(new LtKccRecord { RoomIndex = 2, ReflCoefCeiling = 0.7, ReflCoefWall = 0.5, ReflCoefWSurface = 0.3, ActivityFactor = 0.60 });

            Assert.Equal(ErrCode.sOK, calculator.getNearestPoint(curve, Room(1.5), out var between));
            Assert.Equal(0.5, between.Eta, 9);
            Assert.Equal(ErrCode.sOK, calculator.getNearestPoint(curve, Room(3), out var above));
            Assert.Equal(0.6, above.Eta, 9);
            Assert.Equal(ErrCode.eNotFound, calculator.getNearestPoint(new LtLightCurve(), Room(1.5), out _));
        }

        [Fact]
        public void TheLayoutGridNamesTheRowsAndStepsOfEachAxisAsThePositionsLieAlongIt()
        {
            // A 4 x 6 m room with six luminaires: two along X (the room's width), three along Y.
            var calculator = new LightCoordCalc();
            calculator.CalcLightingPositionInRoom(6, 4000, 6000, 0.4, out var count, out var positions, out _, 0, 0, 0);

            var xs = positions.Select(p => p.X).Distinct().OrderBy(x => x).ToList();
            var ys = positions.Select(p => p.Y).Distinct().OrderBy(y => y).ToList();
            Assert.Equal(6, count);
            Assert.Equal(xs.Count, calculator.LastCalcParams.XRows);
            Assert.Equal(ys.Count, calculator.LastCalcParams.YRows);
            Assert.Equal(xs[1] - xs[0], calculator.LastCalcParams.XStep, 6);
            Assert.Equal(ys[1] - ys[0], calculator.LastCalcParams.YStep, 6);
        }

        private static WlPoint5D Room(double index) => new WlPoint5D { I = index, Ro1 = 0.7, Ro2 = 0.5, Ro3 = 0.3 };
    }
}
