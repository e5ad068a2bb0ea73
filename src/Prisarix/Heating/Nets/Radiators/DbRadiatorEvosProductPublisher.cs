/*
 * Publishes a radiator database record as an exchange product, using the record id plus
 * SpecSectionCount as its key. For a radiator flagged as sectional with more than one section, the
 * product becomes an assembly. It holds one shared section product, created once per DbId through
 * the export cache and placed SectionCount times along X. Any other radiator gets its own body
 * graphic. Graphics are copied from the record's 3D view when that view has entities. Otherwise a
 * gray extruded profile is built, and sectional assemblies also get two connecting tubes.
 */
using System;
using System.Collections.Generic;
using Evos.Api.Model;
using Evos.Api.Model;
using Evos.Api.Model.Graphic;
using Evos.Api.Model.PredefinedFamilies;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Heating.DbObjects;
using Prisarix.Utils.Point3d;
using Prisarix.Common.Guard;
using Prisarix.Extensions;

namespace Prisarix.Heating.Nets.Radiators
{
    /// <summary>Определяет, как экспортируются измерения из DbRadiator в эвос.</summary>
    public sealed class DbRadiatorEvosProductPublisher : DbObjectEvosProductPublisher<string, RadiatorPublishingContext>
    {
        // NOTE : Ключ используется для того чтобы не было дублирования радиаторов при одинаковом количестве секций

        /// <summary>Возвращает ключ, в котором DbRadiator однозначно определяет получившийся продукт.</summary>
        /// <param name="dbObject">Исходный объект.</param>
        /// <returns>Ключ.</returns>
        protected override string GetKey(RadiatorPublishingContext dbObject)
        {
            // The key joins id and section count, so DbId 42 with SpecSectionCount 10 gives
            // "42_10".
            var dbRadiatorId = dbObject.DbRadiator.DbId;
            var sectionCount = dbObject.Radiator.SpecSectionCount;
            return $"{dbRadiatorId}_{sectionCount}";
        }

        /// <summary>
        /// A section radiator with one section fails this test and is exported as a plain product
        /// with its own body.
        /// </summary>
        private bool IsSectionalRadiator(RadiatorPublishingContext context) => context.Radiator.IsSectionRadiator && context.Radiator.SectionCount > 1;

        private bool HasDbGraphics(DbRadiator dbRadiator)
        {
            // A missing 3D view, a missing graphic view or an empty entity list all count as no
            // graphics, which switches callers to the generated mesh.
            return dbRadiator.Db3dView?.GraphicView != null && !dbRadiator.Db3dView.GraphicView.Entities.IsEmpty();
        }

        protected override object GetDecoratedPropertiesObject(RadiatorPublishingContext radiatorContext)
        {
            // For an assembly this returns null, so the record's properties go only onto the
            // shared section product built in GetOrCreateSectionProduct.
            return IsSectionalRadiator(radiatorContext) ? null : radiatorContext.DbRadiator;
        }

        private void SetAssemblyKeyProperties(RadiatorPublishingContext radiatorContext, IExchangePropertyContainer assemblyProduct)
        {
            if (!IsSectionalRadiator(radiatorContext))
                return;

            var dbRadiator = radiatorContext.DbRadiator;
            var sectionCount = radiatorContext.Radiator.SectionCount;

            var hasName = !string.IsNullOrWhiteSpace(dbRadiator.DbName);
            var hasManufacturer = !string.IsNullOrWhiteSpace(dbRadiator.Manufacturer);
            var hasCode = !string.IsNullOrWhiteSpace(dbRadiator.Code);

            // The complex name is set only when name, manufacturer and code are all non-blank,
            // otherwise it is set to an empty string. Example: name R, manufacturer M, code C with
            // 6 sections gives "[R]-[M]-[C] (6 секций)".
            var complexName = (hasName && hasManufacturer && hasCode) ? $"[{dbRadiator.DbName}]-[{dbRadiator.Manufacturer}]-[{dbRadiator.Code}] ({sectionCount} секций)" : string.Empty;
            // Unlike the complex name, this needs only a non-blank DbName.
            var assemblyName = hasName ? $"{dbRadiator.DbName} ({sectionCount} секций)" : string.Empty;

            assemblyProduct.KeyProperties.SetValue(GraphicFamilies.ComplexProductName.Name, complexName);
            assemblyProduct.KeyProperties.SetValue(EvosFamilies.ProductName.Name, assemblyName);
        }

