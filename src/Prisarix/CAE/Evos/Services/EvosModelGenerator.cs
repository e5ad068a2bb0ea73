/*
 * Builds a publishable exchange model from the current drawing's net in a fixed sequence of steps,
 * and stops at the first step that fails. TryGenerate loads the net, validates the collaboration
 * server settings, creates a publish context, builds a virtual building model, maps floors and
 * feeds each exportable object to an object processor under a cancellable progress bar. It then
 * runs the context's model builder and an empty-key-property validation. Failures that happen
 * after the context is created return that context in the failed result, and earlier failures
 * return null. SilentMode lives on the floor mapping service and is also passed to the building
 * model generator.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Evos.Api.Model.Output;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Net;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.CadTaskClassic;
using Prisarix.CAE.Evos.Interfaces;
using Prisarix.CAE.Evos.Models;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Extensions;
using Prisarix.Piping.Common.Module;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Forms;
using Prisarix.Utils;
using LocalizationDictionaries = Prisarix.CAE.Evos.Ui.GalmeriaEvosToolsLocalizationDictionary;

namespace Prisarix.CAE.Evos.Services;

using BuildingModel = Prisarix.CAE.Module.BuildingModel.BuildingModel;

/// <summary>
/// Registered with a per-call lifetime, so each resolution gets a new instance; apart from the
/// injected services it holds no state of its own.
/// </summary>
[Component(
    Interface = typeof(IEvosModelGenerator),
    Lifetime = LifeTime.PerCall)]
internal sealed class EvosModelGenerator : IEvosModelGenerator
{
    readonly IBuildingModelService _buildingModelService;
    readonly IAcadNetFactory _netFactory;
    readonly IPublishContextCreator _publishContextCreator;
    readonly ICursor _cursor;
    readonly ICollaborationServerSettingsValidator _collaborationServerSettingsValidator;
    readonly IDialogStackMessageBox _messageBox;
    readonly IEvosFloorMappingService _floorMappingService;
    readonly CadCommand.Commands.INetRepairer _netRepairer;
    readonly IProgressShowerFactory _progressShowerFactory;

    /// <summary>
    /// There is no backing field: the flag is read from and written to the floor mapping service,
    /// and CreateBuildingModelBuilding also passes it to the virtual model builder.
    /// </summary>
    public bool SilentMode
    {
        get => _floorMappingService.SilentMode;
        set => _floorMappingService.SilentMode = value;
    }

    public EvosModelGenerator(
        IBuildingModelService buildingModelService,
        IAcadNetFactory netFactory,
        IPublishContextCreator publishContextCreator,
        ICursor cursor,
        ICollaborationServerSettingsValidator collaborationServerSettingsValidator,
        IDialogStackMessageBox messageBox,
        IEvosFloorMappingService floorMappingService,
        CadCommand.Commands.INetRepairer netRepairer,
        IProgressShowerFactory progressShowerFactory)
    {
        // Every dependency is checked before any is stored, so a null argument throws and no
        // instance is created.
        Guard.ThrowIf.Argument.IsNull(buildingModelService, nameof(buildingModelService));
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        Guard.ThrowIf.Argument.IsNull(publishContextCreator, nameof(publishContextCreator));
        Guard.ThrowIf.Argument.IsNull(cursor, nameof(cursor));
        Guard.ThrowIf.Argument.IsNull(collaborationServerSettingsValidator, nameof(collaborationServerSettingsValidator));
        Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
        Guard.ThrowIf.Argument.IsNull(floorMappingService, nameof(floorMappingService));
        Guard.ThrowIf.Argument.IsNull(netRepairer, nameof(netRepairer));
        Guard.ThrowIf.Argument.IsNull(progressShowerFactory, nameof(progressShowerFactory));

        _buildingModelService = buildingModelService;
        _netFactory = netFactory;
        _publishContextCreator = publishContextCreator;
        _cursor = cursor;
        _collaborationServerSettingsValidator = collaborationServerSettingsValidator;
        _messageBox = messageBox;
        _floorMappingService = floorMappingService;
        _netRepairer = netRepairer;
        _progressShowerFactory = progressShowerFactory;
    }

    public async CadTask<EvosGenerateModelResult> TryGenerate()
    {
        // A null net means loading found model errors and a repair was run instead, so generation
        // stops here.
        IAcadNet net = LoadOrRepairNet();

        if (net == null
            || !_collaborationServerSettingsValidator.Validate(LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.Ошибка)))
        {
            // No publish context exists yet, so the failed result carries null.
            return EvosGenerateModelResult.Failed(null);
        }

        IPublishContext publishContext;
        // The wait cursor is shown only while the context is created; disposing the returned
        // handle restores the previous cursor.
        using (_cursor.SetCursor(Cursors.Wait))
        {
            publishContext = _publishContextCreator.CreateContext();
        }

        IBuildingModelBuilding buildingModelBuilding = CreateBuildingModelBuilding(net);
        // The checks short-circuit in order, so each step runs only if all earlier ones succeeded.
        // model is only read on the success path, where TryRunModelBuilder has returned true.
        if (buildingModelBuilding == null
            || !await _floorMappingService.TryMapFloors(publishContext, buildingModelBuilding)
            || !ProcessExportObjects(net, buildingModelBuilding, publishContext)
            || !TryRunModelBuilder(publishContext, out var model))
        {
            return EvosGenerateModelResult.Failed(publishContext);
        }

        return EvosGenerateModelResult.Succeeded(publishContext, model);
    }

    /// <summary>
    /// Loads a new net under a wait cursor and returns it only if loading reports no model errors.
    /// Otherwise it runs the net repairer and returns null without reloading, so TryGenerate fails
    /// and the repaired net is not used in this call.
    /// </summary>
    IAcadNet LoadOrRepairNet()
    {
        using (_cursor.SetCursor(Cursors.Wait))
        {
            IAcadNet net = _netFactory.NewNet();
            net.Load();

            if (!net.ModelErrors.HasErrors)
            {
                return net;
            }

            _netRepairer.RepairNet();
        }

        return null;
    }

    IBuildingModelBuilding CreateBuildingModelBuilding(IAcadNet net)
    {
        // An empty list ends generation: an error box is shown and null is returned, which
        // TryGenerate treats as failure.
        List<BuildingModel> buildingModels = _buildingModelService.CreateBuildings(net);
        if (buildingModels.Count == 0)
        {
            _messageBox.Show(
                LocalizationManagerExtension.GetLocalizedString(Localization.CaeProjectLocalizationDictionary.ВПроектеНеОпределеныЭтажиИлиМаркерыСовмещения),
                LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.Ошибка),
                MessageBoxImage.Error);
            return null;
        }

        foreach (BuildingModel buildingModel in buildingModels)
        {
            // Every building is switched to relative floor heights before the virtual builder
            // runs, so the generated model uses that setting.
            buildingModel.UseFloorAbsoluteHeight = false;
        }

        return new VirtualBuildingModelBuilder()
            .GenerateModelForNet(net, buildingModels, BuildingModelContext.Default, SilentMode);
    }

    bool ProcessExportObjects(IAcadNet net, IBuildingModelBuilding building, IPublishContext publishContext)
    {
        // Room elements and element models flagged ExcludeFromExternalExport are skipped. Each
        // remaining object is paired with the net object opened from its Owner, and objects whose
        // owner cannot be opened are dropped.
        ImmutableArray<EvosExportableObject> allExportObjects = building.AllObjects
            .Where(o => o is not RoomElementModel)
            .Where(o => o is not ElementModel { ExcludeFromExternalExport: true })
            .Select(x =>
            {
                var obj = net.OpenObject(x.Owner);

                return obj is not null ? new EvosExportableObject(x, obj) : null;
            }).WhereNotNull()
            .ToImmutableArray();

        var objectProcessor = new EvosExporterObjectProcessor(publishContext);

        // Each object is processed inside a synchronous, cancellable progress run, and a false
        // result is treated as a cancellation.
        bool result = _progressShowerFactory
            .CreateSynchronousInstance(new ProgressBarOptions { HeaderText = LocalizationManagerExtension.GetLocalizedString(LocalizationDictionaries.СозданиеМодели), CanCancel = true })
            .Start(state => state.ForEach(allExportObjects, objectProcessor.ProcessObject));

        if (result)
        {
            // Deferred objects are processed only after every object has been handled, and only
            // when the run was not cancelled.
            objectProcessor.ProcessDeferredObjects();
            return true;
        }

        _messageBox.Show(
            LocalizationManagerExtension.GetLocalizedString(LocalizationDictionaries.СозданиеМоделиОтменено),
            LocalizationManagerExtension.GetLocalizedString(LocalizationDictionaries.Отмена),
            MessageBoxImage.Error);

        return false;
    }

    /// <summary>
    /// Writes build diagnostics to the context output and returns true only if the build succeeded,
    /// produced a model and passed the empty-key validation.
    /// </summary>
    bool TryRunModelBuilder(IPublishContext publishContext, out global::Evos.Api.Model.IReadOnlyExchangeModel model)
    {
        model = null;

        OperationResult<global::Evos.Api.Model.IReadOnlyExchangeModel> buildOperationResult;
        using (_cursor.SetCursor(Cursors.Wait))
        {
            buildOperationResult = publishContext.ModelBuilder.Build();
        }

        // The builder's diagnostics are merged first, so the HasErrors check below covers them as
        // well as any errors already in the output.
        publishContext.Output.MergeDiagnostics(buildOperationResult.Diagnostics);

        if (!buildOperationResult.Succeeded || publishContext.Output.HasErrors)
        {
            publishContext.Output.ToOutput(LocalizationManagerExtension.GetLocalizedString(LocalizationDictionaries.НеУдалосьСформироватьМодельДляПубликации), OutputLevel.Critical);
            return false;
        }

        // A successful build with a null model is logged only at Info level but still fails.
        if (buildOperationResult.Value is null)
        {
            publishContext.Output.ToOutput("IExchangeModelBuilder reported no errors but returned null model", OutputLevel.Info);
            return false;
        }

        model = buildOperationResult.Value;

        // model is already assigned at this point, so it stays non-null even when validation
        // returns false; callers must rely on the return value.
        var dataPostProcessor = new EmptyKeyPropertiesValidator(publishContext.Output, publishContext.ProductRegistry, publishContext.EvosPropertyCache);

        if (dataPostProcessor.ValidateAll(model))
        {
            return true;
        }

        publishContext.Output.ToOutput(LocalizationManagerExtension.GetLocalizedString(LocalizationDictionaries.НеУдалосьСформироватьМодельДляПубликации), OutputLevel.Critical);
        return false;
    }
}
