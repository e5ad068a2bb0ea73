using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Xbim.Ifc4.Interfaces;

namespace Prisarix.IfcTools;

/// <summary>
/// Следит за созданными IFC-объектами и реализует отложенную вложенность
/// для объектов, у которых родительский IFC-объект ещё не был создан.
/// </summary>
internal sealed class IfcNestingTracker {

	#region ◄ Fields ►

	private readonly Dictionary<GlobalId, IIfcProduct> _createdObjects = new();
	private readonly List<PendingNestObject> _pendingNests = new();

	#endregion

	#region ◄ Public methods ►

	/// <summary>
	/// Регистрирует созданный IFC-объект по его AutoCAD идентификатору.
	/// </summary>
	public void Register(GlobalId acId, IIfcProduct? ifcProduct, IBuildingModelObject buildingModelObject) {
		// Objects for which no IFC product was built are not tracked and cannot act as parents.
		if (ifcProduct is null) {
			return;
		}

		//Если объект является частью своего родителя, не регистрируем его в _createdObjects.
		if (IsPartOfParent(buildingModelObject, acId)) {
			return;
		}

		// The first registration for an id is kept; later ones with the same id are ignored.
		_createdObjects.TryAdd(acId, ifcProduct);
	}

	/// <summary>
	/// Пытается вложить IFC-объект в родительский IFC-объект.
	/// Если родительский IFC-объект пока не создан, сохраняет объект для отложенного вложения.
	/// </summary>
	/// <returns>
	/// <see langword="true"/> если объект имеет родителя и был вложен или отложен;
	/// <see langword="false"/> если объект не имеет родителя.
	/// </returns>
	public bool TryNestUnderParent(IIfcProduct? ifcObj, IBuildingModelObject buildingModelObject, IIfcModelDecorator model) {
		// Returns false when there is no parent, so the caller attaches the object to the building
		// instead.
		if (buildingModelObject is null || ifcObj is null || !TryGetParent(buildingModelObject, out var parentAcId)) {
			return false;
		}

		if (_createdObjects.TryGetValue(parentAcId, out var parentIfcObj)) {
			model.NestObject(ifcObj, parentIfcObj);
		}
		else {
			// The parent may still be built later in the same pass, so nesting is deferred until
			// FinalizeNesting.
			_pendingNests.Add(new PendingNestObject(ifcObj, buildingModelObject, parentAcId));
		}

		return true;
	}

	/// <summary>
	/// Выполняет все отложенные вложения.
	/// Объекты, для которых родительский IFC-объект так и не был найден,
	/// присоединяются непосредственно к этажу.
	/// </summary>
	public void FinalizeNesting(IIfcModelDecorator model, Action<IIfcProduct, IBuildingModelObject> attachToFloor) {
		// With nothing pending, no transaction is opened.
		if (_pendingNests.Count == 0) {
			return;
		}

		// Runs after all objects are built, so every parent that exists is now registered.
		using (model.BeginTransaction()) {
			foreach (var item in _pendingNests) {
				if (_createdObjects.TryGetValue(item.ParentAcId, out var parentIfcObj)) {
					model.NestObject(item.Child, parentIfcObj);
				}
				else {
					// A parent that never appeared does not drop the child; it is placed on the
					// floor instead.
					attachToFloor(item.Child, item.ModelObject);
				}
			}

			model.Commit();
		}

		// Cleared only after the commit, so a second call does nothing.
		_pendingNests.Clear();
	}

	/// <summary>
	/// Сбрасывает состояние трекера.
	/// </summary>
	public void Clear() {
		_createdObjects.Clear();
		_pendingNests.Clear();
	}

	#endregion

	#region ◄ Private methods ►

	private static bool TryGetParent(IBuildingModelObject buildingModelObject, out GlobalId parentAcId) {
		// A null or null-valued parent id means the object has no parent.
		if (buildingModelObject.ParentOwner is { } parentOwner && !parentOwner.IsNull) {
			parentAcId = parentOwner;
			return true;
		}

		parentAcId = default;
		return false;
	}

	private static bool IsPartOfParent(IBuildingModelObject buildingModelObject, GlobalId acId) {
		return TryGetParent(buildingModelObject, out var parentAcId) && parentAcId == acId;
	}

	#endregion

	#region ◄ PendingNestObject ►

	private sealed class PendingNestObject {

		public PendingNestObject(IIfcProduct child, IBuildingModelObject modelObject, GlobalId parentAcId) {
			Child = child;
			ModelObject = modelObject;
			ParentAcId = parentAcId;
		}

		public IIfcProduct Child { get; }
		public IBuildingModelObject ModelObject { get; }
		public GlobalId ParentAcId { get; }

	}

	#endregion

}
