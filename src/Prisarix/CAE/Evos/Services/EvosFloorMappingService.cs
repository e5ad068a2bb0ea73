/*
 * Maps the floors of a building model onto levels fetched from the Evos collaboration server and
 * records each match in the publish context. TryMapFloors runs the steps in a fixed order: collect
 * the floors from the building's objects, check the silent-mode preconditions, fetch the levels,
 * optionally let the user edit bindings in a property grid, then turn each floor's bound level
 * path into a floor product, level reference and transformation matrix. A failure in the early
 * steps ends the run with false. A problem with a single floor is written as an error to the
 * publish output, and the loop moves on to the next floor. SilentMode is shared state that skips
 * the dialog and requires every floor to be bound beforehand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evos.Api.Model;
using Evos.Api.Model.Output;
using Evos.Api.Model.Read;
using Evos.ModelsRepository.DataProvider;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Settings;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.CAE.Evos;
using Prisarix.CAE.Evos.CadTaskClassic;
using Prisarix.CAE.Evos.Interfaces;
using Prisarix.CAE.Evos.Ui;
using Prisarix.CAE.Evos.Ui.PropertyGrids;
using Prisarix.CAE.Http.Interfaces;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Acad.Localization;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.Services;

[Component]
internal sealed class EvosFloorMappingService : IEvosFloorMappingService
{
    private readonly IPropertyGridService _propertyGridService;
    private readonly ICrossProductSettingsService _crossProductSettingsService;
    private readonly IEvosServerProvider _evosServerProvider;
    private readonly IDialogStackMessageBox _messageBox;
    private readonly ICursor _cursor;
    private readonly IEvosApiDefaultCancellationTokenSourceProvider _evosApiDefaultCancellationTokenSourceProvider;

    /// <summary>
    /// Read by TryMapFloors and ValidateSilentModeFloors, so it must be set before TryMapFloors is
    /// called. When true, no dialog is shown, and a floor without a non-blank EvosFloorName causes
    /// an exception.
    /// </summary>
    public bool SilentMode { get; set; }

    public EvosFloorMappingService(
        IPropertyGridService propertyGridService,
        ICrossProductSettingsService crossProductSettingsService,
        IEvosServerProvider evosServerProvider,
        IDialogStackMessageBox messageBox,
        ICursor cursor,
        IEvosApiDefaultCancellationTokenSourceProvider evosApiDefaultCancellationTokenSourceProvider)
    {
        Guard.ThrowIf.Argument.IsNull(propertyGridService);
        Guard.ThrowIf.Argument.IsNull(crossProductSettingsService);
        Guard.ThrowIf.Argument.IsNull(evosServerProvider);
        Guard.ThrowIf.Argument.IsNull(messageBox);
        Guard.ThrowIf.Argument.IsNull(cursor);
        Guard.ThrowIf.Argument.IsNull(evosApiDefaultCancellationTokenSourceProvider);

        _propertyGridService = propertyGridService;
        _crossProductSettingsService = crossProductSettingsService;
        _evosServerProvider = evosServerProvider;
        _messageBox = messageBox;
        _cursor = cursor;
        _evosApiDefaultCancellationTokenSourceProvider = evosApiDefaultCancellationTokenSourceProvider;
    }

    /// <summary>
    /// Returns true only if floors exist, levels were fetched, the dialog was not cancelled and the
    /// publish output reports no errors after resolution. Unresolved floors write errors to the
    /// output, which makes the result false.
    /// </summary>
    public async CadTask<bool> TryMapFloors(IPublishContext publishContext, IBuildingModelBuilding building)
    {
        Guard.ThrowIf.Argument.IsNull(publishContext);
        Guard.ThrowIf.Argument.IsNull(building);

        var floors = ExtractFloors(building);
        if (floors == null)
        {
            return false;
        }

        // Runs before the server call, so a silent run with an unbound floor throws before any
        // request is made.
        ValidateSilentModeFloors(floors);

        var levels = await FetchEvosLevels(publishContext);
        if (levels == null)
        {
            return false;
        }

        // The && short-circuits, so the dialog is shown only outside silent mode.
        if (!SilentMode && !ShowFloorMappingDialog(floors, levels))
        {
            return false;
        }

        ResolveFloorMappings(floors, levels, publishContext);
        return !publishContext.Output.HasErrors;
    }

    /// <summary>
    /// Takes each object's Floor, drops nulls and removes duplicates with Distinct, so a floor
    /// shared by many objects appears once. An empty result shows an error box, even in silent
    /// mode, and returns null.
    /// </summary>
    private List<IBuildingModelFloorContour>? ExtractFloors(IBuildingModelBuilding building)
    {
        var floors = building.AllObjects
            .Select(x => x.Floor)
            .WhereNotNull()
            .Distinct()
            .ToList();

        if (floors.Count > 0)
        {
            return floors;
        }

        _messageBox.Show(
            LocalizationManagerExtension.GetLocalizedString(GalmeriaEvosToolsLocalizationDictionary.НеВыбраныЭтажиДляЭкспортаИлиНаВыбранныхЭтажахНетОбъектов),
            LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.Ошибка), MessageBoxImage.Error);
        return null;
    }

    private void ValidateSilentModeFloors(IReadOnlyCollection<IBuildingModelFloorContour> floors)
    {
        if (!SilentMode)
        {
            return;
        }

        // The x? guards against null entries. A whitespace-only name counts as missing here, while
        // ResolveFloorMappings only rejects null or empty names.
        if (floors.Any(x => string.IsNullOrWhiteSpace(x?.EvosBinding?.EvosFloorName)))
        {
            throw new InvalidOperationException("All floors must have EvosFloorName set before running in silent mode");
        }
    }

    private async CadTask<List<EvosLevelLocation>?> FetchEvosLevels(IPublishContext publishContext)
    {
        OperationResult<List<EvosLevelLocation>>? getLevelsResult;
        // The wait cursor and the token source are both disposed as soon as the level request
        // completes.
        using (_cursor.SetCursor(Cursors.Wait))
        using (var cancellationTokenSource = _evosApiDefaultCancellationTokenSourceProvider.CreateDefaultTokenSource())
        {
            getLevelsResult = await _evosServerProvider.EvosApiClient.GetCollabLevels(
                _crossProductSettingsService.EvosCollaborationServerUrl,
                _crossProductSettingsService.EvosCollaborationServerProject,
                _crossProductSettingsService.EvosCollaborationServerBranch,
                cancellationTokenSource.Token).ContinueOnCadThread();
        }

        var levels = getLevelsResult?.Value;
        // A successful call that returns zero levels is treated like a failure: it logs the error
        // and returns null.
        if (levels is { Count: > 0 })
        {
            return levels;
        }

        // Server diagnostics are merged first, so they appear in the output alongside the generic
        // error that follows.
        if (getLevelsResult != null)
        {
            publishContext.Output.MergeDiagnostics(getLevelsResult.Diagnostics);
        }
        publishContext.Output.ToOutput(LocalizationManagerExtension.GetLocalizedString(GalmeriaEvosToolsLocalizationDictionary.НеУдалосьПолучитьСписокУровнейСод), OutputLevel.Error);
        return null;
    }

    /// <summary>
    /// Every floor is saved after the grid closes, whether or not the dialog was cancelled. Only
    /// the return value reflects IsCancelled.
    /// </summary>
    private bool ShowFloorMappingDialog(
        List<IBuildingModelFloorContour> floors,
        List<EvosLevelLocation> levels)
    {
        var objectsList = new FloorContoursItemObject(floors, levels);
        _propertyGridService.ShowPropertyGrid(objectsList);
        foreach (var floor in floors)
        {
            floor.SaveMe();
        }

        return !objectsList.IsCancelled;
    }

    private void ResolveFloorMappings(
        IEnumerable<IBuildingModelFloorContour> floors,
        IReadOnlyCollection<EvosLevelLocation> levels,
        IPublishContext publishContext)
    {
        // The floor map is checked with EnsureEmpty before any AddMapping call in this loop.
        publishContext.EvosFloorsMap.EnsureEmpty();

        var floorsList = floors.ToList();
        // The index is used only for DisplayName, so error messages name floors by their position
        // in this list.
        for (var i = 0; i < floorsList.Count; i++)
        {
            var floor = floorsList[i];
            var currentPath = floor.EvosBinding?.EvosFloorName;
            if (string.IsNullOrEmpty(currentPath))
            {
                publishContext.Output.ToOutput($"{LocalizationManagerExtension.GetLocalizedString(GalmeriaEvosToolsLocalizationDictionary.НеЗаданоСоответствиеУровнюСодДляЭтажа)} {floor.DisplayName(i)}", OutputLevel.Error);
                continue;
            }

            // Matches a level whose Path equals the floor's bound name using exact string
            // equality, skipping null entries. If two levels share a path, the first one wins.
            var level = levels.FirstOrDefault(x => x != null && x.Path == currentPath);
            if (level == null)
            {
                // The message lists every available path in brackets, for example [A], [B], so the
                // user can see the valid choices.
                publishContext.Output.ToOutput(
                    $"{LocalizationManagerExtension.GetLocalizedString(GalmeriaEvosToolsLocalizationDictionary.ДляЭтажа)} {floor.DisplayName(i)} {LocalizationManagerExtension.GetLocalizedString(GalmeriaEvosToolsLocalizationDictionary.ЗаданоСоответствиеУровнюСод)} '{currentPath}', {LocalizationManagerExtension.GetLocalizedString(GalmeriaEvosToolsLocalizationDictionary.НоТакогоУровняНеСуществуетСуществующиеУровни)}: {string.Join(", ", levels.Select(x => $"[{x.Path}]"))}",
                    OutputLevel.Error);
                continue;
            }

            // Missing identifiers throw here instead of being logged, which aborts the loop for
            // all remaining floors.
            Guard.ThrowIf.Field.IsNull(level.ContainerId, nameof(level.ContainerId));
            Guard.ThrowIf.Field.IsNull(level.LevelInstanceId, nameof(level.LevelInstanceId));

            var floorProduct = ResolveFloorProduct(publishContext, level);
            var floorTransformationMatrix = DeserializeTransformationMatrix(publishContext, level);

            publishContext.EvosFloorsMap.AddMapping(floor, new EvosFloorMappingContext
            {
                FloorProduct = floorProduct,
                FloorReference = level.LevelInstanceId,
                TransformationMatrix = floorTransformationMatrix,
            });
        }
    }

    /// <summary>
    /// Reuses a product already held by the floor map for this container, otherwise gets or adds
    /// one through the product registry. For example, two levels with the same ContainerId end up
    /// sharing one product. AddFloorProduct is called in both cases.
    /// </summary>
    private IExistingExchangeProduct ResolveFloorProduct(IPublishContext publishContext, EvosLevelLocation level)
    {
        var containerId = level.ContainerId;
        Guard.ThrowIf.Variable.IsNull(containerId);

        var floorProduct = publishContext.EvosFloorsMap.GetFloorProduct(containerId)
                                            ?? publishContext.ProductRegistry.GetOrAddExistingProduct(containerId);

        publishContext.EvosFloorsMap.AddFloorProduct(floorProduct);
        return floorProduct;
    }

    /// <summary>
    /// Looks up the converter registered for TransformationMatrix and casts its result. A missing
    /// matrix, a missing converter or a result of another type throws.
    /// </summary>
    private TransformationMatrix DeserializeTransformationMatrix(IPublishContext publishContext, EvosLevelLocation level)
    {
        Guard.ThrowIf.Field.IsNull(level.TransformationMatrix, nameof(level.TransformationMatrix));

        var dtoConverter = publishContext.DtoConvertersProvider.GetDtoConverter(typeof(TransformationMatrix));
        Guard.ThrowIf.Variable.IsNull(dtoConverter);

        var matrix = dtoConverter.FromDtoDirect(level.TransformationMatrix as object) as TransformationMatrix;
        Guard.ThrowIf.Variable.IsNull(matrix);

        return matrix;
    }
}
