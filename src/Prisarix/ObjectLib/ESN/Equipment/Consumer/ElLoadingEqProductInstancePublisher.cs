/*
 * Publishes an ElLoadingEq to an Evos exchange product. After the shared preparation succeeds, it
 * builds an instance from the object's TechEquipPrp record and stores the object's AcId as a Guid
 * key. It copies the marking as the product name when the object is labeled, then attaches the
 * instance to a floor at the object's vertical position.
 */
using Evos.Api.Model.Graphic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Models;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.Electrica;
using System;

namespace Prisarix.ObjectLib.ESN.Equipment.Consumer
{
    public sealed class ElLoadingEqProductInstancePublisher : SimpleDbProductInstancePublisher
    {
        public override void Publish(
            object publishObject,
            global::Evos.Api.Model.IExchangeProduct product,
            IPublishContext context
            )
        {
            EvosExportableObject exportableObject;
            AcadObject acadObject;
            // When preparation fails, publishing ends here and nothing is written.
            if (!PrepareExportObjects(publishObject, product, context, out exportableObject, out acadObject))
                return;

            var loadingEq = acadObject as ElLoadingEq;
            // Any other object type is treated as an error rather than skipped.
            if (loadingEq == null)
                throw new Exception($"{acadObject.GetType().Name} is not a descendant of {nameof(ElLoadingEq)}");

            var prp = loadingEq.TechEquipPrp;
            // An object with no technical equipment record is skipped without an instance being
            // created.
            if (prp == null)
                return;

            var instance = PublishInstanceFromDbObject(acadObject, prp, product, context);
            // Stores the object's AcId, converted to a Guid, under the ObjectId key property of
            // the instance.
            instance.KeyProperties.SetValue(global::Evos.Api.Model.PredefinedFamilies.GraphicFamilies.ModelObjectId.ObjectId, ((Prisarix.Acad.IAcadObject)acadObject).AcId.ToGuid());
            if (acadObject is ILabeledObject labeledObject)
            {
                instance.Properties.SetValue(global::Evos.Api.Model.PredefinedFamilies.EvosFamilies.ProductName.Name, labeledObject.Marking);
            }
            // The vertical position is computed from the building model object first, because
            // floor attachment takes it as input.
            var verticalPosition = GetVerticalObjectPosition(exportableObject.BuildingModelObject, acadObject);
            AttachInstanceToFloor(context, instance, exportableObject, verticalPosition);
        }
    }
}
