/*
 * Wraps a Revit document's creation API so callers holding wrapper interfaces can add family
 * instances, drafting views, materials, levels, reference planes and groups. Each method checks
 * its arguments, casts the interface arguments back to their concrete realization types to reach
 * the underlying Revit objects, calls the Revit creation call, and wraps the new element in a
 * matching realization type. The only state is the document captured at construction, and every
 * call acts on it. Passing an interface implementation other than this assembly's concrete types
 * causes an InvalidCastException at the cast.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.Guard;
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RBim.RPlatform.Resources;
using Prisarix.RBim.RPlatform.Types.Mechanical;
using Prisarix.RPlatform.Realization.Extensions;
using Prisarix.RPlatform.Realization.Types.Mechanical;

namespace Prisarix.RPlatform.Realization.General
{
	/// <summary>
	/// All creation calls go through the single document captured in the constructor.
	/// </summary>
	internal sealed class RevitDocumentCreation : IRevitDocumentCreation
	{
		#region Fields

		private readonly Autodesk.Revit.DB.Document _document;

		#endregion

		#region Constructors

		public RevitDocumentCreation(Autodesk.Revit.DB.Document document)
		{
			Guard.ThrowIf.Argument.IsNull(document, nameof(document));

			_document = document;
		}

		#endregion

		#region Implementation of IRevitDocumentCreation

		public IRevitFamilyInstance NewFamilyInstance(IElementReference face, Position3D location, Vector3D referenceDirection, IRevitFamilySymbol symbol)
		{
			Guard.ThrowIf.Argument.IsNull(face, nameof(face));
			Guard.ThrowIf.Argument.IsNull(location, nameof(location));
			Guard.ThrowIf.Argument.IsNull(symbol, nameof(symbol));

			// The symbol's family placement type picks the Revit overload: level-based and
			// work-plane-based families are hosted on the element looked up by the face's id and
			// are always created as non-structural, while every other placement type is placed on
			// the face reference itself.
			switch (symbol.Family.PlacementType)
			{
				case RevitFamilyPlacementType.OneLevelBased:
				case RevitFamilyPlacementType.TwoLevelsBased:
				case RevitFamilyPlacementType.WorkPlaneBased:
					{
						// Only the element id is used here, so any IElementReference works in this
						// branch; the default branch needs the concrete ElementReference to get at
						// its Reference.
						var element = _document.GetElement(face.Id.ToRevitId());

						return new RevitFamilyInstance(
							_document.Create.NewFamilyInstance(
								location.ToXyz(),
								((RevitFamilySymbol)symbol).FamilySymbol,
								referenceDirection.ToXyz(),
								element,
								Autodesk.Revit.DB.Structure.StructuralType.NonStructural));
					}

				default:
					return new RevitFamilyInstance(
						_document.Create.NewFamilyInstance(
							((ElementReference)face).Reference,
							location.ToXyz(),
							referenceDirection.ToXyz(),
							((RevitFamilySymbol)symbol).FamilySymbol));
			}
		}

		/// <summary>
		/// Uses the document's active view at the time of the call, so the result depends on which
		/// view is current.
		/// </summary>
		public IRevitFamilyInstance NewFamilyInstance(Position3D location, IRevitFamilySymbol symbol)
		{
			return NewFamilyInstance(location, symbol, new RevitView(_document.ActiveView));
		}

		public IRevitFamilyInstance NewFamilyInstance(Position3D location, IRevitFamilySymbol symbol, IRevitView view)
		{
			Guard.ThrowIf.Argument.IsNull(location, nameof(location));
			Guard.ThrowIf.Argument.IsNull(symbol, nameof(symbol));

			return new RevitFamilyInstance(
				_document.Create.NewFamilyInstance(
					location.ToXyz(),
					((RevitFamilySymbol)symbol).FamilySymbol,
					((RevitView)view).View));
		}

		/// <summary>
		/// The structural type is passed through to the model.
		/// </summary>
		public IRevitFamilyInstance NewFamilyInstance(Position3D location, IRevitFamilySymbol symbol, RevitStructuralType structuralType)
		{
			Guard.ThrowIf.Argument.IsNull(location, nameof(location));
			Guard.ThrowIf.Argument.IsNull(symbol, nameof(symbol));

			return new RevitFamilyInstance(
				_document.Create.NewFamilyInstance(
					location.ToXyz(),
					((RevitFamilySymbol)symbol).FamilySymbol,
					structuralType.GetRevitStructuralType()));
		}

		/// <summary>
		/// Places a line-based instance on the given host reference, with the line giving the
		/// instance's extent.
		/// </summary>
		public IRevitFamilyInstance NewFamilyInstance(IElementReference elementReference, ILine line, IRevitFamilySymbol symbol, RevitStructuralType structuralType)
		{
			Guard.ThrowIf.Argument.IsNull(elementReference, nameof(elementReference));
			Guard.ThrowIf.Argument.IsNull(symbol, nameof(symbol));
			Guard.ThrowIf.Argument.IsNull(line, nameof(line));

			return new RevitFamilyInstance(
				_document.Create.NewFamilyInstance(
					((ElementReference)elementReference).Reference,
					((Geometry.Line)line).RevitLine,
					((RevitFamilySymbol)symbol).FamilySymbol));
		}

		public IRevitFamilyInstance NewFamilyInstance(ILine line, IRevitFamilySymbol symbol, IRevitView view)
		{
			Guard.ThrowIf.Argument.IsNull(view, nameof(view));
			Guard.ThrowIf.Argument.IsNull(symbol, nameof(symbol));
			Guard.ThrowIf.Argument.IsNull(line, nameof(line));

			return new RevitFamilyInstance(
				_document.Create.NewFamilyInstance(
					((Geometry.Line)line).RevitLine,
					((RevitFamilySymbol)symbol).FamilySymbol,
					((RevitView)view).View));
		}

		/// <summary>
		/// The structuralType argument is passed through to the model.
		/// </summary>
		public IRevitFamilyInstance NewFamilyInstance(ICurve curve, IRevitFamilySymbol symbol, IRevitLevel revitLevel, RevitStructuralType structuralType)
		{
			Guard.ThrowIf.Argument.IsNull(curve, nameof(curve));
			Guard.ThrowIf.Argument.IsNull(symbol, nameof(symbol));
			Guard.ThrowIf.Argument.IsNull(revitLevel, nameof(revitLevel));

			return new RevitFamilyInstance(
				_document.Create.NewFamilyInstance(
					((Geometry.Curve)curve).RevitCurve,
					((RevitFamilySymbol)symbol).FamilySymbol,
					((RevitLevel)revitLevel).Level,
					structuralType.GetRevitStructuralType()));
		}

		public IRevitFamilyInstance NewFamilyInstance(Position3D location, IRevitFamilySymbol symbol, IRevitLevel revitLevel, RevitStructuralType structuralType)
		{
			Guard.ThrowIf.Argument.IsNull(location, nameof(location));
			Guard.ThrowIf.Argument.IsNull(symbol, nameof(symbol));
			Guard.ThrowIf.Argument.IsNull(revitLevel, nameof(revitLevel));
			Guard.ThrowIf.Argument.IsNull(symbol, nameof(structuralType));

			return new RevitFamilyInstance(
				_document.Create.NewFamilyInstance(
					location.ToXyz(),
					((RevitFamilySymbol)symbol).FamilySymbol,
					((RevitLevel)revitLevel).Level,
					structuralType.GetRevitStructuralType()));
		}

		/// <summary>
		/// Uses the first view family type whose family is Drafting; the collector's order decides
		/// which one that is when several exist.
		/// </summary>
		public IRevitViewDrafting CreateViewDrafting()
		{
			var viewFamilyType = new Autodesk.Revit.DB.FilteredElementCollector(_document)
				.OfClass(typeof(Autodesk.Revit.DB.ViewFamilyType))
				.ToElements()
				.OfType<Autodesk.Revit.DB.ViewFamilyType>()
				.FirstOrDefault(vt => vt.ViewFamily == Autodesk.Revit.DB.ViewFamily.Drafting);

			// A document with no drafting view family type cannot host a drafting view, so this
			// throws with a resource message rather than returning null.
			if (viewFamilyType == null)
			{
				throw new ArgumentException(Strings.НеУдалосьСоздатьЧертежныйВид);
			}

			var viewDrafting = Autodesk.Revit.DB.ViewDrafting.Create(_document, viewFamilyType.Id);

			return new RevitViewDrafting(viewDrafting);
		}

		public IRevitMaterial CreateMaterial(string name)
		{
			Guard.ThrowIf.Argument.IsNull(name, nameof(name));

			// Material.Create returns only an id, so the element is then fetched from the document
			// to be wrapped.
			var elementId = Autodesk.Revit.DB.Material.Create(_document, name);

			return new RevitMaterial((Autodesk.Revit.DB.Material)_document.GetElement(elementId));
		}

		public ISaveAsOptions CreateSaveAsOptions()
		{
			return new RevitSaveAsOptions(new Autodesk.Revit.DB.SaveAsOptions());
		}

		/// <summary>
		/// The elevation is converted to feet, Revit's internal length unit, before the level is
		/// created, so a 3 m elevation reaches Revit as about 9.84.
		/// </summary>
		public IRevitLevel CreateLevel(ValueObjects.Common.Distance elevation)
		{
			Guard.ThrowIf.Argument.IsNull(elevation, nameof(elevation));

			return new Realization.Types.Mechanical.RevitLevel(
				Autodesk.Revit.DB.Level.Create(
					_document,
					elevation.GetValueInFt().Value));
		}

		/// <summary>
		/// The three points define the plane, and the new reference plane is created in the given
		/// view.
		/// </summary>
		public IRevitReferencePlane CreateReferencePlaneByThreePoints(Position3D position1, Position3D position2, Position3D position3, IRevitView view)
		{
			Guard.ThrowIf.Argument.IsNull(position1, nameof(position1));
			Guard.ThrowIf.Argument.IsNull(position2, nameof(position2));
			Guard.ThrowIf.Argument.IsNull(position3, nameof(position3));
			Guard.ThrowIf.Argument.IsNull(view, nameof(view));

			return new Realization.Geometry.RevitReferencePlane(
				_document.Create.NewReferencePlane2(
					position1.ToXyz(),
					position2.ToXyz(),
					position3.ToXyz(),
					((RevitView)view).View));
		}

		public IRevitGroup CreateGroup(IEnumerable<RevitElementId> elementIds)
		{
			Guard.ThrowIf.Argument.IsNull(elementIds, nameof(elementIds));

			// The ids are converted and copied into a list before the group is created, so a lazy
			// sequence is enumerated exactly once.
			return new RevitGroup(
				_document.Create.NewGroup(elementIds.Select(id => id.ToRevitId()).ToList()));
		}

		#endregion
	}
}
