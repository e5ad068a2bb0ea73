namespace Prisarix.ASU.AddIn.ProjectFiles
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Linq;
    using Prisarix.ASU.AddIn.Localization;
    using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;
    using Prisarix.ObjectLib.Spatial.Import;
    using Prisarix.ObjectLib.Spatial.Model;
    using Prisarix.Platform.Localization;

    /// <summary>
    /// Сборка исходного здания импорта из введённых и загруженных помещений: этажи всех зданий
    /// идут по отметке снизу вверх, безымянный этаж получает имя по номеру, контур помещения
    /// переносится в план по координатам X и Y.
    /// </summary>
    internal static class BuildingViews
    {
        /// <summary>Исходное здание импорта из введённых и загруженных помещений.</summary>
        /// <param name="buildings">Вводимые и загружаемые здания.</param>
        /// <returns>Исходное здание импорта.</returns>
        public static SourceBuilding ToSource(this IReadOnlyList<IBuildingView> buildings)
        {
            Guard.ThrowIf.Argument.IsNull(buildings, nameof(buildings));
            var unnamed = AsuAddinLocalizationDictionary.Этаж_0.GetLocalizedString();
            return SourceBuilding.Of(buildings
                .SelectMany(building => building.Floors)
                .OrderBy(floor => floor.Elevation)
                .Select((floor, index) => new SourceStorey(NameOf(floor, index, unnamed), floor.Elevation, RoomsOf(floor))));
        }

        private static string NameOf(IBuildingStoreyView floor, int index, string unnamed)
        {
            // A name of only whitespace counts as missing and falls back to the numbered name.
            var name = floor.Name?.Trim() ?? string.Empty;
            return name.Length > 0 ? name : string.Format(unnamed, index + 1);
        }

        private static ImmutableArray<SourceRoom> RoomsOf(IBuildingStoreyView floor)
            => floor.Spaces
                .Select(space => new SourceRoom(
                    space.UniqId ?? string.Empty,
                    space.Name ?? string.Empty,
                    space.FullName ?? string.Empty,
                    space.Height,
                    OutlineOf(space)))
                .ToImmutableArray();

        /// <summary>
        /// A missing contour gives an empty outline rather than null; the Z coordinate of each
        /// point is dropped.
        /// </summary>
        private static ImmutableArray<PlanPoint> OutlineOf(ISpaceView space)
            => space.Contour is null
                ? ImmutableArray<PlanPoint>.Empty
                : space.Contour.Select(point => new PlanPoint(point.X, point.Y)).ToImmutableArray();
    }
}
