/*
 * Publishes graphic providers, caching their products by DbId, and attaches per-entity mesh
 * instances only when the provider's 3D view has a graphic view.
 */
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.CAE.Db.Evos.Services.DbObjectExporters;

public sealed class DbGraphicProviderEvosProductPublisher<T> : DbObjectEvosProductPublisher<int, T> where T : class, IDbGraphicProvider
{
    protected override int GetKey(T dbObject)
    {
        return dbObject.DbId;
    }

    protected override void ExportGraphic(T dbObject, IPublishContext publishContext, global::Evos.Api.Model.INewExchangeProduct dbObjectProduct)
    {
        if (dbObject.Db3dView?.GraphicView != null)
        {
            AddDbGraphic(dbObject, dbObjectProduct, publishContext);
        }
    }
}
