/*
 * Wraps an engine block object and forwards every call to it, converting points along the way.
 * Positions given to AddBlock and SetCenter are scaled from model to the sheet from GetPaperId
 * before they reach the engine, and the centre read back is scaled to model. Names, data texts and
 * error codes pass through untouched. The sheet id is fetched again on every call, so each
 * conversion uses whichever sheet is current at that moment.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Acad.Interop.Interface;
using Prisarix.Utils.Point3d;

namespace Prisarix.Cad.Impl;

/// <summary>
/// Adapter over an engine block object: block positions and the centre are converted between model
/// scale and the current sheet's scale, while names and data texts pass through unchanged.
/// </summary>
public sealed class WoCadBlockElement : IWoCadBlockElement
{
    private readonly IWsWoWrapper _wsWoWrapper;

    private readonly ICadScaleService _cadScaleService;

    private readonly IWoBlockObject _woBlockObject;

    public WoCadBlockElement(IWsWoWrapper wsWoWrapper, ICadScaleService cadScaleService, IWoBlockObject woBlockObject)
    {
        // All three collaborators are required, so a null one fails at construction rather than on
        // some later call.
        Guard.ThrowIf.Argument.IsNull(wsWoWrapper, nameof(wsWoWrapper));
        Guard.ThrowIf.Argument.IsNull(cadScaleService, nameof(cadScaleService));
        Guard.ThrowIf.Argument.IsNull(woBlockObject, nameof(woBlockObject));
        _wsWoWrapper = wsWoWrapper;
        _cadScaleService = cadScaleService;
        _woBlockObject = woBlockObject;
    }

    public ErrCode AddBlock(string name, ObjectId blockId, ObjectId dataId, Point3d pos)
    {
        var woPos = _cadScaleService.GetPointScaledFromModel(_wsWoWrapper.GetPaperId(), pos);
        return _woBlockObject.AddBlock(name, blockId, dataId, woPos);
    }

    public ErrCode RemoveAllBlocks() => _woBlockObject.RemoveAllBlocks();

    /// <summary>
    /// The names of the element's blocks; none when the engine gives none.
    /// </summary>
    public string[] GetBlockNames()
    {
        // A failing code and a null array both give an empty array, so callers can iterate without
        // checks, but the error code itself is dropped.
        return _woBlockObject.GetBlockNames(out var names) == ErrCode.Ok && names != null
            ? names
            : new string[0];
    }

    public ErrCode GetBlockDataTexts(string blockName, out string[] originData) =>
        _woBlockObject.GetBlockDataTexts(blockName, out originData);

    public ErrCode SetBlockDataText(string blockName, string dataName, string content) =>
        _woBlockObject.SetBlockDataText(blockName, dataName, content);

    public ErrCode GetBlockDataText(string blockName, string dataName, out string content) =>
        _woBlockObject.GetBlockDataText(blockName, dataName, out content);

    public ErrCode GetCenter(out Point3d center)
    {
        var err = _woBlockObject.GetCenter(out var woCenter);
        // The conversion runs whatever code the engine returned, so callers must check the
        // returned code before trusting center.
        center = _cadScaleService.GetPointScaledToModel(_wsWoWrapper.GetPaperId(), woCenter);
        return err;
    }

    public void SetCenter(Point3d center)
    {
        _woBlockObject.SetCenter(_cadScaleService.GetPointScaledFromModel(_wsWoWrapper.GetPaperId(), center));
    }
}
