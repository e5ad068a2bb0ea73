/*
 * Repairs the drawing's net graph in two passes. First it loads a net and, if that load reports
 * model errors, shows the errors window modally. It then loads a fresh net and runs each injected
 * INetRepair on it in list order, summing the fixes each one returns. A total of zero prints that
 * the graph is not broken; any other total prints the count and saves the modified model objects.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Net;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
///     Починка графа.
/// </summary>
[Component]
public sealed class NetRepairer : INetRepairer
{
    private readonly IAcadHighlightManager _acadHighlightManager;
    private readonly IAcadNetFactory _acadNetFactory;
    private readonly IDialogStack _dialogStack;
    private readonly ICadShowOnPlanService _cadShowOnPlanService;
    private readonly IRepairNetComponent _repairNetComponent;
    /// <summary>
    /// The repairs run in list order on the same net, so a later repair sees the changes made by
    /// earlier ones.
    /// </summary>
    private readonly IReadOnlyList<INetRepair> _repairs;

    public NetRepairer(
        IAcadHighlightManager acadHighlightManager,
        IAcadNetFactory acadNetFactory,
        IDialogStack dialogStack,
        ICadShowOnPlanService cadShowOnPlanService,
        IRepairNetComponent repairNetComponent,
        IReadOnlyList<INetRepair> repairs)
    {
        Guard.ThrowIf.Argument.IsNull(repairs);
        Guard.ThrowIf.Argument.IsNull(repairNetComponent);
        Guard.ThrowIf.Argument.IsNull(cadShowOnPlanService);
        Guard.ThrowIf.Argument.IsNull(dialogStack);
        Guard.ThrowIf.Argument.IsNull(acadNetFactory);
        Guard.ThrowIf.Argument.IsNull(acadHighlightManager);

        _acadHighlightManager = acadHighlightManager;
        _acadNetFactory = acadNetFactory;
        _dialogStack = dialogStack;
        _cadShowOnPlanService = cadShowOnPlanService;
        _repairNetComponent = repairNetComponent;
        _repairs = repairs;
    }

    public void RepairNet()
    {
        var net = _acadNetFactory.NewNet();
        net.LightLoad();

        if (net.ModelErrors.HasErrors)
        {
            var errorWindow = new AcadNetErrorsWindow(net, _cadShowOnPlanService, _repairNetComponent);
            errorWindow.ShowDialogOnOwner(_dialogStack);
        }

        // A new net is loaded after the dialog closes, so the repairs work on a fresh load rather
        // than on the net object shown in the errors window.
        net = _acadNetFactory.NewNet();
        net.LightLoad();
        var repairsNumber = 0;

        // Example: if one repair returns 2 and another returns 0, repairsNumber is 2 and the
        // broken-graph message is printed with 2.
        foreach (var repair in _repairs) repairsNumber += repair.Repair(net);

        if (repairsNumber == 0)
        {
            var message = "\n" +
                          LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary
                              .GraphNotBroken);
            _acadHighlightManager.AcadConsolePrint(message);
        }
        else
        {
            var message = "\n" +
                          LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary
                              .GraphWasBrokenMessage);
            // The repair count is passed as the single format argument to the localized message.
            _acadHighlightManager.AcadConsolePrint(string.Format(message, repairsNumber));
            // Modified objects are saved only when at least one repair was counted.
            net.ModelObjects.SaveMeModifiedObjects();
        }
    }
}
