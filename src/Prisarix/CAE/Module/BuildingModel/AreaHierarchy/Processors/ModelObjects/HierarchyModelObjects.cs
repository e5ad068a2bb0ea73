/*
 * Turns each plan object mapped to a contour into building model objects placed in the inserted
 * area. Generate combines the insertion translation and Z rotation with the contour's own
 * transform. It then asks the plan object for its model objects, moves them by the resulting axes,
 * applies the contour rules and pairs each one with its source. The work runs inside a progress
 * callback, and the first exception ends it and becomes an error result instead of a partial list.
 */
using Evos.Api.Model.Output;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Diagnostics;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Rules;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Selection.Coordinates;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.ModelObjects;

[Component]
internal sealed class HierarchyModelObjects : IHierarchyModelObjects
{
    private readonly IProgressShowerFactory _progressFactory;

    public HierarchyModelObjects(IProgressShowerFactory progressFactory)
    {
        Guard.ThrowIf.Argument.IsNull(progressFactory, nameof(progressFactory));

        _progressFactory = progressFactory;
    }

    public OperationResult<IReadOnlyList<ModelObjectWithPlanObject>> Generate(
        ObjectsToContourMap contourByPlanObject,
        IReadOnlyDictionary<ILocalCoordinateSystemContour, Matrix3d> transformsByContour,
        AreaHierarchyInsertAreaMatrix insertion,
        BuildingModelContext buildingModelContext)
    {
        Guard.ThrowIf.Argument.IsNull(contourByPlanObject, nameof(contourByPlanObject));
        Guard.ThrowIf.Argument.IsNull(transformsByContour, nameof(transformsByContour));
        Guard.ThrowIf.Argument.IsNull(insertion, nameof(insertion));
        Guard.ThrowIf.Argument.IsNull(buildingModelContext, nameof(buildingModelContext));

        // ToRadians treats the insertion angle as degrees, and the rotation is about the Z axis;
        // this matrix is the same for every object, so it is built once outside the loop.
        var insertionTransform = Matrix3d.CreateTranslation(insertion.InsertPosition) * Matrix3d.CreateRotation(insertion.RotationAngle.ToRadians(), Point3d.AxeZ);
        var generatedModelObjects = new List<ModelObjectWithPlanObject>();
        // The bar's maximum is the number of mapped plan objects, one step per object.
        var progress = _progressFactory.CreateSynchronousInstance(new ProgressBarOptions
        {
            HeaderText = LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ПодготовкаМодели),
            ProgressMaximum = contourByPlanObject.Count
        });

        // Set by the callback when an object fails; stays null when every object succeeds.
        OperationResult<IReadOnlyList<ModelObjectWithPlanObject>>? failure = null;
        progress.Start(state =>
        {
            // GetCoordinateSystem fills these through ref and overwrites them for each object.
            Point3d xAxe = default, yAxe = default, zAxe = default, origin = default;
            foreach (var (planObject, contour) in contourByPlanObject)
            {
                var acadObject = planObject;

                try
                {
                    // A contour missing from transformsByContour makes the indexer throw, and the
                    // catch below turns that into an error result.
                    var finalTransform = insertionTransform * transformsByContour[contour];

                    finalTransform.GetCoordinateSystem(ref xAxe, ref yAxe, ref zAxe, ref origin);
                    // The cast throws for plan objects that do not implement
                    // IBuildingModelObjectProvider; the mapper only maps such objects, so its
                    // output passes this cast.
                    foreach (var objectByProvider in ((IBuildingModelObjectProvider)acadObject).GenerateModelObjects(buildingModelContext))
                    {
                        // Only the X and Y axes of the combined transform are passed.
                        objectByProvider.TransformBy(xAxe, yAxe);

                        ModelObjectRules.ConfigureObject(objectByProvider, contour);

                        generatedModelObjects.Add(new ModelObjectWithPlanObject(acadObject, objectByProvider));
                    }
                    // Counts only objects that finished without throwing.
                    state.ProgressValue++;
                }
                catch (Exception ex)
                {
                    var message = string.Format(LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.НеУдалосьПостроитьМодельОбъекта_0__1_), acadObject.TitleName, ex.Message);
                    var diagnosticMessage = new AreaHierarchyDiagnosticPayload(typeof(HierarchyModelObjects), message, new[] { acadObject.AcId });
                    failure = new OperationResult<IReadOnlyList<ModelObjectWithPlanObject>>(
                        OperationResultState.Error,
                        returnValue: null,
                        outputLog: new[]
                        {
                            new OperationOutputEntry(OutputLevel.Error, diagnosticMessage),
                        },
                        ex);
                    // Leaves the callback at the first failure, so later plan objects are not
                    // processed and the objects already generated are dropped.
                    return;
                }
            }
        });

        // Reading failure here assumes the callback has finished by the time Start returns.
        return failure ?? new OperationResult<IReadOnlyList<ModelObjectWithPlanObject>>(
            OperationResultState.Success,
            generatedModelObjects);
    }
}
