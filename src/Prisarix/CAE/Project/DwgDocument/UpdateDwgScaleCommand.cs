/*
 * Applies the scale values stored on the active plan to its drawing's paper through the graph
 * iterator, then announces the change through a static event.
 */
using Prisarix.Acad.Interop.NativeComponent;
using System;
using System.Windows;
using Prisarix.Platform.Localization;
using Prisarix.CAE.Localization;

namespace Prisarix.CAE.Project.DwgDocument;

public sealed class UpdateDwgScaleCommand : DwgCommand
{
    private readonly IEngProjectService _engProjectService;
    private readonly IWoHLGraphIterator _woHLGraphIterator;

    public UpdateDwgScaleCommand(
        ICaeApplication caeApplication,
        IAcadDBSetter acadDBSetter,
        IEngProjectService engProjectService,
        IWoHLGraphIterator woHLGraphIterator
    ) :
        base(caeApplication, acadDBSetter)
    {
        Prisarix.Guard.ThrowIf.Argument.IsNull(engProjectService);
        Prisarix.Guard.ThrowIf.Argument.IsNull(woHLGraphIterator);
        _engProjectService = engProjectService;
        _woHLGraphIterator = woHLGraphIterator;
    }

    public override void Do()
    {
        var plan = DwgDoc!;
        plan.LoadPaperData();
        // The scales are checked after LoadPaperData. A zero or negative value for either scale
        // ends the command silently.
        if (plan.AcadScale <= 0)
        {
            return;
        }

        if (plan.PaperScale <= 0)
        {
            return;
        }

        var woId = _engProjectService.GetPaperId(plan.DwgPath);
        // A negative id means the project service has no paper for this DWG path, and the user
        // gets a message that includes the path.
        if (woId < 0)
        {
            MessageBox.Show(string.Format(CaeProjectLocalizationDictionary.ФайлПоврежден.GetLocalizedString(), plan.DwgPath));
            return;
        }

        // The paper scale is passed before the CAD scale, the reverse of the order in which they
        // are checked above.
        _woHLGraphIterator.ChangeWoScaleFactor(woId, plan.PaperScale, plan.AcadScale);
        WoScaleUpdated?.Invoke(woId, EventArgs.Empty);
    }
    
    /// <summary>
    /// The event is static, so handlers receive updates from every instance. The sender is the
    /// boxed paper id, not the command.
    /// </summary>
    public static event EventHandler? WoScaleUpdated;
}
