using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.ChecksLib;
using Prisarix.Heating.AddIn.Checks;
using Prisarix.Piping.Common.Module.BuildingModel.ModelObjects;
using Prisarix.PipingDB.Valves;
using Prisarix.WS.DbObjects;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The heating project check "local resistance coefficients", a child of the group of calculation parameters
    /// set in the catalogue: each catalogue fixture on a way of the building model is checked once for the value its
    /// kind of resistance needs, and a missing value is an error that points at the catalogue record.
    /// </summary>
    public sealed class CalculationParametersChecksTests
    {
        [Fact]
        public void A_fixture_missing_the_value_its_resistance_kind_needs_is_one_catalogue_error_however_often_it_is_placed()
        {
            var noCoefficient = Valve(11, "V-11", LocalResistanceType.Computed, LocalResistanceSetupType.Coefficient, 0, 0, 0);
            var noKvs = Valve(12, "V-12", LocalResistanceType.Computed, LocalResistanceSetupType.DifferencePressure, 3.5, 0, 0);
            var noMaxKv = Valve(13, "V-13", LocalResistanceType.Manual, LocalResistanceSetupType.Coefficient, 0, 0, 0);
            var good = Valve(14, "V-14", LocalResistanceType.Computed, LocalResistanceSetupType.DifferencePressure, 0, 2.5, 0);
            var offTheWay = Valve(15, "V-15", LocalResistanceType.Manual, LocalResistanceSetupType.Coefficient, 0, 0, 0);
            var models = new[]
            {
                Fixture(noCoefficient, true), Fixture(noCoefficient, true), Fixture(noKvs, true), Fixture(noMaxKv, true),
                Fixture(good, true), Fixture(offTheWay, false), Fixture(Valve(0, "new", LocalResistanceType.Manual, 0, 0, 0, 0), true),
            };

            var group = new HtDbCalculationParametersChecks(Mock.Of<IAcadNet>(), models);
            group.DoCheck();
            var check = group.GetChildren<CaeBaseCheck>().OfType<HtLocalResistanceCoefCheck>().Single();

            Assert.Equal(new[] { 11, 12, 13 }, check.ErrorList.Select(e => e.DataBaseErrorObjectId));
            Assert.All(check.ErrorList, e => Assert.Equal(typeof(DbValve), e.DataObjType));
            Assert.Contains("V-12", check.ErrorList[1].ErrorMsg);
            Assert.Contains("V-13", check.ErrorList[2].ErrorMsg);
            Assert.Equal(3, check.ErrorCount);
            Assert.Equal(1, check.CountSuccObject);
            Assert.Equal(3, group.ErrorCount);
        }

        private static DbValve Valve(int id, string name, LocalResistanceType kind, LocalResistanceSetupType setup,
                                     double coefficient, double kvs, double maxKv) =>
            new DbValve
            {
                DbId = id, ShortName = name, LocalResistanceType = kind, LocalResistanceSetupType = setup,
                LocalResistanceCoefficient = coefficient, Kvs = kvs, MaxKv = maxKv,
            };

        private static IBuildingModelObject Fixture(DbFixture db, bool onAWay)
        {
            var fixture = new Mock<ITbFixtureElementModel>();
            fixture.SetupGet(f => f.Db).Returns(db);
            fixture.SetupGet(f => f.ExistWay).Returns(onAWay);
            return fixture.Object;
        }
    }
}
