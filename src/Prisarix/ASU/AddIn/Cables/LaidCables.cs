using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.SCS;
using System;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.AddIn.Cables;

/// <summary>
/// Сохраняет сегменты трасс кабелей: запомненные до пересчета и текущие.
/// </summary>
public sealed class LaidCables
{
    private readonly Prisarix.Acad.IAcadNet _net;
    private readonly ImmutableArray<IScsWireTraceSegment> _heldBefore;

    private LaidCables(Prisarix.Acad.IAcadNet net, ImmutableArray<IScsWireTraceSegment> heldBefore)
    {
        _net = net;
        _heldBefore = heldBefore;
    }

    /// <summary>Запоминает действующие трассы до пересчета.</summary>
    /// <exception cref="ArgumentNullException"></exception>
    public static LaidCables Of(Prisarix.Acad.IAcadNet net)
    {
        Guard.ThrowIf.Argument.IsNull(net);

        return new LaidCables(net, CableLaying.Holding(net).ToImmutableArray());
    }

    /// <summary>Помечает измененными прежние и текущие трассы и сохраняет измененные объекты.</summary>
    public void Write()
    {
        // The union takes in traces held before the recount that are now gone, and each trace is
        // marked only once.
        foreach (var trace in _heldBefore.Union(CableLaying.Holding(_net))) trace.Modify();

        // Only objects marked as modified are saved, so the marking has to come first.
        _net.ModelObjects.SaveMeModifiedObjects();
    }
}
