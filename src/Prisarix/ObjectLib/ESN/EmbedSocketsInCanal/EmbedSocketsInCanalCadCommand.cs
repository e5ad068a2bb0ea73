/*
 * Context-menu command that runs the embed-in-canal action for ElSocket over the currently
 * selected CAD objects. The constructor rejects null services. Invoke reads the selection through
 * the open service and passes it to a generic embed action, which uses the injected embed service
 * to do the work.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.Electrica;
using Prisarix.ObjectLib.SCS.CadContextMenu.EmbedWorkPlacesInCanal;
using Prisarix.ObjectLib.WireCommon.EmbedObjects;

namespace Prisarix.ObjectLib.ESN.EmbedSocketsInCanal;

[CadCommand]
public sealed class EmbedSocketsInCanalCadCommand : IEmbedSocketsInCanalCadCommand
{
    private readonly IEmbedObjectInCanalService _embedObjectInCanalService;
    private readonly ICadOpenService _openService;

    public EmbedSocketsInCanalCadCommand(IEmbedObjectInCanalService embedObjectInCanalService,
        ICadOpenService openService)
    {
        Guard.ThrowIf.Argument.IsNull(openService);
        Guard.ThrowIf.Argument.IsNull(embedObjectInCanalService);

        _embedObjectInCanalService = embedObjectInCanalService;
        _openService = openService;
    }

    public string Group => "CONTEXT_MENU_COMMANDS";

    public string Name => "EMBED_SOCKETS_IN_CANAL";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

    public void Invoke()
    {
        var acadObjects = _openService.GetSelectedAcadObjects();
        // A new action is built on each call, so no state carries over between invocations.
        new EmbedObjectsInCanalCommandAction<ElSocket>(_embedObjectInCanalService).Invoke(acadObjects);
    }
}
