using System;
using Prisarix.Graphic.Interfaces;
using Prisarix.Graphic.Services;

namespace Prisarix.ASU.Core.ProjectModel.Arrangements;

/// <summary>
/// Посадочные габариты детали по каждой оси.
/// </summary>
public readonly record struct PartSize(Double Width, Double Height, Double Depth) {

	/// <summary>
	/// Габариты записи <paramref name="record"/>: заданные размеры, а если они некорректны —
	/// по габаритной коробке 3D-вида (высота — по оси Z, глубина — по оси Y).
	/// </summary>
	public static PartSize? Of(IDbGraphicProvider? record) {
		if (record is null) {
			return null;
		}

		// Given dimensions win when they are correct. The bounding box is used only as a fallback.
		if (record.IsCorrect()) {
			return new(record.Width, record.Height, record.Depth);
		}

		var box = record.Db3dView?.GraphicView?.BoundBox;
		if (box is null || box.IsInvalid()) {
			return null;
		}

		// The box's Z extent becomes Height and its Y extent becomes Depth. For example, a box
		// from (0,0,0) to (45,60,90) gives width 45, height 90 and depth 60.
		var size = new PartSize(
			box.Max.X - box.Min.X,
			box.Max.Z - box.Min.Z,
			box.Max.Y - box.Min.Y
		);

		// A flat or negative extent on any axis gives no size at all.
		return size.Width > 0 && size.Height > 0 && size.Depth > 0 ? size : null;
	}
}
