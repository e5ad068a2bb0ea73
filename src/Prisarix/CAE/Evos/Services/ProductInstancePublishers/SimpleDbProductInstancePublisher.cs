/*
 * Publishes an object backed by a database record as one floor-attached instance, identified by
 * its AcId Guid without a sub id and named by its marking when it is labeled, otherwise by its
 * title name.
 */
using System;
using Prisarix.Acad;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Models;
using Prisarix.Data;
using Evos.Api.Model.Graphic;
using Evos.Api.Model.PredefinedFamilies;
using Evos.Api.Model;

namespace Prisarix.CAE.Evos.Services.ProductInstancePublishers
{
    public class SimpleDbProductInstancePublisher : EvosProductInstancePublisher, IEvosProductInstancePublisher
    {
        public virtual void Publish(object publishObject, IExchangeProduct product, IPublishContext context)
        {
            if (!PrepareExportObjects(publishObject, product, context, out EvosExportableObject exportableObject, out AcadObject acadObject))
            {
                return;
            }

            // A missing Db is an error, while a DbId of zero or below is silently skipped below.
            if (acadObject.Db == null)
            {
                throw new Exception($"{acadObject.GetType()}.Db == null!");
            }

            if (acadObject.Db.DbId <= 0)
            {
                return;
            }

            IDbObject objDb = acadObject.Db ?? throw new Exception("dbObject == null!");

            var instance = PublishInstanceFromDbObject(acadObject, objDb, product, context);
            // No sub id is used, so each drawing object maps to one fixed id.
            instance.KeyProperties.SetValue(GraphicFamilies.ModelObjectId.ObjectId, acadObject.AcId.ToGuid());
            if (acadObject is ILabeledObject lo)
            {
                instance.Properties.SetValue(EvosFamilies.ProductName.Name, lo.Marking);
            }
            else
            {
                instance.Properties.SetValue(EvosFamilies.ProductName.Name, acadObject.TitleName);
            }

            // Plane-mounted objects get their plane offset and rotation on top of the building
            // object's frame.
            var transform = GetVerticalObjectPosition(exportableObject.BuildingModelObject, acadObject);
            AttachInstanceToFloor(context, instance, exportableObject, transform);
        }
    }
}
