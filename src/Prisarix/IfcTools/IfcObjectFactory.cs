/*
 * Converts building-model objects into IFC products and places them in the model's hierarchy.
 * Setup binds a model decorator and a building, and clears the nesting tracker. Each
 * CreateIfcObjectByModelObject call then builds one product inside its own transaction, registers
 * it with the tracker, nests it or adds it to the building, attaches properties and links it to a
 * system. A child whose parent product does not exist yet is queued, so FinalizeNesting must run
 * after all objects are created. ResetSetup unbinds the model and building and clears the tracker.
 */
using System;
using Prisarix.CAE.Project.Ifc.Interfaces;

#region ◄ Using ►
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Xbim.Ifc4.Interfaces;
#endregion

namespace Prisarix.IfcTools {
	[Component(Singletone = false)]
	internal sealed class IfcObjectFactory : IIfcObjectFactory {

		#region ◄ Fields ►

		private readonly IModelObjectColorProvider _colorProvider;
		private readonly IfcProductBuilder _productBuilder;
		private readonly IfcPropertyAttacher _propertyAttacher;
		/// <summary>
		/// The tracker holds state across every call between Setup and ResetSetup, and both of them
		/// clear it.
		/// </summary>
		private readonly IfcNestingTracker _nestingTracker = new();
		private readonly IApplicationInformation _applicationInformation;

		#endregion

		#region ◄ (.ctor) Создает объект ►

		public IfcObjectFactory(IIfcProductDescriptionResolver productDescriptionResolver, IModelObjectColorProvider colorProvider, IIfcPropertiesGenerator propertiesGenerator, IApplicationInformation applicationInformation) {
			Guard.ThrowIf.Argument.IsNull(applicationInformation);
			Guard.ThrowIf.Argument.IsNull(productDescriptionResolver);
			Guard.ThrowIf.Argument.IsNull(colorProvider);
			Guard.ThrowIf.Argument.IsNull(propertiesGenerator);
			_colorProvider = colorProvider;
			_applicationInformation = applicationInformation;
			var typeApplier = new IfcTypeApplier();
			_productBuilder = new IfcProductBuilder(productDescriptionResolver, typeApplier);
			_propertyAttacher = new IfcPropertyAttacher(propertiesGenerator);
		}

		#endregion

		#region ◄ Fields ►

		/// <summary>
		/// Null until Setup runs. The guard in CreateIfcObjectByModelObject throws in that case,
		/// and the catch logs through _model?, so that error is not recorded anywhere.
		/// </summary>
		private IIfcModelDecorator? _model;
		private IfcBuildingDecorator? _building;

		#endregion

		#region ◄ IIfcObjectFactory ►

		public IIfcPropertiesGenerator PropertiesGenerator => _propertyAttacher.PropertiesGenerator;

		/// <summary>
		/// Конвертирует объект AutoCAD в объект IFC 4 и добавляет его в модель
		/// </summary>
		/// <param name="net"> Объект AutoCAD </param>
		/// <param name="systemAttacher">Присоединитель к системам</param> 
		/// <param name="buildingModelObject">Объект информационный объект УГО</param>
		public void CreateIfcObjectByModelObject(IAcadNet net, IfcSystemAttacher systemAttacher, IBuildingModelObject buildingModelObject) {
			try {
				Guard.ThrowIf.Field.IsNull(_model);
				if (buildingModelObject.Virtual)
					return;
				// Ownerless objects in the two control-panel application types skip opening an
				// AutoCAD object and are built as flow segments.
				if (buildingModelObject.Owner.IsNull && (_applicationInformation.ApplicationType == ApplicationTypeEnum.ControlPanel || _applicationInformation.ApplicationType == ApplicationTypeEnum.RemoteControlPanel)) {
					TryCreateWithoutOwner(systemAttacher, buildingModelObject);
					return;
				}
				var acadObject = net.OpenObject(buildingModelObject.Owner);
				using (_model.BeginTransaction()) {
					var ifcObj = _productBuilder.Build(net, _model, buildingModelObject, acadObject);
					if (acadObject != null) {
						// Registration is keyed by the AutoCAD id, so later children whose
						// ParentOwner equals this id can nest under this product.
						_nestingTracker.Register(acadObject.AcId, ifcObj, buildingModelObject);
					}
					AttachToHierarchy(ifcObj, buildingModelObject);
					_propertyAttacher.AttachProperties(_model, acadObject, buildingModelObject, ifcObj);
					// A failed commit is only logged. The system attachment below still runs with
					// the same product.
					if (!_model.Commit())
						_model.AddError(PrisarixIfcToolsLocalizationDictionary.ОшибкаСозданияОбъекта.GetLocalizedString(), acadObject);
					systemAttacher.AttachObjectToSystem(acadObject, ifcObj);
				}
			}
			catch (Exception) {
				try {
					// Reopens the owner to log its TitleName. If reopening throws as well, the
					// inner catch logs with a null object, and the message then ends with an empty
					// name.
					_model?.AddError(PrisarixIfcToolsLocalizationDictionary.ОшибкаСозданияОбъекта.GetLocalizedString(), net.OpenObject(buildingModelObject.Owner));
				}
				catch (Exception) {
					_model?.AddError(PrisarixIfcToolsLocalizationDictionary.ОшибкаСозданияОбъекта.GetLocalizedString(), null);
				}
			}
		}

		public void FinalizeNesting() {
			if (_model is not null && _building is not null) {
				// Building.AddElement is the fallback for queued children whose parent was never
				// registered.
				_nestingTracker.FinalizeNesting(_model, _building.AddElement);
			}
		}

		/// <summary>
		/// Выполняет предварительные настройки для генерации моделей IFC
		/// </summary>
		/// <param name="model">Модель</param>
		/// <param name="building">Здание</param>
		public void Setup(IIfcModelDecorator model, IfcBuildingDecorator building) {
			Guard.ThrowIf.Argument.IsNull(model,nameof(model));
			_model = model;
			_building = building;
			_productBuilder.Setup(_colorProvider);
			_nestingTracker.Clear();
		}

		/// <summary>
		/// Сбрасывает настройки
		/// </summary>
		public void ResetSetup() {
			_model = null;
			_building = null;
			_productBuilder.Reset();
			_nestingTracker.Clear();
		}

		#endregion

		#region ◄ Explicit ►

		private void AttachToHierarchy(IIfcProduct? ifcObj, IBuildingModelObject buildingModelObject) {
			// A false result means there is no parent id or no product, so the element goes
			// straight into the building.
			if (!_nestingTracker.TryNestUnderParent(ifcObj, buildingModelObject, _model!)) {
				_building!.AddElement(ifcObj, buildingModelObject);
			}
		}
		private void TryCreateWithoutOwner(IfcSystemAttacher systemAttacher, IBuildingModelObject buildingModelObject) {
			using (_model!.BeginTransaction()) {
				// The segment is built from the model object alone, so the system attacher below
				// receives a null AutoCAD object.
				var ifcObj = _productBuilder.BuildFlowSegment(_model, buildingModelObject);
				AttachToHierarchy(ifcObj, buildingModelObject);
				if (!_model.Commit()) {
					_model.AddError(PrisarixIfcToolsLocalizationDictionary.ОшибкаСозданияОбъекта.GetLocalizedString(), null);
				}
				systemAttacher.AttachObjectToSystem(null, ifcObj);
			}
		}
		#endregion
	}
}
