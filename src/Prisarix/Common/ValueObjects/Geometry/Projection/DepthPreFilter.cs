using System;
using System.Numerics;
using System.Threading.Tasks;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// Pré-filtre de profondeur : rasterise les triangles de tous les meshes
/// sur un buffer de profondeur basse résolution depuis la direction de vue.
/// Chaque pixel stocke la profondeur du triangle le plus proche de la caméra.
/// </summary>
/// <remarks>
/// Utilisé par le <see cref="DepthBuffer"/> pour les tests d'occlusion :
/// un mesh est filtré uniquement s'il est ENTIÈREMENT derrière la surface
/// visible du modèle (depth buffer aggregé de tous les meshes).
/// Évite les faux positifs dus aux gaps entre meshes adjacents.
/// </remarks>
static class DepthPreFilter {

	/// <summary>
	/// Grid size along the longer side of the projected model; the shorter side scales down so that
	/// cells stay square.
	/// </summary>
	const int DefaultResolution = 2048;

	/// <summary>
	/// Rasterise tous les triangles dans un buffer de profondeur (max Z par pixel).
	/// Utilise les coordonnées 3D monde projetées directement sur les axes right/up
	/// de la vue — pas de matrice de transformation.
	/// </summary>
	public static DepthBuffer Rasterize(
		Scene scene,
		Vector3 viewDirection,
		Vector3 right,
		Vector3 up,
		int resolution = DefaultResolution) {

		// 1. Parcourir tous les vertices une seule fois pour calculer
		//    le bounding box 2D et les bornes de profondeur
		var minX = float.MaxValue;
		var minY = float.MaxValue;
		var maxXv = float.MinValue;
		var maxYv = float.MinValue;
		var minDepth = float.MaxValue;
		var maxDepth = float.MinValue;

		// First pass over every vertex, so the grid mapping is fixed before any triangle is drawn
		// in parallel.
		foreach (var mesh in scene.Meshes) {
			var vertices = mesh.Vertices;
			for (var i = 0; i < vertices.Count; i++) {
				var v = vertices[i];
				var vx = Vector3.Dot(v, right);
				var vy = Vector3.Dot(v, up);
				var vd = Vector3.Dot(v, viewDirection);

				if (vx < minX) minX = vx;
				if (vx > maxXv) maxXv = vx;
				if (vy < minY) minY = vy;
				if (vy > maxYv) maxYv = vy;
				if (vd < minDepth) minDepth = vd;
				if (vd > maxDepth) maxDepth = vd;
			}
		}

		// 2. Padder le bounding box de 1 pixel pour capturer les
		//    triangles au bord exact du modèle + calculer l'aspect ratio
		//    pour ne pas déformer la projection
		var modelW = maxXv - minX;
		var modelH = maxYv - minY;
		// One cell of margin on each side. Example: a 100 x 50 model at 2048 gives a padding of
		// about 0.049, so no vertex lands exactly on the last row or column.
		var padding = Math.Max(modelW, modelH) / resolution;
		minX -= padding;
		minY -= padding;
		maxXv += padding;
		maxYv += padding;

		// Recalculer après padding
		modelW = maxXv - minX;
		modelH = maxYv - minY;

		int width, height;
		if (modelW >= modelH) {
			width = resolution;
			// Keeps the aspect ratio. Example: after padding, 100.1 x 50.1 at 2048 gives 2048 x
			// 1024, and the height never drops below 1.
			height = Math.Max(1, (int) (resolution * modelH / modelW));
		}
		else {
			height = resolution;
			width = Math.Max(1, (int) (resolution * modelW / modelH));
		}

		// Uses width - 1 so the maximum coordinate maps onto the last pixel index rather than one
		// past it.
		var scaleX = (width - 1) / modelW;
		var scaleY = (height - 1) / modelH;

		var db = new DepthBuffer(width, height, minX, minY,
			scaleX, scaleY, minDepth, maxDepth);

		// 3. Rasterisation parallèle par mesh
		Parallel.For(0, scene.Meshes.Count, meshIndex => {
			var mesh = scene.Meshes[meshIndex];
			var vertices = mesh.Vertices;
			var indices = mesh.Indices;
			var triangleCount = indices.Count / 3;
			var meshId = mesh.Id;

			for (var t = 0; t < triangleCount; t++) {
				var i0 = indices[t * 3];
				var i1 = indices[t * 3 + 1];
				var i2 = indices[t * 3 + 2];

				var v0 = vertices[i0];
				var v1 = vertices[i1];
				var v2 = vertices[i2];

				// Projection directe sur les axes right/up (pas de Mul)
				var x0 = (Vector3.Dot(v0, right) - minX) * scaleX;
				var y0 = (Vector3.Dot(v0, up) - minY) * scaleY;
				var z0 = Vector3.Dot(v0, viewDirection);

				var x1 = (Vector3.Dot(v1, right) - minX) * scaleX;
				var y1 = (Vector3.Dot(v1, up) - minY) * scaleY;
				var z1 = Vector3.Dot(v1, viewDirection);

				var x2 = (Vector3.Dot(v2, right) - minX) * scaleX;
				var y2 = (Vector3.Dot(v2, up) - minY) * scaleY;
				var z2 = Vector3.Dot(v2, viewDirection);

				// Depth is the raw dot product with viewDirection, and a larger value counts as
				// closer.
				db.RasterizeTriangle(meshId, x0, y0, z0, x1, y1, z1, x2, y2, z2);
			}
		});

		return db;
	}
}
