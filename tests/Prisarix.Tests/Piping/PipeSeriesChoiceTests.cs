/*
 * Each test builds DbPipeUtils over a catalogue made by Catalogue, which serves the rows of one
 * table type only. It serves them both by enumeration and by DbId. The first test looks at pipes:
 * which ones are candidates, lookups by id, and radii. The second test looks at which insulation
 * is chosen for a pipe with an outside diameter of 33.5.
 */
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using Prisarix.PipingDB;
using Prisarix.WS.DbObjects;
using Xunit;

namespace Prisarix.Tests.Piping
{
    /// <summary>
    /// The catalogue rules the heating calculation chooses a trace's pipe diameter and insulation by (the pipe
    /// utilities over the catalogue): the candidates are the pipes of the current pipe's series (same loss table,
    /// material and sort) of at least the least diameter allowed, and a chosen pipe takes the serial insulation of the same sort
    /// and thickness whose bore fits its outside diameter best, within 10 per cent.
    /// </summary>
    public sealed class PipeSeriesChoiceTests
    {
        [Fact]
        public void The_candidates_are_the_pipes_of_the_same_series_not_below_the_least_diameter()
        {
            var losses = new DbPipePreassureLoss();
            // current, larger and smaller share a single loss table instance and the GOST sort.
            // otherSort differs only by sort, and otherTable differs only by a separate loss table
            // instance.
            var current = Pipe(1, 20, 26.8, losses, "GOST");
            var larger = Pipe(2, 25, 33.5, losses, "GOST");
            var smaller = Pipe(3, 15, 21.3, losses, "GOST");
            var otherSort = Pipe(4, 32, 42.3, losses, "PN");
            var otherTable = Pipe(5, 40, 48, new DbPipePreassureLoss(), "GOST");
            var utils = new DbPipeUtils(Catalogue(typeof(DbPipe), current, larger, smaller, otherSort, otherTable));

            // With a least diameter of 20, the 15 pipe is dropped, and the pipes of another sort
            // or another loss table never appear.
            Assert.Equal(new[] { current, larger }, utils.GetAllSortedPipes(current, 20));
            // The expected order is the order of the rows in the catalogue, with the 15 pipe last
            // even though it is the smallest.
            Assert.Equal(new[] { current, larger, smaller }, utils.GetAllSortedPipes(current, 0));
            Assert.Same(larger, utils.GetPipe(2));
            // The radius is half the outside diameter: 33.5 / 2 = 16.75.
            Assert.Equal(16.75, utils.GetRadius(2));
            // An id that is not in the catalogue gives 12.5 and a note diameter of 0 rather than
            // failing.
            Assert.Equal(12.5, utils.GetRadius(99));
            Assert.Equal(0, utils.GetNoteDiameter(99));
        }

        [Fact]
        public void A_chosen_pipe_takes_the_serial_insulation_of_the_same_sort_and_thickness_that_fits_it_best()
        {
            // Against the pipe's 33.5: tight's bore of 35 is about 4.5 % wider, loose's 36.5 about
            // 9 %, and tooWide's 40 about 19 %. Thicker, otherSort and the sheet are ruled out by
            // thickness, sort and type, even where their bore of 34 is closer.
            var current = Insulation(1, 28, 9, "K");
            var tight = Insulation(2, 35, 9, "K");
            var loose = Insulation(3, 36.5, 9, "K");
            var thicker = Insulation(4, 34, 13, "K");
            var otherSort = Insulation(5, 34, 9, "A");
            var tooWide = Insulation(6, 40, 9, "K");
            var sheet = Insulation(7, 34, 9, "K");
            sheet.InsulationStructureType = InsulationType.Sheet;
            var utils = new DbPipeUtils(Catalogue(typeof(Insulation), current, tight, loose, thicker, otherSort, tooWide, sheet));
            var pipe = Pipe(2, 25, 33.5, null, "GOST");

            // The current insulation is 28 / 9 / K, and tight is the closest fit of the same sort
            // and thickness.
            Assert.Same(tight, utils.GetInsulationForPipe(1, pipe));
            // With an outside diameter of 0, tight is still chosen, and its bore equals the pipe's
            // diameter of 35.
            Assert.Same(tight, utils.GetInsulationForPipe(2, Pipe(9, 35, 0, null, "GOST")));
            // When the current insulation is a sheet, no insulation is chosen.
            Assert.Null(utils.GetInsulationForPipe(7, pipe));
            Assert.Null(utils.GetInsulationForPipe(99, pipe));
            // For an outside diameter of 60, every K / 9 bore (28 to 40) is far outside 10 %, so
            // nothing fits.
            Assert.Null(utils.GetInsulationForPipe(1, Pipe(8, 50, 60, null, "GOST")));
        }

        private static DbPipe Pipe(int id, double diameter, double outDiameter, DbPipePreassureLoss losses, string sort) =>
            new DbPipe { DbId = id, Diameter = diameter, OutDiameter = outDiameter, PipePreassureLoss = losses, Sort = sort };

        private static Insulation Insulation(int id, double bore, double thickness, string sort) =>
            new Insulation
            {
                DbId = id, InsulationNominalDiameter = bore, IsInsulationThickness = true, InsulationThickness = thickness,
                Sort = sort, InsulationStructureType = InsulationType.SerialInsulation,
            };

        private static IDatabaseProxyComponent Catalogue(System.Type table, params IDbObject[] rows)
        {
            // Each row is wrapped as a data object whose Object is the row itself.
            var objects = rows.Select(row => Mock.Of<IDataObject>(o => o.Object == row)).ToList();
            var collection = new Mock<IDataObjectCollection>();
            // The lambda makes a fresh enumerator on every call, so the collection can be
            // enumerated more than once; a single enumerator would be spent after the first pass.
            collection.As<IEnumerable<IDataObject>>().Setup(c => c.GetEnumerator()).Returns(() => objects.GetEnumerator());
            var typed = new Mock<IDataTypedSource>();
            typed.SetupGet(t => t.DataObjects).Returns(collection.Object);
            // Looks a row up by DbId, and gives null through FirstOrDefault when no row has that
            // id.
            typed.Setup(t => t.GetDataObject(It.IsAny<int>()))
                .Returns<int>(id => objects.FirstOrDefault(o => ((IDbObject)o.Object).DbId == id));
            var sources = new Mock<IDataTypedSourceCollection>();
            // The sources, the data source and the proxy are set up only for the table type passed
            // in.
            sources.Setup(s => s[table]).Returns(typed.Object);
            var source = new Mock<IDataSource>();
            source.SetupGet(s => s.DataTypedSources).Returns(sources.Object);
            source.Setup(s => s.GetDataTypedSource(table)).Returns(typed.Object);
            var proxy = new Mock<IDatabaseProxyComponent>();
            proxy.Setup(p => p.GetDb(table)).Returns(source.Object);
            proxy.Setup(p => p.GetDataObject(table, It.IsAny<int>())).Returns<System.Type, int>((t, id) => typed.Object.GetDataObject(id));
            return proxy.Object;
        }
    }
}
