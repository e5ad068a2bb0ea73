using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.OPS.CheckModule;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.FireProtectionZone;
using Prisarix.OPS.OpsContours.Extensions;
using Prisarix.Platform.Localization;
using Xunit;
using BimTerritoryAreaContour = Prisarix.CAE.Contours.BimTerritoryAreaContour;
using BimZoneAreaContour = Prisarix.CAE.Contours.BimZoneAreaContour;
using Zone = Prisarix.OPS.Module.FireProtectionZone.FireProtectionZone;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The OPS fire protection zone checks, made as the OPS check group (OpsProjectChecks) lists them, with the zone area
    /// model builder (the group's GetChecks itself needs the platform's container, which its design element checks ask
    /// for and which builds only in the CAD host): each zone contour drawn around rooms is a zone (in its territory), its
    /// fire protection zones come from its OPS zone extension, and a zone holding two fire protection zones of one type
    /// is an error against its contour (listed once); a zone whose fire protection zones are of distinct types passes.
    /// </summary>
    public sealed class FireProtectionZoneChecksTests
    {
        [Fact]
        public void A_zone_with_two_fire_protection_zones_of_one_type_is_an_error_and_one_with_distinct_types_passes()
        {
            var rooms = new FireZoneRooms();
            var twice = Contour(rooms, "Лестница", "101", "СОУЭ", "СОУЭ", "Дымоудаление");
            var distinct = Contour(rooms, "Холл", "102", "СОУЭ", "Дымоудаление");
            // the zones lie in a territory, the drawing has no building contours or floors
            var territory = new BimTerritoryAreaContour(rooms.Net.Object) { Id = "1", Name = "Корпус" };
            territory.AreaObjects.AddRange(new IAreaObject[] { twice, distinct });
            rooms.Net.Setup(n => n.GetNodes<IBimTerritoryAreaContour>()).Returns(new IBimTerritoryAreaContour[] { territory });
            rooms.Net.Setup(n => n.GetNodes<IBimZoneAreaContour>()).Returns(new IBimZoneAreaContour[] { twice, distinct });
            rooms.Net.Setup(n => n.GetNodes<IBimBuildingAreaContour>()).Returns(new IBimBuildingAreaContour[0]);
            rooms.Net.Setup(n => n.GetNodes<IBuildingModelFloorContour>()).Returns(new IBuildingModelFloorContour[0]);

            var check = OpsNet.Run(new OpsFireProtectionZoneChecks(rooms.Net.Object, new OpsZoneAreaModelBuilder()), "OpsZoneFireProtectionZoneUniquenessCheck");

            Assert.Equal(1, check.CountErrorObject);
            Assert.Equal(1, check.CountSuccObject);
            var error = Assert.Single(check.ErrorList);
            Assert.Equal(string.Format(OpsCoreLocalizationDictionary.UniqueFireProtectionZoneCheckErrorName_SameType.GetLocalizedString(), "Лестница", "СОУЭ"),
                error.ErrorMsg);
            Assert.Same(twice, Assert.Single(error.ErrorObject));
        }

        /// <summary>A zone contour around a room, with the OPS zone extension holding fire protection zones of the types given, numbered in order.</summary>
        private static BimZoneAreaContour Contour(FireZoneRooms rooms, string name, string room, params string[] types)
        {
            var contour = new BimZoneAreaContour(rooms.Net.Object) { Id = room, Name = name };
            contour.AreaObjects.Add(rooms.Room(room, OpsFpInstallAlgorithms.AlgorithmNo));
            var extension = new OpsBimZoneContourExtension(rooms.Net.Object);
            extension.FireZones.AddRange(types.Select((type, i) => new Zone { ZoneType = type, ZoneName = (i + 1).ToString() }));
            contour.ContentList.Add(extension);
            return contour;
        }
    }
}
