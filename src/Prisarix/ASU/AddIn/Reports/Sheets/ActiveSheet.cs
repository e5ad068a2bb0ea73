using System.Collections.Immutable;
using Guard;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>Активный лист и его примитивы через ядро.</summary>
[Component]
public sealed class ActiveSheet : IActiveSheet
{
    /// <summary>Текущее пространство ядра.</summary>
    private readonly IAcadDBSetter _dbSetter;

    /// <summary>Маштаб чертежа ядра.</summary>
    private readonly ICadDocumentScale _documentScale;

    /// <summary>Банк объектов ядра.</summary>
    private readonly IWoBankCollection _bank;

    /// <summary>Слой ядра.</summary>
    private readonly IAcadArxService _arx;

    /// <summary>Активный лист на текущем пространстве ядра, через сервисы ядра.</summary>
    /// <param name="dbSetter">Текущее пространство ядра.</param>
    /// <param name="documentScale">Маштаб чертежа ядра.</param>
    /// <param name="bank">Банк объектов ядра.</param>
    /// <param name="arx">Слой ядра.</param>
    public ActiveSheet(
        IAcadDBSetter dbSetter,
        ICadDocumentScale documentScale,
        IWoBankCollection bank,
        IAcadArxService arx)
    {
        ThrowIf.Argument.IsNull(dbSetter, nameof(dbSetter));
        ThrowIf.Argument.IsNull(documentScale, nameof(documentScale));
        ThrowIf.Argument.IsNull(bank, nameof(bank));
        ThrowIf.Argument.IsNull(arx, nameof(arx));

        _dbSetter = dbSetter;
        _documentScale = documentScale;
        _bank = bank;
        _arx = arx;
    }

    /// <inheritdoc/>
    public int PaperId => _dbSetter.GetCurrentPaperId();

    /// <inheritdoc/>
    public double Scale
    {
        get
        {
            // The paper id is read again on every access, so the scale follows whichever sheet is
            // current at that moment.
            double scale = _documentScale.GetPaperScale(PaperId);

            // A zero or negative scale falls back to 1, so callers can divide by it without
            // checking.
            return scale > 0.0 ? scale : 1.0;
        }
    }

    /// <inheritdoc/>
    public ImmutableArray<GlobalId> ObjectsOf(int type)
    {
        // On any status other than Success the ids are not used at all, and an empty array is
        // returned instead.
        var status = _bank.GetCurrentPaperObjects(out var ids, type);

        return status is ErrCode.Success
            ? ids.ToImmutableArray()
            : ImmutableArray<GlobalId>.Empty;
    }

    /// <inheritdoc/>
    public void ShowAll() => _arx.zoomAll();
}
