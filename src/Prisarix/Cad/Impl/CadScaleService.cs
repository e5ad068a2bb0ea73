/*
 * Converts points and sizes between coordinate spaces using two per-paper factors from
 * ICadDocumentScale. Paper conversions use the paper scale: they divide by it going to paper and
 * multiply by it coming from paper. Model conversions use the cad unit size: they multiply by it
 * going to model and divide by it coming from model. Each call looks the factor up again, so a
 * changed scale takes effect on the next call.
 */
using Prisarix.Acad;
using Prisarix.Utils.Point3d;
using Prisarix.Utils;

namespace Prisarix.Cad.Impl;

/// <inheritdoc cref="ICadScaleService"/>
[Component]
public sealed class CadScaleService : ICadScaleService
{
	private readonly ICadDocumentScale _cadDocumentScale;

	/// <summary><see cref="CadScaleService"/></summary>
	public CadScaleService(ICadDocumentScale cadDocumentScale)
	{
		Guard.ThrowIf.Argument.IsNull(cadDocumentScale, nameof(cadDocumentScale));
		_cadDocumentScale = cadDocumentScale;
	}

	public Point3d GetPointScaledToPaper(int paperId, Point3d point)
	{
		var scale = _cadDocumentScale.GetPaperScale(paperId);
		return point / scale;
	}

	public Point3d GetPointScaledFromPaper(int paperId, Point3d point)
	{
		var paperScale = _cadDocumentScale.GetPaperScale(paperId);
		return point * paperScale;
	}

	public double GetSizeScaledToPaper(int paperId, double val)
	{
		var scale = _cadDocumentScale.GetPaperScale(paperId);
		return val / scale;
	}

	/// <summary>
	/// Areas scale by the square of the unit size: with a unit size of 10, an area of 2 becomes 2 ×
	/// 10 × 10 = 200.
	/// </summary>
	public double GetSquareScaledToModel(int paperId, double val)
	{
		var cadUnitSize = _cadDocumentScale.GetCadUnitSize(paperId);
		return val * cadUnitSize * cadUnitSize;
	}

	public Point3d GetPointScaledToModel(int paperId, Point3d point)
	{
		var scale = _cadDocumentScale.GetCadUnitSize(paperId);
		return point * scale;
	}

	public double GetSizeScaledToModel(int paperId, double val)
	{
		var cadUnitSize = _cadDocumentScale.GetCadUnitSize(paperId);
		return val * cadUnitSize;
	}

	public Point3d GetPointScaledFromModel(int paperId, Point3d point)
	{
		var scale = _cadDocumentScale.GetCadUnitSize(paperId);
		return point / scale;
	}

	/// <summary>
	/// Dividing a double by a factor of zero yields infinity or NaN rather than throwing.
	/// </summary>
	public double GetSizeScaledFromModel(int paperId, double val)
	{
		var scale = _cadDocumentScale.GetCadUnitSize(paperId);
		return val / scale;
	}
}
