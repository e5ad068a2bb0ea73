/*
 * Caches the unit size and the scale of each paper id. On the first request for a paper, the
 * database is switched to that paper through a disposable setter for the duration of the read, and
 * the value is stored. Later requests for that paper return the stored value. The two values are
 * cached separately, and Reset empties both so the next requests read the database again.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Cad.Impl;
using Prisarix.Utils;

namespace Prisarix.CAE.Module;

[Component]
internal sealed class CadDocumentScale : ICadDocumentScale
{
    private readonly IAcadDBSetter _acadDBSetter;
    private readonly ICwDatabaseInfo _cwDatabaseInfo;
    private readonly Dictionary<int, double> _paperScales = new Dictionary<int, double>();
    private readonly Dictionary<int, double> _unitSizes = new Dictionary<int, double>();

    public CadDocumentScale(IAcadDBSetter acadDBSetter, ICwDatabaseInfo cwDatabaseInfo)
    {
        Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
        Guard.ThrowIf.Argument.IsNull(cwDatabaseInfo, nameof(cwDatabaseInfo));
        _acadDBSetter = acadDBSetter;
        _cwDatabaseInfo = cwDatabaseInfo;
    }

    public void Reset()
    {
        _paperScales.Clear();
        _unitSizes.Clear();
    }

    public double GetCadUnitSize(int paperId)
    {
        if (_unitSizes.TryGetValue(paperId, out var cadUnit))
        {
            return cadUnit;
        }

        // The using block ends the setter's scope even if the read throws; in that case nothing is
        // added to the cache, so the next call tries again.
        using (new DisposableDataBaseSetter(paperId, _acadDBSetter))
        {
            cadUnit = _cwDatabaseInfo.GetPaperCadUnit();
        }

        _unitSizes.Add(paperId, cadUnit);
        return cadUnit;
    }

    public double GetPaperScale(int paperId)
    {
        if (_paperScales.TryGetValue(paperId, out var scale))
        {
            return scale;
        }

        using (new DisposableDataBaseSetter(paperId, _acadDBSetter))
        {
            scale = _cwDatabaseInfo.GetPaperScale();
        }

        _paperScales.Add(paperId, scale);
        return scale;
    }
}
