/*
 * Builds an IFC model of one building from a building model and a CAD net, then saves it either to
 * a file or into the result. Both public methods pass a save delegate to GenerateIfcInner. It
 * creates the model and building, gives both to the shared object factory and writes building and
 * floor properties in one transaction. It then creates an IFC object for each exported model
 * object under a cancellable progress bar, finalizes nesting and only then calls the delegate.
 * Expected failures, such as no model, no building, cancellation or a failed save, come back as
 * result messages.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Xbim.IO;

namespace Prisarix.IfcTools
{
    /// <summary>
    /// Генератор IFC-модели здания.
    /// </summary>
    internal sealed class BuildingModelIfcGenerator
    {
        // Field
        private readonly IIfcObjectFactory _objectFactory;
        private readonly IProgressShowerFactory _progressShowerFactory;

        // Constructor
        public BuildingModelIfcGenerator(IIfcObjectFactory objectFactory, IProgressShowerFactory progressShowerFactory)
        {
            Guard.ThrowIf.Argument.IsNull(progressShowerFactory);
            Guard.ThrowIf.Argument.IsNull(objectFactory);

            _objectFactory = objectFactory;
            _progressShowerFactory = progressShowerFactory;
        }

        // Methods
        public IfcGenerateResult GenerateIfcToFile(IBuildingModelBuilding buildingModel, IAcadNet net, IfcProjectInfo projectInfo, string path)
        {
            // The delegate runs inside GenerateIfcInner while the model is still open, after every
            // object has been created and nesting has been finalized.
            return GenerateIfcInner(buildingModel, net, projectInfo, model =>
            {
                return SaveResultToFile(model, path);
            });
        }

        public IfcGenerateResult GenerateIfcToStream(IBuildingModelBuilding buildingModel, IAcadNet net, IfcProjectInfo projectInfo, string streamFileName)
        {
            return GenerateIfcInner(buildingModel, net, projectInfo, model =>
            {
                return SaveResultToStream(model, streamFileName);
            });
        }

        /// <summary>
        /// When SaveToStream returns a value, the result carries it together with the model's
        /// errors. A null value becomes a single save-failure message that reuses the text of the
        /// file case.
        /// </summary>
        private IfcGenerateResult SaveResultToStream(IfcModelDecorator model, string streamFileName)
        {
            var streamValue = model.SaveToStream(streamFileName);
            return streamValue != null ? new IfcGenerateResult(Enumerable.Empty<string>(), model.Errors, streamValue)
                : new IfcGenerateResult(new List<string>
                { PrisarixIfcToolsLocalizationDictionary.НеУдалосьСохранитьМодельПоУказанномуПути.GetLocalizedString() }, model.Errors);

        }

        private IfcGenerateResult SaveResultToFile(IfcModelDecorator model, string path)
        {
            // SaveAs reports success as a bool, and false gives a one-message failure result. In
            // both cases model.Errors is passed along, including any error recorded for a failed
            // commit.
            var result = model.SaveAs(path, StorageType.Ifc);

            return result ? new IfcGenerateResult(Enumerable.Empty<string>(), model.Errors)
                : new IfcGenerateResult(
                    new List<string> { PrisarixIfcToolsLocalizationDictionary.НеУдалосьСохранитьМодельПоУказанномуПути.GetLocalizedString() },
                    model.Errors);
        }



        private IfcGenerateResult GenerateIfcInner(IBuildingModelBuilding buildingModel, IAcadNet net, IfcProjectInfo projectInfo, Func<IfcModelDecorator, IfcGenerateResult> saveResultAction)
        {
            // The using declaration disposes the model when the method returns, which is after the
            // save delegate has run and after the finally block has reset the factory.
            using var model = IfcModelDecorator.Create(projectInfo);
            if (model == null)
            {
                return new IfcGenerateResult(new List<string>
                {
                    PrisarixIfcToolsLocalizationDictionary.НеУдалосьСоздатьМодель.GetLocalizedString()
                });
            }

            // A null building ends the run with a message that includes the building model's name.
            // In that case the factory is never set up and the try block is never entered.
            var building = IfcBuildingDecorator.Create(model, buildingModel);
            if (building == null)
            {
                return new IfcGenerateResult(new List<string> { $"{PrisarixIfcToolsLocalizationDictionary.ОшибкаСозданияЗдания.GetLocalizedString()} {buildingModel.Name}", });
            }

            // Setup gives the factory this model and building before any property or object is
            // added through it, and ResetSetup in the finally block clears it again.
            _objectFactory.Setup(model, building);
            SetupBuildingIfcProperties(model, building, projectInfo, buildingModel);

            try
            {
                var systemAttacher = new IfcSystemAttacher(model);

                // Room elements are skipped, and so are objects whose IExcludedFromModelExport
                // flag is set. ToImmutableArray fixes the list before the progress loop walks it.
                var modelObjects = buildingModel.AllObjects
                    .Where(o => o is not RoomElementModel)
                    .Where(o => o is not IExcludedFromModelExport x || !x.ExcludeFromModelExport)
                    .ToImmutableArray();

                // Start's bool is negated here, so a false return counts as cancellation and stops
                // the run before nesting or saving.
                var createModelCancelled = !_progressShowerFactory.CreateSynchronousInstance(new ProgressBarOptions
                {
                    HeaderText = PrisarixIfcToolsLocalizationDictionary.СозданиеIFCМодели.GetLocalizedString(),
                    CanCancel = true
                })
                    .Start(state =>
                    {
                        state.ForEach(modelObjects, o => _objectFactory.CreateIfcObjectByModelObject(net, systemAttacher, o));
                    });

                if (createModelCancelled)
                {
                    return new IfcGenerateResult(new List<string> { $"{PrisarixIfcToolsLocalizationDictionary.СозданиеМоделиОтменено.GetLocalizedString()}" });
                }


                _objectFactory.FinalizeNesting();

                return saveResultAction(model);
            }
            finally
            {
                // Runs on success, on cancellation and when an exception leaves the try block.
                _objectFactory.ResetSetup();
            }
        }

        private void SetupBuildingIfcProperties(IIfcModelDecorator model, IfcBuildingDecorator building, IfcProjectInfo projectInfo, IBuildingModelBuilding buildingModel)
        {
            // All building and floor property writes share this one transaction. A failed Commit
            // is recorded as a model error against the project info instead of being thrown.
            using (model.BeginTransaction())
            {
                _objectFactory.PropertiesGenerator.AddPropertiesToObject(model, building.IfcBuilding, projectInfo.PropertiesObject, "Building");

                // Building-level data comes from the first floor's contour only. With no floors
                // this step is skipped, and only the project properties are attached to the
                // building.
                var floor = buildingModel.Floors.FirstOrDefault();

                if (floor is not null)
                {
                    BuildingData? buildingData = GetBuildingData(floor.FloorContour);
                    if (buildingData != null)
                    {
                        _objectFactory.PropertiesGenerator.AddPropertiesToObject(model, building.IfcBuilding, buildingData, "Building");
                        if (!string.IsNullOrEmpty(buildingData.BuildingDescription))
                        {
                            building.IfcBuilding.Name = buildingData.BuildingDescription;
                        }
                    }
                }

                // Each floor pair gets its CAD floor's properties under "Floor", keyed by a GUID
                // built from the floor's AcId. A non-empty FloorDescription replaces the IFC floor
                // name, and a null key or value throws.
                foreach (var (cadFloor, ifcFloor) in building.FloorsDictionary)
                {
                    Guard.ThrowIf.Variable.IsNull(cadFloor);
                    Guard.ThrowIf.Variable.IsNull(ifcFloor);

                    _objectFactory.PropertiesGenerator.AddPropertiesToObject(model, ifcFloor, cadFloor, "Floor", cadFloor.AcId.ToGuid());

                    if (!string.IsNullOrEmpty(cadFloor.FloorDescription))
                    {
                        var name = cadFloor.FloorDescription;
                        ifcFloor.Name = name;
                    }
                }

                if (!model.Commit())
                {
                    model.AddError(PrisarixIfcToolsLocalizationDictionary.ОшибкаСозданияОбъекта.GetLocalizedString(), projectInfo);
                }
            }
        }

        private BuildingData? GetBuildingData(IBuildingModelFloorContour floor)
        {
            // Returns null for a missing contour, which makes the caller skip both the
            // building-level properties and the name override.
            if (floor == null) return null;

            return new BuildingData
            {
                BuildingDescription = floor.BuildingDescription,
                BuildingConstructionMethod = floor.BuildingConstructionMethod,
                BuildingFireProtectionClass = floor.BuildingFireProtectionClass,
                BuildingSection = floor.BuildingSection,
                BuildingSectionsNumber = floor.BuildingSectionsNumber
            };
        }
    }
}