        /// <summary>Экспортирует запись.</summary>
        /// <param name="dbObject">Запись.</param>
        /// <param name="publishContext">Контекст.</param>
        /// <returns>Продукт.</returns>
        protected override INewExchangeProduct ExportDbObject(RadiatorPublishingContext dbObject, IPublishContext publishContext)
        {
            // The product is created for the record itself, so the assembly and its shared section
            // product are both registered against the same DbRadiator.
            var dbObjectProduct = publishContext.ProductRegistry.NewProduct(dbObject.DbRadiator);
            
            SetAssemblyKeyProperties(dbObject, dbObjectProduct);

            // GetDecoratedPropertiesObject is called once for each of these two steps. Both calls
            // receive null for a sectional assembly.
            SetCommonDbObjectProperties(GetDecoratedPropertiesObject(dbObject), dbObjectProduct);
            ExportDbObjectPropertiesFromAttributes(GetDecoratedPropertiesObject(dbObject), dbObjectProduct, publishContext);

            ExportGraphic(dbObject, publishContext, dbObjectProduct);
            return dbObjectProduct;
        }

        /// <summary>Экспортирует графику объекта.</summary>
        /// <param name="radiatorContext">Объект-источник.</param>
        /// <param name="publishContext">Контекст экспорта.</param>
        /// <param name="dbObjectProduct">Продукт, в котором хранится всё.</param>
        protected override void ExportGraphic(RadiatorPublishingContext radiatorContext, IPublishContext publishContext, INewExchangeProduct dbObjectProduct)
        {
            var dbRadiator = radiatorContext.DbRadiator;
            var radiator = radiatorContext.Radiator;

            // This branch returns before FillProductGraphic, so an assembly has no body mesh of
            // its own, only section instances and possibly tubes.
            if (IsSectionalRadiator(radiatorContext))
            {
                ExportSectionalAssembly(radiator, dbRadiator, publishContext, dbObjectProduct);
                return;
            }

            FillProductGraphic(dbRadiator, publishContext, dbObjectProduct);
        }

        private void ExportSectionalAssembly(Radiator radiator, DbRadiator dbRadiator, IPublishContext publishContext, INewExchangeProduct assemblyProduct)
        {
            var sectionProduct = GetOrCreateSectionProduct(dbRadiator, publishContext);
            
            var sectionCount = radiator.SectionCount;
            // A positive record Length is taken as the length of one section, and 800 is used
            // otherwise.
            var singleSectionLength = GetSingleSectionLength(dbRadiator, 1);
            var totalLength = singleSectionLength * sectionCount;
            
            // This spacing makes the section offsets symmetric about zero, running from
            // -(totalLength/2 - 0.45·L) to +(totalLength/2 - 0.45·L). Example: L = 100 and 5
            // sections give total 500 and step 100·4.1/4 = 102.5, so the offsets are -205, -102.5,
            // 0, 102.5, 205. The divisor is never zero because sectional radiators have more than
            // one section.
            var step = singleSectionLength * (sectionCount - 0.9) / (sectionCount - 1);

            for (var index = 0; index < sectionCount; index++)
            {
                var shiftX = -totalLength / 2 + step * index + singleSectionLength * 0.9 / 2;
                var position = new Point3d(shiftX, 0, 0);
                var instance = publishContext.ProductRegistry.NewProductInstance(radiator, assemblyProduct, sectionProduct);
                // The id is the 1-based index in hex, left-padded to 32 digits. Index 0 gives
                // ...0001 and index 10 gives ...000B, so each instance gets a distinct id within
                // the assembly.
                instance.KeyProperties.SetValue(GraphicFamilies.ModelObjectId.ObjectId, new Guid((index + 1).ToString("X").PadLeft(32, '0')));

                // The matrix has identity axes, so each section is only shifted along X and never
                // rotated.
                var transformation = CreateTranslationMatrix(position);
                instance.Properties.SetValue(EvosFamilies.SpaceGraphicModel.Transformation, transformation);
            }

            // Если нет графики у ДБ радиатора, то будем рисовать свою версию
            if (!HasDbGraphics(dbRadiator))
                AddConnectingTubes(radiator, publishContext, assemblyProduct, totalLength);
        }

