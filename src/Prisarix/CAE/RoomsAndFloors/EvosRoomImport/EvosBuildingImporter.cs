/*
 * Fetches a product's building structure from the Evos collaboration server and converts it into
 * the common import model, scaling heights and level elevations from metres to millimetres.
 * GetModel runs its steps in a fixed order: validate the server settings, ask for a product name,
 * fetch the structure synchronously under a busy cursor, drop rooms that have no level, gather
 * building-less levels under a synthetic building, and then map. A failed validation, an empty
 * name or an empty response ends the import with null. Room points are moved into level-local
 * coordinates by applying the room matrix and then the inverse of the level matrix.
 */
using System.Collections.Generic;
using System.Linq;
using Evos.Api.Model.Read;
using Microsoft.VisualBasic;
using Prisarix.Acad.Settings;
using Prisarix.CAE.Evos.Interfaces;
using Prisarix.CAE.Evos.Ui;
using Prisarix.CAE.Http.Interfaces;
using Prisarix.CAE.Localization;
using Prisarix.CAE.RoomsAndFloors.EvosRoomImport.Interfaces;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Data;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Geometry.Objects;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.CAE.RoomsAndFloors.EvosRoomImport
{
    /// <summary>
    /// Класс, реализующий импорт здания из Evos через сервер Evos (<see cref="IEvosServerProvider"/>).
    /// Результирующие единицы измерения - мм.
    /// </summary>
    [Component]
    public sealed class EvosBuildingImporter : BuildingImporter, IEvosBuildingImporter
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public EvosBuildingImporter(ICrossProductSettingsService crossProductSettingsService, IEvosServerProvider evosServerProvider, ICursor cursor, IEvosApiDefaultCancellationTokenSourceProvider evosApiDefaultCancellationTokenSourceProvider, ICollaborationServerSettingsValidator collaborationServerSettingsValidator)
        {
            Guard.ThrowIf.Argument.IsNull(crossProductSettingsService, "crossProductSettingsService");
            Guard.ThrowIf.Argument.IsNull(evosServerProvider, "evosServerProvider");
            Guard.ThrowIf.Argument.IsNull(cursor, "cursor");
            Guard.ThrowIf.Argument.IsNull(evosApiDefaultCancellationTokenSourceProvider, "evosApiDefaultCancellationTokenSourceProvider");
            Guard.ThrowIf.Argument.IsNull(collaborationServerSettingsValidator, "collaborationServerSettingsValidator");
            _crossProductSettingsService = crossProductSettingsService;
            _evosServerProvider = evosServerProvider;
            _cursor = cursor;
            _evosApiDefaultCancellationTokenSourceProvider = evosApiDefaultCancellationTokenSourceProvider;
            _collaborationServerSettingsValidator = collaborationServerSettingsValidator;
        }

        /// <inheritdoc />
        protected override global::Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Data.Model? GetModel()
        {
            // The validator receives the localized error caption. If it returns false, the import
            // stops before the user is asked anything.
            if (!_collaborationServerSettingsValidator.Validate(LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ОшибкаПолученияСтруктурыПомещений)))
            {
                return null;
            }
            string? productName = AskProductName();
            // Interaction.InputBox returns an empty string on Cancel. Both that and a
            // whitespace-only name end the import.
            if (string.IsNullOrWhiteSpace(productName))
            {
                return null;
            }
            EvosProductStructure? structure = FetchProductStructure(productName);
            if (structure is null)
            {
                return null;
            }
            // The fetched structure is changed in place here. Mapping only walks buildings and
            // their levels, so rooms without a level would not reach the model anyway.
            structure.RoomsWithoutLevel.Clear();
            // This must run before MapToCommonModel; otherwise levels without a building would be
            // left out of the model.
            BindLevelsWithoutBuilding(structure);
            return MapToCommonModel(structure);
        }

        /// <summary>
        /// Запрашивает у пользователя имя продукта.
        /// </summary>
        private static string? AskProductName()
        {
            // The third argument is the text already in the box, so confirming without editing
            // sends that text as the product name.
            return Interaction.InputBox("Введите имя продукта Evos", "Импорт Evos", "Имя продукта");
        }

        /// <summary>
        /// Получает структуру продукта с Evos-сервера.
        /// </summary>
        /// <returns> Структура продукта или Null, если получить её не удалось. </returns>
        private EvosProductStructure? FetchProductStructure(string productName)
        {
            // Both using blocks end when the fetch finishes or throws. The cursor is released
            // first, then the token source, and both share one token.
            using (_cursor.SetCursor(global::Prisarix.Utils.Cursors.Busy))
            using (System.Threading.CancellationTokenSource cancellationTokenSource = _evosApiDefaultCancellationTokenSourceProvider.CreateDefaultTokenSource())
            {
                // The server must be running before the API call. Both asynchronous calls block
                // the calling thread through GetAwaiter().GetResult(), which rethrows the original
                // exception rather than an AggregateException.
                _evosServerProvider.EvosServerLauncher.EnsureServerStarted(cancellationTokenSource.Token).GetAwaiter().GetResult();
                var response = _evosServerProvider.EvosApiClient.GetCollabProductStructure(_crossProductSettingsService.EvosCollaborationServerUrl, _crossProductSettingsService.EvosCollaborationServerProject, _crossProductSettingsService.EvosCollaborationServerBranch, productName, cancellationTokenSource.Token).GetAwaiter().GetResult();
                // A null response, or one with a null Value, yields null, which GetModel treats as
                // a failed import.
                return response?.Value;
            }
        }

        private static void BindLevelsWithoutBuilding(EvosProductStructure structure)
        {
            // If every level belongs to a building, no synthetic building is added, so no empty
            // building appears.
            if (structure.LevelsWithoutBuilding.Count == 0)
            {
                return;
            }
            // The localized name of the synthetic building becomes the prefix of each of its
            // levels' display names in MapLevel.
            EvosBuildingDto syntheticBuilding = new EvosBuildingDto
            {
                BuildingName = LocalizationManagerExtension.GetLocalizedString(GalmeriaEvosToolsLocalizationDictionary.БезЗдания),
            };
            syntheticBuilding.Levels.AddRange(structure.LevelsWithoutBuilding);
            structure.Buildings.Add(syntheticBuilding);
        }

        /// <summary>
        /// Преобразует структуру продукта из модели Evos в общую модель импорта.
        /// </summary>
        private static global::Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Data.Model MapToCommonModel(EvosProductStructure structure)
        {
            // The levels of all buildings are flattened into one list. After this, the building is
            // recorded only as the prefix of each level's name.
            var levels = new List<Level>();
            foreach (var building in structure.Buildings)
            {
                foreach (var evosLevel in building.Levels)
                {
                    levels.Add(MapLevel(evosLevel, building.BuildingName));
                }
            }
            // The whole product becomes a single common building with id "1", named after the
            // product.
            var commonBuilding = new Building("1", structure.ProductName, levels);
            // The graphics dictionary is left empty, so the model carries no graphics from this
            // source.
            var graphics = new Dictionary<int, global::Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Data.Graphic>();
            return new global::Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Data.Model(commonBuilding, graphics);
        }

        /// <summary>
        /// Преобразует уровень из DTO Evos.
        /// </summary>
        private static Level MapLevel(EvosLevelDto evosLevel, string buildingName)
        {
            // The level matrix is inverted so room points can be expressed relative to the level.
            // If there is no matrix, the inverse is null and points keep only the room transform.
            var levelMatrix = evosLevel.TransformationMatrix?.ToTransformationMatrix();
            var levelInverseMatrix = levelMatrix?.Inverse();
            List<SpatialElement> rooms = evosLevel.Rooms.Select(r => MapRoom(r, levelInverseMatrix)).ToList();
            // The third matrix value is converted from metres to millimetres, so 3.5 gives 3500. A
            // missing matrix or missing values give 0.
            double levelZ = (evosLevel.TransformationMatrix?.MatrixValues?[2] * MetersToMillimeters) ?? 0d;
            // A missing level id becomes an empty string. The display name combines building and
            // level, such as "Building A - Level 2".
            return new Level(evosLevel.LevelInstanceId?.SerializedValue ?? string.Empty, $"{buildingName} - {evosLevel.LevelName}", new List<GraphicElement>(), rooms, levelZ);
        }

        /// <summary>
        /// Преобразует помещение из DTO Evos в пространственный элемент. Контур замыкается:
        /// если первая точка не совпадает с последней, она добавляется в конец.
        /// </summary>
        private static SpatialElement MapRoom(EvosRoomDto evosRoom, TransformationMatrix? levelInverseMatrix)
        {
            var roomMatrix = evosRoom.TransformationMatrix?.ToTransformationMatrix();
            // Each reference point gets the room matrix and then the inverse level matrix. A step
            // whose matrix is missing is skipped.
            List<Point3D> contour = evosRoom.ReferencePoints
                .Select(p =>
                {
                    Point3D point = roomMatrix?.Apply(p.ToPoint3d()) ?? p.ToPoint3d();
                    return levelInverseMatrix?.Apply(point) ?? point;
                })
                .ToList();
            // An empty contour is returned unchanged.
            if (contour.Count > 0)
            {
                const double tolerance = 0.001;
                // If the first and last points differ by more than 0.001, the first point is
                // appended to close the contour. For example, a four-point square gets a fifth
                // point equal to its first, while an already closed contour is left as it is.
                if (!contour[0].Equals(contour[contour.Count - 1], tolerance))
                {
                    contour.Add(contour[0]);
                }
            }
            // A missing height gives 0. Otherwise metres become millimetres, so 2.7 gives 2700.
            double height = (evosRoom.Height ?? 0d) * MetersToMillimeters;
            // A room without an id is given the placeholder Na ("N/A").
            return new SpatialElement(evosRoom.RoomInstanceId?.SerializedValue ?? Na, evosRoom.Number, evosRoom.Name, contour, height);
        }

        private const double MetersToMillimeters = 1000d;

        private const string Na = "N/A";

        private readonly ICrossProductSettingsService _crossProductSettingsService;

        private readonly IEvosServerProvider _evosServerProvider;

        private readonly ICursor _cursor;

        private readonly IEvosApiDefaultCancellationTokenSourceProvider _evosApiDefaultCancellationTokenSourceProvider;

        private readonly ICollaborationServerSettingsValidator _collaborationServerSettingsValidator;
    }
}
