using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.BuildingModel.ModelObjects;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.CAE.Module.BuildingModel.TerritoryServices.ViewModels;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Module.BuildingModel
{
	/// <summary>
	/// Элемент модели проекта - здание
	/// </summary>
	public sealed class BuildingModel : ItemComposite, IBuildingModelBuilding
	{
		/// <summary>
		/// Конструктор по умолчанию
		/// </summary>
		public BuildingModel() => Children.CollectionChanged += Children_CollectionChanged;

		/// <summary>
		/// Обработчик события изменения состава дочерних объектов. Удаляет пустое здание
		/// </summary>
		/// <param name="sender">Отправитель события</param>
		/// <param name="e">Параметры события</param>
		private void Children_CollectionChanged(object sender, ItemCollectionChangeEventArgs e)
		{
			// A building with no children is taken out of its parent, so removing the last floor
			// or contour deletes the building node.
			if(!Children.IsEmpty()) return;
			Parent?.Children.Remove(this);
		}

		public bool UseFloorAbsoluteHeight { get; set; } = true; 

		/// <summary>
		/// Доступ ко всем объектам модели
		/// </summary>
		public List<IBuildingModelObject> AllObjects { get; } = new List<IBuildingModelObject>();

		public List<LinkPointModel> Links { get; } = new List<LinkPointModel>();
		

		/// <summary>
		/// Доступ к индексу здания
		/// </summary>
		public int BuildingIndex => NotDefinedFloorsBuilding == true ? -1 : Floors.First().BuildingIndex;

		/// <summary>
		/// Признак - этажей в здании нет
		/// </summary>
		public bool NotDefinedFloorsBuilding => !Floors.Any();

		/// <summary>
		/// Доступ к иконкам отрисовки элемента модели
		/// </summary>
		public override IEnumerable<Enum> Images => 
			NotDefinedFloorsBuilding == true ? new List<Enum>{Prisarix.CAE.Images.BuildingNotDifined} : new List<Enum>{Prisarix.CAE.Images.Building};

		/// <summary>
		/// Доступ к тексту отрисовки элемента модели
		/// </summary>
		public override string Text
		{
			get
			{
				if (NotDefinedFloorsBuilding) return CaeProjectLocalizationDictionary.ЭтажНеОпределен.GetLocalizedString();
				return string.Format(CadToolwareLocalizationDictionary.НомерЗданияX.GetLocalizedString(), BuildingIndex);
			}
			set { }
		}


		/// <summary>
		/// Сравнение 
		/// </summary>
		/// <param name="other">Другое здание для сравнения</param>
		/// <returns>-1,0, +1</returns>
		public int CompareTo(object other)
		{
			// Anything that is not a building sorts before this one.
			if(other is not IBuildingModelBuilding building) return -1;

			var result = this.BuildingIndex.CompareTo(building.BuildingIndex);
			
			// The index order is reversed when either building has no floors. With index -1, a
			// floorless building then goes after numbered ones: -1 vs 3 gives -1, reversed to +1.
			if(this.NotDefinedFloorsBuilding == false && building.NotDefinedFloorsBuilding == false) return result;
			
			return result * -1;
		}

		public ReadOnlyCollection<ConnectorModel> TubeModels =>
			AllObjects.OfType<ConnectorModel>().ToList().AsReadOnly();

		public ReadOnlyCollection<RoomElementModel> Rooms =>
			AllObjects.OfType<RoomElementModel>().ToList().AsReadOnly();

		public Dictionary<Point3d, IBuildingModelObject> Elements
		{
			get
			{
				var elements = new Dictionary<Point3d, IBuildingModelObject>();
				
				// Each connection point is mapped to its element; when elements share a point, the
				// one listed later in AllObjects wins.
				foreach (var obj in AllObjects.OfType<ElementModelBase>())
				{
					obj.CpPoints.ForEach(cp => elements[cp] = obj);
				}
				
				return elements;
			}
		}

		#region Работа с этажами

		/// <summary>
		/// Добавляет этаж в здание
		/// </summary>
		/// <param name="floor">Этаж</param>
		public void AddFloor(IBuildingModelFloorContour floor)
		{
			var floorWrapper = new BuildingModelFloorWrapper(floor);
			Children.Add(floorWrapper);
			// Sorting after each add keeps floors in order without a separate pass.
			Sort<BuildingModelFloorWrapper>();
		}

		/// <summary>
		/// Добавляет контур в здание
		/// </summary>
		/// <param name="contour">Добавляемый контур</param>
		public void AddContour(IBuildingModelContour contour)
		{
			var contourWrapper = new BuildingModelContourWrapper(contour);
			Children.Add(contourWrapper);
			Sort<BuildingModelContourWrapper>();
		}

		/// <summary>
		/// Признак - в здании есть этот этаж
		/// </summary>
		/// <param name="floor">Этаж</param>
		public bool ContainsFloor(IBuildingModelFloorContour floor) => Floors.Any(wrapper => wrapper.FloorContour == floor);

		public IBuildingModelFloorWrapper GetFloorModel(IBuildingModelFloorContour floor) =>
			Floors.FirstOrDefault(floorWrapper => floorWrapper.FloorContour == floor);

		/// <summary>
		/// Доступ ко всем этажам в здании
		/// </summary>
		public IEnumerable<IBuildingModelFloorWrapper> Floors => GetChildren<BuildingModelFloorWrapper>();

		#endregion

		/// <summary>
		/// Пересчитывает расположение по высоте всех этажей в здании
		/// </summary>
		/// <param name="floorContour">Этаж, относительно которого должен быть выполнен перерасчет</param>
		public void RecalcAllHeightsOverFloor(IBuildingModelFloorWrapper floorContour)
		{
			// The user must confirm; on No nothing is changed or saved.
			var resultMessageBox = CwPlatform.ResolveNotNull<IMessageBox>().Show(
				CaeProjectLocalizationDictionary.ВыДействительноХотитеРаcсчитатьАбсолютныеВысотыВсехЭтажейЗданияОтносительноВыделенногоЭтажа_.GetLocalizedString(),
				CaeProjectLocalizationDictionary.Внимание.GetLocalizedString(), MessageBoxButton.YesNo);
			if (resultMessageBox == DialogResult.No) return;
			var before = new Dictionary<int, IBuildingModelFloorWrapper>();
			var after = new Dictionary<int, IBuildingModelFloorWrapper>();
			var currentIndex = floorContour.FloorContour.RoomFloor;
			floorContour.FloorContour.SaveMe();
			
			// Floors are split by floor number around the chosen floor. Floors with the same
			// number take its absolute height; one dictionary entry per number means duplicates
			// above or below keep only the last one.
			foreach (var wrapper in Floors)
			{
				var floor = wrapper.FloorContour.RoomFloor;
				if (floor > currentIndex)
					after[floor] = wrapper;
				else if(floor < currentIndex)
					before[floor] = wrapper;
				else
				{
					wrapper.FloorContour.FloorAbsolutHeight = floorContour.FloorContour.FloorAbsolutHeight;
					wrapper.FloorContour.Save();
				}
			}
			// Both passes start from the chosen floor's height, so the order of the two calls does
			// not matter.
			RecalcAllFloorsAfter(floorContour, after);
			RecalcAllFloorsBefore(floorContour, before);
		}

		/// <summary>
		/// Пересчитывает расположение по высоте этажей, расположенных выше изменяемого этажа
		/// </summary>
		/// <param name="floorContour">Оболочка изменяемого этажа</param>
		/// <param name="afterFloors">Этажи, расположенные выше изменяемого</param>
		private static void RecalcAllFloorsAfter(IBuildingModelFloorWrapper floorContour, Dictionary<int, IBuildingModelFloorWrapper> afterFloors)
		{
			var contoursIndexes = afterFloors.Keys.ToList();
			contoursIndexes.InsertionSort();
			// Floors above are stacked upward starting at the top of the chosen floor. Example:
			// the chosen floor is at 0 with height 3, and the floors above are 3 high, so they get
			// 3, then 6.
			var summOffset = floorContour.FloorContour.FloorAbsolutHeight + floorContour.FloorContour.FloorHeight;
			
			foreach (var index in contoursIndexes)
			{
				var floor = afterFloors[index].FloorContour;
				floor.FloorAbsolutHeight = summOffset;
				summOffset += floor.FloorHeight;
				floor.SaveMe();
			}
		}

		/// <summary>
		/// Пересчитывает расположение по высоте этажей, расположенных ниже изменяемого этажа
		/// </summary>
		/// <param name="floorContour">Оболочка изменяемого этажа</param>
		/// <param name="beforeFloors">Этажи, расположенные ниже изменяемого</param>
		private static void RecalcAllFloorsBefore(IBuildingModelFloorWrapper floorContour, Dictionary<int, IBuildingModelFloorWrapper> beforeFloors)
		{
			var contoursIndexes = beforeFloors.Keys.ToList();
			// Floors below are sorted in descending order so that each one is placed right under
			// the previous. Example: the chosen floor is at 0 and the floors below are 3 high, so
			// they get -3, then -6.
			contoursIndexes.InsertionSort((floor1, floor2) => floor1 < floor2 ? 1 : floor1 > floor2 ? -1 : 0);
			var summOffset = floorContour.FloorContour.FloorAbsolutHeight;
			
			foreach (var index in contoursIndexes)
			{
				var floor = beforeFloors[index].FloorContour;
				floor.FloorAbsolutHeight = summOffset - floor.FloorHeight;
				summOffset = floor.FloorAbsolutHeight;
				floor.SaveMe();
			}

		}

		public IBuildingInsertAreaMatrix SelectedTransformMatrix { get; set; } = BuildingInsertAreaMatrix.EmptyMatrix;

		public IEnumerable<object> PropertyItems => this.Floors;

		#region equals/hashcode - они нужны для доступа к элементам-свойств проекта через контейнер DI. При их отсутствии, однотипные сущности (этажи, здания) не будут латчиться в контейнере - выкидонуться исключения. 
		/// <summary>
		/// Buildings are equal when their building indices match. Two floorless buildings, both
		/// with index -1, are therefore equal. The hash is taken from the building index.
		/// </summary>
		private bool Equals(IBuildingModelBuilding other) => other is not null && BuildingIndex == other.BuildingIndex;
		public override int GetHashCode() => BuildingIndex.GetHashCode();
		public override bool Equals(object obj) => Equals(obj as BuildingModel);
		#endregion
	}
}
