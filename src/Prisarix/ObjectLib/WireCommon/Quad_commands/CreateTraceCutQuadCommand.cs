/*
 * Adds a trace-cut creation entry to the quad context menu. Support hands the selection to a fresh
 * checker. Invoke ignores the selected objects and runs a new action built on the injected
 * trace-cut service.
 */
using Prisarix.Extensions;
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.ObjectLib.WireCommon.CadContextMenu.CreateTraceCut;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Quad_commands;

[CommonPrisarixCommandsQuadGroup]
public sealed class CreateTraceCutQuadCommand : IQuadMenuCommand
{
    public CreateTraceCutQuadCommand(IScsTraceCutService scsTraceCutService)
    {
        scsTraceCutService.EnsureIsNotNull();
        _scsTraceCutService = scsTraceCutService;
    }

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        // A new checker is built on every call, so no selection state carries over between menu
        // openings.
        CreateTraceCutCommandSupportChecker checker = new();
        return checker.Support(objects);
    }

    public void Invoke(ReadOnlyCollection<IAcadObject> objects)
    {
        CreateTraceCutCommandAction cmd = new(_scsTraceCutService);
        cmd.Invoke();
    }

    public string Name => "CW_QUAD_CREATE_TRACE_CUT";

    public string Label => WireCommonLocalizationDictionary.TRACE_CUT_CREATION.GetLocalizedString();
    public bool SupportMultipleObjects => true;

    #region private 

    private readonly IScsTraceCutService _scsTraceCutService;

    #endregion
}
