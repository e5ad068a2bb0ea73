/*
 * Makes tree items for the insert-area matrices of one building. The building index and text are
 * read once in the constructor, so every matrix made later by this creator uses those values even
 * if the building changes afterwards.
 */
using System.Collections.Generic;
using Prisarix.Studio.Tree;
using System.Linq;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Studio;
using System.Collections;

namespace Prisarix.CAE.Module.BuildingModel
{
	public sealed class BuildingMatrixItemCreator
	{
		private readonly IBuildingInsertAreaMatrixFactory _matrixFactory;
		private readonly string _buildingText;
		private readonly int _buildingIndex;
		
		public BuildingMatrixItemCreator(IBuildingModelBuilding modelBuilding, IBuildingInsertAreaMatrixFactory matrixFactory)
		{
			_matrixFactory = matrixFactory;
			Guard.ThrowIf.Argument.IsNull(modelBuilding, nameof(modelBuilding));
			_buildingIndex = modelBuilding.BuildingIndex;
			// A null building text is passed to the factory as an empty string.
			_buildingText = modelBuilding.Text ?? string.Empty;
		}

		public IItem CreateMatrixItem()
		{
			return new BuildingInsertAreaMatrixItem(_matrixFactory.Create(_buildingIndex, _buildingText));
		}

		public IItem CopyMatrixItem(IItem item)
		{
			// The item must be a BuildingInsertAreaMatrixItem, or the cast throws
			// InvalidCastException.
			var currentMatrix = (BuildingInsertAreaMatrixItem)item;
			var newMatrix = (BuildingInsertAreaMatrixItem)CreateMatrixItem();
			
			// The new matrix comes from the factory, and its five values are copied through the
			// item setters, so the new item raises a text change for each of them.
			newMatrix.MatrixName      = currentMatrix.MatrixName;
			newMatrix.X               = currentMatrix.X;
			newMatrix.Y               = currentMatrix.Y;
			newMatrix.Z               = currentMatrix.Z;
			newMatrix.RotationAngle   = currentMatrix.RotationAngle;
			
			return newMatrix;
		}
		
		public IList CreateMatrixItemList(IReadOnlyList<BuildingInsertAreaMatrix> matrices)
		{
			// The given matrices are wrapped, not copied, so edits made through these items change
			// them.
			return matrices.Select(m => new BuildingInsertAreaMatrixItem(m)).ToList();
		}
	}
}
