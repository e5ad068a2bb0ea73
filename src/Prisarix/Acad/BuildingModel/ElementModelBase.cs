/*
 * Holds an element's placement as a Center point and an AxisX/AxisY/AxisZ frame, and derives its
 * connection points from that placement. CpPoints come either from custom points mapped through a
 * matrix built from the placement, or from the owner's connection points stored as offsets from
 * its position and added to Center. The result is cached. TransformBy, MoveToRealPosition and
 * Rotate(double, Point3d) clear the cache, so a placement change made any other way shows in
 * CpPoints only after one of these calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.BuildingModel.ModelObjects;
using Prisarix.CAE.Db.Space;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using static Prisarix.Acad.ObjectsStuff.Point3DExtension;

namespace Prisarix.Acad.BuildingModel
{
	public abstract class ElementModelBase : IBuildingModelObject
	{
		public List<IViewPart> ViewParts { get; } = new List<IViewPart>();
		public Dictionary<int, LinkPointModel> Connections { get; } = new Dictionary<int, LinkPointModel>();
		public Dictionary<int, Point3d> CustomCpPoints { get; } = new Dictionary<int, Point3d>();
		private readonly List<Point3d> _ownerCpPoints = new List<Point3d>();

		public bool HasLocalTransformation { get; set; }
        
		/// <summary>
		/// Owner connection points are stored as offsets from the owner's AreaPosition. An owner
		/// that is an INotConnectedInModel gets no offsets at all. An owner that is not a node, or
		/// has a null id, gets the single offset zero, so its only connection point is Center.
		/// </summary>
		protected ElementModelBase(IAcadObject owner, IBuildingModelObjectViewCreator viewCreator)
		{
			{
				Owner = owner.AcId;
                HasLocalTransformation = true;
				ExistWay = true;
				ViewCreator = viewCreator;

				if (owner is INotConnectedInModel)
					return;

				if (owner is IAcadNode ownerNode)
				{ 
					if (!owner.AcId.IsNull)
					{
						_ownerCpPoints.AddRange(ownerNode
                            .GetConnectionPoints()
                            .Select(cP => cP-ownerNode.AreaPosition));
                        return;
					}
				}
			}
			_ownerCpPoints.Add(Point3d.Zero);
		}

		public AcadSystemLayer Layer { get; set; }
		public object PropertiesObject { get; set; }
		public GlobalId? ParentOwner { get; set; }
        public IBuildingModelObjectViewCreator ViewCreator { get; }
        public GlobalId Owner { get; set; }
        public bool Virtual { get; set; }
        public IBuildingModelFloorContour Floor { get; private set; }

		public void SetFloor(IBuildingModelFloorContour floor)
		{
			Floor = floor;
		}

		public bool ExistWay { get; set; }

		/// <summary> Метод добавления точек подключения определенных для элемента метода </summary>
		public void AddConnectionPoint(int i, Point3d pos)
		{
			CustomCpPoints.Add(i, pos);
		}

		/// <summary>
		/// Custom points take precedence. Owner offsets are only translated by Center, not rotated
		/// by the axes.
		/// </summary>
		public List<Point3d> CpPoints
		{
			get
			{
				if (_transformedPoints != null)
					return _transformedPoints;

				if (CustomCpPoints.Any())
				{
					var transformation = new Prisarix.Utils.Point3d.Matrix3d(Center, AxisX, AxisY, AxisZ);
					
					return _transformedPoints = CustomCpPoints.Values
							.Select(point =>
							{
						        var p = point * transformation;
								return new Point3d(p.X, p.Y, p.Z);
							})
					        .ToList();
				}
				return _transformedPoints = _ownerCpPoints
				        .Select(point => point + Center)
				        .ToList();
		}
	}

		private List<Point3d> _transformedPoints;

		/// <summary>
		/// Rotate turns the axes, then Center is rotated and shifted, and the cache is cleared last
		/// so that the next CpPoints read uses the new placement.
		/// </summary>
		public void TransformBy(Point3d shift, Point3d rotation)
		{
			Rotate(rotation);

			Center = Center.GetRotated(rotation) + shift;
            
			if (this.ViewParts.Any(vp => !vp.Is3DRotateByUgo))// при отсутствии Is3DRotateByUgo==false в части вида поворот элемента вокруг своей оси по двум другим осям не работал
                RotateViewPartsWithOwnRotationInXoY(rotation);
			_transformedPoints = null;
        }

        /// <summary>
        /// A rotation with no XY component changes nothing. Otherwise every view part that is not
        /// Is3DRotateByUgo is turned by the angle between that projection and the X axis, measured
        /// about -Z.
        /// </summary>
        private void RotateViewPartsWithOwnRotationInXoY(Point3d rotation)
        {
			var projRotation = new Point3d(rotation.X, rotation.Y, 0);

			if (projRotation.IsZeroLength) return;

			var angle = MathUtils.AngleBetweenVectors(projRotation, Point3d.AxeX, new Point3d(0, 0, -1));

			foreach (var vp in ViewParts)
			{
				if (!vp.Is3DRotateByUgo)
					vp.Rotate(angle, 0, 0);
			}
		}

		/// <summary>
		/// Center becomes Center - markerPoint, raised by absolutHeight. For example, Center (100,
		/// 50, 0), marker (10, 10, 0) and height 3000 give (90, 40, 3000).
		/// </summary>
		public void MoveToRealPosition(Point3d markerPoint, double absolutHeight)
		{
			var shift = Center - markerPoint;

			shift = new Point3d(shift.X, shift.Y, shift.Z + absolutHeight);

			Center = shift;
			
			_transformedPoints = null;
		}

		public bool HasFinalOrientation { get; set; }

		public Point3d Center { get; set; }

		private Point3d _axisZ = Point3d.AxeZ;
		public Point3d AxisZ
		{
			get => _axisZ;

			// An invalid or zero-length vector is logged and rejected, and the previous axis
			// stays.
			set
			{
				try
				{
					if (value.IsInvalid || value.IsZeroLength) 
						throw new ArgumentOutOfRangeException(value.ToString());
				}
				catch (ArgumentOutOfRangeException e)
				{
					ExceptionLogger.Log(e);
					return;
				}
				_axisZ = value;
			}
		}

		public Point3d AxisX { get; set; } = Point3d.AxeX;

		private Point3d? _axisY;
		public Point3d AxisY
		{
			// Until AxisY has been set, it is derived as AxisX turned 90 degrees about AxisZ. Once
			// set, it is stored and turned along by Rotate.
			get => _axisY ?? AxisX.GetRotated(AxisZ, Math.PI / 2);

			set => _axisY = value;
		}

		public void MoveToPosition(Point3d position, Point3d rotation)
		{
			Rotate(rotation);
			
			MoveToRealPosition(position * -1, 0);
		}

		/// <summary>
		/// Only acts when HasLocalTransformation is set and HasFinalOrientation is not. First it
		/// turns about Z by the angle of the vector's XY projection from X. Then it tilts about the
		/// horizontal axis perpendicular to that projection, by the angle between the full vector
		/// and the projection. A vertical vector falls back to the X axis as its projection, so the
		/// tilt axis stays defined.
		/// </summary>
		public void Rotate(Point3d rotation)
		{
			if (HasLocalTransformation && !HasFinalOrientation)
			{
				var projRotation = new Point3d(rotation.X, rotation.Y, 0);

				if (projRotation == Point3d.Zero)
					projRotation = Point3d.AxeX;

				var angle = MathUtils.AngleBetweenVectors(projRotation, Point3d.AxeX, new Point3d(0, 0, -1));
				Rotate(angle, Point3d.AxeZ);

				angle = MathUtils.AngleBetweenVectors(new Point3d(rotation.X, rotation.Y, rotation.Z), projRotation, projRotation.RotateBy(-Math.PI/2,Point3d.AxeZ));
				Rotate(angle, projRotation.RotateBy(Math.PI/2,Point3d.AxeZ));
			}
		}

		public double Angle;

		/// <summary>
		/// Non-finite angles are skipped. Angle grows when the axis runs along AxisX and shrinks
		/// when it runs opposite to AxisX.
		/// </summary>
		public void Rotate(double angle, Point3d axe)
		{
            if (!double.IsFinite(angle)) 
				return;

            if (MathUtils.IsParallel(AxisX, axe))
                Angle += MathUtils.IsCodirectional(AxisX, axe) ? angle : -angle;
			
			AxisX = AxisX.RotateBy(angle, axe);
			AxisZ = AxisZ.RotateBy(angle, axe);

			if (_axisY.HasValue)
                _axisY = _axisY.Value.RotateBy(angle, axe);
			
            _transformedPoints = null;
		}
	}
}
