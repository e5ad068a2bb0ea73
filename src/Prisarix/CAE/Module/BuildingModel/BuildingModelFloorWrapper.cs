/*
 * Shows one floor contour as a tree node. The node can hold contour wrappers as children, and it
 * keeps a list of model-object providers. It listens to the floor's PropertyChanged. A name change
 * refreshes the label, and a RoomFloor change makes the parent re-sort its floor wrappers. A
 * BuildingIndex change saves the contour and, when a BuildingModelProject can be found as parent,
 * asks the project to move this floor to another building. The building index and description
 * appear in the property grid, and the description writes straight through to the floor contour.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.CAE.Module.BuildingModel.TerritoryServices.ViewModels;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Module.BuildingModel
{
	public sealed class BuildingModelFloorWrapper : ItemComposite, IBuildingModelFloorWrapper, IBimAreaContourViewModel
	{
		private readonly IBuildingModelFloorContour _floor;
		/// <summary>
		/// The list is handed out as a mutable ICollection through ModelObjects, so callers add and
		/// remove providers directly.
		/// </summary>
		private readonly List<IBuildingModelObjectProvider> _modelObjects = new List<IBuildingModelObjectProvider>();

		public BuildingModelFloorWrapper(IBuildingModelFloorContour floor)
		{
			_floor = floor;
			// Contour returns _floor, so _floor has to be assigned before this subscription, or it
			// would run on null.
			Contour.PropertyChanged += OnContourOnPropertyChanged;
		}

		[PropertyOrder(100)]
		[Property(Text = CaeProjectLocalizationDictionary.НомерЗдания, 
			Category = CaeProjectLocalizationDictionary.ПараметрыЗдания, ReadOnly = true)]
		public int BuildingIndex => FloorContour.BuildingIndex;

		[PropertyOrder(101)]
		[Property(Text = CaeProjectLocalizationDictionary.НаименованиеЗдания,
				 Category = CaeProjectLocalizationDictionary.ПараметрыЗдания,
				 TypeConverter = typeof(BuildingDescriptionValuesProvider))]
		public string BuildingDescription
		{
			get => FloorContour.BuildingDescription;
			set => FloorContour.BuildingDescription = value;
		}
		
		private void OnContourOnPropertyChanged(object sender, PropertyChangedEventArgs args)
		{
			Guard.ThrowIf.Variable.IsNull(args, nameof(args));

			if (args.PropertyName == nameof(IBuildingModelContour.ContourName))
			{
				OnTextChanged();
			}

			// Changing the floor number can move this floor's place among its siblings, so the
			// parent re-sorts its floor wrappers with their CompareTo.
			if (args.PropertyName == nameof(IBuildingModelFloorContour.RoomFloor))
			{
				(Parent as ItemComposite)?.Sort<BuildingModelFloorWrapper>();
			}

			if (args.PropertyName == nameof(IBuildingModelFloorContour.BuildingIndex))
			{
				// The contour is saved even when no BuildingModelProject is found. In that case
				// the floor stays under its current building.
				Contour.Save();
				if (!TryGetParent<BuildingModelProject>(out var project)) return;
				project.MoveFloorToAnotherBuilding(this);
			}
		}

		public IFloorMarker Marker { get; set; }
		public override IEnumerable<Enum> Images => Contour.TreeImages;

		public override string Text
		{
			get => Contour.ContourName;
			// The setter is empty, so the label always comes from ContourName.
			set { }
		}

		public IBuildingModelContour Contour => _floor;

		/// <summary>
		/// Добавляет контур в этаж
		/// </summary>
		/// <param name="contour">Добавляемый контур</param>
		public void AddContour(IBuildingModelContour contour)
		{
			var contourWrapper = new BuildingModelContourWrapper(contour);
			Children.Add(contourWrapper);
			// Contour children are kept sorted after each addition.
			Sort<BuildingModelContourWrapper>();
		}

		public IBuildingModelFloorContour FloorContour => _floor;

		/// <summary>
		/// Доступ к объектам, которые находятся в этом этаже
		/// </summary>
		public ICollection<IBuildingModelObjectProvider> ModelObjects => _modelObjects;

		public int CompareTo(object obj)
		{
			var contourModel = obj as BuildingModelFloorWrapper;
			// Floor order follows the floor contour's own CompareTo. The argument is expected to
			// be a BuildingModelFloorWrapper.
			return Contour.CompareTo(contourModel.Contour);
		}
		
		public IEnumerable<object> PropertyItems => new[] { Contour };

		#region equals/hashcode - они нужны для доступа к элементам-свойств проекта через контейнер DI. При их отсутствии, однотипные сущности (этажи, здания) не будут латчиться в контейнере - выкидонуться исключения.
		/// <summary>
		/// Two wrappers are equal when their contours have the same AcId, and the hash is taken
		/// from that AcId.
		/// </summary>
		public bool Equals(BuildingModelFloorWrapper obj) => 
			obj is not null && obj.Contour.AcId == Contour.AcId;
		/// <summary>
		/// The hash is taken from the same AcId that Equals compares.
		/// </summary>
		public override int GetHashCode() => Contour.AcId.GetHashCode();
		public override bool Equals(object obj) => Equals(obj as BuildingModelFloorWrapper);
		#endregion

		public IAcadContour AreaContour => Contour;
	}
}
