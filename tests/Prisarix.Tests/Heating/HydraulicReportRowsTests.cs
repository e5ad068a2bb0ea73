using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Moq;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Heating.AddIn.Report.Hydralic;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.WS.DbObjects;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The rows of two heating hydraulic reports of a calculated net. The balancing report has a row a regulation fixture:
    /// its Kv and pressure loss as calculated, its room, its catalogue name and diameter, and from the pipe before it the
    /// stand pipe, section, supply or return and the flow to one decimal; what the fixture lacks stays empty. The ring
    /// report gives a ring's totals in whole numbers and each section's values to six decimals.
    /// </summary>
    public sealed class HydraulicReportRowsTests
    {
        [Fact]
        public void A_balancing_row_takes_the_fixtures_values_its_room_its_catalogue_entry_and_the_pipe_before_it()
        {
            using var invariant = new Invariant();
            var room = new RoomContour(Mock.Of<Acad.IAcadNet>()) { RoomName = "104" };
            var pipe = Mock.Of<IHeatingCalcTraceModelObject>(t =>
                t.FeadSystem == false && t.StandPipeName == "Ст3" && t.CoolantFlow == 152.46 && t.Section == 12);
            var fixture = Mock.Of<IHeatingCalcRegulationFixtureModelObject>(f =>
                f.RealKv == 1.25 && f.RealPressureLoss == 3456.5 && f.PressureRegulationComment == "open 4"
                && f.GetContour<RoomContour>() == room && f.DbFixture == new DbValve { ShortName = "BV-15", Diameter = 15 }
                && f.ParentsVertices == new List<IHeatingCalcModelObject> { Mock.Of<IHeatingCalcModelObject>(), pipe });

            var row = new BalancingReportRecord(fixture);
            var bare = new BalancingReportRecord(Mock.Of<IHeatingCalcRegulationFixtureModelObject>(f =>
                f.ParentsVertices == new List<IHeatingCalcModelObject>()));

            Assert.Equal(("1.25", "3456.5", "open 4", "104"), (row.CoolantFlowInCubeMetersInHour, row.RegulationPreassure, row.PressureRegulationComment, row.Room));
            Assert.Equal(("BV-15", "15"), (row.Name, row.Diameter));
            Assert.Equal(("Ст3", "12", "152.5"), (row.Stand, row.Section, row.CoolantFlowInKgInHour));
            Assert.False(string.IsNullOrEmpty(row.Type));
            Assert.NotEqual(row.Type, new BalancingReportRecord(Mock.Of<IHeatingCalcRegulationFixtureModelObject>(f =>
                f.ParentsVertices == new List<IHeatingCalcModelObject> { Mock.Of<IHeatingCalcTraceModelObject>(t => t.FeadSystem) })).Type);
            Assert.Equal(new string[] { null, null, null, null, null }, new[] { bare.Room, bare.Name, bare.Diameter, bare.Stand, bare.Type });
        }

        [Fact]
        public void A_rings_totals_are_whole_numbers_and_its_sections_values_keep_six_decimals()
        {
            using var invariant = new Invariant();
            var ring = Mock.Of<IHeatingCirculatingRing>(r => r.Length == 152.6 && r.CoefficientsOfLocalResistanceSum == 7.1234567
                && r.PressureLossToFriction == 1000.4 && r.PressureLossToLocalResistance == 250.6 && r.PreassureLoss == 1250.9);
            var section = Mock.Of<IHeatingSegment>(s => s.Length == 0.1 + 0.2 && s.Heat == 1500 && s.PressureLossSum == 12.3456789);

            var total = new HeatingRingHydralicRecord(ring);
            var part = new HeatingRingHydralicRecord(section);

            Assert.Equal(("153", "7.123457", "1000", "251", "1251"), (total.Length, total.CoefficientsOfLocalResistanceSum,
                total.PressureLossToFriction, total.PressureLossToLocalResistance, total.PressureLossSum));
            Assert.Null(total.Heat);
            Assert.Equal(("0.3", "1500", "12.345679"), (part.Length, part.Heat, part.PressureLossSum));
        }

        // the reports' numbers in the invariant culture, whatever the machine's
        private sealed class Invariant : System.IDisposable
        {
            private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;

            public Invariant() => Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            public void Dispose() => Thread.CurrentThread.CurrentCulture = _culture;
        }
    }
}
