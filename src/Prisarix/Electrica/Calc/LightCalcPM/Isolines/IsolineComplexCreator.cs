/*
 * Deletes and draws the isoline complexes of a calculation area. Removal finds emergency isoline
 * complexes, normal isoline complexes and filled level complexes inside the area, and deletes them
 * all. Creation builds a separate complex for every contour, placed at the contour's first point.
 * For each contour part it draws one spline, scaling the points from model space to the complex's
 * paper. Each spline is coloured with the level colour, added into the complex, and the complex is
 * saved after each one.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Electrica.Calc.Properties;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.ESN.Equipment.Consumer;
using Prisarix.Settings;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.Electrica.Calc.LightCalcPM.Isolines
{
    [Component]
    public sealed class IsolineComplexCreator : IIsolineComplexCreator
    {
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly ISettingsService _settingsService;
        private readonly ICwCadDrawManager _cwCadDrawManager;
        private readonly ICadScaleService _cadScaleService;
        private readonly IAcadNetFactory _netFactory;

        public IsolineComplexCreator([NotNull] IWoObjectFactory woObjectFactory,
                                     [NotNull] ISettingsService settingsService,
                                     [NotNull] ICwCadDrawManager cwCadDrawManager,
                                     [NotNull] ICadScaleService cadScaleService,
                                     [NotNull] IAcadNetFactory netFactory)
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

        /// <summary>
        /// The same type is used both to create the complex and to pick its layer by type name.
        /// </summary>
        private static Type GetComplexType(bool emergency)
        {
            return emergency ? typeof(AcadIsolineEmergencyComplex) : typeof(AcadIsolineComplex);
        }

        public void RemoveIsolinesFromArea([NotNull] LpmInputData inputData)
        {
            Guard.ThrowIf.Argument.IsNull(inputData, nameof(inputData));

            var modelAreaData = inputData.Area.Net.ModelAreaData;
            var emergencyLines = modelAreaData.GetObjectsInsideArea(inputData.Area, typeof(AcadIsolineEmergencyComplex), true);
            foreach (var lineToDelete in emergencyLines)
                lineToDelete.Delete();

            var lines = modelAreaData.GetObjectsInsideArea(inputData.Area, typeof(AcadIsolineComplex), true);
            foreach (var lineToDelete in lines)
                lineToDelete.Delete();

            // Чистим заливки уровней изолиний, иначе при повторной генерации старая заливка
            // осталась бы на своём месте под новыми линиями.
            var fills = modelAreaData.GetObjectsInsideArea(inputData.Area, typeof(AcadFilledIsolineComplex), true);
            foreach (var fillToDelete in fills)
                fillToDelete.Delete();
        }

        public void CreateIsolines([NotNull] LpmInputData inputData,
                                   [NotNull] IReadOnlyList<ContourData> contours)
        {
            Guard.ThrowIf.Argument.IsNull(inputData, nameof(inputData));
            Guard.ThrowIf.Argument.IsNull(contours, nameof(contours));

            foreach (var contour in contours)
                CreateIsoline(inputData, contour);
        }

        private void CreateIsoline(LpmInputData inputData, ContourData contour)
        {
            var modelParts = contour.Loop.Parts;
            // Contours with no parts, or with an empty first part, create no complex at all.
            if (modelParts.Length == 0 || modelParts[0].Length == 0)
                return;

            var position = modelParts[0][0];
            var currAcadNet = _netFactory.NewNet();
            var emptyObjIds = new List<ObjectId>();
            var complex = _woObjectFactory.CreateComplexElement(currAcadNet, GetComplexType(inputData.Emergency), emptyObjIds, position);
            // Drawing continues only when the created element is an AcadIsolineComplex.
            if (complex is not AcadIsolineComplex isolineComplex)
                return;

            // The paper id of the new complex drives the model-to-paper scaling of every spline
            // point below.
            int paperId = isolineComplex.AcId.paperId;
            var layerSetting = _settingsService.LayerSettings.GetLayer(GetComplexType(inputData.Emergency).Name);

            // A null id from AddSpline is ignored. Otherwise the spline is coloured and added, and
            // the complex's illumination and layer are set before every save. After each part the
            // complex is stored with all splines added so far.
            void RegisterObject(ObjectId objectId)
            {
                if (objectId.IsNull)
                    return;
                _cwCadDrawManager.SetEntityColor(objectId, contour.Level.Color.R, contour.Level.Color.G, contour.Level.Color.B);
                isolineComplex.Illumination = contour.Level.Illumination;

                isolineComplex.AddObjectToComplex(objectId);

                isolineComplex.LayerName = layerSetting.LayerName;
                isolineComplex.Save();
            }

            // Одна полилиния на каждую часть контура
            foreach (var part in modelParts)
            {
                var points = new Point3d[part.Length];
                for (int i = 0; i < part.Length; i++)
                    points[i] = _cadScaleService.GetPointScaledFromModel(paperId, part[i]);
                // The spline is drawn on the layer configured for the complex type, using points
                // that are already scaled.
                RegisterObject(_cwCadDrawManager.AddSpline(layerSetting.LayerName, points));
            }
        }
    }
}
