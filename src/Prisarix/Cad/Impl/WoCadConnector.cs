/*
 * Exposes a connector's vertex list and properties in model coordinates. Most members fetch the
 * simplified controller from the connector on each call. Positions and lengths are converted with
 * the scale service for the paper id that the workspace wrapper reports at that moment. Points
 * going in are converted from model units, and points and lengths coming out are converted back.
 * Direction vectors, indexes, flags and offsets pass unchanged. Orientation is limited to Outside
 * and Inside in both directions, and a thread end point lookup that fails yields Point3d.Invalid
 * instead of an error code.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Prisarix.Acad;
using Prisarix.Acad.Interop.Interface;
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Common.Guard;
using Prisarix.Utils.Point3d;

namespace Prisarix.Cad.Impl;

public sealed class WoCadConnector : IWoCadConnector
{
	private readonly IWsWoWrapper _wsWoWrapper;
	private readonly ICadScaleService _cadScaleService;
	private readonly IWoConnector _woConnector;

	public WoCadConnector(
		IWsWoWrapper woWsWoWrapper,
		ICadScaleService cadScaleService,
		IWoConnector woConnector)
	{
		// Every dependency is checked before any field is assigned, so a null argument throws and
		// leaves no partly built instance.
		Guard.ThrowIf.Argument.IsNull(woWsWoWrapper, nameof(woWsWoWrapper));
		Guard.ThrowIf.Argument.IsNull(cadScaleService, nameof(cadScaleService));
		Guard.ThrowIf.Argument.IsNull(woConnector, nameof(woConnector));

		_wsWoWrapper = woWsWoWrapper;
		_cadScaleService = cadScaleService;
		_woConnector = woConnector;
	}

	public Point3d this[int index]
	{
		get
		{
			var ret = default(Point3d);
			// The getter receives the vertex in scaled units through an out argument and converts
			// it to model units before returning; the setter converts in the other direction
			// before storing.
			_woConnector.ConnectorControllerSimplified().GetVertex(index, out ret);
			var paperId = _wsWoWrapper.GetPaperId();
			return _cadScaleService.GetPointScaledToModel(paperId, ret);
		}
		set
		{
			var paperId = _wsWoWrapper.GetPaperId();
			var point   = _cadScaleService.GetPointScaledFromModel(paperId, value);

			_woConnector.ConnectorControllerSimplified().SetVertex(index, point);
		}
	}

	/// <summary>
	/// This is the controller's raw vertex number, and no conversion applies to it.
	/// </summary>
	public int Count => _woConnector.ConnectorControllerSimplified().GetVertexNumber();

	public double Length
	{
		get
		{
			var paperId = _wsWoWrapper.GetPaperId();
			var length  = _woConnector.ConnectorControllerSimplified().GetLength();
			// Lengths go through the size conversion rather than the point conversion.
			return _cadScaleService.GetSizeScaledToModel(paperId, length);
		}
	}

	public double Height3D
	{
		get
		{
			var paperId = _wsWoWrapper.GetPaperId();
			var height  = _woConnector.ConnectorControllerSimplified().GetHeight3D();
			return _cadScaleService.GetSizeScaledToModel(paperId, height);
		}
		set
		{
			var paperId = _wsWoWrapper.GetPaperId();
			// A height written here is converted from model units, so reading it back through the
			// getter returns it in model units again.
			var height  = _cadScaleService.GetSizeScaledFromModel(paperId, value);

			_woConnector.ConnectorControllerSimplified().SetHeight3D(height);
		}
	}

	public double Height3DLast
	{
		get
		{
			var paperId = _wsWoWrapper.GetPaperId();
			// This uses the same size conversion as Height3D, applied to the controller's end
			// height.
			var height  = _woConnector.ConnectorControllerSimplified().GetHeight3DOfEnd();
			return _cadScaleService.GetSizeScaledToModel(paperId, height);
		}
		set
		{
			var paperId = _wsWoWrapper.GetPaperId();
			var height  = _cadScaleService.GetSizeScaledFromModel(paperId, value);

			_woConnector.ConnectorControllerSimplified().SetHeight3DOfEnd(height);
		}
	}

	public double GetSegmentLength(int fCpInd, int sCpInd, string threadId)
	{
		var paperId = _wsWoWrapper.GetPaperId();
		// Both overloads convert the controller's length to model units; this one also passes the
		// thread id to the controller.
		var length  = _woConnector.ConnectorControllerSimplified().GetLength(fCpInd, sCpInd, threadId);
		return _cadScaleService.GetSizeScaledToModel(paperId, length);
	}

	public double GetSegmentLength(int fCpInd, int sCpInd)
	{
		var paperId = _wsWoWrapper.GetPaperId();
		var length  = _woConnector.ConnectorControllerSimplified().GetLength(fCpInd, sCpInd);
		return _cadScaleService.GetSizeScaledToModel(paperId, length);
	}

	public void Insert(int index, Point3d vertex)
	{
		var paperId  = _wsWoWrapper.GetPaperId();
		// The vertex is converted from model units before the controller inserts it at the index.
		var scaleVertex = _cadScaleService.GetPointScaledFromModel(paperId, vertex);

		_woConnector.ConnectorControllerSimplified().InsertVertexAt(index, scaleVertex);
	}

	public void RemoveAt(int index)
	{
		_woConnector.ConnectorControllerSimplified().RemoveVertexAt(index);
	}

	public void ClearOffsets()
	{
		_woConnector.ConnectorControllerSimplified().ClearOffsets();
	}

	public void AddOffset(double offset, string threadId, string layerName)
	{
		// The offset is passed in the caller's units; no scale conversion is applied to it.
		_woConnector.ConnectorControllerSimplified().AddOffset(offset, threadId, layerName);
	}

	public string GetOffsetThreadId(int offset)
	{
		// The thread id comes back through an out argument, keyed by the given offset index.
		_woConnector.ConnectorControllerSimplified().GetOffsetThreadId(out var threadId, offset);
		return threadId;
	}

	public Orientation Orient
	{
		get
		{
			var orient = _woConnector.ConnectorControllerSimplified().GetOrientation();
			// Only Outside and Inside are mapped; any other value from the controller throws
			// ArgumentOutOfRangeException, and the setter rejects other values in the same way.
			return orient switch
			{
				Orientation.Outside => Orientation.Outside,
				Orientation.Inside  => Orientation.Inside,
				_                   => throw new ArgumentOutOfRangeException()
			};
		}
		set
		{
			switch (value)
			{
				case Orientation.Outside:
					_woConnector.ConnectorControllerSimplified().SetOrientation(Orientation.Outside);
					break;
				case Orientation.Inside:
					_woConnector.ConnectorControllerSimplified().SetOrientation(Orientation.Inside);
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(value), value, null);
			}
		}
	}

	public bool ShowOrientation
	{
		get => _woConnector.ConnectorControllerSimplified().GetShowOrientation();
		set => _woConnector.ConnectorControllerSimplified().SetShowOrientation(value);
	}

	public bool IsRevertLineType
	{
		get => _woConnector.ConnectorControllerSimplified().GetIsRevertLineType();
		set => _woConnector.ConnectorControllerSimplified().SetIsRevertLineType(value);
	}

	public bool IsSingleSegment
	{
		get => _woConnector.ConnectorControllerSimplified().GetSingleSegmentBehavior();
		set => _woConnector.ConnectorControllerSimplified().SetSingleSegmentBehavior(value);
	}

	public void SetJigMode(int mode)
	{
		_woConnector.SetJigMode(mode);
	}

	public void DrawFromSecondVertex()
	{
		_woConnector.DrawFromSecondVertex();
	}

	public Point3d GetThreadEndPoint(string threadId, int cpInd, bool is3D)
	{
		var retVal = default(Point3d);

		// Any result other than Ok returns Point3d.Invalid without conversion, so callers must
		// test for that value.
		if (_woConnector.ConnectorControllerSimplified().GetThreadEndPoint(threadId, cpInd, out retVal, is3D) != ErrCode.Ok)
			return Point3d.Invalid;

		var paperId = _wsWoWrapper.GetPaperId();
		return _cadScaleService.GetPointScaledToModel(paperId, retVal);
	}

	public List<Segment> GetConnectorExtensionGeometry(string threadId)
	{
		_woConnector.ConnectorControllerSimplified().GetExtensionGeometry(threadId, out var ret);
		var paperId = _wsWoWrapper.GetPaperId();

		// Each segment is rebuilt with both of its ends converted to model units.
		return ret.Select(t =>
		{
			var pnt1 = _cadScaleService.GetPointScaledToModel(paperId, t.Pnt1);
			var pnt2 = _cadScaleService.GetPointScaledToModel(paperId, t.Pnt2);

			return new Segment(pnt1, pnt2);

		}).ToList();
	}

	public void GetSegmentCpIdInfo(int id, ref int vertexId, ref Point3d pos)
	{
		// The position is handed back as the controller gives it, with no conversion to model
		// units.
		_woConnector.ConnectorControllerSimplified().GetSegmentCpIdInfo(id, out vertexId, out pos);
	}

	public ErrCode GetCp3DPosition(int id, ref Point3d pos)
	{
		// The position is converted even when err is not Ok, and err is returned after the
		// conversion.
		var err     = _woConnector.ConnectorControllerSimplified().GetCp3DPosition(id, out pos);
		var paperId = _wsWoWrapper.GetPaperId();
		pos = _cadScaleService.GetPointScaledToModel(paperId, pos);
		return err;
	}

	public Point3d[] VertexArray()
	{
		// The false flag goes to the controller as given, and every returned point is converted to
		// model units.
		_woConnector.ConnectorControllerSimplified().GetVertexPointArray(out var ret, false);
		var paperId = _wsWoWrapper.GetPaperId();
		return ret.Select(p => _cadScaleService.GetPointScaledToModel(paperId, p)).ToArray();
	}

	public ErrCode GetClosestPoint(ref Point3d closestPoint, ref int segId, Point3d pickPoint, Point3d viewDir, double endDistSnap)
	{
		var paperId     = _wsWoWrapper.GetPaperId();
		var pickPointCs = _cadScaleService.GetPointScaledFromModel(paperId, pickPoint);

		// The pick point goes in converted from model units, while the view direction and snap
		// distance pass unchanged; afterwards the closest point is converted back and the segment
		// id is returned raw.
		var err = _woConnector.ConnectorControllerSimplified().GetClosestPoint(out closestPoint, out segId, pickPointCs, viewDir, endDistSnap);
		closestPoint = _cadScaleService.GetPointScaledToModel(paperId, closestPoint);

		return err;
	}

	public ErrCode GetCpIdDirection(int cpInd, ref Point3d vec)
	{
		// The direction vector is returned unscaled because it is a direction, not a position.
		return _woConnector.ConnectorControllerSimplified().GetCpIdDirection(cpInd, out vec);
	}

	public int GetSegmentByPoint(Point3d userPick)
	{
		var paperId = _wsWoWrapper.GetPaperId();
		var pt      = _cadScaleService.GetPointScaledFromModel(paperId, userPick);
		// A zero point and true are passed along with the converted pick, and the controller's
		// segment id is returned.
		var int3D   = new Point3d(0, 0, 0);

		return _woConnector.ConnectorControllerSimplified().GetSegmentByPoint(pt, int3D, true);
	}

	public double GetSegmentPositionByPoint(int segId, Point3d pos)
	{
		var paperId = _wsWoWrapper.GetPaperId();
		var pt      = _cadScaleService.GetPointScaledFromModel(paperId, pos);
		// Only the point is converted, and the returned position value is not scaled.
		return _woConnector.ConnectorControllerSimplified().GetSegmentPositionByPoint(segId, pt);
	}

	public bool IsCurved()
	{
		return _woConnector.ConnectorControllerSimplified().IsCurved();
	}

	public Point3d Direction(int cpInd)
	{
		// Unlike SegDirection, this asks the connector itself rather than its controller; neither
		// method scales the vector.
		return _woConnector.GetDirectionVector(cpInd);
	}

	public Point3d SegDirection(int segId)
	{
		return _woConnector.ConnectorControllerSimplified().GetSegmentDirection(segId);
	}

	public void ShiftElementOnConnector(ObjectId elemId)
	{
		_woConnector.ShiftElementOnConnector(elemId);
	}
}
