/*
 * Publishes an opening kit as an exchange product instance. The instance carries a generated model
 * object id and a product name, and it is attached to a floor.
 */
using System;
using Evos.Api.Model.Graphic;
using Evos.Api.Model.PredefinedFamilies;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Models;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;

namespace Prisarix.CAE.Objects.Opening;
public sealed class AcadOpeningKitProductInstancePublisher : SimpleDbProductInstancePublisher
{
	public override void Publish(object publishObject, global::Evos.Api.Model.IExchangeProduct product, IPublishContext context)
	{
		Prisarix.CAE.Evos.Models.EvosExportableObject exportableObject;
		AcadObject acadObject;
		// Nothing is published unless the export objects can be prepared.
		if (PrepareExportObjects(publishObject, product, context, out exportableObject, out acadObject))
		{
			IBuildingModelObject building = exportableObject.BuildingModelObject;
			// The building object's properties must reference a database object. Without one, the
			// kit is skipped and no instance is created.
			Prisarix.Data.IDbObject db = (building.PropertiesObject as Prisarix.Data.IRefToDb)?.RefToDb;
			if (!(db == null))
			{
				GlobalId acId = acadObject.AcId;
				// The id is derived from the object's GlobalId through the export cache, so a
				// repeated export of the same object can reuse its id.
				Guid objectId = ModelObjectIdGenerator.GenerateIdBasedOnExportCache(acId, this, context);
				global::Evos.Api.Model.IExchangeProductInstance exchangeProductInstance = PublishInstanceFromDbObject(acadObject, db, product, context);
				exchangeProductInstance.KeyProperties.SetValue<Guid>(GraphicFamilies.ModelObjectId.ObjectId, objectId);
				// Labeled objects are named by their marking, and all other objects by their title
				// name.
				if (acadObject is ILabeledObject labeledObject)
				{
					exchangeProductInstance.Properties.SetValue<string>(EvosFamilies.ProductName.Name, labeledObject.Marking);
				}
				else
				{
					exchangeProductInstance.Properties.SetValue<string>(EvosFamilies.ProductName.Name, acadObject.TitleName);
				}
				Prisarix.Common.ValueObjects.Common.TransformationMatrix verticalObjectPosition = GetVerticalObjectPosition(building, acadObject);
				AttachInstanceToFloor(context, exchangeProductInstance, exportableObject, verticalObjectPosition);
			}
		}
	}
}
