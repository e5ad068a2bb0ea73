/*
 * Runs an edit inside one model step and then asks for a cable for the lines that edit started.
 * Lines are grouped by their journal and the dialog opens once per group; e.g. two new lines in
 * one journal and one in another give two dialogs. A cancelled dialog skips only its group, and
 * the remaining groups are still asked.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;

namespace Prisarix.ASU.ProjectEditor.Cables;

internal sealed class CableQuestion
{
    private readonly AsuProjectModel _model;
    private readonly ICableDialogs _dialogs;

    public CableQuestion(AsuProjectModel model, ICableDialogs dialogs)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(dialogs);

        _model = model;
        _dialogs = dialogs;
    }

    /// <returns>Whether at least one wire was actually chosen and applied.</returns>
    public bool AskOf(Action edit)
    {
        Guard.ThrowIf.Argument.IsNull(edit);

        bool chosen = false;
        _model.AsOneStep(() =>
        {
            // The callback stores Ask's result in the captured chosen variable, which AskOf
            // returns after AsOneStep.
            chosen = Ask(_model.Cables.StartedBy(edit));
        });

        return chosen;
    }

    private bool Ask(ImmutableArray<CableLine> started)
    {
        bool chosen = false;
        foreach (var journalGroup in started.GroupBy(line => line.Head.Journal))
        {
            ElWire? wire = _dialogs.PickCable(null);
            if (wire is null)
            {
                continue;
            }

            if (_model.Cables.SetCable(journalGroup.Select(line => line.Key).ToImmutableArray(), wire))
            {
                chosen = true;
            }
        }

        return chosen;
    }
}
