/*
 * Gathers the input for a slope change through three prompts in a fixed order: first the traces,
 * then a base point, then an angle. Each prompt runs only after the previous one has succeeded. If
 * the selection is empty, the point prompt returns any code other than Ok, the angle input fails,
 * or the angle is out of range, the method stops with false. On success the traces are keyed by
 * their AcId and stored in a new context together with the point and the angle.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.ObjectService;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.UserAngleInputService;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Prisarix.CAE.Module.ChangeSlopeOfTraces;

[Component]
class SlopeTraceUpdateContextBuilder : ISlopeTraceUpdateContextBuilder
{
    private readonly IUserAngleInputService _userInputAngleService;
    private readonly ICadOpenService _openService;
    private readonly ICwCadSelectionManager _selectionManager;

    public SlopeTraceUpdateContextBuilder(
        ICadOpenService openService,
        IUserAngleInputService userInputAngleService,
        ISlopeTraceUpdater slopeTraceUpdater,
        ICwCadSelectionManager selectionManager)
    {
        Guard.ThrowIf.Argument.IsNull(openService);
        Guard.ThrowIf.Argument.IsNull(userInputAngleService);
        Guard.ThrowIf.Argument.IsNull(slopeTraceUpdater);
        Guard.ThrowIf.Argument.IsNull(selectionManager);

        _openService = openService;
        _userInputAngleService = userInputAngleService;
        _selectionManager = selectionManager;
    }

    public bool TryGetChangeSlopeContext([NotNullWhen(true)] out ChangeSlopeContext? context)
    {
        // Set first so that every early false return leaves the out value null, which matches the
        // NotNullWhen(true) contract.
        context = null;
        // Uses the current selection if there is one, otherwise asks the user to pick traces.
        var slopeTraces = _openService.GetSelectedOrSelectObjects<ISlopeTrace>(CaeProjectLocalizationDictionary.ВыберитеТрассыДляИзмененияУклона.GetLocalizedString());
        // An empty result stops here, before the point or angle prompts are shown.
        if (slopeTraces.Count == 0)
            return false;

        // Clears the selection so the point prompt does not act on the picked traces.
        _selectionManager.SetObjectsSs([]);
        Point3d basePoint = default;
        if (_selectionManager.SelectUserPoint(out basePoint, true, CaeProjectLocalizationDictionary.ВыберитеНачальнуюТочкуПодключения.GetLocalizedString()) != ErrCode.Ok)
            return false;

        if (!_userInputAngleService.TryGetUserAngle(CaeProjectLocalizationDictionary.УголНаклонаТрасс.GetLocalizedString(), out var slopeAngle))
            return false;

        // The angle must be finite and between -89 and 89 within 1e-5; near 90 the tangent grows
        // without bound.
        if (!double.IsFinite(slopeAngle) || !slopeAngle.InInterval(-89, 89, 1e-5))
            return false;

        // Null entries are dropped before keying by AcId; ToDictionary throws if two traces share
        // an AcId.
        context = new(
            slopeTraces.WhereNotNull().ToDictionary(t => t.AcId),
            basePoint,
            slopeAngle);

        return true;
    }
}
