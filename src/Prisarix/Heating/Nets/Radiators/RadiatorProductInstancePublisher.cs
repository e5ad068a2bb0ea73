/*
 * Exports a radiator as a product instance: after the base class prepares the exchange and CAD
 * objects, it checks the database record, builds the instance from the DbRadiator with a
 * RadiatorPublishingContext, stamps the CAD object id and marking, and attaches the instance to
 * its floor at the object's vertical position.
 */
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Reflection;
using Evos.Api.Model.Graphic;
using Evos.Api.Model.PredefinedFamilies;
using Prisarix.CAE;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Heating.DbObjects;
using Prisarix.CAE.Localization;
using System;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.CAE.Evos.Models;
using Evos.Api.Model;

namespace Prisarix.Heating.Nets.Radiators
{
    public sealed class RadiatorProductInstancePublisher : SimpleDbProductInstancePublisher
    {
        public override void Publish(object publishObject, IExchangeProduct product, IPublishContext context)
        {
            EvosExportableObject evosObject;
            AcadObject acadObject;

            // When preparation fails the object is skipped without an error.
            if (!PrepareExportObjects(publishObject, product, context, out evosObject, out acadObject))
                return;

            const string objName = nameof(RadiatorProductInstancePublisher);

            if (acadObject.Db == null)
                throw new Exception($"{acadObject.GetType()}.{nameof(acadObject.Db)} == null!");
            // A missing record throws, but a record with DbId 0 or below is skipped quietly.
            if (acadObject.Db.DbId <= 0)
                return;
            if (!(acadObject is Radiator radiator))
                throw new Exception(
                    $"{objName} can only handle objects of type {typeof (Radiator).FullName}. Wrong type passed: {acadObject.GetType()}");
            var dbObject = acadObject.Db ?? throw new Exception("dbObject == null!");
            if (!(dbObject is DbRadiator dbRadiator))
                throw new Exception($"{nameof(Radiator)}.{nameof(acadObject.Db)} must be of type {typeof(DbRadiator).FullName} but is of type {dbObject.GetType()}");

            var ctc = new RadiatorPublishingContext
            {
                DbRadiator = dbRadiator,
                Radiator = radiator
            };

            // The context gives the instance builder both the CAD radiator and its record.
            var instance = PublishInstanceFromDbObject(acadObject, ctc, product, context);

            // The key property holds AcId as a Guid, tying the instance to the CAD object.
            instance.KeyProperties.SetValue(GraphicFamilies.ModelObjectId.ObjectId, acadObject.AcId.ToGuid());

            if (acadObject is ILabeledObject labeledObject)
            {
                // Only labeled objects get a product name, taken from their Marking.
                instance.Properties.SetValue(EvosFamilies.ProductName.Name, labeledObject.Marking);
            }

            var baseModelTransform = GetVerticalObjectPosition(evosObject.BuildingModelObject, acadObject);

            AttachInstanceToFloor(context, instance, evosObject, baseModelTransform);
        }
    }
}
