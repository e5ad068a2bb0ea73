/*
 * Computes a TransformData from an element, row size, insert point and occupied space; doScale
 * switches scaling on or off.
 */
using Prisarix.Acad.Objects;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Report.Ugo;

public interface IUgoLocationCorrector
{
	TransformData CorrectUgoPositionAndScale(
		IAcadSchemaElement element,
		double rowHeight,
		double rowWidth,
		Point3d insertPosition,
		double occupiedSpace,
		bool doScale);
}
