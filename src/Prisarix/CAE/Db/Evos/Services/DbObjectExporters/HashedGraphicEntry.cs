/*
 * Pairs a hashed mesh with the color of its source entity.
 */
using Evos.Api.Model.Graphic;
using Prisarix.Graphic.EntityGraphics;

namespace Prisarix.CAE.Db.Evos.Services.DbObjectExporters;

internal sealed record HashedGraphicEntry(HashedMeshGraphic Graphic, EntityColor EntityColor);
