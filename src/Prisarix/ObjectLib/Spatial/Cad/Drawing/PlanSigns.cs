/*
 * Looks up sign names in the UGO base by element type. Names filters the base list, and Choose
 * returns the single match directly but defers to Pick, which asks ShowUgoBase for one, when there
 * are several.
 */
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Acad;
using Prisarix.ObjectLib.Spatial.Cad.Objects;

namespace Prisarix.ObjectLib.Spatial.Cad.Drawing;

/// <summary>
/// Выбор условно-графических обозначений плана из базы УГО по типу элемента.
/// </summary>
[Prisarix.Utils.Component(typeof(IPlanSigns))]
public sealed class PlanSigns : IPlanSigns
{
    private readonly IUgoBaseComponent _base;

    /// <summary>Создает доступ к базе обозначений.</summary>
    public PlanSigns(IUgoBaseComponent ugoBase)
    {
        Guard.ThrowIf.Argument.IsNull(ugoBase);
        _base = ugoBase;
    }

    /// <inheritdoc />
    public ImmutableArray<string> Names(int signType)
        => _base.UgoList
                .Where(ugo => ugo.UgoElemTypeId == signType)
                .Select(ugo => ugo.UgoName ?? string.Empty)
                .ToImmutableArray();

    /// <inheritdoc />
    public string Choose(int signType)
    {
        var names = Names(signType);
        // No matches give an empty string rather than null, while several matches go to Pick,
        // which may return null.
        return names.Length switch
        {
            0 => string.Empty,
            1 => names[0],
            _ => Pick(signType)
        };
    }

    /// <inheritdoc />
    public string? Pick(int signType)
    {
        // ugo is filled by ShowUgoBase; its name is used only when that call returns true and the
        // name is non-empty.
        WoUgoData ugo = default!;
        return _base.ShowUgoBase(out ugo, signType, false, false)
               && !string.IsNullOrEmpty(ugo.UgoName)
            ? ugo.UgoName
            : null;
    }
}
