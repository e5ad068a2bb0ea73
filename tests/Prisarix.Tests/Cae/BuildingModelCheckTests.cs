/*
 * Runs BuildingModelCheck over a mocked net of contours and markers and reads the existence and
 * uniqueness errors it collects. It then calls ContourMarkerResolver directly to check how labels
 * reach main markers across papers. The contours are IBuildingModelContour mocks, so each error's
 * first object can be read back by its description.
 */
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.ChecksLib.Checks;
using Prisarix.CAE.Module.BuildingModel;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The building model check of the electrical project's check group: its children check that every floor or
    /// building contour has exactly one main alignment marker, which is bound to it or reached through the label of
    /// a marker bound to it on the same paper (sheet). (Markers on paper 0 have no sheet, so no sheet name is looked up.)
    /// </summary>
    public class BuildingModelCheckTests
    {
        [Fact]
        public void AContourWithTwoMainMarkersIsAUniquenessErrorAndContoursWithoutAReachableMainMarkerAreExistenceErrors()
        {
            var twoMains = Contour("Секция 1");
            var byLabel = Contour("Секция 2");
            var ownMain = Contour("Секция 3");
            var unlabelled = Contour("Секция 4");
            var none = Contour("Секция 5");
            // twoMains has two main markers. byLabel has only a non-main marker, whose label
            // matches ownMain's main marker on the same paper 0. unlabelled has a non-main marker
            // with no label, and none has no marker at all.
            var markers = new[]
            {
                Marker(twoMains, true, ""), Marker(twoMains, true, ""),
                Marker(ownMain, true, "М1"), Marker(byLabel, false, "М1"), Marker(unlabelled, false, ""),
            };
            var net = new Mock<IAcadNet>();
            net.Setup(n => n.GetNodes<ILocalCoordinateSystemContour>()).Returns(new[] { twoMains, byLabel, ownMain, unlabelled, none });
            net.Setup(n => n.GetNodes<IFloorMarker>()).Returns(markers);
            net.Setup(n => n.GetNodes<IBuildingModelFloorContour>()).Returns(new IBuildingModelFloorContour[0]);

            var group = new BuildingModelCheck(net.Object);
            group.DoCheck();

            var children = group.Children.OfType<CaeBaseCheck>().ToList();
            var existence = children.OfType<ContourMarkerExistenceCheck>().Single();
            var uniqueness = children.OfType<ContourMarkerUniquenessCheck>().Single();
            // Only the two contours that reach no main marker fail the existence check. The other
            // three pass, byLabel among them through its label.
            Assert.Equal(new[] { "Секция 4", "Секция 5" }, Names(existence));
            Assert.Equal(3, existence.CountSuccObject);
            Assert.Equal(new[] { "Секция 1" }, Names(uniqueness));
            // Uniqueness fails for twoMains alone, with three objects in its error. The other four
            // contours pass, including none, because a contour with no main marker has no
            // duplicate.
            Assert.Equal(3, uniqueness.ErrorList.Single().ErrorObject.Count);
            Assert.Equal(4, uniqueness.CountSuccObject);
        }

        [Fact]
        public void ALabelReachesOnlyTheMainMarkersOfItsOwnPaperAndAMainMarkerCountsOnceForAContour()
        {
            var otherPaper = Contour("Секция 1");
            var boundAndLabelled = Contour("Секция 2");
            // The main marker is on paper 1. A second marker on paper 1, bound to the same
            // contour, shares its label, so the main marker is reached both directly and by label,
            // yet it is listed only once.
            var main = Marker(boundAndLabelled, true, "М1", 1);
            var markers = new[] { main, Marker(boundAndLabelled, false, "М1", 1), Marker(otherPaper, false, "М1", 2) };

            // otherPaper is passed twice, yet only two results come back, one for each contour, in
            // the order first seen.
            var resolved = ContourMarkerResolver.Resolve(new[] { otherPaper, boundAndLabelled, otherPaper }, markers);

            // otherPaper's marker is on paper 2, and its label matches only a main marker on paper
            // 1, so it finds no main marker.
            Assert.Equal(new[] { ContourMarkerVerdict.MainMarkerNotFound, ContourMarkerVerdict.Valid }, resolved.Select(c => c.Verdict).ToArray());
            Assert.Same(main, Assert.Single(resolved[1].MainMarkers));
        }

        private static IEnumerable<string> Names(CaeBaseCheck check) =>
            check.ErrorList.Select(error => ((IBuildingModelContour)error.ErrorObject[0]).Description);

        private static ILocalCoordinateSystemContour Contour(string name)
        {
            var contour = new Mock<IBuildingModelContour>();
            contour.SetupGet(c => c.Description).Returns(name);
            // The mock answers as ILocalCoordinateSystemContour for the check and can still be
            // cast back, so Names can read its Description.
            return contour.As<ILocalCoordinateSystemContour>().Object;
        }

        private static IFloorMarker Marker(ILocalCoordinateSystemContour contour, bool main, string label, int paper = 0)
        {
            var marker = new Mock<IFloorMarker>();
            marker.SetupGet(m => m.LocalCoordinateSystemContour).Returns(contour);
            marker.SetupGet(m => m.IsMainFloorMarker).Returns(main);
            marker.SetupGet(m => m.MarkerLabel).Returns(label);
            // The paper number is carried in the marker's GlobalId, and paper 0 gets a handle of
            // its own.
            marker.SetupGet(m => m.AcId).Returns(new GlobalId(new HandleId(paper == 0 ? 0u : 1u, 0), paper));
            return marker.Object;
        }
    }
}
