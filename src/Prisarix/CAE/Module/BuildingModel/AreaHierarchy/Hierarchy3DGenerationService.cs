/*
 * Builds a 3D building model drawing from the loaded network's area hierarchy. Generate loads a
 * fresh net, sends the user to the repair command if the net holds UgoDataError entries, and runs
 * the precondition check. It then hands the net to GenerateFromNet, which runs a fixed chain of
 * steps: build the hierarchy model, show its diagnostics, let the user pick what to build, map
 * plan objects to contours, compute contour transformations, generate model objects, and write the
 * drawing. Each step after the selection returns diagnostics with a success flag, and a failure
 * shows the diagnostics gathered so far and stops. _isGenerating3DModelForNet is true only while
 * GenerateFromNet runs, and IsGenerating3DModelForNet exposes it.
 */
namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy;

using System;
using System.Collections.Generic;
using System.Linq;

using global::Evos.Api.Model.Output;

using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE.ChecksLib.Checks;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Diagnostics;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.Builder;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.ContourTransforms;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.ModelObjects;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.PlanObjects;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Rules;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Selection;
using Prisarix.Piping.Common.Module;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

[Component]
internal sealed class Hierarchy3DGenerationService: IHierarchy3DGenerationService
{
    private readonly IAcadNetFactory _netFactory;
    /// <summary>
    /// Set just before GenerateFromNet and cleared in a finally block, so it returns to false even
    /// when generation throws.
    /// </summary>
    private bool _isGenerating3DModelForNet;
    private readonly ICae3dPreconditionCheckService _preconditionCheckService;
    private readonly IAcadCmdService _acadCmdService;
    private readonly IAreaHierarchyBuilder _builder;
    private readonly IHierarchySelectionService _selectionService;
    private readonly IHierarchyObjectsMapper _objectsMapper;
    private readonly IHierarchyModelObjects _modelObjects;
    private readonly IBuildingModelService _buildingModelService;
    private readonly IAreaHierarchyDiagnosticsReporter _diagnosticsReporter;
    private readonly IDialogStackMessageBox _messageBox;
    private readonly IApplicationInformation _applicationInformation;

