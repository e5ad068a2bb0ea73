/*
 * Publishes TechnicalEquip objects as Evos exchange products. The key joins label, name and the
 * three dimensions, so equipment equal in all five values shares one key.
 */
using Evos.Api.Model;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Point3d;

namespace Prisarix.Electrica;

public sealed class TechnicalEquipmentEvosProductPublisher : DbObjectEvosProductPublisher<string, TechnicalEquip> {
	protected override string GetKey(TechnicalEquip dbObject)
		=> $"{dbObject.Label}_{dbObject.NameTe}_{dbObject.Depth}_{dbObject.Width}_{dbObject.Height}"!;

	protected override void ExportGraphic(TechnicalEquip dbObject, IPublishContext publishContext, INewExchangeProduct dbObjectProduct) {
		if (dbObject.Db3dView?.GraphicView is not null) {
			AddDbGraphic(dbObject, dbObjectProduct, publishContext);
		}
		else {
			// Without a 3D view graphic, a grey mesh is built from a 100 by 100 rectangle extruded
			// 100 along Z and added as an instance.
			var profile = MeshGraphicHelper.GetRectangleProfile(100, 100);
			var extrusion = Point3d.AxeZ * 100;
			var color = new EntityColor(150, 150, 150);
			var meshGraphic = MeshGraphicHelper.GenerateExtrudedMesh(profile, extrusion, color, true, true);

			publishContext.ModelBuilder.GraphicsBuilder
				.AddGraphicToProductAsInstance(dbObjectProduct, meshGraphic);
		}
	}
}
