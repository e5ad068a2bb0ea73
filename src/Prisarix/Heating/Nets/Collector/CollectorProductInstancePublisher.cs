/*
 * Publishes a collector instance into the exchange model. It accepts only Collector objects and
 * wraps each one in a CollectorPublishingContext for the product publisher. It then stamps the
 * instance with the object's id and title, and attaches it to a floor at the computed vertical
 * position.
 */
using Prisarix.Acad;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Evos.Api.Model;
using Evos.Api.Model.Graphic;
using Evos.Api.Model.PredefinedFamilies;
using System;

namespace Prisarix.Heating.Nets.Collector
{
    public sealed class CollectorProductInstancePublisher : SimpleDbProductInstancePublisher
    {
        private const string SERVICE_NAME = nameof(CollectorProductInstancePublisher);

        public override void Publish(object publishObject, IExchangeProduct product, IPublishContext context)
        {
            // When preparation fails, nothing is published and no error is raised.
            if (!PrepareExportObjects(publishObject, product, context, out var evosExportableObject, out var obj))
            {
                return;
            }

            if (obj is not Collector myObject)
            {
                // Any other object type is a hard failure carrying the received type's name.
                throw new Exception($"{SERVICE_NAME} can only handle objects of type {typeof(Collector).FullName}. Wrong type passed: {obj.GetType()}");
            }

            var publishingObject = new CollectorPublishingContext
            {
                Collector = myObject
            };

            var instance = PublishInstanceFromDbObject(obj, publishingObject, product, context);

            // The key property is the object's own id as a Guid, while the product name comes from
            // the object's title.
            instance.KeyProperties.SetValue(GraphicFamilies.ModelObjectId.ObjectId, obj.AcId.ToGuid());
            instance.Properties.SetValue(EvosFamilies.ProductName.Name, obj.TitleName);

            var position = GetVerticalObjectPosition(evosExportableObject.BuildingModelObject, obj);

            AttachInstanceToFloor(context, instance, evosExportableObject, position);
        }
    }
}
