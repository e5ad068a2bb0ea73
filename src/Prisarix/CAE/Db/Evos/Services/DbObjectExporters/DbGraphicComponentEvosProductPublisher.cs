/*
 * Publishes database objects that carry a graphic provider, keyed by their DbId. When the object
 * has a 3D graphic view, its graphic product is attached as a geometry product instance.
 */
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.Common.Guard;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.CAE.Db.Evos.Services.DbObjectExporters;

public sealed class DbGraphicComponentEvosProductPublisher<T> : DbObjectEvosProductPublisher<int, T>
	where T : class, IDbGraphicProvider
{
	protected override int GetKey(T dbObject)
	{
		Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
		return dbObject.DbId;
	}

	protected override void ExportGraphic(
		T dbObject,
		IPublishContext publishContext,
		global::Evos.Api.Model.INewExchangeProduct dbObjectProduct)
	{
		Guard.ThrowIf.Argument.IsNull(dbObjectProduct, nameof(dbObjectProduct));
		Guard.ThrowIf.Argument.IsNull(publishContext, nameof(publishContext));
		Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));

		// Objects without a 3D view or graphic view return here and add no instance.
		var graphic = dbObject.Db3dView?.GraphicView;

		if (graphic == null)
		{
			return;
		}

		// This publisher and the context are passed to the exporter. A null result also leaves
		// dbObjectProduct without a graphic instance.
		var exportedGraphicProduct = DbGraphicExporter.GetOrCreateGraphicProduct(
			dbObject,
			publishContext,
			this);

		if (exportedGraphicProduct == null)
		{
			return;
		}

		// The product kind is set to Geometry before the instance is created from the graphic
		// product.
		exportedGraphicProduct.Properties.SetValue(
			global::Evos.Api.Model.PredefinedFamilies.EvosFamilies.ProductCategorization.ProductKind,
			global::Evos.ModelsRepository.BasicData.ProductKind.Geometry);

		dbObjectProduct.NewProductInstance(exportedGraphicProduct);
	}
}