        private INewExchangeProduct GetOrCreateSectionProduct(DbRadiator dbRadiator, IPublishContext publishContext)
        {
            // The cache lives in the publish context and is keyed by DbId alone. Assemblies of the
            // same record with different section counts therefore share one section product.
            var cache = publishContext.ExportCache.GetOrAdd<int,INewExchangeProduct>(this, string.Empty);

            if (cache.TryGetValue(dbRadiator.DbId, out var existingProduct))
            {
                // A cached entry whose value is null throws instead of being rebuilt.
                Guard.ThrowIf.Field.IsNull(existingProduct, nameof(existingProduct));
                return existingProduct;
            }

            var newProduct = publishContext.ProductRegistry.NewProduct(dbRadiator);
            SetCommonDbObjectProperties(dbRadiator, newProduct);
            ExportDbObjectPropertiesFromAttributes(dbRadiator, newProduct, publishContext);

            // Passing true sizes the mesh to a single section and shortens it to 0.9 of that
            // length.
            FillProductGraphic(dbRadiator, publishContext, newProduct, true);

            // The product is cached only after its properties and graphic are filled. A failure
            // above therefore leaves no entry behind.
            cache.Add(dbRadiator.DbId, newProduct);
            return newProduct;
        }

        private void FillProductGraphic(DbRadiator dbRadiator, IPublishContext publishContext, INewExchangeProduct product, bool isSectionItem = false)
        {
            if (HasDbGraphics(dbRadiator))
            {
                AddDbGraphic(dbRadiator, product, publishContext);
                return;
            }

            // Non-positive dimensions fall back to 500 for height, 100 for depth and 800 for
            // length.
            var height = dbRadiator.Height <= 0 ? 500 : dbRadiator.Height;
            var depth = dbRadiator.Depth <= 0 ? 100 : dbRadiator.Depth;
            var length = isSectionItem ? GetSingleSectionLength(dbRadiator, 1) : (dbRadiator.Length <= 0 ? 800 : dbRadiator.Length);
            
            // Section items are extruded to 90% of their length, so L = 100 gives 90. This leaves
            // a gap between neighbouring instances spaced by the step from
            // ExportSectionalAssembly.
            var extrudeLength = isSectionItem ? (length * 0.9) : length;

            var points = GetProfilePoints(height, depth);

            var color = new EntityColor(200, 200, 200); 
            var meshGraphic = MeshGraphicHelper.GenerateExtrudedMesh(points, Point3d.AxeX * extrudeLength, color, false, true);
            publishContext.ModelBuilder.AddGraphic(product, meshGraphic);
        }

        private double GetSingleSectionLength(DbRadiator dbRadiator, int sectionCountForFallback)
        {
            // A positive record length is returned as is, whatever count is passed. Both callers
            // here pass 1, so the fallback is 800.
            if (dbRadiator.Length > 0)
                return dbRadiator.Length;

            // The 800 mm default length is split by the given count; a count of zero or less is
            // treated as 1. Example: a count of 8 gives 100, while a count of 1 gives 800.
            return 800.0 / (sectionCountForFallback > 0 ? sectionCountForFallback : 1);
        }

