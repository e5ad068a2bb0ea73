/*
 * Acts as the root tree node of a building model: it holds buildings as children, keeps them
 * sorted and moves floor wrappers between buildings. MoveFloorToAnotherBuilding detaches a floor
 * from its current parent and removes that parent if it is an emptied BuildingModel.
 * AddFloorToBuilding then puts the floor under the first matching area-hierarchy building found at
 * any depth, or else under a direct BuildingModel child, creating one when none matches.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection.ViewModels;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using System.Linq;

namespace Prisarix.CAE.Module.BuildingModel
{
	/// <summary>
	/// Мо дель
	/// </summary>
	internal sealed class BuildingModelProject : ItemComposite, IBuildingModelProject
	{
		#region ItemComposite
		/// <inheritdoc />
		public override IEnumerable<Enum> Images => new Enum[] { Prisarix.CAE.Images.ProjectModel };

		/// <inheritdoc />
		public override string Text
		{
			get => CaeProjectLocalizationDictionary.МодельОбъекта.GetLocalizedString();
			// Assigned values are ignored, so the text is always the localized model name.
			set { }
		}

		#endregion

		#region IBuildingModelProject

		/// <summary>
		/// Добавляет строение с этажами
		/// </summary>
		/// <param name="building"></param>
		public void AddBuilding(IBuildingModelBuilding building)
		{
			Children.Add(building);
			Sort<IBuildingModelBuilding>();
		}

		private void AddFloorToBuilding(IBuildingModelFloorWrapper buildingModelFloorWrapper)
		{
			// This search matches on the wrapper's BuildingIndex, while the fallback below matches
			// on FloorContour.BuildingIndex.
			var builder = GetChildrenRecursively<AreaHierarchyBuildingViewModel>()
				.FirstOrDefault(building =>
					building.BuildingId == buildingModelFloorWrapper.BuildingIndex);

			if (builder != null)
			{
				builder.Children.Add(buildingModelFloorWrapper);
				builder.Sort<BuildingModelFloorWrapper>();
			}
			else
			{
				var buildingModel = GetChildren<IBuildingModelBuilding>()
					.FirstOrDefault(curBuilding =>
						curBuilding.BuildingIndex == buildingModelFloorWrapper.FloorContour.BuildingIndex) as BuildingModel;

				if (buildingModel == null)
				{
					// A new building is created when no direct child building matches the
					// contour's index.
					buildingModel = new BuildingModel();
					AddBuilding(buildingModel);
				}

				buildingModel.Children.Add(buildingModelFloorWrapper);
				buildingModel.Sort<BuildingModelFloorWrapper>();
				Sort<IBuildingModelBuilding>();
			}
		}

		public void MoveFloorToAnotherBuilding(IBuildingModelFloorWrapper buildingModelFloorWrapper)
		{
			Guard.ThrowIf.Argument.IsNull(buildingModelFloorWrapper, nameof(buildingModelFloorWrapper));

			var parent = buildingModelFloorWrapper.Parent;
			if (parent == null)
			{
				// A floor with no parent is not re-added anywhere.
				return;
			}
			parent.Children.Remove(buildingModelFloorWrapper);

			// Only BuildingModel parents are dropped when empty; an emptied area-hierarchy
			// building stays in the tree.
			if (parent.Children.Count == 0 && parent is BuildingModel)
			{
				Children.Remove(parent);
			}

			AddFloorToBuilding(buildingModelFloorWrapper);
		}

		#endregion

		#region Object Members

		/// <inheritdoc />
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <inheritdoc />
		public override bool Equals(object obj)
		{
			// Equality depends only on type, so any two project instances compare equal.
			return obj is BuildingModelProject;
		}

		#endregion
	}
}
