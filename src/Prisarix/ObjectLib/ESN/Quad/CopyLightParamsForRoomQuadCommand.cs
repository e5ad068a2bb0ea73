/*
 * Quad menu command whose availability and work come from CopyLightParamsSupportChecker and
 * CopyLightParamsAction, each built afresh on every call.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.ObjectLib.ESN.CadContextMenu.CopyLightParams;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ESN.Quad;

[CommonPrisarixCommandsQuadGroup]
internal sealed class CopyLightParamsForRoomQuadCommand : IQuadMenuCommand
{
    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        return new CopyLightParamsSupportChecker().Support(objects);
    }

    public void Invoke(ReadOnlyCollection<IAcadObject> objects)
    {
        new CopyLightParamsAction().Invoke(objects);
    }

    public string Name => "CW_COPY_LIGHTING_PARAMS";

    /// <summary>
    /// The label is read from the WireCommon localization dictionary by numeric value rather than
    /// by a named entry.
    /// </summary>
    public string Label => ((WireCommonLocalizationDictionary)352).GetLocalizedString();

    /// <summary>
    /// Only single-object selections qualify.
    /// </summary>
    public bool SupportMultipleObjects => false;
}