    /// <summary>
    /// Each dependency is null-checked and the constructor throws on the first null one.
    /// </summary>
    public Hierarchy3DGenerationService(
        IAcadNetFactory netFactory,
        IAreaHierarchyBuilder builder,
        IHierarchySelectionService selectionService,
        IHierarchyObjectsMapper objectsMapper,
        IHierarchyModelObjects modelObjects,
        IBuildingModelService buildingModelService,
        IAreaHierarchyDiagnosticsReporter diagnosticsReporter,
        IDialogStackMessageBox messageBox,
        ICae3dPreconditionCheckService preconditionCheckService,
        IAcadCmdService acadCmdService,
        IApplicationInformation applicationInformation)
    {
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        Guard.ThrowIf.Argument.IsNull(preconditionCheckService, nameof(preconditionCheckService));
        Guard.ThrowIf.Argument.IsNull(acadCmdService, nameof(acadCmdService));
        Guard.ThrowIf.Argument.IsNull(builder, nameof(builder));
        Guard.ThrowIf.Argument.IsNull(selectionService, nameof(selectionService));
        Guard.ThrowIf.Argument.IsNull(objectsMapper, nameof(objectsMapper));
        Guard.ThrowIf.Argument.IsNull(modelObjects, nameof(modelObjects));
        Guard.ThrowIf.Argument.IsNull(buildingModelService, nameof(buildingModelService));
        Guard.ThrowIf.Argument.IsNull(diagnosticsReporter, nameof(diagnosticsReporter));
        Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
        Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));

        _netFactory = netFactory;
        _preconditionCheckService = preconditionCheckService;
        _acadCmdService = acadCmdService;
        _builder = builder;
        _selectionService = selectionService;
        _objectsMapper = objectsMapper;
        _modelObjects = modelObjects;
        _buildingModelService = buildingModelService;
        _diagnosticsReporter = diagnosticsReporter;
        _messageBox = messageBox;
        _applicationInformation = applicationInformation;
    }

    public void Generate(bool useFloorAbsoluteHeight = true)
    {
        // A new net is created and loaded on every call, so each run works on the current drawing
        // data.
        var net = _netFactory.NewNet();
        net.Load();

        // Any UgoDataError stops generation and queues the net repair command instead; the
        // trailing newline submits the command, and the user has to start generation again after
        // repairing.
        if (net.ModelErrors.GetErrors<UgoDataError>().Count > 0)
        {
            _acadCmdService.SendStringToExecute(CadCommand.Commands.CommandNames.NetRepairCommand + "\n");
            return;
        }

        // A failed precondition check ends the call here, before the flag is set.
        if (!_preconditionCheckService.PreCheckNet(net))
            return;

        try
        {
            _isGenerating3DModelForNet = true;
            GenerateFromNet(net, useFloorAbsoluteHeight);
        }
        finally
        {
            _isGenerating3DModelForNet = false;
        }
    }

    public bool IsGenerating3DModelForNet()
        => _isGenerating3DModelForNet;

    private void GenerateFromNet(IAcadNet net, bool useFloorAbsoluteHeight)
    {
        // Passed to the builder, so the builder's reports and the empty-model error below end up
        // in the same list.
        var diagnostics = new List<OperationOutputEntry>();
        var model = _builder.Build(net, diagnostics);
        // An empty model gets an Error-level entry, which stops the run at the error check after
        // the diagnostics are shown.
        if (model.Items.Count == 0)
            diagnostics.Report(LocalizationManagerExtension.GetLocalizedString<CaeProjectLocalizationDictionary>(CaeProjectLocalizationDictionary.НетКонтуров_ПригодныхДляПостроения3D_Модели_), OutputLevel.Error);

        // Hierarchy diagnostics are shown even when they hold no errors; only Error-level entries
        // stop the run, and warnings let it continue to the selection dialog.
        _diagnosticsReporter.ShowHierarchyBuilt(diagnostics);
        if (diagnostics.Any(entry => entry.Level == OutputLevel.Error))
            return;

        // A null selection ends the run without any further report.
        var selection = _selectionService.Show(model);
        if (selection is null)
            return;

        // A new list is started because the hierarchy diagnostics were already shown, so the final
        // report holds only entries from mapping onward.
        diagnostics = new List<OperationOutputEntry>();
        var nestedContoursByContour = model.NestedContoursByContour;
        var planObjectsByContour = _objectsMapper.BuildMap(selection, nestedContoursByContour);
        diagnostics.AddRange(planObjectsByContour.Diagnostics);

        if (!planObjectsByContour.Succeeded)
        {
            _diagnosticsReporter.ShowOperationCompleted(diagnostics, false);
            return;
        }

        // A successful mapping with no contours is reported through the empty-model message rather
        // than the completion report.
        if (planObjectsByContour.Value.Count == 0)
        {
            ShowEmptyModel(diagnostics);
            return;
        }

        // useFloorAbsoluteHeight is passed through unchanged from Generate; nesting and markers
        // come from the same model the user selected from.
        var transformationCalculator = new HierarchyContourTransformationsCalculator(
            model,
            selection,
            nestedContoursByContour,
            model.MarkerByContour,
            useFloorAbsoluteHeight);
        var transformations = transformationCalculator.Calculate();
        diagnostics.AddRange(transformations.Diagnostics);

        if (!transformations.Succeeded)
        {
            _diagnosticsReporter.ShowOperationCompleted(diagnostics, false);
            return;
        }

        // The context flag is true only for the SP73 and WEB application types.
        var buildingModelContext = new BuildingModelContext(
            _applicationInformation.ApplicationType == ApplicationTypeEnum.SP73 ||
            _applicationInformation.ApplicationType == ApplicationTypeEnum.WEB);
        // Uses the insert matrix the user picked in the selection dialog.
        var hierarchyModel = _modelObjects.Generate(planObjectsByContour.Value, transformations.Value, selection.TransformMatrix, buildingModelContext);
        diagnostics.AddRange(hierarchyModel.Diagnostics);

        if (!hierarchyModel.Succeeded)
        {
            _diagnosticsReporter.ShowOperationCompleted(diagnostics, false);
            return;
        }

        // Generation can succeed and still yield no objects; that case also goes to the
        // empty-model message.
        if (hierarchyModel.Value.Count == 0)
        {
            ShowEmptyModel(diagnostics);
            return;
        }

        // An exception from drawing creation becomes an Error entry carrying its message, so the
        // completion report below still appears instead of the exception leaving the method.
        try
        {
            _buildingModelService.GenerateHierarchy3DDwg(hierarchyModel.Value);
        }
        catch (Exception exception)
        {
            diagnostics.Report(string.Format(LocalizationManagerExtension.GetLocalizedString<CaeProjectLocalizationDictionary>(CaeProjectLocalizationDictionary.НеУдалосьСоздатьЧертёж3DМодели_0_), exception.Message), OutputLevel.Error);
        }

        // Shown after every run that reaches the drawing step, with or without errors.
        _diagnosticsReporter.ShowOperationCompleted(diagnostics, false);
    }
    /// <summary>
    /// With no diagnostics it shows only the information message; otherwise it adds a details
    /// button whose callback opens the completion report with true as its second argument. For
    /// example, a mapping that yields two warnings and no contours shows the message and a details
    /// button that lists those two warnings.
    /// </summary>
    private void ShowEmptyModel(IReadOnlyList<OperationOutputEntry> diagnostics)
    {
        if (diagnostics.Count == 0)
        {
            _messageBox.Show(
                LocalizationManagerExtension.GetLocalizedString<CaeProjectLocalizationDictionary>(CaeProjectLocalizationDictionary.ВВыбранныхКонтурахНетОбъектовДляПостроения3D_Модели_),
                LocalizationManagerExtension.GetLocalizedString<CaeProjectLocalizationDictionary>(CaeProjectLocalizationDictionary.Внимание),
                Prisarix.Platform.PlatformIfaces.MessageBoxImage.Information);
            return;
        }

        _messageBox.Show(
            LocalizationManagerExtension.GetLocalizedString<CaeProjectLocalizationDictionary>(CaeProjectLocalizationDictionary.ВВыбранныхКонтурахНетОбъектовДляПостроения3D_Модели_),
            LocalizationManagerExtension.GetLocalizedString<CaeProjectLocalizationDictionary>(CaeProjectLocalizationDictionary.Внимание),
            Prisarix.Platform.PlatformIfaces.MessageBoxImage.Information,
            LocalizationManagerExtension.GetLocalizedString<CaeProjectLocalizationDictionary>(CaeProjectLocalizationDictionary.ПоказатьПодробности),
            () => _diagnosticsReporter.ShowOperationCompleted(diagnostics, true));
    }
}
