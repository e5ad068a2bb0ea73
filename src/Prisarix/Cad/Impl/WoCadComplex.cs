/*
 * Wraps a complex object so that callers can work in model coordinates. For each geometry call,
 * the code asks the workspace wrapper for the current paper id and converts positions, and some
 * sizes, with the scale service's from-model conversion for that paper. It then hands the
 * converted values to the complex. Reads of the center and of the computed bounding box convert
 * back to model units. Calls that carry no geometry pass straight through, such as grip mode,
 * sub-view visibility, transparency and explode. The paper id is fetched anew on every call, so no
 * scale choice is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using Prisarix.Acad;
using Prisarix.Acad.Interop.Interface;
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Common.Guard;
using Prisarix.Utils.Point3d;

namespace Prisarix.Cad.Impl;

public sealed class WoCadComplex : IWoCadComplex
{
	/// <summary>
	/// Supplies the paper id that selects which scale each conversion uses.
	/// </summary>
	private readonly IWsWoWrapper _wsWoWrapper;
	/// <summary>
	/// Converts points and sizes between model units and the complex's scaled units for a given
	/// paper id.
	/// </summary>
	private readonly ICadScaleService _cadScaleService;
	private readonly IWoComplex _woComplex;

	public WoCadComplex(
		[NotNull] IWsWoWrapper woWsWoWrapper,
		[NotNull] ICadScaleService cadScaleService,
		[NotNull] IWoComplex woComplex)
	{
		// All three dependencies are checked before any field is assigned, so a null argument
		// throws and no partly built instance exists.
		Guard.ThrowIf.Argument.IsNull(woWsWoWrapper, nameof(woWsWoWrapper));
		Guard.ThrowIf.Argument.IsNull(cadScaleService, nameof(cadScaleService));
		Guard.ThrowIf.Argument.IsNull(woComplex, nameof(woComplex));

		_wsWoWrapper = woWsWoWrapper;
		_cadScaleService = cadScaleService;
		_woComplex       = woComplex;
	}

	public Point3d GetDirection()
	{
		return _woComplex.GetDirection();
	}

	public void ComplexRotate(Point3d point)
	{
		// The direction is normalized first so its components lie in [-1, 1], the domain that Acos
		// and Asin accept.
		point.Normalize();
		// Acos only yields 0..π, so the sign of Y picks the half turn; for (0, -1, 0), Acos(0) is
		// π/2 and Y < 0 turns it into 3π/2.
		var angle = Math.Acos(point.X);

		if (point.Y < 0)
			angle = 2 * Math.PI - angle;
		// The heading is applied about Z first.
		_woComplex.RotateComplex(angle, new Point3d(0, 0, 1));
		// Next comes the elevation from Asin(Z), applied about X; for (0, -1, 0) this second angle
		// is 0, so only the Z turn has effect.
		angle = Math.Asin(point.Z);
		_woComplex.RotateComplex(angle, new Point3d(1, 0, 0));
	}

	public void ComplexRotate(double angle, Point3d rotAxe)
	{
		_woComplex.RotateComplex(angle, rotAxe);
	}

	public bool ContentIndependence
	{
		// The complex stores the flag as an int, so only 1 reads as true and any other stored
		// value reads as false.
		get => _woComplex.GetSubObjectsIndependence() == 1;
		set
		{
			_woComplex.SetSubObjectsIndependence(value == true ? 1 : 0);
		}
	}

	public void InitComplexCreate()
	{
		_woComplex.InitCreate();
	}

	public void SetSingleGripMode(bool mode)
	{
		_woComplex.SetSingleGripMode(mode);
	}

	public bool GetSingleGripMode()
	{
		return _woComplex.GetSingleGripMode();
	}

	public void ProcessComplexMove()
	{
		_woComplex.ProcessMove();
	}

	public ObjectId[] GetComplexObjList()
	{
		// The sub-entity ids come back through an out argument and are returned as they are.
		_woComplex.GetComplexSubEntIds(out var subEntIds);
		return subEntIds;
	}

	public ErrCode SetComplexFromObjList(ObjectId[] objIds)
	{
		return _woComplex.SetComplexFromObjList(objIds);
	}

	public ErrCode AddObjectToComplex(ObjectId objId)
	{
		// A null id is rejected with BadObject without reaching the complex; removal makes no such
		// check.
		if (objId.IsNull)
			return ErrCode.BadObject;
		return _woComplex.AddObjectToComplex(objId);
	}

	public ErrCode RemObjectFromComplex(ObjectId objId)
	{
		return _woComplex.RemObjectFromComplex(objId);
	}

	public ErrCode AddLineToComplex(Point3d sPoint, Point3d ePoint)
	{
		// Both endpoints are converted with the same paper id before the line is added.
		var paperId = _wsWoWrapper.GetPaperId();

		var startPoint = _cadScaleService.GetPointScaledFromModel(paperId, sPoint);
		var endPoint   = _cadScaleService.GetPointScaledFromModel(paperId, ePoint);
		return _woComplex.AddLine(startPoint, endPoint);
	}

	public ErrCode AddBoxToComplex(Point3d pos, double xLen, double yLen, double zLen)
	{
		var paperId = _wsWoWrapper.GetPaperId();

		var scaledPos = _cadScaleService.GetPointScaledFromModel(paperId, pos);
		// Only the position is converted; the three lengths reach the complex unchanged.
		return _woComplex.AddBox(scaledPos, xLen, yLen, zLen);
	}

	public ErrCode AddSphereToComplex(Point3d pos, double radius)
	{
		var paperId    = _wsWoWrapper.GetPaperId();
		var scaledPos  = _cadScaleService.GetPointScaledFromModel(paperId, pos);
		// The sphere radius is passed unconverted; only the position is scaled.
		return _woComplex.AddSphere(scaledPos, radius);
	}

	public ErrCode AddDimensionToComplex(string dimStyle, double rotation, Point3d xLine1Point, Point3d xLine2Point, Point3d dimLinePoint, string dimText, double dimScale)
	{
		var paperId    = _wsWoWrapper.GetPaperId();
		var xLine1Pnt  = _cadScaleService.GetPointScaledFromModel(paperId, xLine1Point);
		var xLine2Pnt  = _cadScaleService.GetPointScaledFromModel(paperId, xLine2Point);
		var dimLinePnt = _cadScaleService.GetPointScaledFromModel(paperId, dimLinePoint);

		return _woComplex.AddDimension(dimStyle, rotation, xLine1Pnt, xLine2Pnt, dimLinePnt, dimText, dimScale);
	}

	public ErrCode AddDimensionToComplex(string dimStyle, bool useXAxis, Point3d definingPoint, Point3d leaderEndPoint, Point3d origin, string dimText, double dimScale)
	{
		var paperId = _wsWoWrapper.GetPaperId();

		var definingPnt  = _cadScaleService.GetPointScaledFromModel(paperId, definingPoint);
		var leaderEndPnt = _cadScaleService.GetPointScaledFromModel(paperId, leaderEndPoint);
		var originPnt    = _cadScaleService.GetPointScaledFromModel(paperId, origin);
		return _woComplex.AddDimension(dimStyle, useXAxis, definingPnt, leaderEndPnt, originPnt, dimText, dimScale);
	}

	public ErrCode AddHatchToComplex(IEnumerable<Point3d> points, int[] partEnds, int[] loopEnds)
	{
		// A null sequence throws here, before any paper id lookup or conversion.
		Guard.ThrowIf.Argument.IsNull(points, nameof(points));
		var paperId = _wsWoWrapper.GetPaperId();

		// ToArray converts every point before AddHatch runs; partEnds and loopEnds are passed
		// through unchanged.
		var scaledPoints = points.Select(point => _cadScaleService.GetPointScaledFromModel(paperId, point)).ToArray();
		return _woComplex.AddHatch(scaledPoints, partEnds, loopEnds);
	}

	public void SetSubEntitiesTransparency(int alpha)
	{
		_woComplex.SetSubEntitiesTransparency(alpha);
	}

	public ErrCode AddArcToComplex(Point3d center, double radius, double startAngle, double endAngle)
	{
		var paperId     = _wsWoWrapper.GetPaperId();
		var scaledCenter = _cadScaleService.GetPointScaledFromModel(paperId, center);
		// Only the center is converted; the radius and both angles reach the complex as given.
		return _woComplex.AddArc(scaledCenter, radius, startAngle, endAngle);
	}

	public ErrCode AddCircleToComplex(Point3d center, double radius, Point3d normal)
	{
		var paperId      = _wsWoWrapper.GetPaperId();
		var scaledCenter = _cadScaleService.GetPointScaledFromModel(paperId, center);
		// Unlike the sphere and arc methods, this one sends the radius through the size
		// conversion; the normal is a direction and is not scaled.
		var scaledRadius = _cadScaleService.GetSizeScaledFromModel(paperId, radius);
		return _woComplex.AddCircle(scaledCenter, scaledRadius, normal);
	}

	public ErrCode AddEllipseToComplex(Point3d center, Point3d normal, Point3d majorAxis, double radiusRatio)
	{
		var paperId     = _wsWoWrapper.GetPaperId();
		var scaledCenter = _cadScaleService.GetPointScaledFromModel(paperId, center);
		// The major axis is converted as a point, like the center, while radiusRatio and the
		// normal are left as given.
		var scaledMajor  = _cadScaleService.GetPointScaledFromModel(paperId, majorAxis);
		return _woComplex.AddEllipse(scaledCenter, normal, scaledMajor, radiusRatio);
	}

	public ErrCode AddTextToComplex(Point3d pos, Point3d direction, string text, string fontName, double fontHeight)
	{
		var paperId    = _wsWoWrapper.GetPaperId();
		var scaledPos  = _cadScaleService.GetPointScaledFromModel(paperId, pos);
		// The font height is a size and is converted, while the direction vector is passed
		// unchanged.
		var scaledSize = _cadScaleService.GetSizeScaledFromModel(paperId, fontHeight);
		return _woComplex.AddText(scaledPos, direction, text, fontName, scaledSize);
	}

	public ErrCode AddBlockReferenceToComplex(string blockName, Point3d center)
	{
		var paperId = _wsWoWrapper.GetPaperId();
		var scaledCenter = _cadScaleService.GetPointScaledFromModel(paperId, center);
		return _woComplex.AddBlockReference(blockName, scaledCenter);
	}

	public void ShowComplexSubView()
	{
		_woComplex.ShowSubView();
	}

	public void HideComplexSubView()
	{
		_woComplex.HideSubView();
	}

	public bool IsShowComplexSubView()
	{
		return _woComplex.IsShowSubView();
	}

	public Point3d ComplexCenter
	{
		get
		{
			// The getter converts the stored center to model units and the setter converts from
			// model units, so a value written and read back goes through the same paper's scale
			// both ways.
			var scaledPoint  = _woComplex.GetCenter();
			var paperId = _wsWoWrapper.GetPaperId();
			return _cadScaleService.GetPointScaledToModel(paperId, scaledPoint);
		}
		set
		{
			var paperId = _wsWoWrapper.GetPaperId();
			var scaledPoint  = _cadScaleService.GetPointScaledFromModel(paperId, value);
			_woComplex.SetCenter(scaledPoint);
		}
	}

	public bool ComplexGripMode
	{
		// This property reads and writes the same single-grip flag as SetSingleGripMode and
		// GetSingleGripMode.
		get => _woComplex.GetSingleGripMode();
		set => _woComplex.SetSingleGripMode(value);
	}

	public void ComplexScaleView(double scaleFactor)
	{
		_woComplex.ScaleView(scaleFactor);
	}

	public ErrCode CwExplode()
	{
		return _woComplex.CwExplode();
	}

	public void CalcComplexBoundBox(ref Point3d minPoint, ref Point3d maxPoint)
	{
		// Whatever the caller passed in is overwritten by the out call, and both corners are then
		// converted to model units.
		_woComplex.CalcBoundBox(out minPoint, out maxPoint);
		var paperId = _wsWoWrapper.GetPaperId();

		minPoint = _cadScaleService.GetPointScaledToModel(paperId, minPoint);
		maxPoint = _cadScaleService.GetPointScaledToModel(paperId, maxPoint);
	}

	public void GetComplexBoundBox(ref Point3d minPoint, ref Point3d maxPoint)
	{
		// Unlike CalcComplexBoundBox, this returns the corners without conversion to model units.
		_woComplex.GetBoundBox(out minPoint, out maxPoint);
	}
}
