/*
 * Keeps the current project's building insertion matrices in memory and persists them to
 * BuildingMatrices.xml beside the first project in the workspace. LoadData replaces the list from
 * that file and SaveData writes it back; both return without doing anything when no storage path
 * can be formed. Matrices share one list and are told apart by BuildingNumber. Create appends to
 * that list, and SelectBuildingMatrix lets the user edit one building's matrices in a dialog,
 * removes those left out, saves, and returns the chosen matrix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.CAE.Project;
using Prisarix.Extensions;
using static Prisarix.OS;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
namespace Prisarix.CAE.Module.BuildingModel
{
    [Component]
    public sealed class BuildingTransformationStorageService :
        IBuildingTransformationStorageService, IBuildingInsertAreaMatrixFactory
    {
        private readonly IDialogStack _dialogStack;

        private static string SettingsFileName => "BuildingMatrices.xml";

        /// <summary>
        /// Null means there is nowhere to store settings: there is no project, the path has no
        /// directory part (a null project path also gives null), or the directory does not exist.
        /// Only the first project is used; for example, a project at Work/Site/Site.proj maps to
        /// Work/Site/BuildingMatrices.xml.
        /// </summary>
        private static string SettingsFullPath
        {
            get
            {
                if (CaeAddin.Studio.Workspace.Projects.Count == 0)
                {
                    return null;
                }
                var projectDir = Path.GetDirectoryName(CaeAddin.Studio.Workspace.Projects[0]?.Path);
                if (projectDir == null)
                {
                    return null;
                }

                if (!Directory.Exists(projectDir))
                {
                    return null;
                }

                return PathCombiner.Combine(projectDir, SettingsFileName);
            }
        }

        /// <summary>
        /// Matrices of every building in the project; each one's BuildingNumber links it to its
        /// building.
        /// </summary>
        private readonly List<BuildingInsertAreaMatrix> _projectMatrices = new List<BuildingInsertAreaMatrix>();

        public BuildingTransformationStorageService(IDialogStack dialogStack)
        {
            Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
            _dialogStack = dialogStack;
        }

        public void LoadData()
        {
            // The list is cleared before the path check, so an unavailable path leaves it empty
            // instead of holding the previous project's matrices.
            _projectMatrices.Clear();

            var path = SettingsFullPath;
            if (path == null)
            {
                return;
            }

            var loadedMatrices = TableFile.Open<BuildingInsertAreaMatrix>(path);
            _projectMatrices.AddRange(loadedMatrices);
        }

        public void SaveData()
        {
            var path = SettingsFullPath;
            if (path == null)
            {
                return;
            }

            TableFile.Save(_projectMatrices, path);
        }

        public IReadOnlyList<IBuildingInsertAreaMatrix> GetBuildingMatrices(IBuildingModelBuilding buildingModel)
        {
            Guard.ThrowIf.Argument.IsNull(buildingModel, nameof(buildingModel));
            // EmptyMatrix always comes first, so a building with no stored matrices still yields
            // one entry.
            var allMatrices = new List<IBuildingInsertAreaMatrix> { BuildingInsertAreaMatrix.EmptyMatrix };
            allMatrices.AddRange(GetBuildingMatrices(buildingModel.BuildingIndex));
            return allMatrices;
        }

        private IReadOnlyList<BuildingInsertAreaMatrix> GetBuildingMatrices(int buildingIndex)
        {
            return _projectMatrices.Where(x => x.BuildingNumber == buildingIndex).ToList();
        }

        public IBuildingInsertAreaMatrix SelectBuildingMatrix(IBuildingModelBuilding buildingModel)
        {
            var matrixItemCreator = new BuildingMatrixItemCreator(buildingModel, this);
            using (var dialog = new CollectionEditorForm())
            {
                dialog.ItemCreator = matrixItemCreator.CreateMatrixItem;
                dialog.ItemCopier = matrixItemCreator.CopyMatrixItem;
                // The dialog lists only this building's stored matrices, without EmptyMatrix.
                dialog.Items = matrixItemCreator.CreateMatrixItemList(GetBuildingMatrices(buildingModel.BuildingIndex));
                dialog.ShowDialogOnOwner(_dialogStack);
                // After the dialog closes, its items are mapped back to matrices; a null Items
                // list makes the guard throw before anything is removed or saved.
                var dialogMatrices = dialog.Items?.OfType<BuildingInsertAreaMatrixItem>().Select(
                    item => item.Matrix).ToList();
                Guard.ThrowIf.Variable.IsNull(dialogMatrices, nameof(dialogMatrices));
                // Removals are applied and saved whether or not the user picked a matrix, so they
                // persist even when null is returned.
                RemoveDeletedMatrices(buildingModel, dialogMatrices);
                SaveData();
                // A result is returned only when the selection is an ObjectTypeDescriptor wrapping
                // a matrix item; any other selection returns null.
                if (dialog.SelectedObject is ObjectTypeDescriptor objectDescriptor)
                {
                    if (objectDescriptor.Object is BuildingInsertAreaMatrixItem item)
                    {
                        return item.Matrix;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Removes from the project list every stored matrix of this building that no longer
        /// appears in the dialog result. Matching uses Contains, and matrices of other buildings
        /// are left untouched.
        /// </summary>
        private void RemoveDeletedMatrices(IBuildingModelBuilding buildingModel, IReadOnlyList<IBuildingInsertAreaMatrix> dialogMatrices)
        {
            var matrices = GetBuildingMatrices(buildingModel.BuildingIndex);
            var deletedItems = matrices.Where(m => !dialogMatrices.Contains(m)).ToList();
            foreach (var deletedMatrix in deletedItems)
            {
                _projectMatrices.Remove(deletedMatrix);
            }
        }

        /// <summary>
        /// The new matrix joins the project list immediately but reaches the file only on the next
        /// SaveData.
        /// </summary>
        public BuildingInsertAreaMatrix Create(int buildingIndex, string matrixName)
        {
            var matrix = new BuildingInsertAreaMatrix(matrixName) { BuildingNumber = buildingIndex };
            _projectMatrices.Add(matrix);
            return matrix;
        }
    }
}
