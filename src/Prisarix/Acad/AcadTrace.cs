/*
 * Trace object whose geometry lives in the drawing's connector data. Most members open a short
 * data-access scope, read or write one connector value and dispose of the scope, so each call sees
 * the current drawing state. Attach caches the curved flag, segment count and length, and the
 * derived lengths are scaled by an overridable slope ratio. Static helpers walk the net's graph
 * iterator from an element's main node to the traces attached there, while instance helpers walk
 * from the trace's connection nodes to the items attached there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Design;
using Prisarix.CAE.Model;
using Prisarix.Extensions;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Utils.Point3d;

using PropertyAttribute = Prisarix.Reflection.PropertyAttribute;

namespace Prisarix.Acad;

public class AcadTrace : AcadNode, IAcadTrace
{
	public const int Version = 5;

	/// <summary>
	/// Stays 1 until Attach sets it to the vertex count minus one, so four vertices give three
	/// segments.
	/// </summary>
	public int SegmentCount { get; private set; } = 1;

	public AcadTrace(IAcadNet net)
		: base(net)
	{
	}

	[UgoProperty]
	public double Length { get; set; }

	/// <summary>
	/// A length within epsilon of zero gives exactly 0; otherwise, for example, a length of 2000
	/// with a ratio of 1.05 gives 2100.
	/// </summary>
	public double SlopedLength => Length.EqualsWithEpsilon(0)
		? 0
		: Length * SlopeLengthRatio;

	/// <summary>
	/// The base ratio leaves the length unchanged; subclasses can override it to scale
	/// SlopedLength.
	/// </summary>
	public virtual double SlopeLengthRatio => 1;

	[PropertyOrder(100)]
	[PropertyAttribute(Text = PlatformLocalizationDictionary.DtoSize, Category = PlatformLocalizationDictionary.PositionCategory, ReadOnly = true)]
	[NoteField(Text = PlatformLocalizationDictionary.DtoSize)]
	public double LengthInMeters => Math.Round(SlopedLength / MmInM, 2);

	[NoteField(Text = PlatformLocalizationDictionary.InMm)]
	public double LengthInMm => Math.Round(SlopedLength, 2);

	public override void Attach(IWsWoWrapper wo)
	{
		base.Attach(wo);
		IsCurved = wo.WoConnector.IsCurved();
		SegmentCount = wo.WoConnector.Count - 1;
		Length = wo.WoConnector.Length;
	}

	public List<ITraceSegment> Segments => ContentList.OfType<ITraceSegment>().ToList();

	public bool IsNeedRevertSlopeNoteAtNode(GlobalId node)
	{
		// A negative index skips the direction lookup and gives false.
		int cpIndex = Net.WoHlGraphIterator.GetCpIndexByNode(node, AcId);
		if (cpIndex < 0)
		{
			return false;
		}

		Point3d direction = Point3d.Invalid;
		GetConnCpIdDirection(cpIndex, ref direction);
		return IsNeedRevertSlopeDirectionForTrace(direction);
	}

	/// <summary>
	/// Reverts when the plan direction points left, or points down while X is within epsilon of 0:
	/// (-1,0) and (0,-1) give true, while (0,1) and (1,-5) give false.
	/// </summary>
	private static bool IsNeedRevertSlopeDirectionForTrace(Point3d traceDirection)
	{
		return traceDirection.X < 0 || (traceDirection.X.EqualsWithEpsilon(0) && traceDirection.Y < 0);
	}

	public double GetSegmentLength(int cpInd1, int cpInd2, string threadId)
	{
		using IObjectData objData = GetDataAccess();
		return objData.WoConnector.GetSegmentLength(cpInd1, cpInd2, threadId);
	}

	public double GetSegmentLength(int cpInd1, int cpInd2)
	{
		using IObjectData objData = GetDataAccess();
		return objData.WoConnector.GetSegmentLength(cpInd1, cpInd2);
	}

	protected void AddOffset(double offset, string threadId, string layer)
	{
		using IObjectData objData = GetDataAccess();
		objData.WoConnector.AddOffset(offset, threadId, layer);
	}

	protected void SetFirstHeight3D(double height3D)
	{
		using IObjectData objData = GetDataAccess();
		objData.WoConnector.Height3D = height3D;
	}

	protected void SetLastHeight3D(double height3D)
	{
		using IObjectData objData = GetDataAccess();
		objData.WoConnector.Height3DLast = height3D;
	}

	/// <summary>
	/// Compares the last segment of this trace with the first segment of the other, so swapping the
	/// two traces can give a different result.
	/// </summary>
	public bool CheckTraceParallelism(AcadTrace trace, double angle = 1.0, double tolerance = 0.0001)
	{
		return CalcAngleToTrace(trace, tolerance) <= angle;
	}

	private double CalcAngleToTrace(AcadTrace trace, double tolerance = 0.0001)
	{
		Point3d vec1 = GetSegmentDirection(SegmentCount - 1);
		Point3d vec2 = trace.GetSegmentDirection(0);

		// A direction shorter than the tolerance has no usable angle and counts as parallel.
		if (vec1.Length() < tolerance || vec2.Length() < tolerance)
		{
			return 0;
		}

		// Abs makes opposite directions count as parallel, and Min keeps Acos defined when
		// rounding pushes the product slightly above 1. For example, (1,0) and (1,0.01) give about
		// 0.57 degrees, within the default 1 degree.
		double cosScal = Math.Min(1.0, Math.Abs(vec2.Normalize() * vec1.Normalize()));
		return Math.Acos(cosScal) * 180 / Math.PI;
	}

	public bool IsCurved { get; private set; }

	public ErrCode GetConnClosestPoint(out Point3d closestPoint, out int segId, Point3d pickPoint, Point3d viewDir = default, double endDistSnap = 0.005)
	{
		// No view direction given: the pick is made on the plan, looking along Z.
		if (viewDir == default(Point3d))
			viewDir = new Point3d(0, 0, 1);
		// The outputs start as a default point and segment -1 and are passed by ref for the
		// connector to fill.
		closestPoint = default;
		segId = -1;
		using IObjectData objData = GetDataAccess();
		return objData.WoConnector.GetClosestPoint(ref closestPoint, ref segId, pickPoint, viewDir, endDistSnap);
	}

	public int GetConnSegmentByPoint(Point3d pickPoint)
	{
		int segId = -1;

		using IObjectData objData = GetDataAccess();
		segId = objData.WoConnector.GetSegmentByPoint(pickPoint);
		return segId;
	}

	public double GetConnSegmentPositionByPoint(int segId, Point3d pickPoint)
	{
		using IObjectData objData = GetDataAccess();
		return objData.WoConnector.GetSegmentPositionByPoint(segId, pickPoint);
	}

	public ErrCode GetConnCpIdDirection(int cpIndex, ref Point3d vec)
	{
		vec = default;
		using IObjectData objData = GetDataAccess();
		return objData.WoConnector.GetCpIdDirection(cpIndex, ref vec);
	}

	public void AddVertex(int verId, Point3d pos)
	{
		using IObjectData objData = GetDataAccess();
		objData.WoConnector.Insert(verId, pos);
	}

	public void RemoveVertex(int index)
	{
		using IObjectData objData = GetDataAccess();
		objData.WoConnector.RemoveAt(index);
	}

	public void SetVertexPosition(int verId, Point3d pos)
	{
		using IObjectData objData = GetDataAccess();
		objData.WoConnector[verId] = pos;
	}

	public Point3d GetVertexPosition(int verId)
	{
		using IObjectData objData = GetDataAccess();
		return objData.WoConnector[verId];
	}

	public Point3d GetSegmentDirection(int segId)
	{
		using IObjectData objData = GetDataAccess();
		// Z is dropped, so the result is the plan projection of the segment direction; the vector
		// is not normalized here.
		Point3d direction = objData.WoConnector.SegDirection(segId);
		return new Point3d(direction.X, direction.Y, 0);
	}

	public Point3d GetDirection(int cpId)
	{
		using IObjectData objData = GetDataAccess();
		Point3d direction = objData.WoConnector.Direction(cpId);
		// Same plan projection as GetSegmentDirection, taken at a connection point instead of a
		// segment.
		return new Point3d(direction.X, direction.Y, 0);
	}

	public Point3d[] GetVertices()
	{
		using IObjectData objData = GetDataAccess();
		// A null vertex array from the connector becomes an empty array.
		return objData.WoConnector.VertexArray() ?? [];
	}

	/// <summary>
	/// Ориентация.
	/// </summary>
	public Orientation Orientation
	{
		get
		{
			using IObjectData objData = GetDataAccess();
			return objData.WoConnector.Orient;
		}

		set
		{
			using IObjectData objData = GetDataAccess();
			objData.WoConnector.Orient = value;
		}
	}

	public bool IsRevertLineType
	{
		get
		{
			using IObjectData objData = GetDataAccess();
			return objData.WoConnector.IsRevertLineType;
		}

		set
		{
			using IObjectData objData = GetDataAccess();
			objData.WoConnector.IsRevertLineType = value;
		}
	}

	public bool IsSingleSegment
	{
		get
		{
			using IObjectData objData = GetDataAccess();
			return objData.WoConnector.IsSingleSegment;
		}

		set
		{
			using IObjectData objData = GetDataAccess();
			objData.WoConnector.IsSingleSegment = value;
		}
	}

	public int GetVertexCount()
	{
		using IObjectData objData = GetDataAccess();
		return objData.WoConnector.Count;
	}

	public IEnumerable<Segment> GetThreadExtensions(string threadId)
	{
		using IObjectData objData = GetDataAccess();
		List<Segment> segments = objData.WoConnector.GetConnectorExtensionGeometry(threadId);
		// A null extension list becomes an exception rather than being returned.
		Guard.ThrowIf.Variable.IsNull(segments, nameof(segments));
		return segments;
	}

	/// <summary>
	/// Обновить трассы, присоединенные к трассе.
	/// </summary>
	public virtual List<GlobalId> UpdateConnectedItems()
	{
		// Each connected item is opened and redrawn once even if it sits at several nodes; items
		// that do not open as AcadNode are skipped but still returned.
		Dictionary<GlobalId, GlobalId> idList = GetConnectedItemIdsByNodes();

		foreach (GlobalId itemId in idList.Keys)
		{
			AcadNode traceNode = Net.OpenObject(itemId) as AcadNode;
			traceNode?.UpdateView(false);
		}

		return idList.Keys.ToList();
	}

	protected Dictionary<GlobalId, GlobalId> GetConnectedItemIdsByNodes()
	{
		Net.WoHlGraphIterator.GetConnectionNodes(out GlobalId[] nodeIds, AcId);
		Dictionary<GlobalId, GlobalId> connectedIds = [];

		foreach (GlobalId nid in nodeIds)
		{
			if (!nid.IsNull)
			{
				Net.WoHlGraphIterator.GetNodeObjects(out _, out GlobalId[] items, nid);

				foreach (GlobalId item in items)
				{
					// TryAdd keeps the first node seen for an item, so later nodes do not
					// overwrite it.
					DictionaryExtensions.TryAdd(connectedIds, item, nid);
				}
			}
		}

		return connectedIds;
	}

	/// <summary>
	/// Может ли объект схемы объединяться с таким же объектом.
	/// </summary>
	/// <param name="otherTrace">Трасса для проверки объединения.</param>
	/// <returns>Да - разрешить объединение трасс, Нет - запретить объединение трасс.</returns>
	public virtual bool CanUnite(AcadTrace otherTrace)
	{
		// The base trace allows any union; subclasses can override this to refuse.
		return true;
	}

	/// <summary>
	/// Обновить дкдо на трассе
	/// </summary>
	/// <param name="privateUpdate">Если Истина, то обновлять объект точечно, без каскадного обновления
	/// (для оптимизации функции FieldAutoFill). В остальных случаях false </param>
	public virtual void UpdateObjectOnThisTrace(IAcadNode obj, bool privateUpdate = false)
	{
	}

	/// <summary>
	/// Метод для получения трассы объекта.
	/// </summary>
	public static AcadTrace GetElementTrace(IAcadNode element)
	{
		GlobalId[] traceIds = GetTraceIds(element);
		// GetTraceIds gives an empty array when the element has no main node; both that and a null
		// array lead to a null result.
		if (traceIds == null)
		{
			return null;
		}

		GlobalId traceId = default;
		if (traceIds.Length != 0)
		{
			// Only the first trace at the main node is used when several are attached.
			traceId = traceIds[0];
		}

		if (traceId.IsNull)
		{
			return null;
		}

		return element.Net.OpenObject(traceId) as AcadTrace;
	}

	/// <summary>
	/// Получить позицию точки на трассе.
	/// </summary>
	/// <returns>Позиция объекта на трассе.</returns>
	public static Point3d GetPositionOnTrace(IAcadNode acadNode)
	{
		AcadTrace elTrace = GetElementTrace(acadNode);
		if (elTrace == null)
		{
			return acadNode.AreaPosition;
		}

		// Because the code starts from an error code, a missing main node or a negative
		// connection-point index leads back to the node's area position.
		ErrCode errCode = ErrCode.AcBadParameter;
		Point3d posOnTrace = default;
		acadNode.Net.WoHlGraphIterator.GetMainObjectNode(out GlobalId id, acadNode.AcId);

		if (!id.IsNull)
		{
			int cpInd = acadNode.Net.WoHlGraphIterator.GetCpIndexByNode(id, elTrace.AcId);
			if (cpInd > -1)
			{
				using IObjectData traceData = acadNode.Net.ObjectDataAccess.GetObjectDataAccess(elTrace.AcId);
				errCode = traceData.WoConnector.GetCp3DPosition(cpInd, ref posOnTrace);
			}
		}

		return errCode == ErrCode.NoError
			? posOnTrace
			: acadNode.AreaPosition;
	}

	/// <summary>
	/// Метод для получения коллекцию трасс присоединенных к элементу.
	/// </summary>
	/// <param name="element">Объект</param>
	/// <returns>Если элемент не присоединен к трассе - пустая коллекция.</returns>
	public static GlobalId[] GetTraceIds(IAcadNode element)
	{
		element.Net.WoHlGraphIterator.GetMainObjectNode(out GlobalId mainId, element.AcId);
		if (mainId.IsNull)
		{
			return [];
		}

		element.Net.WoHlGraphIterator.GetNodeObjects(out GlobalId[] tracesIds, out _, mainId);
		return tracesIds;
	}

	public List<GlobalId> GetTraceElements()
	{
		Net.WoHlGraphIterator.GetConnectionNodes(out GlobalId[] nodeIds, AcId);
		List<GlobalId> connectedIds = [];

		foreach (GlobalId nid in nodeIds)
		{
			if (!nid.IsNull)
			{
				Net.WoHlGraphIterator.GetNodeObjects(out _, out GlobalId[] items, nid);

				foreach (GlobalId item in items)
				{
					// Contains keeps the list free of duplicates in first-seen order, giving the
					// same items as GetConnectedItemIdsByNodes without the node mapping.
					if (!connectedIds.Contains(item))
					{
						connectedIds.Add(item);
					}
				}
			}
		}

		return connectedIds;
	}

	/// <summary>
	/// The base does nothing; subclasses can override it to react to orientation changes.
	/// </summary>
	public virtual void LineOrientationChanged()
	{
	}
}
