/*
 * Quad menu command that hands the selection to EmbedObjectsInCanalCommandAction specialised for
 * ElSocket, with the injected IEmbedObjectInCanalService; availability comes from
 * EmbedObjectsInCanalCommandSupportChecker.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.Electrica;
using Prisarix.ObjectLib.SCS.CadContextMenu.EmbedWorkPlacesInCanal;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.EmbedObjects;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ESN.Quad;

[CommonPrisarixCommandsQuadGroup]
internal sealed class EmbedSocketsInCanalQuadCommand : IQuadMenuCommand
{
    private readonly IEmbedObjectInCanalService _embedObjectInCanalService;

    public EmbedSocketsInCanalQuadCommand(IEmbedObjectInCanalService embedObjectInCanalService)
    {
        Guard.ThrowIf.Argument.IsNull(embedObjectInCanalService);
        _embedObjectInCanalService = embedObjectInCanalService;
    }

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        // The checker is taken from the SCS embed command namespace and is built afresh on each
        // call.
        return new EmbedObjectsInCanalCommandSupportChecker().Support(objects);
    }

    public void Invoke(ReadOnlyCollection<IAcadObject> objects)
    {
        // The ElSocket type argument is what ties this shared action to sockets.
        new EmbedObjectsInCanalCommandAction<ElSocket>(_embedObjectInCanalService).Invoke(objects);
    }

    public string Name => "CW_EMBED_SOCKETS_IN_CANAL";

    public string Label => ((WireCommonLocalizationDictionary)382).GetLocalizedString();

    /// <summary>
    /// Several objects may be selected at once.
    /// </summary>
    public bool SupportMultipleObjects => true;
}
