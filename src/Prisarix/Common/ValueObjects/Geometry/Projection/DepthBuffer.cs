using System;
using System.Buffers;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Threading;
using JetBrains.Annotations;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// Tampon de profondeur écran-space basse résolution.
/// Stocke la profondeur max (plus proche de la caméra) de chaque mesh
/// après rasterisation parallèle des triangles.
/// </summary>
/// <remarks>
/// Buffers rented depuis <see cref="ArrayPool{T}.Shared"/>.
/// Deux représentations de profondeur possibles :
/// <list type="bullet">
///   <item><description><b>float.MinValue</b> = aucun triangle à ce pixel</description></item>
///   <item><description><b>valeur > MinValue</b> = plus grande profondeur (projection sur viewDirection comme Z)</description></item>
/// </list>
/// </remarks>
[UsedImplicitly]
readonly struct DepthBuffer : IDisposable {

	/// <summary>
	/// Epsilon relatif utilisé pour les tests d'occlusion.
	/// Le test compare l'arête à <c>pixelDepth - Epsilon</c>,
	/// ce qui absorbe les erreurs de précision flottante
	/// pour les arêtes exactement sur la surface (ex : silhouette extérieure).
	/// </summary>
	const float EpsilonFactor = 0.0002f;

	/// <summary>Profondeur dans les données (distance totale sur viewDirection).</summary>
	public readonly float[] Data;

	/// <summary>ID du mesh le plus proche par pixel (-1 = aucun triangle).</summary>
	public readonly int[] MeshIds;

	/// <summary>Largeur du buffer en pixels.</summary>
	public readonly int Width;

	/// <summary>Hauteur du buffer en pixels.</summary>
	public readonly int Height;

	/// <summary>Minimum dans le repère projeté (shift pour normalisation).</summary>
	public readonly float MinX;

	/// <summary>Minimum dans le repère projeté (shift pour normalisation).</summary>
	public readonly float MinY;

	/// <summary>Facteur d'échelle X : <c>(Width - 1) / (maxX - minX)</c>.</summary>
	public readonly float ScaleX;

	/// <summary>Facteur d'échelle Y : <c>(Height - 1) / (maxY - minY)</c>.</summary>
	public readonly float ScaleY;

	/// <summary>Profondeur minimale de tous les sommets du modèle.</summary>
	public readonly float MinDepth;

	/// <summary>Profondeur maximale de tous les sommets du modèle.</summary>
	public readonly float MaxDepth;

	/// <summary>
	/// Loue les buffers depuis le pool partagé et les initialise à vide
	/// (profondeur <c>float.MinValue</c>, mesh <c>-1</c>).
	/// </summary>
	public DepthBuffer(int width, int height, float minX, float minY,
		float scaleX, float scaleY, float minDepth, float maxDepth) {

		var size = width * height;
		Data = ArrayPool<float>.Shared.Rent(size);
		MeshIds = ArrayPool<int>.Shared.Rent(size);
		Data.AsSpan(0, size).Fill(float.MinValue);
		MeshIds.AsSpan(0, size).Fill(-1);

		Width = width;
		Height = height;
		MinX = minX;
		MinY = minY;
		ScaleX = scaleX;
		ScaleY = scaleY;
		MinDepth = minDepth;
		MaxDepth = maxDepth;
	}

	/// <summary>
	/// Amplitude de la profondeur du modèle.
	/// Utilisée pour calculer un epsilon relatif adapté à la taille du modèle.
	/// </summary>
	public float DepthRange => MaxDepth - MinDepth;

	/// <summary>
	/// Epsilon relatif : proportionnel à l'amplitude de la profondeur du modèle.
	/// </summary>
	public float ComputeEpsilon() => DepthRange * EpsilonFactor;

	/// <summary>
	/// Occlusion partielle : retourne true seulement si TOUS les pixels du bounding box
	/// de l'arête sont plus proches que la profondeur de l'arête (- epsilon).
	/// Utilisé pour les arêtes de mesh non occlus avec un support 3D direct
	/// (pas de projection 2D). Un seul pixel plus loin → arête visible.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public bool IsEdgeOccluded(in ProjectedEdge edge, Vector3 viewDirection, float epsilon) {

		// Profondeur max de l'arête 3D sur la direction de vue
		var start = edge.OriginalEdge.Start;
		var end = edge.OriginalEdge.End;
		var sDepth = Vector3.Dot(start, viewDirection);
		var eDepth = Vector3.Dot(end, viewDirection);
		// Uses the nearer endpoint, so the edge counts as hidden only if even its closest point
		// lies behind the surface.
		var edgeDepth = MathF.Max(sDepth, eDepth);

		// Coordonnées écran (pixels) des extremités 2D projetées
		var x0 = (edge.Start.X - MinX) * ScaleX;
		var y0 = (edge.Start.Y - MinY) * ScaleY;
		var x1 = (edge.End.X - MinX) * ScaleX;
		var y1 = (edge.End.Y - MinY) * ScaleY;

		// Bounding box en pixels entiers (élargi de 2 px)
		var bx0 = Math.Max(0, (int) MathF.Floor(MathF.Min(x0, x1)) - 2);
		var bx1 = Math.Min(Width - 1, (int) MathF.Ceiling(MathF.Max(x0, x1)) + 2);
		var by0 = Math.Max(0, (int) MathF.Floor(MathF.Min(y0, y1)) - 2);
		var by1 = Math.Min(Height - 1, (int) MathF.Ceiling(MathF.Max(y0, y1)) + 2);

		// An edge entirely outside the grid is reported as visible.
		if (bx0 > bx1 || by0 > by1) return false;

		for (var py = by0; py <= by1; py++) {
			var rowOff = py * Width;
			for (var px = bx0; px <= bx1; px++) {
				var pixelDepth = Data[rowOff + px];
				// Empty pixels hold float.MinValue, so this comparison always holds there and an
				// edge over an empty pixel counts as visible.
				if (edgeDepth >= pixelDepth - epsilon) return false; // Pixel plus loin → visible
			}
		}

		return true; // Tous les pixels plus proches → occlus
	}

	/// <summary>
	/// Teste si TOUS les pixels occupés par le mesh sont plus proches de la caméra.
	/// Utilisé pour les meshes ProjectedEdge (pipeline polygonal) : plus fiable
	/// que le test par arête car vérifie chaque pixel du bounding box du mesh.
	/// </summary>
	public bool IsMeshFullyOccluded(Mesh mesh, Vector3 viewDirection, Vector3 right, Vector3 up, float epsilon) {

		var vertices = mesh.Vertices;
		// A mesh without vertices is never reported as occluded.
		if (vertices.Count == 0) return false;

		var meshId = mesh.Id;

		// Aggregation de la profondeur max du mesh sur la direction de vue
		// et du bounding box 2D projeté (min/max séparés)
		var meshDepth = float.MinValue;
		var minAlongRight = float.MaxValue;
		var minAlongUp = float.MaxValue;
		var maxAlongRight = float.MinValue;
		var maxAlongUp = float.MinValue;

		for (var i = 0; i < vertices.Count; i++) {
			var v = vertices[i];
			var alongView = Vector3.Dot(v, viewDirection);
			if (alongView > meshDepth) meshDepth = alongView;

			var alongRight = Vector3.Dot(v, right);
			var alongUp = Vector3.Dot(v, up);
			if (alongRight < minAlongRight) minAlongRight = alongRight;
			if (alongRight > maxAlongRight) maxAlongRight = alongRight;
			if (alongUp < minAlongUp) minAlongUp = alongUp;
			if (alongUp > maxAlongUp) maxAlongUp = alongUp;
		}

		// Bounding box du mesh en coordonnées pixel du buffer
		var bx0 = Math.Max(0, (int) MathF.Floor((minAlongRight - MinX) * ScaleX));
		var bx1 = Math.Min(Width - 1, (int) MathF.Ceiling((maxAlongRight - MinX) * ScaleX));
		var by0 = Math.Max(0, (int) MathF.Floor((minAlongUp - MinY) * ScaleY));
		var by1 = Math.Min(Height - 1, (int) MathF.Ceiling((maxAlongUp - MinY) * ScaleY));

		if (bx0 > bx1 || by0 > by1) return false;

		// Sécurité : éviter le balayage de zones trop grandes
		// (ex : aggregation de plusieurs meshes dont les AABB sont
		// très espacés → bounding box pixel immense)
		if ((long) (bx1 - bx0 + 1) * (by1 - by0 + 1) > 500000) return false;

		for (var y = by0; y <= by1; y++) {
			var rowOff = y * Width;
			for (var x = bx0; x <= bx1; x++) {
				var dataIdx = rowOff + x;
				var dataMeshId = MeshIds[dataIdx];
				var pixelDepth = Data[dataIdx];

				// Any pixel the mesh itself won counts as visible surface, so a mesh can only be
				// occluded where every pixel belongs to another, nearer mesh.
				if (dataMeshId == meshId || meshDepth >= pixelDepth - epsilon) {
					return false; // Pixel du mesh lui-même, vide ou plus loin → pas occlus
				}
			}
		}

		return true; // Tous les pixels plus proches → occlus
	}

	/// <summary>Rasterise un triangle avec test de profondeur au pixel près.</summary>
	internal void RasterizeTriangle(
		int meshId,
		float x0, float y0, float z0,
		float x1, float y1, float z1,
		float x2, float y2, float z2) {

		// Aire signée du triangle (2x) ; arrondir les micro-triangles dégénérés à 0
		var area = (y1 - y2) * (x0 - x2) + (x2 - x1) * (y0 - y2);
		// Triangles seen edge-on collapse to almost zero area and would make invArea explode.
		if (MathF.Abs(area) < 1e-6f) return; // Triangle dégénéré

		// Bounding box pixel
		var px0 = Math.Max(0, (int) MathF.Floor(MathF.Min(x0, MathF.Min(x1, x2))));
		var px1 = Math.Min(Width - 1, (int) MathF.Ceiling(MathF.Max(x0, MathF.Max(x1, x2))));
		var py0 = Math.Max(0, (int) MathF.Floor(MathF.Min(y0, MathF.Min(y1, y2))));
		var py1 = Math.Min(Height - 1, (int) MathF.Ceiling(MathF.Max(y0, MathF.Max(y1, y2))));

		// Une fois clampé, le bounding box peut devenir vide (ex: tous les vertices
		// avant l'origine en coordonnées 2D).
		if (px0 > px1 || py0 > py1) return;

		var invArea = 1f / area;

		// Incréments de coordonnées barycentriques par pixel entier
		var dl0X = (y1 - y2) * invArea;
		var dl0Y = (x2 - x1) * invArea;
		var dl1X = (y2 - y0) * invArea;
		var dl1Y = (x0 - x2) * invArea;

		// Delta de profondeur en fonction des coordonnées barycentriques
		var dz0 = z0 - z2;
		var dz1 = z1 - z2;

		// Profondeur incrémentale par pixel (gradient linéaire)
		var dz0dx = dl0X * dz0 + dl1X * dz1;
		var dz0dy = dl0Y * dz0 + dl1Y * dz1;

		// Coordonnées du centre (0.5, 0.5) du pixel (px0, py0)
		var cornerX = px0 + 0.5f - x2;
		var cornerY = py0 + 0.5f - y2;

		// Coordonnées barycentriques au centre du premier pixel
		var l0Start = ((y1 - y2) * cornerX + (x2 - x1) * cornerY) * invArea;
		var l1Start = ((y2 - y0) * cornerX + (x0 - x2) * cornerY) * invArea;
		var zStart = l0Start * dz0 + l1Start * dz1 + z2;

		for (var y = py0; y <= py1; y++) {
			var l0 = l0Start;
			var l1 = l1Start;
			var curZ = zStart;
			var rowOff = y * Width;

			for (var x = px0; x <= px1; x++) {
				var l2 = 1f - l0 - l1;

				// Pixel à l'intérieur du triangle (barycentriques tous >= 0)
				if (l0 >= 0 && l1 >= 0 && l2 >= 0) {
					var idx = rowOff + x;
					var oldZ = curZ;

					// Loop CAS: conserve le mesh dont la profondeur est
					// la plus proche de la caméra (depth write)
					while (true) {
						var storedZ = Data[idx];
						// Equal depth keeps the first writer.
						if (oldZ <= storedZ) break; // Autre mesh plus proche
						if (Interlocked.CompareExchange(ref Data[idx], oldZ, storedZ) == storedZ) {
							MeshIds[idx] = meshId;
							break;
						}
					}
				}

				// Incrément horizontal: x + 1
				l0 += dl0X;
				l1 += dl1X;
				curZ += dz0dx;
			}

			// Incrément vertical: y + 1
			l0Start += dl0Y;
			l1Start += dl1Y;
			zStart += dz0dy;
		}
	}

	/// <summary>Retourne le buffer au pool partagé.</summary>
	public void Dispose() {
		// The rented arrays can be larger than Width * Height, and only that prefix is meaningful.
		if (Data != null) ArrayPool<float>.Shared.Return(Data);
		if (MeshIds != null) ArrayPool<int>.Shared.Return(MeshIds);
	}
}
