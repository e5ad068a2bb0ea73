/*
 * Adapts a Revit FamilyItemFactory so that Prisarix curves, planes and documents can create family
 * geometry: model curves, extrusions and sweeps. Each method unwraps its interface arguments by
 * casting them to the Revit-backed implementations, so only those implementations can be passed
 * in. Contour lists become a CurveArrArray with one CurveArray per inner sequence. A new sketch
 * plane is created in the document from the given plane for each extrusion or sweep.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Creation;
using Autodesk.Revit.DB;
using Prisarix.Common.Guard;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RPlatform.Realization.Geometry;
using Prisarix.ValueObjects.Common;
using Curve = Prisarix.RPlatform.Realization.Geometry.Curve;
using Plane = Prisarix.RPlatform.Realization.Geometry.Plane;

namespace Prisarix.RPlatform.Realization.General
{
	public sealed class RevitFamilyItemFactory : IRevitFamilyItemFactory
	{
		private readonly FamilyItemFactory _itemFactory;

		public RevitFamilyItemFactory(FamilyItemFactory itemFactory)
		{
			Guard.ThrowIf.Argument.IsNull(itemFactory, "itemFactory");
			_itemFactory = itemFactory;
		}

		public void CreateModelCurve(ICurve curve, IRevitSketchPlane sketchPlane)
		{
			Guard.ThrowIf.Argument.IsNull(curve, "curve");
			Guard.ThrowIf.Argument.IsNull(sketchPlane, "sketchPlane");
			_itemFactory.NewModelCurve(((Curve) curve).RevitCurve, ((RevitSketchPlane) sketchPlane).SketchPlane);
		}
		
		public void NewExtrusion(IRevitDocument document, bool isSolid, IEnumerable<IEnumerable<ICurve>> contours,
			IPlane plane, Distance length)
		{
			Guard.ThrowIf.Argument.IsNull(document, "document");
			Guard.ThrowIf.Argument.IsNull(contours, "contours");
			Guard.ThrowIf.Argument.IsNull(plane, "plane");
			Guard.ThrowIf.Argument.IsNull(length, "length");
			
			// Each inner sequence becomes one profile loop. For example, an outer rectangle plus
			// one round hole gives a CurveArrArray of two CurveArrays.
			var profile = new CurveArrArray();
			foreach (var contour in contours)
			{
				var ca = new CurveArray();
				foreach (var curve in contour)
				{
					ca.Append(((Curve)curve).RevitCurve);
				}
				profile.Append(ca);
			}
			
			var sketchPlane = SketchPlane.Create(((RevitDocument) document).Document, ((Plane) plane).RevitPlane);
			// Revit takes the extrusion end offset in feet, so the Distance is converted first.
			// For example, 0.3048 m becomes 1.0.
			_itemFactory.NewExtrusion(isSolid, profile, sketchPlane, length.GetValueInFt().Value);
		}
		
		public IRevitElement NewSweep(IRevitDocument document, bool isSolid, IEnumerable<IEnumerable<ICurve>> contours,
			IEnumerable<IRevitElement> path, IPlane plane)
		{
			Guard.ThrowIf.Argument.IsNull(document, "document");
			Guard.ThrowIf.Argument.IsNull(contours, "contours");
			Guard.ThrowIf.Argument.IsNull(path, "path");
			Guard.ThrowIf.Argument.IsNull(plane, "plane");

			var sweepPath = new CurveArray();
			foreach (var p in path)
			{
				// Path elements that are not ModelCurves are skipped, so the path can end up
				// shorter than the input or empty.
				if (((RevitElement) p).Element is ModelCurve modelCurve)
				{
					sweepPath.Append(modelCurve.GeometryCurve);
				}
			}
			
			var profile = new CurveArrArray();
			foreach (var contour in contours)
			{
				var ca = new CurveArray();
				foreach (var curve in contour)
				{
					ca.Append(((Curve)curve).RevitCurve);
				}
				profile.Append(ca);
			}
			var sweptGeometry = ((RevitDocument)document).Document.Application.Create.NewCurveLoopsProfile(profile);
			var sketchPlane = SketchPlane.Create(((RevitDocument) document).Document, ((Plane) plane).RevitPlane);

			// The profile is attached to path curve index 0 and placed at that curve's start.
			return new RevitElement(_itemFactory.NewSweep(isSolid, sweepPath, sketchPlane, 
				sweptGeometry, 0, ProfilePlaneLocation.Start));
		}
	}
}
