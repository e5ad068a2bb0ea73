/*
 * Turns a computed isoline into a drawn complex. Its points are placed in model space, scaled to
 * paper, drawn as one or more splines in the isoline's colour, and attached to a new complex
 * element. RemoveIsolinesFromArea deletes both ordinary and emergency complexes lying inside an
 * area, which clears the area before new isolines are created. The input's emergency flag chooses
 * both the complex type and its layer. Long point lists are cut by SplitToParts into overlapping
 * pieces of roughly _maxPointsInSpline points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Acad.Objects;
using Prisarix.ObjectLib.ESN.LumRoomData.Illumination;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.ObjectLib.ESN.Equipment.Consumer;

namespace Prisarix.Electrica.Calc.LightCalcPM;

[Component]
public sealed class IsolineComplexCreator : IIsolineComplexCreator
{
    #region [Зависимости]
    // ReSharper disable once IdentifierTypo
    private readonly IWoObjectFactory _woObjectFactory;
    private readonly Prisarix.Settings.ISettingsService _settingsService;
    private readonly ICwCadDrawManager _cwCadDrawManager;
    private readonly ICadScaleService _cadScaleService;
    private readonly IAcadNetFactory _netFactory;
    #endregion

    #region [Поля]
    /// <summary>
    /// Threshold for one spline. SplitToParts only splits lists longer than this, and its last
    /// piece may still exceed it.
    /// </summary>
    private readonly int _maxPointsInSpline = 500;
    #endregion

    #region [Конструктор]
    // ReSharper disable once IdentifierTypo
    public IsolineComplexCreator(IWoObjectFactory woObjectFactory, Prisarix.Settings.ISettingsService settingsService,
        ICwCadDrawManager cwCadDrawManager, ICadScaleService cadScaleService, IAcadNetFactory netFactory)
    {
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        Guard.ThrowIf.Argument.IsNull(cadScaleService, nameof(cadScaleService));
        Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
        Guard.ThrowIf.Argument.IsNull(settingsService, nameof(settingsService));
        Guard.ThrowIf.Argument.IsNull(cwCadDrawManager, nameof(cwCadDrawManager));
        _woObjectFactory = woObjectFactory;
        _settingsService = settingsService;
        _cwCadDrawManager = cwCadDrawManager;
        _cadScaleService = cadScaleService;
        _netFactory = netFactory;
    }
    #endregion

    #region [Инструменты]
    /// <summary>
    /// Emergency and ordinary isolines differ only by this type, which also picks their layer
    /// through the type name.
    /// </summary>
    private Type GetComplexType(bool emergency)
    {
        return emergency ? typeof(AcadIsolineEmergencyComplex) : typeof(AcadIsolineComplex);
    }

    public void RemoveIsolinesFromArea(LpmInputData inputData)
    {
        // The area must be an AcadNetNode, or the cast throws; its net supplies the model data
        // searched below.
        var modelArea = ((AcadNetNode)inputData.Area).Net.ModelAreaData;
        var emergencyIsolines = modelArea.GetObjectsInsideArea(inputData.Area, typeof(AcadIsolineEmergencyComplex), true);
        foreach (var emergencyIsoline in emergencyIsolines)
        {
            emergencyIsoline.Delete();
        }

        var isolines = modelArea.GetObjectsInsideArea(inputData.Area, typeof(AcadIsolineComplex), true);
        foreach (var isoline in isolines)
        {
            isoline.Delete();
        }
    }

    public void CreateIsoline(LpmInputData inputData, Isoline isoline)
    {
        Guard.ThrowIf.Argument.IsNull(isoline, nameof(isoline));
        Guard.ThrowIf.Argument.IsNull(inputData, nameof(inputData));
        // Isoline points are relative to the area: Z becomes the work surface height, then the
        // area's base point is added. Example: (1000, 2000) with height 800 and base (5000, 0, 0)
        // gives (6000, 2000, 800).
        var isolinePoints = isoline.GetPoints()
            .Select(p => new Point3d(p.X, p.Y, inputData.LpmArea.WorkSurfaceHeightMm) + inputData.Area.GetBasePoint())
            .ToArray();
        // An isoline with no points creates no complex at all.
        if (isolinePoints.Length == 0)
        {
            return;
        }
        // A new complex on a fresh net, with no members yet, anchored at the first point; if the
        // result is not an AcadIsolineComplex, nothing is drawn.
        if (_woObjectFactory.CreateComplexElement(_netFactory.NewNet(), GetComplexType(inputData.Emergency), new List<ObjectId>(), isolinePoints[0]) is not AcadIsolineComplex isolineComplex)
        {
            return;
        }

        // Scaling needs the paper id of the complex just created, so this step must follow its
        // creation.
        var isolineCadPoints = isolinePoints.Select(p => _cadScaleService.GetPointScaledFromModel(isolineComplex.AcId.paperId, p)).ToArray();
        var layerSystem = _settingsService.LayerSettings.GetLayer(GetComplexType(inputData.Emergency).Name);
        foreach (var part in SplitToParts(isolineCadPoints))
        {
            var objId = _cwCadDrawManager.AddSpline(layerSystem.LayerName, part);
            // A part whose spline could not be added is skipped; if every part fails, the complex
            // gets no member and Save is never reached.
            if (objId.IsNull)
            {
                continue;
            }
            _cwCadDrawManager.SetEntityColor(objId, (int)isoline.Color.R, (int)isoline.Color.G, (int)isoline.Color.B);
            // These properties and Save run once per added spline, so each part is stored as soon
            // as it is attached.
            isolineComplex.Illumination = isoline.Illumination;
            isolineComplex.addObjectToComplex(objId);
            isolineComplex.LayerName = layerSystem.LayerName;
            isolineComplex.Save();
        }
    }

    private IEnumerable<Point3d[]> SplitToParts(Point3d[] isolineCadPoints)
    {
        if (isolineCadPoints.Length <= _maxPointsInSpline)
        {
            yield return isolineCadPoints;
            yield break;
        }

        // Subtracting 0.2 folds a small remainder into the last piece. Example: 1200 points give
        // 2.4 - 0.2, so 2 pieces; 1099 points give 1.998, so 1 piece of 1099 points.
        var numOfChunks = Math.Max(1, (int)((double)isolineCadPoints.Length / _maxPointsInSpline - 0.2));
        for (var ch = 0; ch < numOfChunks; ch++)
        {
            var first = ch * _maxPointsInSpline;
            // The end index is inclusive and equals the next piece's start, so neighbouring
            // splines share a point and join up. For 1200 points: 0..500 (501 points) and
            // 500..1199 (700 points).
            var last = ch == numOfChunks - 1 ? isolineCadPoints.Length - 1 : (ch + 1) * _maxPointsInSpline;
            yield return TakeRange(isolineCadPoints, first, last).ToArray();
        }
    }

    /// <summary>
    /// Yields the elements from start through end, both inclusive.
    /// </summary>
    private static IEnumerable<T> TakeRange<T>([NotNull] IReadOnlyCollection<T> collection, int start, int end)
    {
        for (var i = start; i <= end; i++)
        {
            yield return collection.ElementAt(i);
        }
    }
    #endregion
}
