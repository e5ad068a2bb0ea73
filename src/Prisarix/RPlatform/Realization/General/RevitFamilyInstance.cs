/*
 * Wraps a Revit FamilyInstance and exposes its symbol, host, subcomponents, connector points,
 * space, transform and orientations as Prisarix types. The symbol wrapper is built once in the
 * constructor. Every other member reads the live instance on each access and builds new wrappers.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Prisarix.Common.Guard;
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RBim.RPlatform.Types.Mechanical;
using Prisarix.RPlatform.Realization.Extensions;
using Prisarix.RPlatform.Realization.Geometry;
using Prisarix.RPlatform.Realization.Types.Mechanical;
using Transform = Prisarix.RPlatform.Realization.Geometry.Transform;

namespace Prisarix.RPlatform.Realization.General
{
	internal class RevitFamilyInstance : RevitElement, IRevitFamilyInstance
	{
		public RevitFamilyInstance(FamilyInstance instance) : base(instance)
		{
			Guard.ThrowIf.Argument.IsNull(instance, "instance");
			Guard.ThrowIf.Argument.IsNull(instance.Symbol, "Symbol");
			Symbol = new RevitFamilySymbol(instance.Symbol);
		}
		
		private FamilyInstance Instance => Element as FamilyInstance;

		public IRevitFamilySymbol Symbol { get; }
		public Position3D ElementCenter => Element.GetElementCenter().ToPosition3D();

		public IEnumerable<IRevitElement> GetSubElements()
		{
			return Instance.GetSubComponentIds()
				.Select(id => new RevitElement(Element.Document.GetElement(id)));
		}

		public IRevitElement Host
		{
			get
			{
				// An instance without a host yields null rather than a wrapper.
				if (Instance.Host == null)
				{
					return null;
				}
				return new RevitElement(Instance.Host);
			}
		}

		public List<Point3D> Connectors
		{
			get
			{
				var points = new List<Point3D>();
				// Each connector adds its origin point, in the order the connector manager
				// enumerates them.
				foreach (Connector conn in Instance.MEPModel.ConnectorManager.Connectors)
				{
					points.Add(conn.Origin.ToPoint3D());
				}
				return points;
			}
		}

		public ISpace Space
		{
			get
			{
				// The space is resolved in the phase the element was created in, found through its
				// PHASE_CREATED parameter. If the instance lies in no space for that phase, null
				// is returned.
				var phaseId = Element.get_Parameter(BuiltInParameter.PHASE_CREATED).AsElementId();
				var space = Instance.get_Space(Element.Document.GetElement(phaseId) as Phase);
				if (space != null)
				{
					return new Space(space);
				}
				return null;
			}
		}

		public ITransform GetTransform()
		{
			return new Transform(Instance.GetTransform());
		}

		public Vector3D HandOrientation => Instance.HandOrientation.ToVector3D();
		public Vector3D FacingOrientation => Instance.FacingOrientation.ToVector3D();
	}
}
