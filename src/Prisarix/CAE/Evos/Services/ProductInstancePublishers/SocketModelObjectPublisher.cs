/*
 * Publishes a socket-style building object through its properties object, attached to a parent
 * rather than a floor. An object is skipped when its parent owner is already populated in
 * ParentProductCache; otherwise a properties object with a database reference is published from
 * that record, one with only a graphic provider is published from a graphic product, and any
 * other, including null, yields nothing. Ids come from the properties object's sub id when
 * present, else from the export cache counter.
 */
using System;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Models;
using Prisarix.CAE.ObjectMount;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;
using Prisarix.Data;
using Evos.Api.Model.Graphic;
using Evos.Api.Model.PredefinedFamilies;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.Common.ValueObjects.Common;
using Evos.Api.Model;
using Prisarix.CAE.Evos.Interfaces;
using Evos.ModelsRepository.BasicData;

namespace Prisarix.CAE.Evos.Services.ProductInstancePublishers
{
    public sealed class SocketModelObjectPublisher : SimpleDbProductInstancePublisher
    {
        public override void Publish(object publishObject, IExchangeProduct product, IPublishContext context)
        {
            if (!PrepareExportObjects(publishObject, product, context, out EvosExportableObject exportableObject, out AcadObject acadObject))
            {
                return;
            }

            var propertiesObject = exportableObject.BuildingModelObject.PropertiesObject;
            // Checked before any registry call, so a skipped object leaves no instance behind.
            if (exportableObject.BuildingModelObject.ParentOwner.HasValue && context.ParentProductCache.IsAlreadyPopulated(exportableObject.BuildingModelObject.ParentOwner.Value))
            {
                return;
            }

            // The database reference wins when both interfaces are present; the graphic provider
            // is tried only when RefToDb is absent or null.
            if (!TryResolveDbRef(propertiesObject, out IDbObject refToDb))
            {
                if (TryResolveGraphicProvider(propertiesObject, out IDbGraphicProvider graphicProvider))
                {
                    PublishFromGraphicProvider(graphicProvider, propertiesObject, product, context, exportableObject, acadObject);
                }
                return;
            }

            PublishFromDb(propertiesObject, refToDb, product, context, exportableObject, acadObject);
        }

        private static bool TryResolveDbRef(object propertiesObject, out IDbObject refToDb)
        {
            // The as-cast turns a null or foreign properties object into a null result, so this
            // returns false instead of throwing.
            refToDb = (propertiesObject as IRefToDb)?.RefToDb;
            return refToDb != null;
        }

        private static bool TryResolveGraphicProvider(object propertiesObject, out IDbGraphicProvider graphicProvider)
        {
            graphicProvider = (propertiesObject as IRefToDbWithGraphicProviderObject)?.GraphicProvider;
            return graphicProvider != null;
        }

        private void PublishFromDb(object propertiesObject, IDbObject refToDb, IExchangeProduct product, IPublishContext context, EvosExportableObject exportableObject, IAcadObject acadObject)
        {
            // The properties object, not the drawing object, is the instance source here.
            var instance = PublishInstanceFromDbObject(propertiesObject, refToDb, product, context);
            instance.KeyProperties.SetValue(GraphicFamilies.ModelObjectId.ObjectId, ResolveModelObjectId(acadObject, propertiesObject, context));
            instance.Properties.SetValue(EvosFamilies.ProductName.Name, refToDb.DbName);
            AttachInstance(context, instance, exportableObject, GetObjectWithViewPartTransformation(exportableObject.BuildingModelObject));
        }

        private void PublishFromGraphicProvider(IDbGraphicProvider graphicProvider, object propertiesObject, IExchangeProduct product, IPublishContext context, EvosExportableObject exportableObject, IAcadObject acadObject)
        {
            // The graphic product is obtained through this publisher and context; a null result
            // ends publishing without an instance.
            var grafProduct = DbGraphicExporter.GetOrCreateGraphicProduct(graphicProvider, context, this);

            if (grafProduct is null || propertiesObject is null)
            {
                return;
            }

            // The graphic product is categorized as General before the instance refers to it.
            grafProduct.Properties.SetValue(EvosFamilies.ProductCategorization.ProductKind, ProductKind.General);
            // Created directly from the graphic product, without the type-publisher lookup used by
            // PublishInstanceFromDbObject.
            var instance = context.ProductRegistry.NewProductInstance(propertiesObject, product, grafProduct);
            instance.System = context.System;
            instance.KeyProperties.SetValue(GraphicFamilies.ModelObjectId.ObjectId, ResolveModelObjectId(acadObject, propertiesObject, context));
            AttachInstance(context, instance, exportableObject, GetObjectWithViewPartTransformation(exportableObject.BuildingModelObject));
        }

        private Guid ResolveModelObjectId(IAcadObject acadObject, object propertiesObject, IPublishContext context)
        {
            // Example: with SubId 3 the id is AcId.ToGuid(3) regardless of call order; two sockets
            // of one drawing object without SubId get counts 1 and 2 from the cache.
            var subId = (propertiesObject as IBuildingModelObjectSubId)?.SubId;
            if (subId.HasValue)
            {
                return acadObject.AcId.ToGuid(subId);
            }
            return ModelObjectIdGenerator.GenerateIdBasedOnExportCache(acadObject.AcId, this, context);
        }

        private TransformationMatrix GetObjectWithViewPartTransformation(IBuildingModelObject modelObject)
        {
            var trBm = base.ToTransformationMatrix(modelObject.Center, modelObject.AxisX, modelObject.AxisY, modelObject.AxisZ);

            var vp = modelObject.ViewParts.FirstOrDefault();
            if (vp == null)
            {
                return trBm;
            }

            // The first view part's rotation angles are passed as stored, and the zero-offset
            // matrix applies only that rotation after the building object's frame.
            var rot = Matrix3DFactory.CreateRotationMatrix(vp.AlphaRot, vp.BetaRot, vp.GammaRot);
            var tr = base.ToTransformationMatrix(new Point3d(0, 0, 0), rot.X, rot.Y, rot.Z);
            return trBm * tr;
        }


    }
}
