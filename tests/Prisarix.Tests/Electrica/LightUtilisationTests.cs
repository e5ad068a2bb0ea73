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

        private static WlPoint5D Room(double index) => new WlPoint5D { I = index, Ro1 = 0.7, Ro2 = 0.5, Ro3 = 0.3 };
    }
}
