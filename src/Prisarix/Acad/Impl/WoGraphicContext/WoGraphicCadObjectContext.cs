/*
 * Exposes one CAD object's WoGraphic through IWoGraphicContext. Every member opens the object's
 * data access in a using declaration, calls WoCadDraw.WoGraphic and disposes the access when it
 * returns, so the only state kept is the wrapped object. Line, arc, hatch and wipeout calls pass
 * their arguments through unchanged; only the rectangle helper builds its own points.
 */
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Acad.Ifaces;
using Prisarix.Utils.Point3d;
using System.Collections.Generic;

namespace Prisarix.Acad.Impl.WoGraphicContext;

public sealed class WoGraphicCadObjectContext(IAcadObject cadObject) : IWoGraphicContext
{
	private readonly IAcadObject _cadObject = cadObject;

	public bool IsWoGraphicsVisible
	{
		get
		{
			// The getter and setter each open their own data access, so a read followed by a write
			// uses two separate accesses.
			using var objectData = _cadObject.GetDataAccess();
			return objectData.WoCadDraw.WoGraphic.WoGraphicsVisible;
		}
		set
		{
			using var objectData = _cadObject.GetDataAccess();
			objectData.WoCadDraw.WoGraphic.WoGraphicsVisible = value;
		}
	}

	public void WoGraphicsClear()
	{
		using var objectData = _cadObject.GetDataAccess();
		objectData.WoCadDraw.WoGraphic.WoGraphicsClear();
	}

	public void WoGraphicsAddLine(Point3d pos1, Point3d pos2, string lName, bool isLocalCs)
	{
		// Fills in an empty thread id, an unconnected last point and cpInd -1.
		WoGraphicsAddLine(pos1, pos2, lName, string.Empty, false, -1, isLocalCs);
	}

	public void WoGraphicsAddLine(Point3d pos1, Point3d pos2, string lName, string threadId, bool isLastPointConnected, int cpInd, bool isLocalCs)
	{
		using var objectData = _cadObject.GetDataAccess();
		objectData.WoCadDraw.WoGraphic.WoGraphicsAddLine(pos1, pos2, lName, threadId,
			isLastPointConnected, cpInd, isLocalCs);
	}

	public void WoGraphicsAddRectangle(double x1, double y1, double x2, double y2, string lName, bool isLocalCs)
	{
		using var objectData = _cadObject.GetDataAccess();
		// Draws a closed rectangle as four lines through one data access, in the plane y = 0, with
		// the y arguments going into Z. For x1=0, y1=0, x2=10, y2=5 the path runs (0,0,0),
		// (0,0,5), (10,0,5), (10,0,0) and back to the start.
		IWoCadGraphic woCadGraphic = objectData.WoCadDraw.WoGraphic;
		woCadGraphic.WoGraphicsAddLine(new Point3d(x1, 0.0, y1), new Point3d(x1, 0.0, y2), lName, string.Empty, false, -1, isLocalCs);
		woCadGraphic.WoGraphicsAddLine(new Point3d(x1, 0.0, y2), new Point3d(x2, 0.0, y2), lName, string.Empty, false, -1, isLocalCs);
		woCadGraphic.WoGraphicsAddLine(new Point3d(x2, 0.0, y2), new Point3d(x2, 0.0, y1), lName, string.Empty, false, -1, isLocalCs);
		woCadGraphic.WoGraphicsAddLine(new Point3d(x2, 0.0, y1), new Point3d(x1, 0.0, y1), lName, string.Empty, false, -1, isLocalCs);
	}

	public void WoGraphicsAddArc(Point3d center, Point3d normal, double startAngle, double endAngle, double radius, string lName,
		bool localCs, bool fill = false)
	{
		using var objectData = _cadObject.GetDataAccess();
		objectData.WoCadDraw.WoGraphic.WoGraphicsAddArc(center, normal, startAngle, endAngle, radius, lName, localCs, fill);
	}

	public void WoGraphicsAddHatch(IEnumerable<Point3d> points, string lName, bool localCs)
	{
		using var objectData = _cadObject.GetDataAccess();
		objectData.WoCadDraw.WoGraphic.WoGraphicsAddHatch(points, lName, localCs);
	}

	public void WoGraphicsAddWipeout(IEnumerable<Point3d> points, string lName, bool localCs)
	{
		using var objectData = _cadObject.GetDataAccess();
		objectData.WoCadDraw.WoGraphic.WoGraphicsAddWipeout(points, lName, localCs);
	}
}