        private List<Point3d> GetProfilePoints(double height, double depth)
        {
            var points = new List<Point3d>();
            // A profile no taller than it is deep becomes a plain rectangle, depth wide along X
            // and height tall along Y.
            if (height <= depth)
            {
                points.Add(new Point3d(-depth / 2, 0, 0));
                points.Add(new Point3d(-depth / 2, height, 0));
                points.Add(new Point3d(depth / 2, height, 0));
                points.Add(new Point3d(depth / 2, 0, 0));
            }
            else
            {
                // A taller profile is a five-point outline with its top-left corner cut. Example:
                // height 500 and depth 100 give (-25,500), (-50,450), (-50,0), (50,0), (50,500).
                points.Add(new Point3d(-depth / 4, height, 0));
                points.Add(new Point3d(-depth / 2, height - depth / 2, 0));
                points.Add(new Point3d(-depth / 2, 0, 0));
                points.Add(new Point3d(depth / 2, 0, 0));
                points.Add(new Point3d(depth / 2, height, 0));
            }
            return points;
        }

        private void AddConnectingTubes(Radiator radiator, IPublishContext publishContext, INewExchangeProduct assemblyProduct, double totalLength)
        {
            // All four chokes must be non-null before any value is read, even though each tube
            // uses only one of a pair.
            Guard.ThrowIf.Field.IsNull(radiator.FirstLeftChoke, nameof(radiator.FirstLeftChoke));
            Guard.ThrowIf.Field.IsNull(radiator.FirstRightChoke, nameof(radiator.FirstRightChoke));
            Guard.ThrowIf.Field.IsNull(radiator.SecondLeftChoke, nameof(radiator.SecondLeftChoke));
            Guard.ThrowIf.Field.IsNull(radiator.SecondRightChoke, nameof(radiator.SecondRightChoke));

            // Each tube takes its height and depth shift from the right choke of its pair when
            // that choke is present, and from the left choke otherwise.
            var height1 = radiator.FirstRightChoke.IsPresent ? radiator.FirstRightChoke.LengthFromBottom : radiator.FirstLeftChoke.LengthFromBottom;
            var height2 = radiator.SecondRightChoke.IsPresent ? radiator.SecondRightChoke.LengthFromBottom : radiator.SecondLeftChoke.LengthFromBottom;

            var depth1 = radiator.FirstRightChoke.IsPresent ? radiator.FirstRightChoke.DepthShift : radiator.FirstLeftChoke.DepthShift;
            var depth2 = radiator.SecondRightChoke.IsPresent ? radiator.SecondRightChoke.DepthShift : radiator.SecondLeftChoke.DepthShift;

            // The value GetRadius returns for PipeId is passed as the circle size of both tubes.
            var diameter = Prisarix.PipingDB.PipeProjectDatabase.DbPipe.GetRadius(radiator.PipeId);

            var extrusion = Point3d.AxeX * totalLength;

            // The circle has 36 segments and is centred at (depth shift, height from bottom). The
            // two tubes get different colors.
            var points1 = MeshGraphicHelper.GetCircleProfile(diameter, depth1, height1, 36);
            var tube1 = MeshGraphicHelper.GenerateExtrudedMesh(points1, extrusion, new EntityColor(120, 120, 80), false, true);
            publishContext.ModelBuilder.AddGraphic(assemblyProduct, tube1);

            var points2 = MeshGraphicHelper.GetCircleProfile(diameter, depth2, height2, 36);
            var tube2 = MeshGraphicHelper.GenerateExtrudedMesh(points2, extrusion, new EntityColor(80, 80, 120), false, true);
            publishContext.ModelBuilder.AddGraphic(assemblyProduct, tube2);
        }

        private TransformationMatrix CreateTranslationMatrix(Point3d center)
        {
            var position = ToPosition3D(center);
            var xAxe = new Vector3(1, 0, 0);
            var yAxe = new Vector3(0, 1, 0);
            var zAxe = new Vector3(0, 0, 1);
            return new TransformationMatrix(position, xAxe, yAxe, zAxe);
        }

        private Position3D ToPosition3D(Point3d point)
        {
            // Point coordinates are treated as millimetres and converted to metres, so an offset
            // of 205 becomes 0.205 m.
            return new Position3D(ValueObjectsAccess.Meter.FromMillimeter(point.X), ValueObjectsAccess.Meter.FromMillimeter(point.Y), ValueObjectsAccess.Meter.FromMillimeter(point.Z));
        }
    }
}
