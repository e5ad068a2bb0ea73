/*
 * Binds a net object to its drawing-side wrapper. Nearly every member opens a scoped accessor with
 * GetDataAccess, reads or writes the element, link or draw data, and disposes it before returning.
 * Attach copies the id, complex owner, position and UGO id from the wrapper, and Load and Create
 * then add any missing extension child objects. UpdateView recalculates, optionally refreshes
 * dependent objects, then regenerates 2D and 3D graphics. OnGraphic3dChanged runs only when the 3D
 * end-update reports a change. The position cached at attach time, or by later moves, backs
 * AreaPosition and IsPosition without a drawing read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Design;
using Prisarix.Acad.Impl.WoGraphicContext;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Module;
using Prisarix.Cad;
using Prisarix.CAE;
using Prisarix.CAE.Db;
using Prisarix.Common.Nets;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit.Reflection;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.Utils.Geometry3d;
using Prisarix.Utils.Point3d;
using IObjectData = Prisarix.Acad.Cad.CadObjects.IObjectData;
using IWoWorker = Prisarix.Acad.IWoWorker;

namespace Prisarix.Acad
{
	[Serializable]
	public class AcadNode : AcadMasterSlaveObject, IAcadNode
	{
		public const double MmInM = 1000.0;
		public const int Version = 3;

		private IWoGraphicContext _woGraphicContext;
		/// <summary>
		/// UGO id captured by Attach; Load checks it only when it is not null.
		/// </summary>
		private ObjectId _ugoIdOnAttach;
		private GlobalId _complexOwnerId;
		/// <summary>
		/// Cached position, set by Attach and kept in step by MoveToPosition and SetCadHeight.
		/// </summary>
		private Point3d _woPosition;
		/// <summary>
		/// Filled through the ref argument of GetWoPosition during Attach.
		/// </summary>
		private bool _isWoPosition;
		/// <summary>
		/// Backing store exposed only through the explicit IAreaObject implementation below.
		/// </summary>
		private HashSet<Type> _areaContoursTypeAttached;

		public AcadNode(IAcadNet net)
			: base(net)
		{
		}
		
		/// <summary>
		/// Created on first access and reused afterwards.
		/// </summary>
		public IWoGraphicContext WoGraphicContext => _woGraphicContext ??= new WoGraphicCadObjectContext(this);

		/// <summary>
		/// The wrapper is cast to IWoWorker, so a wrapper without that interface throws
		/// InvalidCastException.
		/// </summary>
		public virtual void Attach(IWsWoWrapper wo)
		{
			AcId = wo.GlbId;
			var complexOwner = ((IWoWorker)wo).ComplexOwner;
			// The owner id takes its handle from the owner's object id and its paper from this
			// object's own id, so the owner is assumed to be on the same paper.
			ComplexOwnerId = new GlobalId
			{
				handle = Net.ObjectDataAccess.GetHandleByObjectId(complexOwner),
				paperId = wo.GlbId.paperId
			};
			// The parent object is set to the complex owner id.
			ParentObjectId = ComplexOwnerId;
			_woPosition = ((IWoWorker)wo).GetWoPosition(ref _isWoPosition);
			_ugoIdOnAttach = ((IWoWorker)wo).UgoId;
		}

		public virtual void OnSave(IObjectData wo)
		{
			UpdateStretchSize(wo);
		}

		public virtual void OnWoCopied()
		{
		}

		protected void UpdateStretchSize(IObjectData wo)
		{
			// Runs only when this instance implements IStretchObject and the element is
			// stretchable; otherwise nothing is written.
			if (this is IStretchObject stretchObj && wo.WoElement.IsStretch)
			{
				var xSize = stretchObj.StretchSizeX;
				var ySize = stretchObj.StretchSizeY;
				wo.WoElement.SetXStretch(xSize);
				wo.WoElement.SetYStretch(ySize);
			}
		}

		public override void Load()
		{
			// Base loading runs first, then extensions are added, then the UGO captured at attach
			// is checked.
			base.Load();
			AddExtensionsForObject();
			if (!_ugoIdOnAttach.IsNull)
				Net.ModelErrors.CheckUgo(_ugoIdOnAttach, this);
		}

		/// <summary>
		/// Создание объекта с последующей вставкой в БД.
		/// </summary>
		public virtual void Create()
		{
			AddExtensionsForObject();
		}

		public void AddExtensionsForObject()
		{
			var extTypes = TypeExtensionUtils.ExtensionTypesService.GetExtensionTypes(GetType());
			foreach (var objType in extTypes)
			{
				// IsInstanceOfType also matches subclasses, so an existing child of a derived type
				// counts as present and repeated Load or Create calls add no duplicates.
				var isAdded = ContentList.Any(objType.IsInstanceOfType);
				if (!isAdded)
				{
					// The extension object is created on the same paper as this node.
					var acadObj = Net.ObjectFactory.CreateDo(objType, AcId.paperId);
					AddChild(acadObj);
				}
			}
		}

		public override void Attach(GlobalId id)
		{
			// AcId is set before the accessor is opened; the wrapper overload then assigns it
			// again from the wrapper's GlbId.
			AcId = id;
			using var wrapper = GetDataAccess();
			Attach(wrapper.Wrapper);
		}

		protected string GetExtensionsTooltipString()
		{
			var builder = new StringBuilder();
			foreach (ITooltipProvider tooltipProvider in TypeExtensionUtils.ExtensionTypesService.GetExtensionValues(this).OfType<ITooltipProvider>())
			{
				// Each tooltip is preceded by a line break, so a non-empty result starts with one;
				// with no providers the result is an empty string.
				builder.AppendLine().Append(tooltipProvider.GetTooltip());
			}
			return builder.ToString();
		}

		protected void SendMoveEvent()
		{
			using var wo = GetDataAccess();
			((IWoWorker)wo.Wrapper).SendMoveEvent();
		}

		public void SendToBottomZOrder()
		{
			using var wo = GetDataAccess();
			((IWoWorker)wo.Wrapper).SendToBottomZOrder();
		}

		public void SendToTopZOrder()
		{
			using var wo = GetDataAccess();
			((IWoWorker)wo.Wrapper).SendToTopZOrder();
		}

		public WiseObjectType WiseObjectType
		{
			get
			{
				using var wo = GetDataAccess();
				return ((IWoWorker)wo.Wrapper).WoType;
			}
		}

		public bool IsConnectionPoint(int cpInd)
		{
			using var wo = GetDataAccess();
			return wo.WoLinks.IsConnectionPoint(cpInd);
		}

		protected double Slope3D
		{
			get
			{
				using var wo = GetDataAccess();
				return wo.WoElement.Slope3D;
			}
		}

		public bool IsLinked(int cpInd)
		{
			using var wo = GetDataAccess();
			return wo.WoLinks.IsLinked(cpInd);
		}

		public void RemoveConnectionPoint(int cpInd)
		{
			using var wo = GetDataAccess();
			wo.WoLinks.RemConnectionPoint(cpInd);
		}

		public int[] GetConnPointList(ConnectionType conType)
		{
			using var wo = GetDataAccess();
			return wo.WoLinks.GetConnPointList(conType);
		}
		
		public void MoveToPosition(Point3d point)
		{
			using var wo = GetDataAccess();
			wo.WoElement.Center = point; 
			_woPosition = point; //save when object is created but 2d is not movable
		}

		public Point3d GetCpPosition(int cpId)
		{
			using var wo = GetDataAccess();
			return wo.WoLinks.GetCpPosition(cpId);
		}

		protected int[] GetConnectionPointsIds()
		{
			using var wo = GetDataAccess();
			return wo.WoLinks.GetConnPointList(ConnectionType.Normal);
		}

		/// <summary>
		/// Positions of the normal connection points, in the order of their ids.
		/// </summary>
		public List<Point3d> GetConnectionPoints()
		{
			using var wo = GetDataAccess();
			// Select is lazy, so ToList must run while the accessor is still open; every position
			// is read before disposal.
			return wo.WoLinks.GetConnPointList(ConnectionType.Normal).Select(cpId => wo.WoLinks.GetCpPosition(cpId)).ToList();
		}

		public void SetCadHeight(double val)
		{
			using (var wo = GetDataAccess())
			{
				var prevPos = wo.WoElement.Center;
				var newPos = new Point3d(prevPos.X, prevPos.Y, val);
				wo.WoElement.Center = newPos;
			}
			// Only Z of the cached position changes; X and Y stay as cached.
			_woPosition = new Point3d(_woPosition.X, _woPosition.Y, val);
		}

		protected void SetCenter3DHeight(double heightInMm)
		{
			using var wo = GetDataAccess();
			var prevPos = wo.WoElement.Center;
			// X and Y come from the 2D Center, while the result is written to Center3D.
			var newPos = new Point3d(prevPos.X, prevPos.Y, heightInMm);
			wo.WoElement.Center3D = newPos;
		}

		protected double GetCenter3DHeight()
		{
			using var wo = GetDataAccess();
			var cntr = wo.WoElement.Center3D;
			return cntr.Z;
		}

		public bool GetMainCpInfo(out Point3d pos, out int cpIndex)
		{
			pos = new Point3d();
			cpIndex = -1;
			var isSet = false;
			using var wo = GetDataAccess();
			var type = ((IWoWorker)wo.Wrapper).WoType;
			// The result is true only for Node or ExtNode types with exactly one normal connection
			// point. With two points it returns false, pos stays default and cpIndex stays -1.
			if (type == WiseObjectType.Node || type == WiseObjectType.ExtNode)
			{
				var cpList = wo.WoLinks.GetConnPointList(ConnectionType.Normal);
				if (cpList.Length == 1)
				{
					cpIndex = cpList[0];
					pos = wo.WoLinks.GetCpPosition(cpIndex);
					isSet = true;
				}
			}
			return isSet;
		}

		public int GetCpIndexByPosition(Point3d pos)
		{
			var res = -1;
			using var wo = GetDataAccess();
			var foundIndex = wo.WoLinks.GetCpIndexByPosition(pos, ConnectionType.Normal);
			// Any negative index from the lookup is returned as -1.
			if (foundIndex >= 0)
				res = foundIndex;
			return res;
		}

		/// <summary>
		/// Возвращает строковое представление объекта.
		/// </summary>
		public override string ToString()
		{
			return UgoTextByType.GetUgoTypeText(GetType(), null);
		}

		protected virtual void OnRecalcView()
		{
		}

		protected virtual void UpdateViewDependentObjects()
		{
		}

		protected virtual void Redraw2D()
		{
		}

		protected virtual bool DoUpdateView => true;

		public virtual bool Show2DUgo => true;

		public void UpdateView(bool privateUpdate = false)
		{
			// When DoUpdateView is false, nothing is recalculated or redrawn.
			if(!DoUpdateView)
				return;
            
            OnRecalcView();
			// A private update skips dependent objects but still regenerates this node's graphics.
			if (!privateUpdate)
				UpdateViewDependentObjects();
			GenerateView();
		}

		public void GenerateView()
		{
			Regen2D();
			// The change hook fires only when the 3D end-update returns true.
			if (Regen3D())
			{
				OnGraphic3dChanged();
			}
		}

		private void Regen2D()
		{
			// A delegate bound to a virtual method resolves to the most-derived override. The
			// declaring type stays AcadNode only when no subclass overrides Redraw2D, and then the
			// begin/end 2D update is skipped entirely.
			if (new Action(Redraw2D).Method.DeclaringType == typeof(AcadNode))
				return;
			BeginUpdate2D();
			Redraw2D();
			EndUpdate();
		}

		protected internal virtual BoundBox3d GetBoundBox()
		{
			// Falls back to an empty box when there is no graphic provider.
			return DbGraphicProvider?.GetBoundBox() ?? new BoundBox3d();
		}

		private bool Regen3D()
		{
			// An unattached node has nothing to draw and reports no change.
			if (AcId.IsNull)
				return false;
			// Sub-object graphics come first, then additional graphics, then this node's own view
			// parts, and all are written in that order.
			var graphics = GetSubObjectGraphics();
			graphics.AddRange(GetAdditionalGraphics());
			var viewParts = GetGraphic3DView();
			graphics.AddRange(viewParts);
			var boundBox = GetBoundBox();
			using (var obj = GetDataAccess())
			{
				if (((IWoWorker)obj.Wrapper).WoClass == ClassType.Ugo)
				{
					// The 2D UGO stays visible only if Show2DUgo allows it and the node has no own
					// 3D parts. The bound box is switched on only for a valid box with 3D parts
					// present.
					obj.WoElement.Show2DUgo = Show2DUgo && !viewParts.Any();
					if (!boundBox.IsInvalid() && viewParts.Any())
						obj.WoElement.SetUgoBoundBoxOn(boundBox.Min, boundBox.Max);
					else
						obj.WoElement.SetUgoBoundBoxOff();
				}
				// All parts are set between BeginUpdate and EndUpdate on the same accessor, and
				// EndUpdate's result decides whether the 3D graphics changed.
				obj.WoCadDraw.BeginUpdate(AcadNodeUpdateMode.DrawItem3D);
				foreach (var viewPart in graphics)
				{
					viewPart.SetViewPart(obj.WoCadDraw.Wo3DParts);
				}
				return obj.WoCadDraw.EndUpdate();
			}
		}

		protected virtual void OnGraphic3dChanged()
		{
		}

		private void BeginUpdate2D()
		{
			// BeginUpdate2D and EndUpdate each open their own accessor, so one 2D update spans two
			// accessor instances around Redraw2D.
			using var obj = GetDataAccess();
			obj.WoCadDraw.BeginUpdate(AcadNodeUpdateMode.DrawItem);
		}

		private bool EndUpdate()
		{
			using var obj = GetDataAccess();
			return obj.WoCadDraw.EndUpdate();
		}

		public string GetFilter()
		{
			// Returns null when the node is unattached or the UGO data lookup fails.
			return AcId.IsNull || GetUgoData(out var data) != ErrCode.Success ? null : data.DbFilter;
		}

		#region BuildingModel

		public GlobalId ComplexOwnerId
		{
			get => _complexOwnerId;
			set => _complexOwnerId = value;
		}
		
		public IAcadNode ComplexOwner
		{
			get
			{
				// The owner is opened anew on each access. The result is null when the id is null
				// or the opened object is not an AcadNode.
				if (_complexOwnerId.IsNull)
					return null;
				var net = Net;
				return net.OpenObject(_complexOwnerId) as AcadNode;
			}
		}

		#endregion BuildingModel

		#region Position

		public void SetUgoRotation(Point3d dir)
		{
			using var wo = GetDataAccess();
			wo.WoElement.Rotation = dir;
		}

		public void TransformBy(Point3d axeX, Point3d axeY, Point3d axeZ)
		{
			using var wo = GetDataAccess();
			wo.WoElement.transform(axeX,axeY,axeZ);
		}

		public Point3d GetUgoRotation()
		{
			using var wo = GetDataAccess();
			return wo.WoElement.Rotation;
		}

		public void GetCoordSystem(out Point3d pos, out Point3d xAxis, out Point3d yAxis, out Point3d zAxis)
		{
			using var wo = GetDataAccess();
			wo.WoElement.GetCoordSystem(out pos, out xAxis, out yAxis, out zAxis);
		}
		
		protected void SetCoordSystem(Point3d pos, Point3d xAxis, Point3d yAxis, Point3d zAxis)
		{
			using var wo = GetDataAccess();
			wo.WoElement.SetCoordSystem(pos, xAxis, yAxis, zAxis);
		}

		#endregion Position

		#region UGO

		public ErrCode GetUgoData(out WoUgoData data)
		{
			if (AcId.IsNull)
			{
				// An unattached node yields default data and InvalidId without querying the net.
				data = default;
				return ErrCode.InvalidId;
			}
			return Net.ObjectDataAccess.GetUgoData(AcId, out data);
		}

		public virtual void Rotate(double angle, Point3d rotAxe)
		{
			using (var wo = GetDataAccess())
			{
				wo.WoElement.RotateElement(angle, rotAxe);
			}
			// The view is refreshed after the rotation accessor has been disposed.
			UpdateView();
		}

		/// <summary>
		/// Rotates the object in the drawing plane: about the Z axis.
		/// </summary>
		public void Rotate(double angle)
		{
			Rotate(angle, new Point3d(0, 0, 1));
		}
		#endregion UGO

		public virtual ErrCode GetWoExtensions(out Point3d min, out Point3d max)
		{
			using var wo = GetDataAccess();
			return wo.WoElement.GetWoExtensions(out min, out max);
		}
		

		#region IDbObjectFilter members

		/// <summary>
		/// Идентификтор графического объекта в 2D.
		/// </summary>
		public GlobalId UgoId
		{
			get
			{
				// Stays GlobalId.Null when unattached. Otherwise the handle comes from the
				// wrapper's UGO object id and the paper from this node's id.
				var id = GlobalId.Null;
				if (AcId.IsNull)
					return id;
				using var wo = GetDataAccess();
				var ugoId = ((IWoWorker)wo.Wrapper).UgoId;
				id.handle = Net.ObjectDataAccess.GetHandleByObjectId(ugoId);
				id.paperId = AcId.paperId;
				return id;
			}
		}

		/// <summary>
		/// Возвращает или задает масштабный коэффициент графического объекта.
		/// </summary>
		public double ScaleFactor
		{
			get
			{
				// Unattached nodes report 1.0.
				if (AcId.IsNull)
					return 1.0;
				using var wo = GetDataAccess();
				return ((IWoWorker)wo.Wrapper).ScaleFactor;
			}
			set
			{
				if (AcId.IsNull)
					return;
				// Zero and negative factors are ignored.
				if (value <= 0.0)
					return;
				using var wo = GetDataAccess();
				((IWoWorker)wo.Wrapper).ScaleFactor = value;
			}
		}

		/// <summary>
		/// Возвращает или задает имя слоя графического объекта. 
		/// </summary>
		public string LayerName
		{
			get
			{
				// Unattached nodes report "-" as their layer name.
				if (AcId.IsNull)
					return "-";
				using var wo = GetDataAccess();
				return ((IWoWorker)wo.Wrapper).LayerName;
			}
			set
			{
				if (AcId.IsNull)
					return;
				using var wo = GetDataAccess();
				((IWoWorker)wo.Wrapper).LayerName = value;
			}
		}

		#endregion IDbObjectFilter members

		#region AcadLayer

		/// <summary>
		/// Resolved through the layer service on every access, from this node's paper and current
		/// layer name.
		/// </summary>
		public AcadSystemLayer Layer => CwPlatform.ResolveNotNull<IAcadLayerService>().GetLayer(AcId.paperId, LayerName);

		[PropertyOrder(101)]
		[Property(Text = PlatformLocalizationDictionary.ElementCategorii, Category = PlatformLocalizationDictionary.Layout)]
		[TypeConverter(typeof(LayerValuesProvider))]
		public virtual string LayerNameProp
		{
			get => LayerName;
			set => SetAcadLayer(value);
		}

		public void SetAcadLayer(string layerName)
		{
			LayerName = layerName;
		}

		#endregion Layers

		#region IArea members

		protected int GetBuildingIndex()
		{
			// Uses the first floor contour found; -1 when there is none.
			return AreaContours.OfType<IBuildingModelFloorContour>().FirstOrDefault()?.BuildingIndex ?? -1;
		}

		public virtual List<INode> GetSubNodes()
		{
			// Returns a new list, so callers can change it without affecting Nodes.
			var retVal = new List<INode>();
			retVal.AddRange(Nodes);
			return retVal;
		}

		/// <summary>
		/// Returns the cached position, not a fresh drawing read.
		/// </summary>
		public virtual Point3d AreaPosition => _woPosition;

		public virtual bool IsPosition => _isWoPosition;

		HashSet<Type> IAreaObject.AreaContoursTypeAttached { get => _areaContoursTypeAttached; set => _areaContoursTypeAttached = value; }

		public virtual List<IAreaContour> AreaContours { get; } = new List<IAreaContour>();

		#endregion IArea members
	}
}
