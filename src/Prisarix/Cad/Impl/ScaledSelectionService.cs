using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Cad.Impl;

/// <summary>
/// The user's picks in the drawing through the engine's selection manager: picked objects come
/// back as global ids, and points and polygons are converted between the model's scale and the
/// scale of the current sheet.
/// </summary>
[Component]
public sealed class ScaledSelectionService : IScaledSelectionService
{
    private readonly ICwCadSelectionManager _selectionManager;
    private readonly ICadScaleService _cadScaleService;
    private readonly IAcadDBSetter _dbSetter;

    public ScaledSelectionService(ICwCadSelectionManager selectionManager, ICadScaleService cadScaleService, IAcadDBSetter dbSetter)
    {
        Guard.ThrowIf.Argument.IsNull(selectionManager, nameof(selectionManager));
        Guard.ThrowIf.Argument.IsNull(cadScaleService, nameof(cadScaleService));
        Guard.ThrowIf.Argument.IsNull(dbSetter, nameof(dbSetter));
        _selectionManager = selectionManager;
        _cadScaleService = cadScaleService;
        _dbSetter = dbSetter;
    }

    public GlobalId SelectEntity(string prompt) =>
        _selectionManager.SelectEntity(out var id, prompt) == ErrCode.Ok ? ToGlobalId(id) : default;

    public GlobalId[] SelectEntitySet(string prompt) =>
        _selectionManager.SelectEntitySet(out var ids, prompt) == ErrCode.Ok ? ToGlobalIds(ids) : new GlobalId[0];

    public GlobalId[] SelectEntityInsidePolygon(Point3d[] poligonPts, bool cross)
    {
        Guard.ThrowIf.Argument.IsNull(poligonPts, nameof(poligonPts));

        // The polygon is given in model units and goes to the engine in the sheet's units.
        var paperId = _dbSetter.GetCurrentPaperId();
        var woPoints = poligonPts.Select(p => _cadScaleService.GetPointScaledFromModel(paperId, p)).ToArray();
        return _selectionManager.SelectEntityInsidePolygon(out var ids, woPoints, cross) == ErrCode.Ok
            ? ToGlobalIds(ids)
            : new GlobalId[0];
    }

    public GlobalId SelectWo(string prompt) =>
        _selectionManager.SelectWo(out ObjectId id, prompt) == ErrCode.Ok ? ToGlobalId(id) : default;

    public GlobalId[] SelectWoSet(string prompt) => SelectWoSet(prompt, true);

    public GlobalId[] SelectWoSet(string prompt, bool cleanSS) =>
        _selectionManager.SelectWoSet(out var ids, prompt, cleanSS) == ErrCode.Ok ? ToGlobalIds(ids) : new GlobalId[0];

    /// <summary>
    /// Picks a block reference; <paramref name="referenceId"/> gets the picked reference and the
    /// result is its block.
    /// </summary>
    public GlobalId SelectBlock(string prompt, ref GlobalId referenceId)
    {
        if (_selectionManager.SelectBlock(out var blockId, out var refId, prompt) != ErrCode.Ok)
            return default;

        referenceId = ToGlobalId(refId);
        return ToGlobalId(blockId);
    }

    public GlobalId SelectBlock(string prompt) =>
        _selectionManager.SelectBlock(out ObjectId id, prompt) == ErrCode.Ok ? ToGlobalId(id) : default;

    public ObjectId SelectCurve() =>
        _selectionManager.SelectCurve(out var curveId) == ErrCode.Ok ? curveId : ObjectId.Null;

    public ErrCode SelectUserPoint(out Point3d pos, string userPrompt)
    {
        var err = _selectionManager.SelectUserPoint(out var woPos, userPrompt);
        pos = ToModel(woPos);
        return err;
    }

    public ErrCode SelectUserPoint(out Point3d pos, bool isOsnap, string userPrompt)
    {
        var err = _selectionManager.SelectUserPoint(out var woPos, isOsnap, userPrompt);
        pos = ToModel(woPos);
        return err;
    }

    /// <summary>
    /// Picks a point with a rubber band line from <paramref name="startPos"/>.
    /// </summary>
    public ErrCode SelectUserPoint(Point3d startPos, out Point3d pos, string userPrompt)
    {
        var err = _selectionManager.SelectUserPoint(FromModel(startPos), out var woPos, userPrompt);
        pos = ToModel(woPos);
        return err;
    }

    /// <summary>
    /// Picks an angle about <paramref name="pos"/>; angles do not change with the scale.
    /// </summary>
    public ErrCode SelectAngle(Point3d pos, out double angle, string userPrompt) =>
        _selectionManager.SelectAngle(FromModel(pos), out angle, userPrompt);

    private GlobalId ToGlobalId(ObjectId id) => id.IsNull ? default : _selectionManager.GetGlobalId(id);

    private GlobalId[] ToGlobalIds(ObjectId[] ids)
    {
        if (ids == null || ids.Length == 0)
            return new GlobalId[0];

        _selectionManager.GetGlobalIds(out var globalIds, ids);
        return globalIds ?? new GlobalId[0];
    }

    private Point3d ToModel(Point3d woPoint) =>
        _cadScaleService.GetPointScaledToModel(_dbSetter.GetCurrentPaperId(), woPoint);

    private Point3d FromModel(Point3d point) =>
        _cadScaleService.GetPointScaledFromModel(_dbSetter.GetCurrentPaperId(), point);
}
