/*
 * Publishes a sub-element as one floor-attached instance from the database record referenced by
 * its properties object, with an id fixed by the drawing object's AcId and the sub-element's
 * SubId. The placement is the building object's own frame, with no plane or view-part rotation.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Interfaces;
using Prisarix.CAE.Evos.Models;
using Evos.Api.Model.Graphic;
using Evos.Api.Model.PredefinedFamilies;
using Evos.Api.Model;

namespace Prisarix.CAE.Evos.Services.ProductInstancePublishers
{
    public sealed class SubElementProductInstancePublisher : EvosProductInstancePublisher, IEvosProductInstancePublisher
    {
        public void Publish(object publishObject, IExchangeProduct product, IPublishContext context)
        {
            Guard.ThrowIf.Argument.IsNull(publishObject, nameof(publishObject));
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));
            Guard.ThrowIf.Argument.IsNull(context, nameof(context));

            if (!PrepareExportObjects(publishObject, product, context, out EvosExportableObject exportableObject, out AcadObject acadObject))
            {
                return;
            }

            var buildingObject = exportableObject.BuildingModelObject;
            // A direct cast, so a properties object of another type throws InvalidCastException
            // instead of being skipped.
            var subElementObject = (IEvosSubElementObject)buildingObject.PropertiesObject;

            var refToDb = subElementObject.RefToDb;
            // A missing reference or a DbId of zero or below publishes nothing.
            if (refToDb == null || refToDb.DbId <= 0)
            {
                return;
            }

            var instance = PublishInstanceFromDbObject(acadObject, refToDb, product, context);
            instance.KeyProperties.SetValue(GraphicFamilies.ModelObjectId.ObjectId, acadObject.AcId.ToGuid(subElementObject.SubId));
            instance.Properties.SetValue(EvosFamilies.ProductName.Name, refToDb.DbName);
            var transform = ToTransformationMatrix(buildingObject.Center, buildingObject.AxisX, buildingObject.AxisY, buildingObject.AxisZ);
            AttachInstanceToFloor(context, instance, exportableObject, transform);
        }
    }
}
