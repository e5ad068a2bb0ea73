/*
 * Builds one filled complex of coloured hatches from the closed isoline contours of an area.
 * Closed contours are grouped by illumination, brightest level first. The complex is created at
 * the first point of the brightest group. Each level then adds one hatch in its level colour. That
 * hatch's boundary is the level's own loops plus the loops of the level just above it. Loop points
 * are stored relative to the complex centre with Z set to zero. Once the hatches are in, the
 * complex gets the isoline layer and is raised to the work-surface height. It is then given its
 * transparency and sent to the bottom of the draw order. A complex that gets no hatch, or that
 * fails while being built, is deleted.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Electrica.Calc.Properties;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Equipment.Consumer;
using Prisarix.Settings;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.Electrica.Calc.LightCalcPM.Isolines
{
    [Component]
    public sealed class FilledIsolinesComplexCreator : IFilledIsolinesComplexCreator
    {
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly ISettingsService _settingsService;
        private readonly ICwCadDrawManager _cwCadDrawManager;
        private readonly IAcadNetFactory _netFactory;
        private readonly IAcadLayerService _layerService;

        public FilledIsolinesComplexCreator([NotNull] IWoObjectFactory woObjectFactory,
                                            [NotNull] ISettingsService settingsService,
                                            [NotNull] ICwCadDrawManager cwCadDrawManager,
                                            [NotNull] IAcadNetFactory netFactory,
                                            [NotNull] IAcadLayerService layerService)
        {
            Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
            Guard.ThrowIf.Argument.IsNull(settingsService, nameof(settingsService));
            Guard.ThrowIf.Argument.IsNull(cwCadDrawManager, nameof(cwCadDrawManager));
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(layerService, nameof(layerService));

            _woObjectFactory = woObjectFactory;
            _settingsService = settingsService;
            _cwCadDrawManager = cwCadDrawManager;
            _netFactory = netFactory;
            _layerService = layerService;
        }

        public void CreateIsolineFills([NotNull] LpmInputData inputData,
                                       [NotNull] IReadOnlyList<ContourData> contours)
        {
            Guard.ThrowIf.Argument.IsNull(inputData, nameof(inputData));
            Guard.ThrowIf.Argument.IsNull(contours, nameof(contours));

            // Open contours and an empty input both give an empty list, and in that case nothing
            // is created.
            var contoursByLevel = GroupClosedContoursByLevel(contours);
            if (contoursByLevel.Count == 0)
                return;

            AcadFilledIsolineComplex? fillComplex = null;
            try
            {
                // This is the first point of the first contour of the brightest level. It serves
                // as the insertion point, and its Z is later taken as the work-surface height.
                Point3d firstPoint = contoursByLevel[0][0].Loop.Parts[0][0];
                fillComplex = CreateFillComplex(inputData, firstPoint);
                if (fillComplex == null)
                    return;

                // The result counts the hatches added successfully, not the individual loops.
                int loopsCount = AddLevelHatches(fillComplex, contoursByLevel);
                if (loopsCount == 0)
                {
                    // A complex that ended up without any hatch is removed, so no empty object
                    // stays in the drawing.
                    fillComplex.Delete();
                    return;
                }

                FinishFillComplex(fillComplex, inputData, firstPoint.Z);
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
                // A partly built complex is removed, so a failure leaves no half-filled object
                // behind.
                TryDeleteComplex(fillComplex);
            }
        }

        /// <summary>
        /// Errors while deleting are logged and swallowed, so cleanup inside the outer catch cannot
        /// throw a second exception.
        /// </summary>
        private static void TryDeleteComplex([CanBeNull] AcadFilledIsolineComplex fillComplex)
        {
            if (fillComplex == null)
                return;
            try
            {
                fillComplex.Delete();
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
            }
        }

        /// <summary>
        /// For example, take closed contours at 300, 100 and 300 lux and an open one at 200. The
        /// result is [[300, 300], [100]]: the open contour is dropped and levels run from highest
        /// to lowest.
        /// </summary>
        internal static List<List<ContourData>> GroupClosedContoursByLevel(IReadOnlyList<ContourData> contours)
        {
            return contours
                 .Where(contour => contour.IsClosed)
                 .GroupBy(contour => contour.Level.Illumination)
                 .OrderByDescending(group => group.Key)
                 .Select(group => group.ToList())
                 .ToList();
        }

        [CanBeNull]
        private AcadFilledIsolineComplex? CreateFillComplex(LpmInputData inputData, Point3d insertionPoint)
        {
            var acadNet = _netFactory.NewNet();
            var emptyObjIds = new List<ObjectId>();
            var complex = _woObjectFactory.CreateComplexElement(acadNet, GetFilledComplexType(inputData.Emergency), emptyObjIds, insertionPoint);

            if (complex is not AcadFilledIsolineComplex fillComplex)
                return null;
            return fillComplex;
        }

        /// <summary>
        /// The list must be ordered brightest first, as GroupClosedContoursByLevel returns it. If a
        /// level's hatch fails, it is logged and not counted. Its loops are still passed on as the
        /// inner boundary of the next, dimmer level.
        /// </summary>
        private int AddLevelHatches(AcadFilledIsolineComplex fillComplex, List<List<ContourData>> contoursByLevel)
        {
            var complexCenter = fillComplex.GetCenter();
            int loopsCount = 0;
            List<ContourLoop>? nextLevelLoops = null;

            foreach (var levelContours in contoursByLevel)
            {
                var levelLoops = BuildLevelLoops(levelContours, complexCenter);
                try
                {
                    var hatchLoops = new List<ContourLoop>(levelLoops);
                    if (nextLevelLoops != null)
                        hatchLoops.AddRange(nextLevelLoops);

                    // The colour comes from the level's first contour. All contours in a group
                    // share the same illumination value.
                    AddHatch(fillComplex, hatchLoops, levelContours[0].Level.Color);
                    loopsCount++;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex);
                }

                // This is set even when the hatch above failed. The next level still gets this
                // level's loops as part of its boundary.
                nextLevelLoops = levelLoops;
            }

            return loopsCount;
        }

        /// <summary>
        /// Each point is shifted by the complex centre and flattened to Z = 0. For example, the
        /// model point (1500, 2200, 800) with centre (1000, 2000, z) becomes (500, 200, 0). Height
        /// is restored later by LiftToWorkSurface.
        /// </summary>
        internal static List<ContourLoop> BuildLevelLoops(List<ContourData> levelContours, Point3d complexCenter)
        {
            var loops = new List<ContourLoop>(levelContours.Count);
            foreach (var levelContour in levelContours)
            {
                var sourceParts = levelContour.Loop.Parts;
                var modelParts = new Point3d[sourceParts.Length][];
                for (int i = 0; i < sourceParts.Length; i++)
                {
                    var part = sourceParts[i];
                    var modelPart = new Point3d[part.Length];
                    for (int j = 0; j < part.Length; j++)
                        modelPart[j] = new Point3d(part[j].X - complexCenter.X, part[j].Y - complexCenter.Y, 0);
                    modelParts[i] = modelPart;
                }
                loops.Add(new ContourLoop(modelParts));
            }

            return loops;
        }

        private void AddHatch(AcadFilledIsolineComplex fillComplex, List<ContourLoop> hatchLoops, CwColor color)
        {
            // The colour is set on the draw manager before the hatch is added. The finally block
            // resets it even when adding the hatch throws, so later complex drawing does not keep
            // this colour.
            _cwCadDrawManager.ComplexSetColor(color.R, color.G, color.B);
            try
            {
                fillComplex.AddHatchToComplex(hatchLoops);
            }
            finally
            {
                _cwCadDrawManager.ComplexReset();
            }
        }

        private void FinishFillComplex(AcadFilledIsolineComplex fillComplex, LpmInputData inputData, double workSurfaceModelZ)
        {
            // The layer is looked up by the name of the isoline complex type, so fills go to the
            // layer configured for isolines.
            var layer = _settingsService.LayerSettings.GetLayer(GetLayerComplexType(inputData.Emergency).Name);
            _layerService.SetObjectLayer(fillComplex, layer);
            LiftToWorkSurface(fillComplex, workSurfaceModelZ);

            fillComplex.TransparencyPercent = inputData.Settings.FillTransparency;
            // The order matters here. The transparency percent is assigned and saved first, and
            // only then applied.
            fillComplex.Save();
            fillComplex.ApplyTransparency();

            fillComplex.SendToBottomZOrder();
        }

        /// <summary>
        /// Moves the complex vertically so the lowest Z of its bounding box equals the work-surface
        /// height. For example, a minimum Z of 0 with a surface at 800 raises the position by 800.
        /// A zero difference leaves the complex untouched.
        /// </summary>
        private static void LiftToWorkSurface(AcadFilledIsolineComplex fillComplex, double workSurfaceModelZ)
        {
            fillComplex.CalcBoundBox(out var complexMin, out _);
            double deltaZ = workSurfaceModelZ - complexMin.Z;
            if (deltaZ.IsZero())
                return;

            var position = fillComplex.ComplexPosition;
            fillComplex.ComplexPosition = new Point3d(position.X, position.Y, position.Z + deltaZ);
        }

        private static Type GetFilledComplexType(bool emergency)
        {
            return emergency ? typeof(AcadFilledIsolineEmergencyComplex) : typeof(AcadFilledIsolineComplex);
        }

        private static Type GetLayerComplexType(bool emergency)
        {
            return emergency ? typeof(AcadIsolineEmergencyComplex) : typeof(AcadIsolineComplex);
        }
    }
}
