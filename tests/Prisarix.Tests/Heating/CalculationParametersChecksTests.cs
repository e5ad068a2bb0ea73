using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.ChecksLib;
using Prisarix.Common.Nets;
using Prisarix.Heating.AddIn.Checks;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Piping.Common.Module.BuildingModel.ModelObjects;
using Prisarix.PipingDB.Valves;
using Prisarix.Platform.Platform;
using Prisarix.WS.DbObjects;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The heating project check "local resistance coefficients", a child of the group of calculation parameters
    /// set in the catalogue: each catalogue fixture on a way of the building model is checked once for the value its
    /// kind of resistance needs, and a missing value is an error that points at the catalogue record; a register (smooth
    /// pipes case) laid on the plan must have its own local resistance coefficient.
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

        [Fact]
        public void A_register_on_the_plan_without_its_local_resistance_is_one_error_however_often_it_is_listed()
        {
            var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock };
            var container = new Mock<IContainer> { DefaultValue = DefaultValue.Mock };
            // the register's heat calculator (internal to the library, so no mock of it) is no part of the check
            container.Setup(c => c.Resolve<Prisarix.Heating.Nets.Calc.CalcHelpers.ISmoothPipeCaseHeatCalculator>()).Returns(() => null);
            var bare = new SmoothPipesCase(net.Object, container.Object) { TitleName = "R-1" };
            var set = new SmoothPipesCase(net.Object, container.Object) { TitleName = "R-2", LocalResistanceCoefficient = 1.5 };
            net.SetupGet(n => n.Nodes).Returns(new INode[] { bare, set, bare });

            var group = new HtDbCalculationParametersChecks(net.Object, new IBuildingModelObject[0]);
            group.DoCheck();
            var check = group.GetChildren<CaeBaseCheck>().OfType<SmoothPipeCaseLocalResistanceCheck>().Single();

            Assert.Same(bare, Assert.Single(Assert.Single(check.ErrorList).ErrorObject));
            Assert.Equal((1, 1), (check.ErrorCount, check.CountSuccObject));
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
