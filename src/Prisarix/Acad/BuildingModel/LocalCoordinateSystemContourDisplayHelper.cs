/*
 * Builds the text that identifies a local coordinate system contour in the UI, either in full or
 * in short form. Both public methods validate the contour and call BuildDisplayName.
 * BuildDisplayName picks a format from the contour's interface and relies on GetName and
 * GetIdentifier, which test the contour against known contour interfaces in a fixed order.
 */
using Prisarix.Acad.Ifaces.Contours;
using static Prisarix.Common.Guard.ThrowIf;
using Prisarix.Acad.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Acad.BuildingModel
{
    public static class LocalCoordinateSystemContourDisplayHelper
    {
        /// <summary>
        /// Full form: includes floor and building numbers, a building Id prefix, or a bracketed
        /// identifier, depending on the contour type.
        /// </summary>
        public static string GetDisplayName(ILocalCoordinateSystemContour contour)
        {
            Argument.IsNull(contour, nameof(contour));

            return BuildDisplayName(contour, true);
        }

        /// <summary>
        /// Short form: the contour's name, or the localized БезИмени text when the name is blank.
        /// </summary>
        public static string GetShortDisplayName(ILocalCoordinateSystemContour contour)
        {
            Argument.IsNull(contour, nameof(contour));

            return BuildDisplayName(contour, false);
        }

        private static string BuildDisplayName(ILocalCoordinateSystemContour contour, bool withIdentifier)
        {
            var name = GetName(contour);
            // A null, empty or whitespace name falls back to the localized БезИмени text.
            var simpleDisplayName = string.IsNullOrWhiteSpace(name)
                ? CadToolwareLocalizationDictionary.БезИмени.GetLocalizedString()
                : name;

            if (!withIdentifier)
                return simpleDisplayName;

            // Floor contours are checked first and ignore the name entirely. The text is built
            // only from RoomFloor and BuildingIndex.
            if (contour is IBuildingModelFloorContour floorContour)
                return string.Format(
                    CadToolwareLocalizationDictionary.Этаж_0__Здание_1_.GetLocalizedString(),
                    floorContour.RoomFloor.ToString(), floorContour.BuildingIndex.ToString());

            if (contour is IBimBuildingAreaContour bimBuilding)
            {
                string prefix = string.Format(CadToolwareLocalizationDictionary.Здание__0_.GetLocalizedString(), bimBuilding.Id);

                // With Id 3 and name "North", the result is the formatted prefix for 3 followed by
                // " (North)". A blank name leaves the prefix alone.
                return string.IsNullOrWhiteSpace(name) ? prefix : prefix + " (" + name + ")";
            }

            var identifier = GetIdentifier(contour);

            // With identifier "12" and name "Hall", the result is "[12] / Hall". A null or blank
            // identifier leaves just the name.
            return string.IsNullOrWhiteSpace(identifier) ? simpleDisplayName : "[" + identifier + "] / " + simpleDisplayName;
        }

        /// <summary>
        /// The first matching interface wins, so a contour that implements several of them takes
        /// the identifier from the earliest check. Contours that match none of them get an empty
        /// string.
        /// </summary>
        internal static string GetIdentifier(ILocalCoordinateSystemContour contour)
        {
            Argument.IsNull(contour, nameof(contour));

            var buildingModelContour = contour as IBuildingModelContour;
            if (buildingModelContour != null)
                return buildingModelContour.Number;

            var bimBuildingAreaContour = contour as IBimBuildingAreaContour;
            if (bimBuildingAreaContour != null)
                return bimBuildingAreaContour.Id.ToString();

            var bimZoneAreaContour = contour as IBimZoneAreaContour;
            if (bimZoneAreaContour != null)
                return bimZoneAreaContour.Id;

            var bimTerritoryAreaContour = contour as IBimTerritoryAreaContour;
            if (bimTerritoryAreaContour != null)
                return bimTerritoryAreaContour.Id;

            return string.Empty;
        }

        internal static string GetName(ILocalCoordinateSystemContour contour)
        {
            Argument.IsNull(contour, nameof(contour));

            // Description is returned as-is and may be null, while a BIM area's null Name becomes
            // empty. BuildDisplayName treats both the same way through IsNullOrWhiteSpace.
            var buildingModelContour = contour as IBuildingModelContour;
            if (buildingModelContour != null)
                return buildingModelContour.Description;

            var bimAreaContour = contour as IBimAreaContour;
            if (bimAreaContour != null)
                return bimAreaContour.Name ?? string.Empty;

            return string.Empty;
        }
    }
}
