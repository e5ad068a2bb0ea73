/*
 * Wraps a contour object in the drawing. Attach copies its area, vertices and circle-note settings
 * out of the storage accessor into fields, and the property setters write changes back. Every
 * access opens the accessor with GetDataAccess in a using block, so it is disposed after each
 * call. CurvePnts is a local cache of the vertex list; the vertex methods write to storage first
 * and update the cache only afterwards, so a failed write leaves the cache as it was. Rectangle
 * areas are not cached: they are read from storage on each call and returned as AcadCountourRect
 * copies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Design;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad;

public class AcadContour: AcadNode, IAcadContour
{
	private bool         _isRectOnPlan;
	public const  string DefaultTextValue = "000";
	private       string? _textLayerName;
	public const  int    Version = 4;
	private       string? _text;
	private       double _textSize;
	private       double _circleSize;
	private       bool   _isCircleNote;
	private       bool   _isContourPlotable;

	public AcadContour(IAcadNet net) : base(net)
	{
	}

	/// <summary>
	/// Decides the winding from a single extreme vertex, the one with the smallest X and, among
	/// ties, the smallest Y. The polygon is convex at that corner, so the turn there shows the
	/// direction of the whole outline. It needs at least one point; with none, First throws.
	/// </summary>
	public static bool IsClockwiseVertices(IEnumerable<Point3d> vers)
	{
		// Equal points are dropped, so a repeated closing vertex does not become a zero-length
		// neighbour. The indices used below refer to this deduplicated list.
		var pnts   = vers.Distinct().ToList();
		var xmap   = new Dictionary<int, Point3d>();
		var maxVal = double.MaxValue;
		for (var i = 0; i < pnts.Count; i++)
		{
			var pnt = pnts[i];
			// When a new smallest X is found, earlier candidates are discarded. The <= check below
			// then also adds that point, so xmap ends up holding every point tied at the minimum
			// X.
			if (pnt.X < maxVal)
			{
				xmap.Clear();
				maxVal = pnt.X;
			}

			if (pnt.X <= maxVal)
				xmap.Add(i, pnt);
		}

		var id      = xmap.First().Key;
		var top     = xmap.First().Value;
		// Among points with the same X, the lowest Y wins, and the first one wins an exact tie.
		// Example: for (0,0), (0,2), (3,1) both X=0 points qualify, and index 0 at (0,0) is
		// chosen.
		if (xmap.Count > 1)
		{
			var val = double.MaxValue;
			foreach (var pair in xmap)
			{
				if (pair.Value.Y < val)
				{
					top = pair.Value;
					id  = pair.Key;
					val = top.Y;
				}
			}
		}
		
		var p1      = top;
		// Neighbours wrap around the ends. In the example above, id 0 takes p0 = (3,1) from the
		// end of the list and p2 = (0,2).
		var p0      = id>0 ? pnts[id-1] : pnts.Last();
		var p2      = id < pnts.Count - 1 ? pnts[id + 1] : pnts.First();

		// The turn from the incoming edge to the outgoing edge is measured about the Z axis, so
		// only the XY layout matters.
		var angle = MathUtils.AngleBetweenVectors(p1 - p0, p2-p1, Point3d.AxeZ);
		return angle>=Math.PI;
	}

	/// <summary>
	/// Uses the cached CurvePnts, not the stored vertices, so it reflects the last sync made
	/// through Attach or the vertex methods.
	/// </summary>
	public bool IsClockwise => IsClockwiseVertices(CurvePnts);
	public bool IsPointInside(Point3d test)
	{
		return IsPointInsideChecker.IsPointInside(test, this.CurvePnts, true);
	}
	public virtual bool MainContour => false;
	
	public override void Attach(IWsWoWrapper wo)
	{
		base.Attach(wo);
		// Area and TextPos are set only here, so they are snapshots from the last Attach.
		Area = wo.WoContour.Area;
		var pnts = wo.WoContour.ContourVertexArray;
		TextPos          = wo.WoContour.ContourCirclePosition;
		_text            = wo.WoContour.ContourCircleText;
		_textSize        = wo.WoContour.ContourCircleTextSize;
		_circleSize      = wo.WoContour.ContourCircleSize;
		_isCircleNote    = wo.WoContour.ContourIsCircle;
		_isContourPlotable     = wo.WoContour.ContourIsPlotable;
		_isRectOnPlan          = wo.WoContour.ContourIsShowRectsOnPlan;
		_textLayerName = wo.WoContour.ContourTextLayer;
		// The cache is replaced in full rather than merged, so it matches the stored vertex list
		// exactly.
		CurvePnts.Clear();
		foreach (var pnt in pnts)
			CurvePnts.Add(pnt);
	}
	
	/// <summary>
	/// Returns the plain average of the vertices, not the area centroid, with Z forced to 0.
	/// Example: (0,0), (2,0), (2,2), (0,2) gives (1,1,0). A repeated vertex counts twice, and an
	/// empty list gives NaN from 0/0.
	/// </summary>
	public static Point3d CalcCenterPoint(IList<Point3d> fig)
	{
		var n = fig.Count;
		double x = 0;
		double y = 0;
		foreach (var point3d in fig)
		{
			x += point3d.X;
			y += point3d.Y;
		}
		return new Point3d(x/n, y/n, 0);
	}
	
	public sealed class AcadCountourRect
	{
		public int               Index    { get; set; }
		public List<Point3d>     Vertecies { get; } = new();
		public double             Wsize    { get; set; }
		public double             Hsize    { get; set; }

		public bool IsNotClockwise      => !IsClockwiseVertices(Vertecies);
		public bool IsPointInside(Point3d point)
		{
			return IsPointInsideChecker.IsPointInside(point, this.Vertecies, true);
		}

		/// <summary>
		/// Flattens every vertex onto Z = 0 and keeps X and Y.
		/// </summary>
		public void PutToZero()
		{
			for (int i = 0; i < Vertecies.Count; i++)
			{
				var v = Vertecies[i];
				Vertecies[i] = new Point3d(v.X, v.Y, 0);
			}
		}
	}
	
	public List<string> CountourRectArray
	{
		get
		{
			using var obj = GetDataAccess();
			// Builds a new list on each call, so editing it does not change the stored names.
			return obj.WoContour.ContourRectArray.ToList();
		}
	}

	protected virtual void OnRectNameChanged(string? oldName, string? newName)
	{
	}

	public void SetRectName(int index, string? name)
	{
		using var obj     = GetDataAccess();
		// The old name is read before SetContourName, so OnRectNameChanged receives both names.
		var       oldName = obj.WoContour.ContourRectArray[index];
		obj.WoContour.SetContourName(index, name);
		OnRectNameChanged(oldName, name);
	}

	/// <summary>
	/// Reads vertices and sizes within one data access. It always returns a new object, and
	/// accessor exceptions propagate because nothing is caught here.
	/// </summary>
	public AcadCountourRect? GetContourRect(int index)
	{
		var obj = new AcadCountourRect();
		obj.Index = index;
		Point3d[] pnts;
		double    wsize = 0;
		double    hsize = 0;
		using (var wrapper = GetDataAccess())
		{
			pnts = wrapper.WoContour.ContourRectVertexArray(index);
			wrapper.WoContour.ContourRectData(index, ref wsize, ref hsize);
		}

		foreach (var p1 in pnts)
			obj.Vertecies.Add(p1);
		
		obj.Wsize = wsize;
		obj.Hsize = hsize;
		return obj;
	}

	public ErrCode AddRect(List<Point3d> points, string? name)
	{
		using var obj = GetDataAccess();
		return obj.WoContour.ContourAddRect(points.ToArray(), name);
	}

	public void RemRect(int remIndex)
	{
		using var obj = GetDataAccess();
		obj.WoContour.ContourRemRect(remIndex);
	}

	public void RemRects()
	{
		using var obj = GetDataAccess();
		obj.WoContour.ContourRemRect(-1);
	}
	public double     Area         { get; private set; }
	public static     string CircleTextStyle { get; } = "CIRCLE_TEXT_STYLE";

	/// <summary>
	/// The objects that lie inside the contour, as the net's area attacher linked them.
	/// </summary>
	public List<IAreaObject> AreaObjects { get; } = new();

	#region VertexArray

	public List<Point3d> CurvePnts { get; } = new();

	public IReadOnlyList<Point3d> CurvePntsFromBasePoint
	{
		get
		{
			// GetBasePoint is called once per vertex, and each access returns a new list of
			// offsets.
			return CurvePnts.Select(p => p - this.GetBasePoint()).ToList();
		}
	}
	
	public void SetVertexArray(IReadOnlyList<Point3d> contourPnts)
	{
		try
		{
			// Storage is written first; if that throws, the catch skips the cache update, so
			// CurvePnts keeps its old contents. Errors are logged, not rethrown.
			using (var wrapper = GetDataAccess())
				wrapper.WoContour.ContourVertexArray = contourPnts.ToArray();

			CurvePnts.Clear();
			CurvePnts.AddRange(contourPnts);
		}
		catch (Exception e)
		{
			ExceptionLogger.Log(e);
		}
	}

	public void RemoveVertex(int index)
	{
		try
		{
			using (var wrapper = GetDataAccess())
			{
				wrapper.WoContour.ContourRemVertex(index);
				// The whole array is read back after the removal, so the cache follows whatever
				// the storage now holds.
				var pnts = wrapper.WoContour.ContourVertexArray;
				// A null array throws before Clear, and the catch logs it, so the cache is left
				// unchanged.
				Guard.ThrowIf.Variable.IsNull(pnts, nameof(pnts));
				CurvePnts.Clear();
				foreach (var pnt in pnts)
					CurvePnts.Add(pnt);
			}
		}
		catch (Exception e)
		{
			ExceptionLogger.Log(e);
		}
	}

	public void AddVertex(int index, Point3d pos)
	{
		try
		{
			Point3d[] pnts;
			using (var wrapper = GetDataAccess())
			{
				wrapper.WoContour.ContourAddVertex(index, pos);
				pnts = wrapper.WoContour.ContourVertexArray;
			}

			// Inserts the value the storage kept at that index rather than pos, so the cache
			// matches the stored point.
			CurvePnts.Insert(index, pnts[index]);
		}
		catch (Exception e)
		{
			ExceptionLogger.Log(e);
		}
	}

	public void SetVertexPosition(int verId, Point3d pos)
	{
		// Not wrapped in try/catch: exceptions reach the caller, and the cache is updated only
		// after a successful write.
		using (var wrapper = GetDataAccess())
			wrapper.WoContour.SetContourVertex(verId, pos);
		CurvePnts[verId] = pos;
	}
	#endregion

	#region CirclePosition

	/// <summary>
	/// Read live from storage each time, unlike TextPos, which is fixed at Attach. With no id or on
	/// error it returns a default point.
	/// </summary>
	public Point3d CirclePos
	{
		get
		{
			GlobalId id = AcId;
			if (id.IsNull) return new Point3d();
			try
			{
				using (var wrapper = GetDataAccess())
					return wrapper.WoContour.ContourCirclePosition;
			}
			catch (Exception e)
			{
				ExceptionLogger.Log(e);
			}

			return new Point3d();
		}
		set
		{
			if (AcId.IsNull) return;
			try
			{
				using (var wrapper = GetDataAccess())
					wrapper.WoContour.ContourCirclePosition = value;
			}
			catch (Exception e)
			{
				ExceptionLogger.Log(e);
			}
		}
	}

	#endregion


	#region Свойства Контура
	[PropertyOrder(301),
	 AcadCopy,
	 Property(Text = CadToolwareLocalizationDictionary.СлойКонтура, Category = CadToolwareLocalizationDictionary.ПараметрыКонтура),
	 TypeConverter(typeof(LayerValuesProvider))]
	public override string LayerNameProp
	{
		get => base.LayerNameProp;
		set => base.LayerNameProp = value;
	}

	[PropertyOrder(303),
	 AcadCopy,
	 Property(Text = CadToolwareLocalizationDictionary.ОтображатьПрямоугольныеОбласти,
			  Category = CadToolwareLocalizationDictionary.ПараметрыКонтура,
			  Visible = false)]
	public virtual bool IsRectOnPlan
	{
		get => _isRectOnPlan;
		// The field is set before the id check, so an unattached object keeps the value locally
		// and only attached objects write it to storage. A failed write is logged and the local
		// value stays. The other circle-note setters follow the same pattern.
		set
		{
			_isRectOnPlan = value;
			if (AcId.IsNull)
				return;
			try
			{
				using (var wrapper = GetDataAccess())
					wrapper.WoContour.ContourIsShowRectsOnPlan = _isRectOnPlan;
			}
			catch (Exception e)
			{
				ExceptionLogger.Log(e);
			}
		}
	}
	[PropertyOrder(302),
	 AcadCopy,
	 Property(Text = CadToolwareLocalizationDictionary.ПечататьКонтур,
			  Category = CadToolwareLocalizationDictionary.ПараметрыКонтура)]
	public bool IsContourPlotable
	{
		get => _isContourPlotable;
		set
		{
			_isContourPlotable = value;
			if (AcId.IsNull)
				return;
			try
			{
				using (var wrapper = GetDataAccess())
					wrapper.WoContour.ContourIsPlotable = _isContourPlotable;
			}
			catch (Exception e)
			{
				ExceptionLogger.Log(e);
			}
		}
	}
	#endregion

	#region Свойства Круговой выноски


	[PropertyOrder(400),
	 AcadCopy,
	 Property(Text = CadToolwareLocalizationDictionary.ОтображатьКруговуюВыноску, Category = CadToolwareLocalizationDictionary.ПараметрыКруговойВыноски)]
	public bool IsCircleNote
	{
		get => _isCircleNote;
		set
		{
			_isCircleNote = value;
			if (AcId.IsNull)
				return;
			try
			{
				using (var wrapper = GetDataAccess())
					wrapper.WoContour.ContourIsCircle = _isCircleNote;
			}
			catch (Exception e)
			{
				ExceptionLogger.Log(e);
			}
		}
	}

	[PropertyOrder(401),
	 Property(Text = PlatformLocalizationDictionary.Текст,
			  Category = CadToolwareLocalizationDictionary.ПараметрыКруговойВыноски,
			  Visible = false)]
	public virtual string? CircleText
	{
		get => _text;
		set
		{
			_text = value;
			if (AcId.IsNull)
				return;
			try
			{
				using (var wrapper = GetDataAccess())
					wrapper.WoContour.ContourCircleText = _text!;
			}
			catch (Exception e)
			{
				ExceptionLogger.Log(e);
			}

			// TitleName is updated only when attached, because the early return above skips this
			// line.
			TitleName = value;
		}
	}

	public Point3d TextPos { get; private set; }

	[Property(Text = CadToolwareLocalizationDictionary.ВысотаТекста_Мм,
			  Category = CadToolwareLocalizationDictionary.ПараметрыКруговойВыноски),
	 AcadCopy,
	 PropertyOrder(402)]
	public double TextSize
	{
		get => _textSize;
		set
		{
			// Zero and negative sizes are ignored entirely, leaving the old size in place.
			if (value <= 0) return;

			_textSize = value;
			if (AcId.IsNull)
				return;
			try
			{
				using (var wrapper = GetDataAccess())
					wrapper.WoContour.ContourCircleTextSize = _textSize;
			}
			catch (Exception e)
			{
				ExceptionLogger.Log(e);
			}
		}
	}

	[Property(Text = PlatformLocalizationDictionary.Шрифт,
			  Category = CadToolwareLocalizationDictionary.ПараметрыКруговойВыноски),
	 PropertyOrder(403),
	 TypeConverter(typeof(FontNameValuesProvider))]
	public string TextsStyle
	{
		// No local field backs this property: it reads storage directly, returns empty when
		// unattached, and lets exceptions propagate.
		get
		{
			if (AcId.IsNull) return string.Empty;
			using var wrapper = GetDataAccess();
			return wrapper.WoContour.ContourCircleTextFont;
		}
		set
		{
			if (AcId.IsNull) return;
			using var wrapper = GetDataAccess();
			wrapper.WoContour.ContourCircleTextFont = value;
		}
	}

	[PropertyOrder(404),
	 AcadCopy,
	 Property(Text = CadToolwareLocalizationDictionary.ДиаметрОкружности_Мм,
			  Category = CadToolwareLocalizationDictionary.ПараметрыКруговойВыноски)]
	public double CircleSize
	{
		// The property exposes a diameter but storage holds the radius. Setting 10 stores 5, and
		// reading then returns 10; Attach loads the stored radius into _circleSize.
		get => _circleSize * 2;
		set
		{
			_circleSize = value / 2;
			if (AcId.IsNull)
				return;
			try
			{
				using (var wrapper = GetDataAccess())
					wrapper.WoContour.ContourCircleSize = _circleSize;
			}
			catch (Exception e)
			{
				ExceptionLogger.Log(e);
			}
		}
	}

	[PropertyOrder(444),
	 AcadCopy,
	 Property(Text = CadToolwareLocalizationDictionary.СлойКруговойВыноски,
			  Category = CadToolwareLocalizationDictionary.ПараметрыКруговойВыноски),
	 TypeConverter(typeof(LayerValuesProvider))]
	public string? TextLayerName
	{
		get => _textLayerName;
		set
		{
			_textLayerName = value;
			if (AcId.IsNull)
				return;
			try
			{
				using (var wrapper = GetDataAccess())
					wrapper.WoContour.ContourTextLayer = _textLayerName!;
			}
			catch (Exception e)
			{
				ExceptionLogger.Log(e);
			}

		}
	}
#endregion

}
