/*
 * Wraps one cabinet record so the rename and delete calls shared by ProjectTarget act on it. A
 * rename goes through NameOf and the model's cabinet positions, and a delete goes through the
 * model's cabinet list. A false answer from either becomes a "refused" ToolFailure.
 */
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Assistant.Targets;

/// <summary>
/// The target is a cabinet: its position names it, its delete takes its controllers and complexes'
/// controllers with it.
/// </summary>
public sealed class CabinetTarget : ProjectTarget
{
    private readonly DbAsuCabinet _cabinet;

    public CabinetTarget(AsuProjectModel model, DbAsuCabinet cabinet) : base(model)
    {
        ThrowIf.Argument.IsNull(model, nameof(model));
        ThrowIf.Argument.IsNull(cabinet, nameof(cabinet));
        _cabinet = cabinet;
    }

    public override string Rename(RenameArgs args)
    {
        ThrowIf.Argument.IsNull(args, nameof(args));
        var name = NameOf(args);
        // SetPosition answers false when it does not take the name; the trimmed name only shapes
        // the message.
        if (!Model.Cabinets.SetPosition(_cabinet, name))
            throw new ToolFailure("refused", "Position '" + name.Trim() + "' is empty or taken by another cabinet");
        // Read back from the record, so the caller sees the position the model stored rather than
        // the raw argument.
        return _cabinet.Position;
    }

    public override string Delete()
    {
        // Read before the delete so the messages can still name the cabinet once it is gone.
        var position = _cabinet.Position;
        if (!Model.Cabinets.Delete(_cabinet))
            throw new ToolFailure("refused",
                "The project's database did not let cabinet " + position + " go");
        return "Cabinet " + position
            + " with its controllers and modules; the controllers of complexes it held went to the black box";
    }
}
