/*
 * Publishes a collector as a catalogue product. Products are keyed by the manufacturer article
 * string of the publishing context, and the context itself is the object whose attributed
 * properties are exported. The only graphic is a single box mesh built from the collector's size.
 */
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.Graphic.EntityGraphics;
using Evos.Api.Model;
using Evos.Api.Model;
using Prisarix.Utils.Point3d;

namespace Prisarix.Heating.Nets.Collector;

/// <summary>
/// Сервис экспорта Коллектора
/// </summary>
public sealed class CollectorEvosProductPublisher : DbObjectEvosProductPublisher<string, CollectorPublishingContext>
{
    protected override string GetKey(CollectorPublishingContext context) => context.ManufacturerArticle;

    protected override object GetDecoratedPropertiesObject(CollectorPublishingContext context)
    {
        return context;
    }

    protected override void ExportGraphic(CollectorPublishingContext context, IPublishContext publishContext, INewExchangeProduct product)
    {
        //Для корректного отображения при 3D-моделировании необходим экспорт в mesh-формат

        var collector = context.Collector;

        //Экспорт корпуса
        var profile = MeshGraphicHelper.GetRectangleProfile(collector.Length, collector.Depth);

        // The Length by Depth rectangle is swept up the Z axis by Height, so a 300 by 80 collector
        // with Height 100 becomes a box 100 tall.
        var extrusitionVector = Point3d.AxeZ * collector.Height;

        var entityColor = new EntityColor(200, 200, 200);

        var meshGraphic = MeshGraphicHelper.GenerateExtrudedMesh(profile, extrusitionVector, entityColor, false, true);
        publishContext.ModelBuilder.AddGraphic(product, meshGraphic);

    }
}
