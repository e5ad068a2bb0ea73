/*
 * Base for the instance publishers: PrepareExportObjects validates and unpacks the published
 * object and skips virtual building objects, PublishInstanceFromDbObject creates a registry
 * instance whose product comes from the publisher registered for the database object's type, and
 * the transform helpers turn building-model centers and axes into TransformationMatrix values for
 * the attach calls. Each Publish in the derived classes shown starts with PrepareExportObjects and
 * returns when it yields false, then creates the instance, sets its ids and attaches it.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Evos.Interfaces;
using Prisarix.CAE.Evos.Models;
using Prisarix.CAE.ObjectMount;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;
using Prisarix.Acad.BuildingModel;
using Evos.Api.Model;
using Prisarix.Acad;

namespace Prisarix.CAE.Evos.Services.ProductInstancePublishers
{
    public abstract class EvosProductInstancePublisher
    {
        /// <summary>
        /// One attacher per publisher instance; both attach helpers forward to it with the same
        /// context, instance, object and location.
        /// </summary>
        private readonly IEvosInstanceAttacher _attacher = new EvosInstanceAttacher();

        /// <summary>
        /// Проверка входных параметров для экспортера
        /// </summary>
        /// <exception cref="Exception"></exception>
        protected bool PrepareExportObjects(object publishObject, IExchangeProduct product, IPublishContext context, out EvosExportableObject exportableObject, out AcadObject acadObject)
        {
            // Nulls fail here with argument exceptions before any type checks, so a null publish
            // object never reaches ResolvePublishObjects.
            Guard.ThrowIf.Argument.IsNull(context, nameof(context));
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));
            Guard.ThrowIf.Argument.IsNull(publishObject, nameof(publishObject));

            // Throws rather than returning false when the object has the wrong shape, so the out
            // values are always assigned once this returns.
            ResolvePublishObjects(publishObject, out exportableObject, out acadObject);
            // False only for virtual building model objects; callers then publish nothing but
            // still hold valid out values.
            return ShouldExport(exportableObject);
        }

        private void ResolvePublishObjects(object publishObject, out EvosExportableObject exportableObject, out AcadObject acadObject)
        {
            // The published object must be an EvosExportableObject; any other type is an error,
            // not a skip.
            if (!(publishObject is EvosExportableObject exportable))
            {
                throw new Exception($"{publishObject.GetType()} must be of type {nameof(exportableObject)}");
            }

            exportableObject = exportable;

            if (!(exportableObject.AcadObject is AcadObject acad))
            {
                throw new Exception($"dbObject is not AcadObject!");
            }

            acadObject = acad;

            // Checked after the AcadObject cast, so an AcadObject that lacks IDbIdProvider still
            // throws here.
            if (!(exportableObject.AcadObject is IDbIdProvider))
            {
                throw new Exception($"{publishObject.GetType()}.dbObject does not implement IDbIdProvider!");
            }
        }

        private bool ShouldExport(EvosExportableObject exportableObject)
        {
            return !exportableObject.BuildingModelObject.Virtual;
        }

        /// <summary>
        /// Вызывает метод расширения для присоединения экземпляра на локацию модели
        /// </summary>
        protected void AttachInstanceToFloor(IPublishContext publishContext, IExchangeProductInstance instance, EvosExportableObject exportableObject, TransformationMatrix instanceLocation)
        {
            _attacher.AttachInstanceToFloor(publishContext, instance, exportableObject, instanceLocation);
        }

        /// <summary>
        /// Вызывает метод расширения для присоединения экземпляра на родительский объект
        /// </summary>
        protected void AttachInstance(IPublishContext publishContext, IExchangeProductInstance instance, EvosExportableObject exportableObject, TransformationMatrix instanceLocation)
        {
            _attacher.AttachInstance(publishContext, instance, exportableObject, instanceLocation);
        }

        /// <summary>
        /// Публикует экземпляр из объекта БД
        /// </summary>
        protected IExchangeProductInstance PublishInstanceFromDbObject(object sourceObject, object dbObject, IExchangeProduct product, IPublishContext context)
        {
            // The product is resolved first because the registry needs it to create the instance;
            // a missing type publisher throws KeyNotFoundException before NewProductInstance is
            // called.
            var dbTypeProduct = GetDbTypeProduct(dbObject, context);
            var instance = context.ProductRegistry.NewProductInstance(sourceObject, product, dbTypeProduct);
            instance.System = context.System;
            return instance;
        }

        /// <summary>
        /// Получить положение вертикального объекта в виде трансформ матриксы
        /// </summary>
        protected TransformationMatrix GetVerticalObjectPosition(IBuildingModelObject modelObject, IAcadObject verticalObject)
        {
            // The building object's own frame; returned unchanged for objects that are not
            // plane-mounted.
            var mountTransform = ToTransformationMatrix(modelObject.Center, modelObject.AxisX, modelObject.AxisY, modelObject.AxisZ);

            if (!(verticalObject is IPlaneMountObject planeObject))
            {
                return mountTransform;
            }

            // The plane's three angles go through ToRadians before building the rotation, whose X,
            // Y and Z serve as the axes of a plane transform placed at the plane's X, Y, Z offset.
            var rot = Matrix3DFactory.CreateRotationMatrix(planeObject.TransformMatrix.AlphaAngle.ToRadians(), planeObject.TransformMatrix.BetaAngle.ToRadians(), planeObject.TransformMatrix.GammaAngle.ToRadians());
            var planeTransform = ToTransformationMatrix(new Point3d(planeObject.TransformMatrix.X, planeObject.TransformMatrix.Y, planeObject.TransformMatrix.Z), rot.X, rot.Y, rot.Z);

            // The mount frame is the left operand; matrix products do not commute, so swapping the
            // order changes the placement.
            return mountTransform * planeTransform;
        }

        /// <summary>
        /// Получает продукт для объекта БД через публикатор его типа
        /// </summary>
        /// <exception cref="KeyNotFoundException"></exception>
        protected INewExchangeProduct GetDbTypeProduct(object dbObject, IPublishContext context)
        {
            var dbObjectType = dbObject.GetType();

            // Lookup is by the object's runtime type from GetType, not by the declared parameter
            // type.
            if (!context.MoveStrategiesCache.TryGetProductPublisher(dbObjectType, out IEvosProductPublisher publisher))
            {
                throw new KeyNotFoundException("Product publisher not found for '" + dbObjectType.FullName + "'");
            }

            return publisher.Publish(dbObject, context);
        }

        protected TransformationMatrix ToTransformationMatrix(Point3d center, Point3d axisX, Point3d axisY, Point3d axisZ)
        {
            // Only the center goes through the millimetre-to-metre conversion; the axes are copied
            // as plain direction components.
            var position = ToPosition3D(center);
            var vectorX = ToCommonVector(axisX);
            var vectorY = ToCommonVector(axisY);
            var vectorZ = ToCommonVector(axisZ);

            return new TransformationMatrix(ref position, ref vectorX, ref vectorY, ref vectorZ);
        }

        private Position3D ToPosition3D(Point3d point)
        {
            // Each coordinate is passed through Meter.FromMillimeter, so building-model points are
            // taken to be in millimetres.
            return new Position3D(
                ValueObjectsAccess.Meter.FromMillimeter(point.X),
                ValueObjectsAccess.Meter.FromMillimeter(point.Y),
                ValueObjectsAccess.Meter.FromMillimeter(point.Z));
        }

        private Vector3 ToCommonVector(Point3d vector) =>
            new(vector.X, vector.Y, vector.Z);

    }
}
